// Stand-in for the Unity engine, written from the game's calls: time, input, logging, the
// application and scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public const float frameSeconds = 0.02f;
        internal static bool inFixedStep;
        public static float timeScale { get; set; } = 1f;
        public static float fixedDeltaTime => frameSeconds;
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameSeconds * timeScale;
        public static float time { get; private set; }
        public static int frameCount { get; private set; }
        internal static void EndFrame()
        {
            time += frameSeconds * timeScale;
            frameCount++;
        }
        internal static void Reset()
        {
            time = 0;
            frameCount = 0;
            timeScale = 1f;
            inFixedStep = false;
        }
    }

    public enum KeyCode { A, D, E, F, G, H, N, Q, R, S, W, Z, Space, BackQuote }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), fresh = new HashSet<KeyCode>(), before = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3];

        public static Vector3 mousePosition { get; set; }
        public static Vector2 mouseScrollDelta { get; set; }

        /// <summary>Host side: holds or releases a key from the next frame on.</summary>
        public static void SetKey(KeyCode key, bool isHeld)
        {
            if (isHeld && held.Add(key)) fresh.Add(key);
            if (!isHeld) held.Remove(key);
        }

        /// <summary>Host side: holds or releases a mouse button.</summary>
        public static void SetMouseButton(int button, bool isHeld) => buttons[button] = isHeld;

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyCode k in fresh) if (held.Contains(k)) down.Add(k);
            fresh.Clear();
            foreach (KeyCode k in before) if (!held.Contains(k)) up.Add(k);
            before.Clear();
            before.UnionWith(held);
        }

        internal static void Reset()
        {
            held.Clear();
            fresh.Clear();
            before.Clear();
            down.Clear();
            up.Clear();
            Array.Clear(buttons);
            mousePosition = Vector3.zero;
            mouseScrollDelta = Vector2.zero;
        }

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];

        public static float GetAxis(string axisName)
        {
            // This stub gives -1, 0 or 1 at once, unlike Unity, whose axes ramp by their gravity
            // and sensitivity settings.
            if (axisName == "Horizontal") return (GetKey(KeyCode.D) ? 1 : 0) - (GetKey(KeyCode.A) ? 1 : 0);
            if (axisName == "Vertical") return (GetKey(KeyCode.W) ? 1 : 0) - (GetKey(KeyCode.S) ? 1 : 0);
            throw new ArgumentException("Input Axis " + axisName + " is not setup.");
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }

    public static class Screen
    {
        /// <summary>
        /// This stub keeps a fixed size, unlike Unity, where these follow the window.
        /// </summary>
        public const int width = 1280, height = 720;
    }

    public static class Application
    {
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("GAME_SAVE_DIR");
                if (string.IsNullOrEmpty(path)) path = System.IO.Path.Combine(Environment.CurrentDirectory, "saves");
                System.IO.Directory.CreateDirectory(path);
                return path;
            }
        }

        public static void Quit() => Engine.QuitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogWarning(object message) => Console.WriteLine("Warning: " + message);

        public static void LogError(object message)
        {
            Engine.ErrorCount++;
            Console.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Engine.ErrorCount++;
            Console.WriteLine("Exception: " + exception.GetType().Name + ": " + exception.Message + " " + exception.StackTrace?.Split('\n')[0].Trim());
        }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => maxExclusive <= minInclusive ? minInclusive : generator.Next(minInclusive, maxExclusive);
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + generator.Next(0, 1 << 24) / (float)((1 << 24) - 1) * (maxInclusive - minInclusive);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string sceneName)
        {
            if (!Engine.HasScene(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            Engine.requestedScene = sceneName;
        }
    }
}

namespace UnityEngine.EventSystems
{
    /// <summary>Stand-in for the Unity engine: the event system each scene carries; it does nothing here.</summary>
    public class EventSystem : MonoBehaviour { }
}
