using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: plays Unity's part as host. It loads the menu scene and plays one session, from the
/// menu to a won clinic level and back to the level selection, printing what the player would see.
/// </summary>
public static class Program
{
    /// <summary>
    /// Show looks up these names at each stage and lists, in this fixed order, the ones that
    /// currently exist.
    /// </summary>
    static readonly string[] Panels = { "MainMenu", "Play", "LevelSelection", "Loading", "RateUsPopUp", "Level 1", "Level 2", "Clinic", "Winner", "LoadingNextMission" };
    static bool ok = true;

    public static int Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Host.Run(0.1f);
        Show("The menu opens", GameObject.Find("Play") != null);

        GameObject.Find("MainMenu").GetComponent<MainMenuAnimate>().PlayGame();
        Host.Run(11f);
        Show("Play pressed, 11 s later", GameObject.Find("LevelSelection") != null && GameObject.Find("MainMenu") == null);

        GameObject.Find("UIController").GetComponent<UIController>().LevelSelected(1);
        Host.Run(6.6f);
        Show("Level 1 picked, 6.6 s later", Application.loadedLevel == 1 && GameObject.Find("Level 1") != null);

        Host.Run(8f);
        var gm = GameObject.Find("GameManager").GetComponent<GameManager>();
        // The right answer is the clinic button whose child TextNumber holds the same number as
        // GameManager.CorrectMedicineNumber.
        var right = gm.ClinicBtn.First(b => b.GetComponentInChildren<TextNumber>().number == gm.CorrectMedicineNumber);
        Show("The patient asks: " + GameObject.Find("Question").GetComponent<UnityEngine.UI.Text>().text + " The player presses " + right.GetComponentInChildren<UnityEngine.UI.Text>().text, true);
        gm.CheckAnswer(right.gameObject);
        Host.Run(7.1f);
        Show("The level is won", GameObject.Find("Winner") != null && PlayerPrefs.GetInt("LevelsUnlocked") == 2);
        Host.Run(2f);
        Show("Time freezes: timeScale " + Time.timeScale, Time.timeScale == 0);

        GameObject.Find("UIController").GetComponent<UIController>().NextLoading();
        // With timeScale at 0 the host's scaled clock stops, so the scene load checked next can
        // only come from a realtime wait or from no wait at all.
        Host.Run(4.2f);
        Show("Next pressed, 4.2 s later", Application.loadedLevel == 0 && GameObject.Find("LevelSelection") != null && GameObject.Find("RateUsPopUp") != null);
        return ok ? 0 : 1;
    }

    static void Show(string step, bool expected)
    {
        ok &= expected;
        var shown = Panels.Where(p => GameObject.Find(p) != null);
        Console.WriteLine($"== {step}{(expected ? "" : " (NOT AS EXPECTED)")} | scene {Application.loadedLevel} | shown: {string.Join(", ", shown)} | LevelsUnlocked {PlayerPrefs.GetInt("LevelsUnlocked", 1)}");
    }
}
