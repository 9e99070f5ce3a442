/*
 * Runs a pump-and-release gauge on Bar: each PumpPressure call adds 0.1 fill while FixedUpdate
 * drains it. Once the fill passes 0.95, pumping is locked and the bar drains to zero, firing
 * Mission_Completed once.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BloodPressure : MonoBehaviour {

    [System.Serializable]
    public class TriggerEvent : UnityEvent { }

    [SerializeField]
    public TriggerEvent Mission_Completed;

    public Image Bar;
    bool StartPumping;

    int UpperValue;
    int LowerValue;

    public Button pumpBTN;
    bool CheckPressure = true ;

    bool goingDown;
    public GameObject HintClose;

    // Use this for initialization
    void Start () {

        StartPumping = false;
        UpperValue = 50;
        LowerValue = 30;

    }
	

	void FixedUpdate () {
    
        if (CheckPressure)
        {
            // On the way down, the drain slows to 0.001 per step while the fill is strictly
            // between 30% and 50%. From a full bar that is about 100 fast steps to 0.5, 200 slow
            // steps to 0.3, then 60 fast steps to 0.
            if (goingDown == true && Bar.fillAmount * 100 < UpperValue && Bar.fillAmount * 100 > LowerValue)
            {
                Bar.fillAmount -= 0.001f;
            }
            else if (StartPumping == true || goingDown == true)
            {

                if (Bar.fillAmount > 0)
                {
                    Bar.fillAmount -= 0.005f;
                }
                else
                {  //SUCCESS
                    CheckPressure = false;
                    Mission_Completed.Invoke();
                }
            }

            if (Bar.fillAmount > 0.95f)
            {
                StartPumping = false;
                pumpBTN.interactable = false;
                goingDown = true;
                HintClose.SetActive(false);
            }
            // Reaching zero before the 0.95 lock clears StartPumping, so the success branch is
            // never entered until goingDown has been set.
            if (Bar.fillAmount == 0)
            {
                StartPumping = false;
            }
        }
    }


    public void PumpPressure()
    {
        StartPumping = true;
        Bar.fillAmount += 0.1f;

    }


}
