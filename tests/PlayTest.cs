using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The game's state is static (GlobalData, PlayerPrefs, the scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the app afresh through the player's Session, with empty PlayerPrefs in a
/// temporary file and a fixed random seed.
/// </summary>
public abstract class PlayTest : IDisposable
{
    protected readonly Session Session = new Session();
    protected readonly List<string> Screen = new List<string>();
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected PlayTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefsFile);
        Engine.Output = null;
        Session.Output = Screen.Add;
        Engine.Reset();
        UnityEngine.Random.InitState(7);
    }

    protected void Start() => Session.Start();

    protected void Do(params string[] commands)
    {
        foreach (string command in commands) Session.Execute(command);
    }

    protected static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    protected static GameObject Obj(string name) => GameObject.Find(name);

    protected static bool Printed(string line) => Engine.Printed.Contains(line);

    protected static int Count(string line) => Engine.Printed.Count(l => l == line);

    public void Dispose() => File.Delete(prefsFile);
}
