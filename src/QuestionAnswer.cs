/*
 * Runs a timed clinic scene on start. After three seconds the loading tween toggles, and one
 * second later it toggles again while the patient is swapped or animated and the player UI hidden.
 * Two seconds after that, the question is typed out and two answer buttons are filled. The
 * GameManager receives the correct index and this scenario object, and disabling this closes the
 * hint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class QuestionAnswer : MonoBehaviour {

    #region TriggerEvents
    [SerializeField]
    public TriggerEvent NextAction;

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };
    #endregion
    public int CorrectMedicineNumber;
    public GameObject WalkingPatient;
    public GameObject SittingPatient;
    public GameObject Clinic;
    public GameObject UIPlayer;
    public Text QuestionText;
    public string PatientQuestion;
    public EasyTween Loading;
    public Text[] ButtonText;
    public GameManager gm;
    public GameObject MiniMap;
    void Start () {
        gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        MiniMap.GetComponent<Canvas>().enabled = false;
        StartCoroutine(LoadingWait());
    }
    IEnumerator LoadingWait()
    {
        yield return new WaitForSeconds(3);
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }

        StartCoroutine(LoadingBackWait());
    }
    IEnumerator LoadingBackWait()
    {
        yield return new WaitForSeconds(1f);
        if (Loading != null)
        {
            Loading.OpenCloseObjectAnimation();
        }

        if (SittingPatient != null)
        {
            WalkingPatient.SetActive(false);
            SittingPatient.SetActive(true);
        } else
        {
            WalkingPatient.GetComponent<Animator>().SetTrigger("InfTalk");
        }
        UIPlayer.SetActive(false);
        StartCoroutine(QuestionAnswerStart());
    }

    IEnumerator QuestionAnswerStart()
    {
        yield return new WaitForSeconds(2);
        Clinic.SetActive(true);
        StartCoroutine(QuestionText.GetComponent<WriteMyText>().writetheText(QuestionText, PatientQuestion, 0.05f));
        // Random.Range with integers excludes the maximum, so n is 0 or 1 and the correct answer
        // lands on one of the first two buttons.
        int n = Random.Range(0, 2);
        ButtonText[n].text = gm.MedicineCorrectOrder[CorrectMedicineNumber];
        ButtonText[n].GetComponent<TextNumber>().number = CorrectMedicineNumber;
        gm.CorrectMedicineNumber = CorrectMedicineNumber;
        gm.CurrentScenario = gameObject;
        int i = 0;
        // A wrong index is drawn from 0 to 3 until it differs from the correct one, so
        // MedicineCorrectOrder needs at least four entries. For example, with correct 2 and n 1,
        // button 1 gets entry 2 and button 0 gets entry 0, 1 or 3.
        do
        {
            i = Random.Range(0, 4);
        }
        while (CorrectMedicineNumber == i);
        if (n == 0)
        {
            ButtonText[n + 1].text = gm.MedicineCorrectOrder[i];
            ButtonText[n + 1].GetComponent<TextNumber>().number = i;
        }
        else
        {
            ButtonText[n - 1].text = gm.MedicineCorrectOrder[i];
            ButtonText[n - 1].GetComponent<TextNumber>().number = i;
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
    void OnDisable()
    {
        gm.HintClose();
    }
}
