// Stand-in for Unity's engine services (Time, Input, Application, Debug, PlayerPrefs) and devices
// (AudioSource, AudioListener, Animator, the Android bridge). Devices print one line a call:
// "sound: NAME" and "android: NAME"; no sound is played and no ad is shown.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using StandIn;

namespace UnityEngine
{
    public static class Time
    {
        public static float fixedDeltaTime => Engine.FixedStep;
        /// <summary>Inside FixedUpdate it is the fixed step.</summary>
        public static float deltaTime => Engine.inFixed ? Engine.FixedStep : Engine.FrameTime;
        public static float time => (float)(Engine.inFixed ? Engine.FixedTime : Engine.time);
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelLoadTime);
    }

    public enum KeyCode { Escape = 27 }

    /// <summary>Set by the engine's input commands: down and up last one frame, held and position until changed.</summary>
    public static class Input
    {
        internal static bool down, held, up;
        internal static KeyCode? key;
        internal static Vector3 mouse;

        public static Vector3 mousePosition => mouse;
        public static bool GetKeyDown(KeyCode k) => key == k;
        public static bool GetMouseButtonDown(int button) => button == 0 && down;
        public static bool GetMouseButton(int button) => button == 0 && held;
        public static bool GetMouseButtonUp(int button) => button == 0 && up;
    }

    public enum RuntimePlatform { Android = 11 }

    public static class Application
    {
        /// <summary>The game's only target.</summary>
        public static RuntimePlatform platform => RuntimePlatform.Android;
        public static int targetFrameRate = -1;
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
        public static void LogWarning(object message) => Engine.Print("warning: " + message);
    }

    /// <summary>Keeps the values in memory; read from a text file at first use, written to it on Save.
    /// The file is PLAYERPREFS_FILE, or PlayerPrefs.txt in the working folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, object> store;

        internal static Dictionary<string, object> values => store ?? Load();

        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt";

        /// <summary>Each line: key, type (i, f or s) and value, tab-separated.</summary>
        internal static Dictionary<string, object> Load()
        {
            store = new Dictionary<string, object>();
            if (!File.Exists(FilePath)) return store;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                string[] p = line.Split('\t', 3);
                if (p.Length < 3) continue;
                store[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
            }
            return store;
        }

        public static void Save()
        {
            var lines = new List<string>();
            foreach (KeyValuePair<string, object> p in values)
                lines.Add(p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t"
                    + Convert.ToString(p.Value, CultureInfo.InvariantCulture));
            File.WriteAllLines(FilePath, lines);
        }

        static T Get<T>(string key, T defaultValue) => values.TryGetValue(key, out object v) && v is T t ? t : defaultValue;

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => Get(key, defaultValue);
        public static float GetFloat(string key, float defaultValue = 0) => Get(key, defaultValue);
        public static string GetString(string key, string defaultValue = "") => Get(key, defaultValue);
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
    }

    public class AudioClip : Object { }

    public static class AudioListener
    {
        /// <summary>At 0 no source is heard.</summary>
        public static float volume = 1;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;

        static void Say(string what)
        {
            if (AudioListener.volume > 0) Engine.Print("sound: " + what);
        }

        public void Play() => Say(clip ? clip.name : name);
        public void Stop() => Say("stop " + (clip ? clip.name : name));
        public void PlayOneShot(AudioClip oneShot) => Say(oneShot.name);
    }

    public class Animator : Behaviour
    {
        internal readonly Dictionary<string, int> integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) => integers[name] = value;
    }

    /// <summary>The Android activity with its ad SDK: each call prints "android: NAME".</summary>
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args) => Engine.Print("android: " + methodName);
        public void Dispose() { }
    }

    /// <summary>com.unity3d.player.UnityPlayer: its static currentActivity is the activity.</summary>
    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() => new T();
    }
}
