// Stand-in for the engine (Unity): time, input, logging, platform, saved preferences and attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>Time that follows the frames the host steps.</summary>
    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledDeltaTime = dt;
            deltaTime = dt * timeScale;
            time += deltaTime;
            realtimeSinceStartup += dt;
        }
    }

    public enum KeyCode { None, Space, LeftArrow, RightArrow, UpArrow, DownArrow }

    public enum TouchPhase { Began, Ended }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
        public Vector2 position { get; set; }
    }

    /// <summary>Input as the host sets it for the next frame.</summary>
    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static Touch[] frameTouches = new Touch[0];

        /// <summary>Host: the keys pressed and released, and the touches, that the next frame sees.</summary>
        public static void SetFrameInput(KeyCode[] keysDown = null, KeyCode[] keysUp = null, Touch[] touches = null)
        {
            down.Clear(); up.Clear();
            if (keysDown != null) down.UnionWith(keysDown);
            if (keysUp != null) up.UnionWith(keysUp);
            frameTouches = touches ?? new Touch[0];
        }

        internal static void EndFrame() => SetFrameInput();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static int touchCount => frameTouches.Length;
        public static Touch[] touches => frameTouches.ToArray();
    }

    public static class Debug
    {
        /// <summary>What was logged, newest last, for the host to read.</summary>
        internal static readonly List<string> logged = new List<string>();

        static void Write(string level, object message)
        {
            var line = level + message;
            lock (logged) logged.Add(line);
            if (Environment.GetEnvironmentVariable("UNITY_LOG") == "1") Console.WriteLine(line);
        }

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        internal static void LogException(Exception e) => Write("Exception: ", e);
    }

    public enum RuntimePlatform { OSXWebPlayer, WindowsWebPlayer, LinuxPlayer, IPhonePlayer, Android }

    public static class Application
    {
        public static RuntimePlatform platform => RuntimePlatform.LinuxPlayer;
        public static int targetFrameRate { get; set; } = -1;
        /// <summary>The last URL that the game asked to open.</summary>
        public static string openedURL { get; private set; }
        public static void OpenURL(string url) { openedURL = url; Debug.Log("OpenURL " + url); }
    }

    public static class SystemInfo
    {
        /// <summary>An id of this machine (hash of its name and user), the same on every run.</summary>
        public static string deviceUniqueIdentifier =>
            Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName))).ToLowerInvariant();
    }

    /// <summary>Preferences saved as JSON in the file that PLAYERPREFS_FILE names (default playerprefs.json in the working folder).</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is string p && p != "" ? p : "playerprefs.json";

        static Dictionary<string, string> Read() =>
            File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue = "") => Read().TryGetValue(key, out var v) ? v : defaultValue;

        public static void SetString(string key, string value)
        {
            var all = Read();
            all[key] = value;
            File.WriteAllText(FilePath, JsonSerializer.Serialize(all));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        internal readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
