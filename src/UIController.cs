/*
 * Drives the menu and in-level UI. Button handlers toggle panels, fire UnityEvents wired in the
 * inspector, and freeze or restore both Time.timeScale and the character controller's own
 * timeScale. Scenes load through short coroutines. Returning from a level relies on the static
 * BackFromGame flag: it outlives the scene load, and FixedUpdate in the menu scene picks it up to
 * open level selection. PlayerPrefs keep the chosen level and whether the rate prompt was
 * answered.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Net.NetworkInformation;
using Invector.CharacterController;
using UnityEngine.Events;
using System.Threading;

public class UIController : MonoBehaviour {

	[System.Serializable]
	public class TriggerEvents : UnityEvent { }

	[Space(10)]
	public static bool BackFromGame=false;
	[HeaderAttribute("UI Components")]
	public GameObject MainMenu;
	public GameObject Loading;
	public GameObject LevelSelection;
	public GameObject Winner;
	public GameObject Objective;
	public GameObject GameOver;
	public GameObject LevelSelectionAnimate;
	public GameManager Gm;

	[HeaderAttribute("Trigger Events")]
	public TriggerEvents ObjectiveComplete_Trigger;
	public TriggerEvents NotNow_Trigger;
	public TriggerEvents GameOverMenu;
	public TriggerEvents PausePlayer_Events;
	public TriggerEvents ResumePlayer_Events;
	public TriggerEvents Level_Success;

	[Space(10)]
	public GameObject Timer;
	public Text DescriptionText;
	public EasyTween LoadingImage;
    public GameObject SummaryPointsBar;
	static int count=0;
    public GameObject MiniMap;
    public Button OkayButton;
    bool RateOption = false;
	public bool UIOption=true;
    public GameObject RateUsPopUp;
	public GameObject LoadingNextMissionImage;


	void FixedUpdate()
	{
		if(BackFromGame)
		{
			MainMenu.SetActive(false);
			Loading.SetActive(false);
			LevelSelection.SetActive(true);
			LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
			BackFromGame=false;
			MainMenu.GetComponent<MainMenuAnimate>().MainMenuAnimation();
            // An odd stored level, such as 3, arms the rating prompt; an even one, such as 4, does
            // not.
            if(PlayerPrefs.GetInt("Level")%2==1)
            {
                RateOption = true;
            }
        }
        // Shown at most once per arming, and never again after RateUs stores 1 under the RateUs
        // key.
        if (RateOption && PlayerPrefs.GetInt("RateUs") == 0)
        {
            RateOption = false;
            RateUsPopUp.SetActive(true);
        }
	}
		

	public	void GameOverScreen()
	{
		// Only the character controller is frozen here; Time.timeScale is left unchanged.
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=0;
		GameOverMenu.Invoke();
		MiniMap.GetComponent<Canvas>().enabled=false;
	}

	public void NotNow(){
		NotNow_Trigger.Invoke();
    }

	public void PlayGame () {
		StartCoroutine(PlayGameWaiting());
    }
    IEnumerator PlayGameWaiting()
    {
        yield return new WaitForSeconds(1f);
        MainMenu.SetActive(false);
        LevelSelection.SetActive(true);
    }
	public void NextLoading () {
		// Level 10 takes the finish path, with no interstitial; it clears isSecondLoad instead of
		// setting DirectLS.
		if(MainMenuController.currentLevel==10)
		{
			StartCoroutine("GameFinishLoading");
		}
		else{
			StartCoroutine("Co_Loading");

		}
    }

    /// <summary>
    /// Realtime waits keep this sequence running even when Time.timeScale is 0. The interstitial is
    /// requested after two seconds, and scene 0 loads two seconds later with DirectLS set for the
    /// menu scene to read.
    /// </summary>
    public IEnumerator Co_Loading()
    {
			LoadingNextMissionImage.SetActive(true);
		yield return new WaitForSecondsRealtime(2f);
		StartCoroutine(Consoli_Loading1());
		yield return new WaitForSecondsRealtime(2f);
		
		MainMenuController.DirectLS = true;	
		SceneManager.LoadScene(0);

	}
	IEnumerator Consoli_Loading1()
	{
		
		yield return new WaitForSeconds(0f);
		
		ConsoliAds.Instance.ShowInterstitial(1);
			
			
		
		
		Debug.Log("Loading 1");
	
	}
	public IEnumerator GameFinishLoading()
	{
		yield return new WaitForSecondsRealtime(1f);
			LoadingNextMissionImage.SetActive(true);
		MainMenuController.isSecondLoad=false;
		yield return new WaitForSecondsRealtime(3f);
		SceneManager.LoadScene(0);
	}

	public void Continue () {

		// LoadScene takes effect after the current frame, so BackFromGame, set after the call, is
		// already true when the menu scene's FixedUpdate first runs.
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=1  ;
        print("complete");
		Time.timeScale = 1f;
        SceneManager.LoadScene("MainMenu");
		BackFromGame=true;
       
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=APP_ID_PLACEHOLDER");
        PlayerPrefs.SetInt("RateUs", 1);
        RateUsPopUp.SetActive(false);
    }
    public void MoreBtn()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=DEVELOPER_ID_PLACEHOLDER");
    }
    public void MainMenuScene()
	{
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=1  ;
		StartCoroutine(MainMenuWait());
	}

	IEnumerator MainMenuWait()
	{
        yield return new WaitForSeconds(0f);
		SceneManager.LoadScene(0);
	}
	public void Back()
	{
		// Level selection plays its closing tween now. The panels swap only after two seconds,
		// when the main menu animation replays with Starter cleared.
		MainMenu.SetActive(false);
		LevelSelection.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		StartCoroutine(BackWait());
    }
    IEnumerator BackWait()
    {
        yield return new WaitForSeconds(2f);
        MainMenu.SetActive(true);
        LevelSelection.SetActive(false);
		MainMenu.GetComponent<MainMenuAnimate>().Starter=false;
		MainMenu.GetComponent<MainMenuAnimate>().MainMenuAnimation();
    }

	public	void PausePlayer()
	{
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=0;
		// Both clocks stop here; ResumingPlayer sets both back to 1 and re-enables the minimap
		// canvas that is hidden below.
		Time.timeScale=0;
        PausePlayer_Events.Invoke();
		MiniMap.GetComponent<Canvas>().enabled=false;
        StartCoroutine(Pause_Ad());
        ConsoliAds.Instance.ShowInterstitial(3);
	}

    IEnumerator Pause_Ad()
    {
        yield return new WaitForSeconds(0f);
		
		
			Debug.Log("Pause Ad");
    }
	public	void ResumingPlayer()
	{
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=1;
		Time.timeScale=1;
		ResumePlayer_Events.Invoke();
		MiniMap.GetComponent<Canvas>().enabled=true;
	}

	//UI Button 
	public void Retry () {
		// Time scales are reset before the wait because WaitForSeconds counts scaled time and
		// would never finish while Time.timeScale is 0 after a pause.
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=1;
		Time.timeScale = 1f;
        StartCoroutine(RetryWait());
        

    }
    IEnumerator RetryWait()
    {
       
        yield return new WaitForSeconds(1f);
        Application.LoadLevel(Application.loadedLevel);
    }

	public void LevelSelected(int itemVal) {
		// FixedUpdate later checks this stored level for odd parity after the player returns from
		// a game.
		PlayerPrefs.SetInt("Level", itemVal);
		MainMenuController.currentLevel = itemVal;
		LevelSelectionAnimate.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		StartCoroutine(Loader());
	
    }

    public void RewardedVideoWatch()
    {
        StartCoroutine(UnlockE());
    }
   
IEnumerator UnlockE()
    {
        yield return new WaitForSeconds(1f);
      
    }

    public void Reset () {
       

      
    }

	IEnumerator Loader(){
		// Level selection stays active for half a second while its tween runs, then gives way to
		// the loading panel.
		yield return new WaitForSeconds(0.5f);
		LevelSelection.SetActive(false);
        Loading.SetActive(true);
	}
    

    void Start()
    {

		// GameManager is looked up only outside scene 0. In scene 0, Gm keeps whatever the
		// inspector assigned, and every method that reads Gm.Character depends on that.
		if(Application.loadedLevel!=0)
			Gm = GameObject.Find ("GameManager").GetComponent<GameManager> ();
	     Time.timeScale = 1f;
		 if(LoadingNextMissionImage!=null)
		 LoadingNextMissionImage.SetActive(false);
	

		 // VideosWatched is overwritten with 2 each time this component starts.
		 PlayerPrefs.SetInt("VideosWatched",2);

        if(Application.loadedLevel!=0)
		Gm.Character.GetComponent<vThirdPersonController>().timeScale=1;
	

      
		
		if (Objective != null) {
			Objective.SetActive(true);
			Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation();
		}
       
    }
    public void ObjectiveOkay()
    {
        // Re-enables the minimap canvas that GameOverScreen and PausePlayer turn off.
        ObjectiveComplete_Trigger.Invoke();
        MiniMap.GetComponent<Canvas>().enabled = true;

    }
 
  

	// Update is called once per frame
	void Update () {

    }
}
