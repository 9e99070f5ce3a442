/*
 * Builds each scene in code. Register maps build index 0 to the menu builder and indices 1 and 2
 * to one shared level builder, and the host calls the matching builder when that index loads. Each
 * builder creates objects with Make, MakeButton and Panel, adds the game's components, and assigns
 * their fields and event listeners directly. The host builds with its building flag set, so no
 * Awake or OnEnable runs until the builder returns. After that, only the objects that are active
 * at that moment are woken.
 */
using System.Linq;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the game's scenes in code, as Unity would load them from scene files: the menu as build
/// index 0 ("MainMenu") and the level scene as 1 and 2, every field wired before any script runs.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Host.RegisterScene(0, "MainMenu", Menu);
        // Scenes 1 and 2 use the same builder, so both contain the same ten level holders and the
        // same clinic scenario under Level 1.
        Host.RegisterScene(1, "Levels 1", Level);
        Host.RegisterScene(2, "Levels 2", Level);
    }

    /// <summary>
    /// With active set to false, the object is created already switched off. The host's wake after
    /// the build skips it, and its scripts get no Awake until something activates it.
    /// </summary>
    public static GameObject Make(string name, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.parent = parent.transform;
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// The Image sits on the same object as the Button. The Button is returned, so callers use
    /// .gameObject when they need the object.
    /// </summary>
    public static Button MakeButton(string name, GameObject parent, bool active = true)
    {
        var button = Make(name, parent, active).AddComponent<Button>();
        button.gameObject.AddComponent<Image>();
        return button;
    }

    static void Menu()
    {
        var ui = Make("UIController").AddComponent<UIController>();
        ui.gameObject.AddComponent<MainMenuController>();
        var mainMenu = Make("MainMenu");
        var mainCam = Make("MainCam");
        mainCam.AddComponent<Camera>();
        mainCam.AddComponent<DepthOfField>();
        var levelSelection = Make("LevelSelection", null, false);
        levelSelection.AddComponent<EasyTween>();
        var loading = Make("Loading", null, false);
        var load = loading.AddComponent<Load>();
        (load.LevelSelection, load.Loading, load.mainmenu) = (levelSelection, loading, mainMenu);

        var animate = mainMenu.AddComponent<MainMenuAnimate>();
        // The three menu buttons are created as inactive children of MainMenu, and each gets an
        // EasyTween after the array is built.
        animate.MainMenuBtn = new[] { "Play", "RateUs", "More" }.Select(n => MakeButton(n, mainMenu, false).gameObject).ToArray();
        foreach (var button in animate.MainMenuBtn) button.AddComponent<EasyTween>();
        (animate.LevelSelection, animate.Loading, animate.MainCam) = (levelSelection, loading, mainCam);

        var levels = levelSelection.AddComponent<LevelSelectionAnimate>();
        // These are ten buttons named LevelBtn 1 to LevelBtn 10. LevelCompletion holds the same
        // objects without the first, so its index 0 is LevelBtn 2. Only LevelBtn 1 is left
        // interactable.
        levels.LevelSelectionBtn = Enumerable.Range(1, 10).Select(i => MakeButton("LevelBtn " + i, levelSelection, false).gameObject).ToArray();
        levels.LevelCompletion = levels.LevelSelectionBtn.Skip(1).ToArray();
        foreach (var button in levels.LevelSelectionBtn)
        {
            button.GetComponent<Button>().interactable = button == levels.LevelSelectionBtn[0];
            button.AddComponent<EasyTween>();
        }
        levels.MainCam = mainCam;

        (ui.MainMenu, ui.Loading, ui.LevelSelection, ui.LevelSelectionAnimate) = (mainMenu, loading, levelSelection, levelSelection);
        ui.RateUsPopUp = Make("RateUsPopUp", null, false);
        // The lambda reads ui.RateUsPopUp only when it is invoked, so it hides whichever popup is
        // assigned at that time.
        ui.NotNow_Trigger.AddListener(() => ui.RateUsPopUp.SetActive(false));
    }

    static void Level()
    {
        var gm = Make("GameManager").AddComponent<GameManager>();
        var ui = Make("UIController").AddComponent<UIController>();
        var playerUI = Make("PlayerUI");
        // The character is tagged Player and put on layer 8 before its controller, Animator and
        // PickObjects are added.
        var character = Make("Character");
        (character.tag, character.layer) = ("Player", 8);
        character.AddComponent<vTopDownController>();
        character.AddComponent<Animator>();
        var pick = character.AddComponent<PickObjects>();
        pick.RightHand = Make("RightHand", Make("HandHolder", character));
        pick.CarBTN = MakeButton("CarBTN", playerUI, false);
        pick.Spray = MakeButton("Spray", playerUI, false);
        pick.SummaryText = Make("Summary", playerUI).AddComponent<Text>();
        pick.Arrow = Make("Arrow", character);
        pick.Arrow.AddComponent<LookAt>();
        var thirdPersonCam = Make("ThirdPersonCam");
        thirdPersonCam.AddComponent<Camera>();
        var mainCam = Make("MainCam");
        mainCam.AddComponent<SmoothFollow>();
        Make("Camera", mainCam).AddComponent<Camera>().enabled = false;
        var miniMap = Make("MiniMap");
        miniMap.AddComponent<Canvas>();
        var map = miniMap.AddComponent<bl_MiniMap>();
        (map.m_Target, map.PlayerCamera) = (character, thirdPersonCam);
        Make("MiniMapCamera", miniMap).AddComponent<Camera>();
        // Loading here is the EasyTween on an inactive object, not the object itself. Both
        // GameManager and QuestionAnswer receive it.
        var loading = Make("Loading", null, false).AddComponent<EasyTween>();

        var clinic = Make("Clinic", null, false);
        var question = Make("Question", clinic).AddComponent<Text>();
        // StartInStarting is set to false before WriteMyText can wake, because the clinic object
        // is inactive.
        question.gameObject.AddComponent<WriteMyText>().StartInStarting = false;
        gm.ClinicBtn = new[] { "Answer A", "Answer B" }.Select(n => MakeButton(n, clinic)).ToArray();
        // Each answer button gets a child named Label that holds a Text. The answers array keeps
        // these labels in button order and later becomes QuestionAnswer.ButtonText.
        var answers = gm.ClinicBtn.Select(b => Make("Label", b.gameObject).AddComponent<Text>()).ToArray();
        for (int i = 0; i < 2; i++)
        {
            // A disabled TweenScale goes on each button and a TextNumber goes on each label.
            // Program finds the correct button through that TextNumber.
            gm.ClinicBtn[i].gameObject.AddComponent<TweenScale>().enabled = false;
            answers[i].gameObject.AddComponent<TextNumber>();
        }
        (gm.Character, gm.ThirdPersonCam, gm.MainCam, gm.PlayerUI, gm.MiniMap, gm.Clinic, gm.Loading) = (character, thirdPersonCam, mainCam, playerUI, miniMap, clinic, loading);
        gm.MedicineCorrectOrder = new[] { "Paracetamol", "Ibuprofen", "Antibiotic", "Cough Syrup" };
        (gm.AllKilledComplete, gm.MissionsTotal) = (true, 1);

        ui.Winner = Panel("Winner");
        ui.Objective = Panel("Objective");
        ui.GameOver = Panel("GameOver");
        var pause = Panel("Pause").GetComponent<EasyTween>();
        // Unlike the panels above, LoadingNextMission is created active, and UIController receives
        // both the object and its EasyTween.
        ui.LoadingNextMissionImage = Make("LoadingNextMission");
        ui.LoadingImage = ui.LoadingNextMissionImage.AddComponent<EasyTween>();
        ui.MiniMap = miniMap;
        ui.GameOverMenu.AddListener(ui.GameOver.GetComponent<EasyTween>().OpenCloseObjectAnimation);
        ui.ObjectiveComplete_Trigger.AddListener(ui.Objective.GetComponent<EasyTween>().OpenCloseObjectAnimation);
        ui.PausePlayer_Events.AddListener(pause.OpenCloseObjectAnimation);
        ui.ResumePlayer_Events.AddListener(pause.OpenCloseObjectAnimation);

        var levels = Make("SceneController");
        levels.AddComponent<SceneController>();
        // This creates holders Level 1 to Level 10 under SceneController. FindChild below depends
        // on the name Level 1 made here.
        for (int i = 1; i <= 10; i++) Make("Level " + i, levels);

        var scenario = Make("Clinic Scenario", levels.transform.FindChild("Level 1").gameObject);
        var patient = Make("WalkingPatient", scenario);
        patient.AddComponent<Animator>();
        patient.AddComponent<PlayAnimationScript>();
        var quiz = scenario.AddComponent<QuestionAnswer>();
        (quiz.WalkingPatient, quiz.Clinic, quiz.UIPlayer, quiz.QuestionText, quiz.Loading, quiz.ButtonText, quiz.MiniMap) = (patient, clinic, playerUI, question, loading, answers, miniMap);
        (quiz.PatientQuestion, quiz.CorrectMedicineNumber) = ("Doctor, I have a high fever.", 0);
        quiz.NextAction.AddListener(gm.MissionIncrement);
    }

    /// <summary>
    /// Every panel starts inactive and has an EasyTween, which the UnityEvent listeners above open
    /// and close.
    /// </summary>
    static GameObject Panel(string name)
    {
        var panel = Make(name, null, false);
        panel.AddComponent<EasyTween>();
        return panel;
    }
}
