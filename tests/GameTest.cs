/*
 * Serves as the base of every xUnit test class here: the constructor calls Host.Reset and
 * Scenes.Register, clears UIController.BackFromGame and MainMenuController.DirectLS, and points
 * Console output at Log so tests can assert on printed lines. The world state is static and shared
 * between tests, so test parallelization is disabled for the whole assembly.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A reset world with the example's scenes; Log holds what the game printed.</summary>
public abstract class GameTest
{
    protected readonly StringWriter Log = new StringWriter();

    protected GameTest()
    {
        Host.Reset();
        Scenes.Register();
        UIController.BackFromGame = MainMenuController.DirectLS = false;
        Console.SetOut(Log);
    }

    /// <summary>Loads the scene, then runs the frame that starts it.</summary>
    protected static void Load(int scene, int level = 3)
    {
        MainMenuController.currentLevel = level;
        SceneManager.LoadScene(scene);
        Host.Run(0.02f);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void Run(float seconds) => Host.Run(seconds);

    protected static GameObject Make(string name, GameObject parent = null, bool active = true) => Scenes.Make(name, parent, active);

    protected static GameManager Gm => Find<GameManager>("GameManager");

    protected static PickObjects Player => Find<PickObjects>("Character");

    /// <summary>
    /// The listener closure captures a local count and increments it, and the returned reader
    /// reports that count, so each call tells how often e fired after this point.
    /// </summary>
    protected static Func<int> Counter(UnityEvent e)
    {
        int count = 0;
        e.AddListener(() => count++);
        return () => count;
    }

    protected static void Near(Vector3 expected, Vector3 actual) =>
        Assert.True(Vector3.Distance(expected, actual) < 0.01f, $"expected {expected}, got {actual}");
}
