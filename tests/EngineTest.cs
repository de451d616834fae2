using System;
using System.IO;
using System.Linq;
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

    /// <summary>
    /// Loads the Game scene in mission or free mode and runs its first frame.
    /// </summary>
    protected static void LoadGame(bool missionMode)
    {
        PlayerPrefs.SetInt("MissionsMode", missionMode ? 1 : 0);
        Engine.LoadScene(1);
        Frames(1f / 30f);
    }

    protected int Count(string line)
    {
        return output.ToString().Split('\n').Count(l => l.TrimEnd() == line);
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
