// Plain stand-in for Unity's device and output classes (Screen, Input, Gizmos, Debug, Sprite,
// Texture2D), written from this project's calls. The host sets the screen, input and notch.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get; private set; }
        public static int height { get; private set; }
        /// <summary>The whole screen unless the host sets a notch.</summary>
        public static Rect safeArea { get; set; }

        public static void SetResolution(int width, int height, bool fullScreen)
        {
            Screen.width = width;
            Screen.height = height;
            safeArea = new Rect(0, 0, width, height);
        }
    }

    public enum KeyCode { A = 97 }

    /// <summary>Input state that the host sets; keys released are forgotten after each frame.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
        public static bool GetKeyUp(KeyCode key) => keysUp.Contains(key);
    }

    /// <summary>Keeps what was drawn for the host to show.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Vector3 center, float radius, Color color)> drawn = new List<(Vector3, float, Color)>();
        public static void DrawSphere(Vector3 center, float radius) => drawn.Add((center, radius, color));
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine(message);
        public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
        public static void LogWarning(object message) => Console.Error.WriteLine("Warning: " + message);
        public static void LogWarningFormat(string format, params object[] args) => LogWarning(string.Format(format, args));
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogErrorFormat(string format, params object[] args) => LogError(string.Format(format, args));
    }

    /// <summary>Blank placeholder art: no pixels are kept.</summary>
    public class Texture2D : Object
    {
        public Texture2D(int width, int height) { }
    }

    public class Sprite : Object
    {
        public Rect rect { get; private set; }
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { rect = rect };
    }
}
