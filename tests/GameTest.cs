using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world with the example's scenes registered, and reads what the
/// game printed (ads, opened pages, screenshots) from Log.
/// </summary>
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

    /// <summary>Loads the scene at the end of one frame, then runs the frame that starts it.</summary>
    protected static void Load(int scene, int level = 3)
    {
        MainMenuController.currentLevel = level;
        SceneManager.LoadScene(scene);
        Host.Run(0.04f);
    }

    protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

    protected static bool Shown(string name) => GameObject.Find(name) != null;

    protected static void Run(float seconds) => Host.Run(seconds);
}
