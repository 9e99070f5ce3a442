/*
 * Covers the main-menu scene, scene 0, and the flow into and out of levels: play and back
 * animations, level selection with buttons gated by the unlock count, continue and rate-us
 * handling, and the menu's decorative components. Each case loads scene 0 or 1, advances time in
 * steps placed around the game's delays, and checks which named objects are shown along with
 * PlayerPrefs keys and Log lines.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void PlayShowsTheLevelSelectionAfterTheLoading()
    {
        Load(0);
        Assert.True(Shown("Play"));
        var play = Find<Button>("Play");
        Find<MainMenuAnimate>("MainMenu").PlayGame();
        // PlayGame hides Play and makes it non-interactable at once; four seconds later the button
        // is interactable again and the loading is visible.
        Assert.False(Shown("Play") || play.interactable);
        Run(4f);
        Assert.True(play.interactable && Shown("Loading"));
        Run(6f);
        Assert.True(Shown("LevelSelection") && !Shown("MainMenu"));
        Run(1f);
        Assert.False(Shown("Loading"));
        var levels = Find<LevelSelectionAnimate>("LevelSelection");
        // Each LevelSelectionAnimation call toggles the level buttons, so starting hidden they go
        // hidden, shown, hidden, shown.
        foreach (var shown in new[] { false, true, false, true })
        {
            Assert.All(levels.LevelSelectionBtn, b => Assert.Equal(shown, b.activeInHierarchy));
            levels.LevelSelectionAnimation();
        }
    }

    [Theory]
    [InlineData(5, 1, 3)]
    [InlineData(2, 2, 11)]
    public void PickedLevelLoadsItsSceneWithOnlyItsChildActive(int level, int scene, int unlocked)
    {
        // The data map level 5 to scene 1 and level 2 to scene 2. An unlock count of 11 exceeds
        // the ten buttons, so all ten become interactable.
        PlayerPrefs.SetInt("LevelsUnlocked", unlocked);
        Load(0);
        var ui = Find<UIController>("UIController");
        ui.PlayGame();
        Run(0.98f);
        Assert.True(Shown("MainMenu"));
        Run(0.02f);
        Assert.False(Shown("MainMenu"));
        Run(0.04f);
        var buttons = Find<LevelSelectionAnimate>("LevelSelection").LevelSelectionBtn.Select(b => b.GetComponent<Button>().interactable);
        // Button i of ten is interactable exactly when i is at most the unlock count: with 3 that
        // is the first three, with 11 all ten.
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i <= unlocked), buttons);
        Assert.DoesNotContain("Exception", Log.ToString());
        ui.LevelSelected(level);
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(level, MainMenuController.currentLevel);
        Run(0.5f);
        Assert.True(!Shown("LevelSelection") && Shown("Loading"));
        Run(6.02f);
        Assert.Equal(scene, Application.loadedLevel);
        // After loading, only the chosen level's object, for example Level 5, is active among the
        // ten Level objects.
        Assert.Equal(new[] { "Level " + level }, Enumerable.Range(1, 10).Select(i => "Level " + i).Where(Shown));
    }

    [Fact]
    public void BackReturnsToTheMenuWithItsButtonsOpen()
    {
        Load(0);
        Find<MainMenuAnimate>("MainMenu").PlayGame();
        Run(10f);
        Find<UIController>("UIController").Back();
        Assert.False(Shown("LevelSelection"));
        // Back hides level selection at once, but MainMenu returns only at 2 s, with Play visible
        // and level selection still hidden.
        Run(1.98f);
        Assert.False(Shown("MainMenu"));
        Run(0.02f);
        Assert.True(Shown("MainMenu") && Shown("Play") && !Shown("LevelSelection"));
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(2, false)]
    public void ContinueOpensTheMenuAtLevelSelectionWithRateUsAfterOddLevels(int level, bool rateUs)
    {
        PlayerPrefs.SetInt("Level", level);
        Load(1, level);
        // Level 1 is won first, and the popup then shows after Continue; level 2 continues without
        // a win, and no popup appears.
        if (rateUs) { Gm.MissionIncrement(); Run(4f); }
        Find<UIController>("UIController").Continue();
        Run(0.04f);
        Assert.DoesNotContain("Exception", Log.ToString());
        Assert.Equal(0, Application.loadedLevel);
        Assert.True(Shown("LevelSelection") && !Shown("MainMenu"));
        Assert.False(UIController.BackFromGame);
        Assert.Equal(rateUs, Shown("RateUsPopUp"));
    }

    [Fact]
    public void RateUsOpensTheStoreOnceAndTheNextReturnShowsNoPopup()
    {
        PlayerPrefs.SetInt("Level", 1);
        MainMenuController.DirectLS = true;
        Load(0);
        // The load consumes DirectLS: it reads true, opens level selection directly, and is then
        // cleared.
        Assert.False(MainMenuController.DirectLS);
        Assert.True(Shown("LevelSelection") && Shown("RateUsPopUp"));
        // NotNow only hides the popup, which returns on the next direct load. RateUs instead
        // stores RateUs as 1, and from then on the popup stays hidden.
        Find<UIController>("UIController").NotNow();
        Assert.False(Shown("RateUsPopUp"));
        MainMenuController.DirectLS = true;
        Load(0);
        Assert.True(Shown("RateUsPopUp"));
        var ui = Find<UIController>("UIController");
        ui.RateUs();
        Assert.Contains("OpenURL https://play.google.com/store/apps/details", Log.ToString());
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(Shown("RateUsPopUp"));
        ui.MoreBtn();
        Assert.Contains("OpenURL https://play.google.com/store/apps/dev", Log.ToString());
        MainMenuController.DirectLS = true;
        Load(0);
        Assert.True(Shown("LevelSelection") && !Shown("RateUsPopUp"));
    }

    [Fact]
    public void ShowcaseCharactersAlternateEveryNineSeconds()
    {
        Load(0);
        var show = Make("Showcase").AddComponent<InstantiateChar>();
        show.Character = new[] { Make("Doctor", null, false), Make("Nurse", null, false) };
        (show.Pos1, show.pos2) = (Make("Pos1"), Make("Pos2"));
        show.pos2.transform.position = new Vector3(4, 0, 0);
        Run(0.02f);
        // The first showcase character is spawned at Pos1, turned 180 degrees about y.
        Assert.Equal(180, GameObject.Find("Doctor(Clone)").transform.eulerAngles.y, 3);
        // Every nine seconds the current clone is destroyed and the other character spawned: Nurse
        // at Pos2, then Doctor again.
        Run(9f);
        Assert.Null(GameObject.Find("Doctor(Clone)"));
        Near(new Vector3(4, 0, 0), GameObject.Find("Nurse(Clone)").transform.position);
        Run(9f);
        Assert.Null(GameObject.Find("Nurse(Clone)"));
        Assert.NotNull(GameObject.Find("Doctor(Clone)"));
    }

    [Fact]
    public void LoadingDecorationsSpinCountAndBlink()
    {
        Load(0);
        var logo = Make("Logo").AddComponent<LogoAnimation>();
        logo.MaterialUse = new Material();
        var spinner = Make("Spinner").AddComponent<RotateLoading>();
        spinner.speed = 75;
        var timer = Make("Percent").AddComponent<LoadingTimer>();
        (timer.Bar, timer.Timer) = (Make("Bar").AddComponent<Slider>(), Make("Label").AddComponent<Text>());
        var blink = Make("Blink").AddComponent<Image>();
        blink.gameObject.AddComponent<DisableMe>();
        timer.Bar.value = 0.42f;
        Run(0.1f);
        Assert.Equal(5, spinner.transform.localEulerAngles.z, 3);
        // The bar value 0.42 is shown as the whole percent 42, and 0.05 as the two digits 05.
        Assert.Equal("42", timer.Timer.text);
        timer.Bar.value = 0.05f;
        Run(0.38f);
        Assert.Equal("05", timer.Timer.text);
        // The blinking Image is still enabled at about 0.48 s, off at 0.5 s, on again by 1.5 s and
        // off by about 1.56 s.
        Assert.True(blink.enabled);
        Run(0.02f);
        Assert.False(blink.enabled);
        Run(1f);
        Assert.True(blink.enabled);
        Run(0.06f);
        Assert.False(blink.enabled);
        // Sampling the logo colour once a second for 40 seconds shows that it is only ever white
        // or black, and that both occur.
        var colors = Enumerable.Range(0, 40).Select(_ => { Run(1f); return logo.MaterialUse.GetColor("_Color"); }).ToList();
        Assert.Contains(Color.white, colors);
        Assert.Contains(Color.black, colors);
        Assert.All(colors, c => Assert.True(c.Equals(Color.white) || c.Equals(Color.black)));
    }
}
