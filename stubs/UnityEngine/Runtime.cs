// Stands in for the engine's runtime services: Time, Input, Debug, Random, Application, SystemInfo, WWW,
// Sprite and Rect, Camera, Canvas and audio (which plays nothing).
using System;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get { return (float)EngineLoop.now; } }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static System.Collections.Generic.HashSet<KeyCode> keysDown = new System.Collections.Generic.HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogWarning(object message) { Console.Error.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        /// <summary>
        /// NextDouble stays below 1, while Unity's value can also return 1.
        /// </summary>
        public static float value { get { return (float)_random.NextDouble(); } }
        public static int Range(int min, int max) { return max <= min ? min : _random.Next(min, max); }
    }

    public enum SystemLanguage { Chinese, English, ChineseSimplified, ChineseTraditional, Japanese, Korean, Unknown }

    public static class Application
    {
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static string persistentDataPath { get; set; } = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "EVL");
        /// <summary>
        /// Only prints the address to standard output; Unity would open it in a browser.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("Open URL: " + url); }
        /// <summary>
        /// Only prints; unlike Unity's Quit, the process keeps running.
        /// </summary>
        public static void Quit() { Console.WriteLine("Quit"); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return "00000000-0000-0000-0000-000000000000"; } }
        public static string deviceModel { get { return "Host"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public class WWW
    {
        [Obsolete("WWW.EscapeURL is obsolete. Use UnityWebRequest.EscapeURL instead.")]
        public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }
    }

    // A blank placeholder: only its name tells which picture it stands for.
    public class Sprite : Object
    {
        public Rect rect { get; set; } = new Rect(0, 0, 100, 100);
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
    }

    public class Camera : Behaviour
    {
        public static Camera main
        {
            get
            {
                foreach (var go in SceneGraph.objects)
                    if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() is Camera c && c.enabled) return c;
                return null;
            }
        }

        /// <summary>
        /// Both conversions return the point unchanged, where Unity maps it through the camera's
        /// view.
        /// </summary>
        public Vector3 WorldToViewportPoint(Vector3 position) { return position; }
        public Vector3 ViewportToWorldPoint(Vector3 position) { return position; }
    }

    public class Canvas : Behaviour
    {
        /// <summary>
        /// Does nothing here; Unity rebuilds the layout of every canvas.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }
}
