// Stand-in for the game engine (UnityEngine): time, input, log, application and the inspector
// attributes. Not the engine; only what the scripts, the host and the other stand-ins use.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double now;
        public static float deltaTime { get; internal set; }
        public static float time => (float)now;
    }

    public enum KeyCode { Escape = 27, Space = 32 }

    /// <summary>The host sets the input of the next frame; what is pressed lasts that frame only.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static float scrollWheel;
        public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        public static readonly HashSet<int> mouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> mouseButtonsUp = new HashSet<int>();

        public static bool GetKey(KeyCode key) => keysDown.Contains(key);
        public static bool GetKeyDown(string name) => Enum.TryParse(name, true, out KeyCode key) && keysDown.Contains(key);
        public static bool GetMouseButtonDown(int button) => mouseButtonsDown.Contains(button);
        public static bool GetMouseButtonUp(int button) => mouseButtonsUp.Contains(button);
        public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scrollWheel : 0;

        internal static void EndFrame()
        {
            keysDown.Clear();
            mouseButtonsDown.Clear();
            mouseButtonsUp.Clear();
            scrollWheel = 0;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogException(Exception e) =>
            Console.WriteLine("Exception: " + e.GetType().Name + ": " + e.Message + " (in " +
                e.TargetSite?.DeclaringType?.Name + "." + e.TargetSite?.Name + ")");

        /// <summary>There is no renderer: nothing is drawn.</summary>
        public static void DrawLine(Vector3 start, Vector3 end) { }
    }

    public static class Application
    {
        public static string dataPath;
        public static bool quitRequested { get; internal set; }

        public static void Quit() => quitRequested = true;

        /// <summary>There is no renderer: writes a blank 1x1 PNG as a placeholder for the picture.</summary>
        public static void CaptureScreenshot(string filename) => File.WriteAllBytes(filename, Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAAC0lEQVR4nGP4DwQACfsD/fteaysAAAAASUVORK5CYII="));
    }

    /// <summary>Present for a `using` alias in the scripts.</summary>
    public static class Random { }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public sealed class HideInInspectorAttribute : Attribute { }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
