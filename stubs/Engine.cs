// Stand-in for the Unity engine: textures, colours, logging, random numbers, the clipboard and the
// application, as far as src/ and the example call them.
using System;
using System.Globalization;

namespace UnityEngine
{
    public class Texture2D { }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color red   { get { return new Color(1f, 0f, 0f); } }
        public static Color blue  { get { return new Color(0f, 0f, 1f); } }
        public static Color white { get { return new Color(1f, 1f, 1f); } }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0:F3}, {1:F3}, {2:F3}, {3:F3})", r, g, b, a);
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
    }

    public static class Random
    {
        /// <summary>
        /// Both ends included.
        /// </summary>
        public static float Range(float min, float max) { return min + (max - min) * System.Random.Shared.Next(16777217) / 16777216f; }

        /// <summary>
        /// Max excluded.
        /// </summary>
        public static int Range(int min, int max) { return System.Random.Shared.Next(min, max); }
    }

    public static class Mathf
    {
        public static float Max(float a, float b) { return Math.Max(a, b); }
    }

    public static class GUIUtility
    {
        public static string systemCopyBuffer { get; set; }
    }

    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor }

    public static class Application
    {
        public static event System.Action quitting;

        /// <summary>
        /// The Windows player on Windows, the macOS player everywhere else, so scripts run through sh.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.OSXPlayer; }
        }

        public static void Quit() { quitting?.Invoke(); }
    }
}
