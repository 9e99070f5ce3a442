/*
 * Runs a timing minigame. Update moves FillingBar up and down between 0 and 1, and PushEvent
 * scores a press when the fill is inside the LValue to UValue window. Three hits fire
 * MissionComplete once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Shocks : MonoBehaviour {

    #region TriggerEvents
    [SerializeField]
    public TriggerEvent MissionComplete;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };
    #endregion
    public float LValue = 0.45f, UValue =0.75f;
    public Button Push;
    public Image FillingBar;
    public Image limitbar;
    bool GoingDown;
    bool GoingUp;
    public int count;
    public GameObject Patient;
    void Start () {
        count = 0;
        GoingDown = true;
        GoingUp = false;
    }
	
	void Update () {
        if (GoingDown)
        {
            // At 0.5 per second, each sweep from 0 to 1 or back takes two seconds.
            if (FillingBar.fillAmount < 1)
            {
                FillingBar.fillAmount += 0.5f * Time.deltaTime;
            }
            else
            {
                GoingUp = true;
                GoingDown = false;
            }
        }
        else
        {
            if (FillingBar.fillAmount > 0)
            {
                FillingBar.fillAmount -= 0.5f * Time.deltaTime;
            }
            else
            {
                GoingUp = false;
                GoingDown = true;
            }
        }
	}
    public void PushEvent()
    {
        Push.interactable = false;
        // Each hit narrows the window by 0.03 on each side: 0.45 to 0.75 becomes 0.48 to 0.72,
        // then 0.51 to 0.69, then 0.54 to 0.66. The fill also jumps to 0.8, above the window, and
        // the limit bar loses 15 in height.
        if (FillingBar.fillAmount < UValue && FillingBar.fillAmount > LValue && count < 3)
        {
            
            gameObject.GetComponent<Animation>().Play();
            UValue -= 0.03f;
            LValue += 0.03f;
            FillingBar.fillAmount = 0.8f;
            count++;
            RectTransform rt  = limitbar.rectTransform;
            rt.sizeDelta = new Vector2(rt.rect.width, rt.rect.height - 15);

        }
        StartCoroutine(PushWait());
        // Raising count to 4 after the event keeps later presses from firing MissionComplete
        // again.
        if (count == 3)
        {
            MissionComplete.Invoke();
            count++;
        }
        
    }
    public void Seizure()
    {
        Patient.GetComponent<Animator>().SetTrigger("Shocks");
    }
    IEnumerator PushWait()
    {
        yield return new WaitForSeconds(1f);
        Push.interactable = true;
    }
}
