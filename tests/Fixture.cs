using System;
using System.IO;
using System.Linq;
using System.Reflection;
using StandIn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with a fresh engine, a fresh PlayerPrefs file and the game's static state cleared,
/// then loads the scenes that the example builds; no script may throw.
/// </summary>
public abstract class Fixture : IDisposable
{
    static Fixture() => Scenes.Register();

    protected Fixture()
    {
        Engine.Reset();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt"));
        PlayerPrefs.Load();
        SetStatic(typeof(JumpDatatManager), "instance", null);
        SetStatic(typeof(KeyWord), "keyWord", null);
        SetStatic(typeof(Manager), "perfectCount", 0);
    }

    /// <summary>A script that throws fails the test, though the run goes on as in Unity.</summary>
    public void Dispose() => Assert.DoesNotContain(Engine.Output, line => line.StartsWith("exception:"));

    static void SetStatic(Type type, string name, object value) =>
        type.GetField(name, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

    protected static T Private<T>(object o, string name) =>
        (T)o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(o);

    protected static void Load(string scene) => Engine.Load(Engine.SceneIndex(scene));
    protected static GameObject Obj(string name) => Engine.Find(name);
    protected static T Get<T>(string name) => Engine.Find(name).GetComponent<T>();
    protected static string Text(string name) => Get<Text>(name).text;
    protected static bool Active(string name) => Engine.Find(name).activeInHierarchy;
    protected static bool Interactable(string name) => Get<Button>(name).interactable;
    protected static bool Said(string line) => Engine.Output.Contains(line);
    protected static int Count(string line) => Engine.Output.Count(l => l == line);
    protected static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;

    /// <summary>Runs frames until the condition holds, at most the given seconds.</summary>
    protected static void Until(Func<bool> condition, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++) Engine.Frame();
        Assert.True(condition());
    }
}
