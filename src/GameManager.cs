/*
 * Runs one level's progress and presentation: counters for killed targets, missions and delivered
 * boxes decide when the win or game-over sequence starts. Both sequences wait, show a menu through
 * UI, lock the character, hide the minimap, request an interstitial and then freeze time through
 * TimeZero. The clinic quiz methods compare a button's TextNumber with CorrectMedicineNumber and
 * then either advance the CurrentScenario or show its wrong-answer reaction. The remaining public
 * methods swap cameras, slow the character, reset the active car on a cooldown and toggle grab
 * points, and they share Character, the cameras and the Time.timeScale state.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;
using UnityEngine.Events;


public class GameManager : MonoBehaviour
{

    [System.Serializable]
    public class TriggerEvent : UnityEvent { };

    [SerializeField]
    public TriggerEvent Mission_Trigger;

    [SerializeField]
    public TriggerEvent Boxes_Trigger;

    [SerializeField]
    public TriggerEvent Wrong_Answer;

    /// <summary>
    /// Gates both the win check in MissionIncrement and the loss check in GameOverIncrement; while
    /// false, neither sequence can start.
    /// </summary>
    public bool AllKilledComplete;
    public UIController UI;

    [Header("Missions")]
    public int MissionsCompleted;
    public int MissionsTotal;

    [Header("Boxes")]
    public int TotalBoxes;
    public int BoxesDelivered;

    [Header("Gameover Score")]
    public int GameOverTotal;
    public int GameOverScore;


    public GameObject Character;
    public GameObject ThirdPersonCam;
    public GameObject MainCam;
    public GameObject PlayerUI;
    public GameObject MiniMap;
    public int CorrectMedicineNumber;
    public GameObject CurrentScenario;
    public string[] MedicineCorrectOrder;
    public GameObject CurrentActiveCar;
    public GameObject Clinic;

    public EasyTween Loading;

    public Button[] ClinicBtn;

    public GameObject[] GrabPoint;
    /// <summary>
    /// Tracks whether the GrabPoint objects are currently shown, so OpenCloseGrab knows which way
    /// to toggle.
    /// </summary>
    private bool grabbing;
    /// <summary>
    /// Cooldown flag for ManualReset, cleared on use and set again by ResetWait.
    /// </summary>
    private bool ResetAvailable = true;

    void Start()
    {
        // Starting as true makes the first OpenCloseGrab call hide the grab points.
        grabbing = true;
        // Unfreezes time in case an earlier win or game-over left Time.timeScale at 0.
        Time.timeScale = 1;
        Screen.SetResolution(1024, 576, true);
        UI = GameObject.Find("UIController").GetComponent<UIController>();
    }

    void Update()
    {

    }

    public void GameOverIncrement()
    {
        GameOverScore++;

        // Loss needs the kill flag as well as the score; for example, with GameOverTotal 5, the
        // fifth call starts GameOverWait only if AllKilledComplete is already true.
        if (AllKilledComplete && GameOverScore >= GameOverTotal)
        {
            StartCoroutine(GameOverWait());
        }
    }


    public void BoxesIncrement()
    {
        BoxesDelivered++;
        // Equality fires the event once, on the exact delivery that reaches the total; with
        // TotalBoxes 3 that is the third call.
        if(BoxesDelivered == TotalBoxes)
        {
            Boxes_Trigger.Invoke();
        }
    }

    public void MissionIncrement()
    {
        MissionsCompleted++;
        if (AllKilledComplete)
        {
            print("Idhr aya");
            // Boxes must also be done, yet BoxesIncrement never checks missions, so the win can
            // only begin from a mission completion.
            if (MissionsCompleted >= MissionsTotal && BoxesDelivered >= TotalBoxes)
            {
                StartCoroutine(LevelDone());
            }
        }
    }

    public void BananaCamera(GameObject obj)
    {
        ThirdPersonCam.SetActive(false);
        MainCam.SetActive(true);
        // SmoothFollow on MainCam now tracks obj until BananaCameraOff clears the target.
        MainCam.GetComponent<SmoothFollow>().target = obj.transform;
    }

    public void BananaCameraOff()
    {
        ThirdPersonCam.SetActive(true);
        MainCam.SetActive(false);
        MainCam.GetComponent<SmoothFollow>().target = null;
        // Restores normal character speed, undoing the 0.5 set by SlowMoActive or the 0 set by
        // TimeZero.
        Character.GetComponent<Invector.CharacterController.vThirdPersonController>().timeScale = 1f;
    }

    IEnumerator LevelDone()
    {
        yield return new WaitForSeconds(2);
        UI.Winner.GetComponent<EasyTween>().OpenCloseObjectAnimation();
        UI.Level_Success.Invoke();

        Character.GetComponent<Invector.CharacterController.vThirdPersonController>().LockMovement = true;

        print(MainMenuController.currentLevel);
        print(PlayerPrefs.GetInt("LevelsUnlocked"));

        // Unlocks the next level only when the level just won is the highest unlocked one; with
        // LevelsUnlocked 3, winning level 3 stores 4, while replaying level 2 leaves it at 3.
        if (MainMenuController.currentLevel == PlayerPrefs.GetInt("LevelsUnlocked", 1))
        {
            PlayerPrefs.SetInt("LevelsUnlocked", PlayerPrefs.GetInt("LevelsUnlocked", 1) + 1);
        }

        print("level completed : " + PlayerPrefs.GetInt("LevelsUnlocked"));

        MiniMap.GetComponent<Canvas>().enabled = false;
        StartCoroutine(Level_Complete_Ad());
        // TimeZero waits a further 2 seconds, so the world freezes about 4 seconds after the
        // winning MissionIncrement.
        StartCoroutine(TimeZero());
    }


    IEnumerator Level_Complete_Ad()
    {
        // A zero wait still yields, so the ad request comes after this frame.
        yield return new WaitForSeconds(0);
        ConsoliAds.Instance.ShowInterstitial(4);
        Debug.Log("Level complete");
    }
    IEnumerator GameOverWait()
    {
        yield return new WaitForSeconds(2);
        UI.GameOverMenu.Invoke();

        Character.GetComponent<Invector.CharacterController.vThirdPersonController>().LockMovement = true;
        MiniMap.GetComponent<Canvas>().enabled = false;
        StartCoroutine(Level_Fail_Ad());
        StartCoroutine(TimeZero());
    }

    IEnumerator Level_Fail_Ad()
    {
        yield return new WaitForSeconds(0);
        ConsoliAds.Instance.ShowInterstitial(4);
        Debug.Log("Level Fail");
    }

    /// <summary>
    /// Waits in scaled time, then stops both the engine clock and the character controller's own
    /// time scale.
    /// </summary>
    IEnumerator TimeZero()
    {
        yield return new WaitForSeconds(2);
        Time.timeScale = 0;
        Character.GetComponent<Invector.CharacterController.vThirdPersonController>().timeScale = 0f;
       
    }

    public void TimeZeroDone()
    {
        Time.timeScale = 0;
     
    }

    public void SlowMoActive()
    {
        // Turns on the Camera component under MainCam without activating the MainCam object
        // itself.
        MainCam.GetComponentInChildren<Camera>().enabled = true;
        ThirdPersonCam.SetActive(false);
        PlayerUI.SetActive(false);
        Character.GetComponent<Invector.CharacterController.vThirdPersonController>().timeScale = 0.5f;
        // Started by name; after 2 seconds PlayerUI returns, while the 0.5 character speed stays
        // until something sets it back.
        StartCoroutine("Slowmofalse");
    }

    IEnumerator Slowmofalse()
    {
        yield return new WaitForSeconds(2);
        PlayerUI.SetActive(true);
    }

    public void CheckAnswer(GameObject obj)
    {
        // Disabling the clicked button first means the same answer cannot be submitted twice.
        obj.GetComponent<Button>().interactable = false;
        if (obj.GetComponentInChildren<TextNumber>().number == CorrectMedicineNumber)
        {
            RightAnswer();

        }
        else
        {
            WrongAnswer();

        }
    }

    public void RightAnswer()
    {
        print("Right");
        // Locks every clinic button during the 3-second wait so no second answer can start another
        // checkpoint sequence.
        foreach (var btn in ClinicBtn)
        {
            btn.interactable = false;
        }
        StartCoroutine(NextCheckpointWait());
    }

    public void WrongAnswer()
    {
        // Prefers the sitting patient and falls back to the walking one, so one of the two must be
        // set on the scenario's QuestionAnswer.
        if(CurrentScenario.GetComponent<QuestionAnswer>().SittingPatient != null)
        {
            CurrentScenario.GetComponent<QuestionAnswer>().SittingPatient.GetComponent<PlayAnimationScript>().ChangeAnim("Wrong");
        }
        else
        {
            CurrentScenario.GetComponent<QuestionAnswer>().WalkingPatient.GetComponent<PlayAnimationScript>().ChangeAnim("Wrong");
        }
        Wrong_Answer.Invoke();
        foreach (var btn in ClinicBtn)
        {
            btn.interactable = false;
        }
        print("Wrong");
        // Unlike the right answer, the clinic closes at once and no NextAction follows.
        Clinic.SetActive(false);
    }


    IEnumerator NextCheckpointWait()
    {
        yield return new WaitForSeconds(3);
        Clinic.SetActive(false);
        // Loading is optional; each toggle is skipped when it is not assigned.
        if(Loading != null)
        {
        Loading.OpenCloseObjectAnimation();

        }
        StartCoroutine(NextCheckpointLoadingWait());
    }

    IEnumerator NextCheckpointLoadingWait()
    {
        yield return new WaitForSeconds(2f);
        if (Loading != null)
        {

            // The second toggle pairs with the one in NextCheckpointWait, 2 seconds earlier.
            Loading.OpenCloseObjectAnimation();
        }
        MiniMap.GetComponent<Canvas>().enabled = true;
        // Hands control to the current scenario's next step, after the minimap canvas is back on.
        CurrentScenario.GetComponent<QuestionAnswer>().NextAction.Invoke();
    }
    public void ManualReset()
    {
        // Allows one reset per 3 seconds of scaled time; presses at 0 and 1 seconds give one
        // reset, and a press at 3 seconds gives another.
        if (ResetAvailable)
        {
            CurrentActiveCar.GetComponent<EVP.VehicleStandardInput>().ResetVehcileManual();
            ResetAvailable = false;
            StartCoroutine(ResetWait());

        }

        
    }

    IEnumerator ResetWait()
    {
        yield return new WaitForSeconds(3);
        ResetAvailable = true;
    }


    public void ChangePosition(Transform position)
    {
        Character.transform.position = position.position;
    }

    public void HumanAnimationPlay( GameObject obj)
    {
        obj.GetComponent<Animator>().SetBool("Work", true);
    }

    public void HumanAnimationEnd(GameObject obj)
    {
        obj.GetComponent<Animator>().SetBool("Work", false);
    }

    public void OpenThirdPerson()
    {
        ThirdPersonCam.SetActive(true);
        Character.SetActive(true);
    }

    public void CloseThirdPerson()
    {
        ThirdPersonCam.SetActive(false);
        Character.SetActive(false);
    }

    public void HintHelp()
    {
        foreach (var btn in ClinicBtn)
        {
            // Only buttons whose number matches the correct answer start their scale tween;
            // HintClose resets and stops the tween on every button.
            if (btn.GetComponentInChildren<TextNumber>().number == CorrectMedicineNumber)
            {
                btn.GetComponent<TweenScale>().enabled = true;
            }
        }
    }

    public void HintClose()
    {
        foreach (var btn in ClinicBtn)
        {
            btn.GetComponent<TweenScale>().ResetToBeginning();
            btn.GetComponent<TweenScale>().enabled = false;
        }
    }

    public void OpenCloseGrab()
    {
        if (grabbing)
        {
            grabbing = false;
            foreach (var trig in GrabPoint)
            {
                trig.SetActive(false);
            }
        }
        else
        {
            foreach (var trig in GrabPoint)
            {
                trig.SetActive(true);
            }
            grabbing = true;
        }
    }
}
