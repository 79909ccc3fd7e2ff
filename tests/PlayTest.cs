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

    /// <summary>A new start that stays in the Loading scene for one frame.</summary>
    protected static void StartLoadingScene()
    {
        Session.ResetGlobalData();
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Step();
    }

    /// <summary>Started, Go clicked and its 1.2 s passed: taps dash.</summary>
    protected void StartPlaying()
    {
        Start();
        Do("click Go", "wait 1.3");
    }

    protected void Dash(int times = 1)
    {
        for (int i = 0; i < times; i++) Do("tap", "wait 0.3");
    }

    protected static CharCtrl Character => Find<CharCtrl>();

    /// <summary>The item slot on ground piece n, which the (n+1)th dash reaches.</summary>
    protected static ItemCtrl Slot(int piece) => Obj("Ground_" + piece).GetComponentInChildren<ItemCtrl>();

    /// <summary>Every slot set again as a point-ring slot, so no monster stands in the way.</summary>
    protected static void PointRingsOnly()
    {
        for (int a = 0; a < Scenes.GroundPieces; a++)
        {
            Slot(a).isPoint = true;
            Slot(a).ItemSetting();
        }
    }

    /// <summary>A monster in slot n, tall enough that the dash there hits it at any height.</summary>
    protected static PointCollCheck MonsterIn(int piece)
    {
        ItemCtrl slot = Slot(piece);
        slot._Point.SetActive(false);
        slot._Fever.SetActive(false);
        slot._Mon.SetActive(true);
        slot._Mon.GetComponent<BoxCollider>().size = new Vector3(0.5f, 20, 1);
        PointCollCheck monster = slot._Mon.GetComponent<PointCollCheck>();
        monster.ResetColl();
        return monster;
    }

    /// <summary>The next dash runs into a monster.</summary>
    protected void DieOnNextDash()
    {
        PointRingsOnly();
        MonsterIn(GlobalData.CurCharPos / GlobalData.MoveDist);
        Dash();
    }

    protected static string Text(string name) => Obj(name).GetComponent<UnityEngine.UI.Text>().text;

    /// <summary>Saved data of this version, for the next start.</summary>
    protected static void Save(string key, int value)
    {
        PlayerPrefs.SetInt("VersionNum", 2);
        PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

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
