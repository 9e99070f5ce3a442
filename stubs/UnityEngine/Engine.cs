// Stand-in for Unity's static engine services (Time, Screen, Application, Debug, PlayerPrefs,
// Input, Gizmos, SceneManager), yield instructions and attributes, written for this project from
// what its scripts call. There is no renderer, browser or window: those calls print what they do.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time => (float)Host.time;
    }

    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        public static bool fullScreen { get; private set; }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Application
    {
        public static int loadedLevel => Host.loadedLevel;

        public static void LoadLevel(int index) => SceneManagement.SceneManager.LoadScene(index);

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);

        public static void CaptureScreenshot(string filename, int superSize) => Debug.Log("CaptureScreenshot " + filename + " x" + superSize);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory for the process.</summary>
    public static class PlayerPrefs
    {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out var value) ? value : defaultValue;

        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public enum KeyCode { B, K }

    public static class Input
    {
        /// <summary>True during the frame after the host presses the key.</summary>
        public static bool GetKeyDown(KeyCode key) => Host.keysDown.Contains(key);
    }

    /// <summary>Nothing is drawn: there is no renderer.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static Matrix4x4 matrix;

        public static void DrawRay(Vector3 from, Vector3 direction) { }

        public static void DrawCube(Vector3 center, Vector3 size) { }
    }

    /// <summary>Waits scaled time: it stalls while Time.timeScale is 0.</summary>
    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height) { }
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>A load happens at the end of the frame.</summary>
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;

        public static void LoadScene(string sceneName) => Host.pendingScene = Host.scenes.FindIndex(s => s.name == sceneName);
    }
}
