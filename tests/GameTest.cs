using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

    protected bool SawStart(string prefix)
    {
        lock (Lines) return Lines.Exists(l => l.StartsWith(prefix));
    }

    /// <summary>
    /// Asserts that these lines were shown in this order (others may come between).
    /// </summary>
    protected void InOrder(params string[] expected)
    {
        int at = 0;
        lock (Lines)
            foreach (var e in expected)
            {
                int i = Lines.IndexOf(e, at);
                Assert.True(i >= 0, "missing, or out of order: " + e);
                at = i + 1;
            }
    }

    /// <summary>
    /// Runs the loop (and real time, for requests on other threads) until the condition holds, at most 10 s.
    /// </summary>
    protected static void RunUntil(Func<bool> done)
    {
        var until = DateTime.Now.AddSeconds(10);
        while (!done() && DateTime.Now < until)
        {
            Host.Step();
            Thread.Sleep(5);
        }
    }

    protected static GameObject Find(string path) => GameObject.Find(path);

    protected static GamePref Pref => GamePref.sInstance;

    public virtual void Dispose()
    {
        Host.Output = null;
        Host.PrefsPath = null;
        File.Delete(PrefsFile);
    }
}

/// <summary>
/// A tiny web server on 127.0.0.1 (a free port) that keeps the raw URL of each request.
/// </summary>
public sealed class LocalWeb : IDisposable
{
    readonly HttpListener listener = new HttpListener();
    readonly List<string> urls = new List<string>();
    public readonly string Base;

    public LocalWeb()
    {
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        Base = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        listener.Prefixes.Add(Base + "/");
        listener.Start();
        listener.BeginGetContext(OnRequest, null);
    }

    void OnRequest(IAsyncResult ar)
    {
        try
        {
            var context = listener.EndGetContext(ar);
            lock (urls) urls.Add(context.Request.RawUrl);
            context.Response.Close();
            listener.BeginGetContext(OnRequest, null);
        }
        catch (Exception) { }    // closed
    }

    /// <summary>
    /// The requests' paths with their query strings, of those sent to this path.
    /// </summary>
    public string[] To(string path)
    {
        lock (urls) return urls.Where(u => u.StartsWith(path + "?")).ToArray();
    }

    public void Dispose() => listener.Close();
}
