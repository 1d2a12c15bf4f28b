using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test: a fresh world, its own PlayerPrefs file, reports to a closed local port, and the
/// screen and log collected in Lines.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly List<string> Lines = new List<string>();
    protected readonly string PrefsFile = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N") + ".prefs");

    protected GameTest()
    {
        Host.Reset();
        Host.WebBase = "http://127.0.0.1:9";
        Host.PrefsPath = PrefsFile;
        Host.Output = line => { lock (Lines) Lines.Add(line); };
    }

    /// <summary>
    /// Loads the example's scene "main" as Play does.
    /// </summary>
    protected void Start()
    {
        Scene.Register();
        SceneManager.LoadScene("main");
        Host.Run(0.1f);
    }

    /// <summary>
    /// Runs the example's commands, one after another.
    /// </summary>
    protected void Play(params string[] commands)
    {
        foreach (var c in commands) Program.Command(c);
    }

    protected bool Saw(string line)
    {
        lock (Lines) return Lines.Contains(line);
    }

    protected int Count(string line)
    {
        lock (Lines) return Lines.Count(l => l == line);
    }

    protected static GamePref Pref => GamePref.sInstance;

    public virtual void Dispose()
    {
        Host.Output = null;
        Host.PrefsPath = null;
        File.Delete(PrefsFile);
    }
}
