using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the README does, with fresh PlayerPrefs, and drives it with input lines.
/// Fails a test whose run logged an exception.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly StringWriter Output = new StringWriter();
    readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(Output);
        Console.SetError(log);
        PlayerPrefs.FilePath = Path.Combine(Path.GetTempPath(), "lane-game-tests-prefs.txt");
        PlayerPrefs.DeleteAll();
        Host.Start();
    }

    protected string Log { get { return log.ToString(); } }

    /// <summary>
    /// Quits and starts the game again; saved PlayerPrefs are read back.
    /// </summary>
    protected static void Restart()
    {
        Host.Start();
    }

    protected static void Play(params string[] lines)
    {
        foreach (var line in lines)
            Host.Run(line);
    }

    /// <summary>
    /// From the start to a run that takes touches: the title's Play, then the tutorial's or the
    /// menu's Play.
    /// </summary>
    protected static void StartRun()
    {
        Play("wait 2", "click Play", "click Play", "wait 2");
    }

    protected static void DieAndOpenMenu()
    {
        Play("touch Train", "wait 2");
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Get<T>(string name)
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    protected static string Window { get { return GameManager.instance.CurrentWindowName; } }
    protected static Transform PlayerParent { get { return GameManager.instance.PlayerParent.transform; } }

    protected static void Near(float expected, float actual)
    {
        Assert.InRange(actual, expected - 0.1f, expected + 0.1f);
    }

    public void Dispose()
    {
        Assert.DoesNotContain("Exception", Log);
    }
}
