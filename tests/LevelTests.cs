/*
 * Exercises level-scene behaviour through the GameTest helpers. Each test loads scene 1 or 2,
 * drives components directly, advances simulated time with Run, and checks which objects are
 * shown, the time scales, PlayerPrefs and Log output. Many steps are split just before and just
 * after a delay in the game, so the paired asserts fix both the earliest and the latest moment
 * something happens. Controller looks up the character's vThirdPersonController anew on each
 * access, which matters once Retry has reloaded the scene.
 */
using System.Collections.Generic;
using EVP;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelTests : GameTest
{
    static vThirdPersonController Controller => Find<vThirdPersonController>("Character");

    [Fact]
    public void LevelStartsWithTheObjectiveAndOkayShowsTheMinimap()
    {
        Load(1);
        var ui = Find<UIController>("UIController");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal((1024, 576, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Same(ui, Gm.UI);
        Assert.Same(Gm, ui.Gm);
        Assert.True(!Shown("LoadingNextMission") && Shown("Objective"));
        var canvas = Find<Canvas>("MiniMap");
        // Disabling the minimap first means the later enabled check proves that ObjectiveOkay
        // turns it on, rather than showing that it was never off.
        canvas.enabled = false;
        ui.ObjectiveOkay();
        Assert.True(!Shown("Objective") && canvas.enabled);
    }

    [Fact]
    public void IntroCameraFiresItsEventsAroundTheLoading()
    {
        Load(1);
        var intro = Make("Intro").AddComponent<CameraAnimation>();
        var events = new List<string>();
        intro.GameBegin_Trigger.AddListener(() => events.Add("begin"));
        intro.GameBetween_Trigger.AddListener(() => events.Add("between"));
        intro.GameFinish_Trigger.AddListener(() => events.Add("finish"));
        (intro.Loading, intro.TimerToCam) = (Gm.Loading, 2);
        intro.Tyres = new[] { Make("Tyre") };
        // The tyre's tween starts disabled, so the final assert shows that PlayTween is what
        // enables it.
        intro.Tyres[0].AddComponent<TweenRotation>().enabled = false;
        // With TimerToCam at 2, begin and between have fired within this first second. Loading is
        // shown two seconds later and closed one second after that, and finish then becomes the
        // third event.
        Run(1.02f);
        Assert.Equal(new[] { "begin", "between" }, events);
        Run(2f);
        Assert.True(Shown("Loading"));
        Run(1f);
        Assert.False(Shown("Loading"));
        Assert.Equal("finish", events[2]);
        intro.PlayTween();
        Assert.True(intro.Tyres[0].GetComponent<TweenRotation>().enabled);
    }

    [Fact]
    public void CameraLoadingWaitRevealsSkipOrClosesTheLoading()
    {
        Load(1);
        var skip = Scenes.MakeButton("Skip", null);
        var label = Make("Label", skip.gameObject).AddComponent<Text>();
        (skip.interactable, label.enabled, skip.GetComponent<Image>().enabled) = (false, false, false);
        // Reveal and Close start inactive and are activated together below, so both waits begin at
        // the same moment.
        var reveal = Make("Reveal", null, false).AddComponent<CameraLoadingWait>();
        (reveal.SkipBtn, reveal.InteractableChange, reveal.WaitingTime) = (skip, true, 1);
        var close = Make("Close", null, false).AddComponent<CameraLoadingWait>();
        close.Loading = Gm.Loading;
        // Opens the loading so the Close waiter has something to close; Close has no SkipBtn, so
        // it only takes the closing path.
        Gm.Loading.OpenCloseObjectAnimation();
        reveal.gameObject.SetActive(true);
        close.gameObject.SetActive(true);
        Run(1f);
        Assert.True(skip.interactable && label.enabled && skip.GetComponent<Image>().enabled);
        Run(1f);
        Assert.False(Shown("Loading"));
        // When the loading has closed, the Close object itself is still active, and it disappears
        // one second later.
        Assert.True(Shown("Close"));
        Run(1f);
        Assert.False(Shown("Close"));
    }

    [Fact]
    public void LastMissionWinsTheLevelAndFreezesTime()
    {
        // With currentLevel 1, a single MissionIncrement wins, as the Winner check below shows.
        Load(1, level: 1);
        var success = Counter(Find<UIController>("UIController").Level_Success);
        Gm.MissionIncrement();
        // 1.98 s and then 0.02 s bracket the two-second delay before the win screen appears.
        Run(1.98f);
        Assert.False(Shown("Winner"));
        Run(0.02f);
        Assert.True(Shown("Winner"));
        Assert.Equal(1, success());
        Assert.True(Controller.LockMovement);
        // Winning level 1 raises LevelsUnlocked to 2.
        Assert.Equal(2, PlayerPrefs.GetInt("LevelsUnlocked"));
        Assert.False(Find<Canvas>("MiniMap").enabled);
        Assert.Equal(1, Time.timeScale);
        // At the win itself timeScale is still 1; time is frozen only after two more seconds,
        // together with the logged line.
        Run(2f);
        Assert.Contains("interstitial 4", Log.ToString());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, Controller.timeScale);
    }

    [Fact]
    public void BoxesGateTheWinAndReplayingAnOlderLevelKeepsTheUnlocks()
    {
        PlayerPrefs.SetInt("LevelsUnlocked", 5);
        Load(1);
        // With TotalBoxes at 2, this first MissionIncrement does not win, because only one box has
        // been counted.
        Gm.TotalBoxes = 2;
        var boxes = Counter(Gm.Boxes_Trigger);
        Gm.BoxesIncrement();
        Gm.MissionIncrement();
        Run(2.1f);
        Assert.False(Shown("Winner"));
        Gm.BoxesIncrement();
        // Three increments overshoot TotalBoxes, yet Boxes_Trigger has fired only once in total,
        // not once per increment.
        Gm.BoxesIncrement();
        Assert.Equal(1, boxes());
        Gm.MissionIncrement();
        Run(2.1f);
        Assert.True(Shown("Winner"));
        // A stored value of 5 is not lowered by winning level 3, the default level for Load.
        Assert.Equal(5, PlayerPrefs.GetInt("LevelsUnlocked"));
    }

    [Fact]
    public void GameOverScoreShowsGameOverOnlyOnceAllKilledComplete()
    {
        Load(1);
        Gm.GameOverTotal = 2;
        // While AllKilledComplete is false, reaching GameOverTotal shows nothing; only an
        // increment that arrives after the flag is true shows GameOver.
        Gm.AllKilledComplete = false;
        Gm.GameOverIncrement();
        Gm.GameOverIncrement();
        Run(2.1f);
        Assert.False(Shown("GameOver"));
        Gm.AllKilledComplete = true;
        Gm.GameOverIncrement();
        Run(2f);
        Assert.True(Shown("GameOver") && Controller.LockMovement && !Find<Canvas>("MiniMap").enabled);
        Run(2f);
        Assert.Contains("interstitial 4", Log.ToString());
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void GameOverScreenStopsThePlayer()
    {
        Load(1);
        Find<UIController>("UIController").GameOverScreen();
        Assert.True(Controller.timeScale == 0 && Shown("GameOver") && !Find<Canvas>("MiniMap").enabled);
    }

    [Fact]
    public void TimerShowsMinutesAndSecondsAndRunsOutOnce()
    {
        Load(1);
        var timer = Make("Timer").AddComponent<Timer>();
        (timer.timerText, timer.Level_clockTime) = (Make("Clock").AddComponent<Text>(), 125.72f);
        var over = Counter(timer.Time_Over);
        Run(0.02f);
        // 125.72 s is shown as 02:05, two whole minutes and five whole seconds, with the fraction
        // dropped.
        Assert.Equal("02:05", timer.timerText.text);
        timer.Level_clockTime = 0.05f;
        // 0.05 s runs out inside the 0.2 s step; Time_Over fires exactly once and the text reads
        // 00:00.
        Run(0.2f);
        Assert.Equal(1, over());
        Assert.Equal("00:00", timer.timerText.text);
    }

    [Fact]
    public void PauseFreezesAndResumeRestores()
    {
        Load(1);
        var ui = Find<UIController>("UIController");
        ui.PausePlayer();
        Assert.Equal((0f, 0f), (Time.timeScale, Controller.timeScale));
        Assert.True(Shown("Pause") && !Find<Canvas>("MiniMap").enabled);
        Assert.Contains("interstitial 3", Log.ToString());
        ui.ResumingPlayer();
        Assert.Equal((1f, 1f), (Time.timeScale, Controller.timeScale));
        Assert.True(!Shown("Pause") && Find<Canvas>("MiniMap").enabled);
    }

    [Fact]
    public void RetryAndMainMenuLeaveAFrozenLevel()
    {
        Load(2);
        // Keeps the old GameManager so the null check below can show that Retry really reloaded
        // the scene; Unity's == reports a destroyed object as null.
        var gm = Gm;
        Time.timeScale = 0;
        Find<UIController>("UIController").Retry();
        // Retry restores both time scales at once, before the reload completes about a second
        // later.
        Assert.Equal((1f, 1f), (Time.timeScale, Controller.timeScale));
        Run(1.02f);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(gm == null && Gm != null);
        Time.timeScale = 0;
        Find<UIController>("UIController").MainMenuScene();
        Run(0.04f);
        Assert.Equal(0, Application.loadedLevel);
    }

    [Theory]
    [InlineData(3)]
    [InlineData(10)]
    public void NextLoadingReturnsToTheMenu(int level)
    {
        Load(1, level);
        Time.timeScale = 0;
        MainMenuController.isSecondLoad = true;
        Find<UIController>("UIController").NextLoading();
        Run(1f);
        Assert.True(Shown("LoadingNextMission"));
        // For level 10, isSecondLoad is cleared, nothing with interstitial 1 is logged, and the
        // return lands on the main menu instead of level selection.
        Assert.Equal(level != 10, MainMenuController.isSecondLoad);
        Run(1.04f);
        Assert.Equal(level != 10, Log.ToString().Contains("interstitial 1"));
        Run(2.04f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal(level != 10, Shown("LevelSelection"));
        Assert.Equal(level == 10, Shown("MainMenu"));
    }

    [Fact]
    public void LoadingAdsUnfreezesThenContinuesToTheLevelSelection()
    {
        Load(1);
        Time.timeScale = Controller.timeScale = 0;
        Make("LoadingAds").AddComponent<LoadingAdsScript>();
        Run(0.02f);
        Assert.Equal((1f, 1f), (Time.timeScale, Controller.timeScale));
        // About six seconds after unfreezing, the script moves on to scene 0 with level selection
        // open.
        Run(6.02f);
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shown("LevelSelection"));
    }

    [Fact]
    public void ManualResetRightsTheCarAtMostOnceInThreeSeconds()
    {
        Load(1);
        var car = Make("Car");
        car.AddComponent<Rigidbody>().velocity = new Vector3(0, 0, 5);
        car.AddComponent<VehicleStandardInput>();
        Gm.CurrentActiveCar = car;
        // A tilted car is righted so that only its yaw of 90 remains, and its velocity is zeroed.
        car.transform.rotation = Quaternion.Euler(30, 90, 10);
        Gm.ManualReset();
        Near(new Vector3(0, 90, 0), car.transform.eulerAngles);
        Near(Vector3.zero, car.GetComponent<Rigidbody>().velocity);
        car.transform.rotation = Quaternion.Euler(30, 90, 10);
        // 2.9 s after a reset, a second call leaves the tilt in place; at 3.0 s a call rights the
        // car again.
        Run(2.9f);
        Gm.ManualReset();
        Near(new Vector3(30, 90, 10), car.transform.eulerAngles);
        Run(0.1f);
        Gm.ManualReset();
        Near(new Vector3(0, 90, 0), car.transform.eulerAngles);
    }
}
