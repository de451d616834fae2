using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with no objects, time at 0, empty PlayerPrefs and the scenes registered, and
/// reads what the game printed.
/// </summary>
public abstract class EngineTest : IDisposable
{
    private readonly TextWriter console = Console.Out;
    protected readonly StringWriter output = new StringWriter();

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests.prefs"));
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Scenes.Register();
        Console.SetOut(output);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected static void Frames(float seconds)
    {
        Engine.Run(seconds, 1f / 30f);
    }

    protected static T Find<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static void Click(string name)
    {
        Find<UnityEngine.UI.Button>(name).onClick.Invoke();
    }
}
