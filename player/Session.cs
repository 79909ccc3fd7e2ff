using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using TapjoyUnity;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One run of the game: starts the app with the Loading scene, plays the typed commands
/// (tap, wait SECONDS, click BUTTON) and reports what changed on screen after each.
/// </summary>
public class Session
{
    public Action<string> Output = Console.WriteLine;
    /// <summary>GlobalData as a new start of the app has it, taken before any game code runs.</summary>
    static readonly Dictionary<FieldInfo, object> startData = typeof(GlobalData).GetFields(BindingFlags.Static | BindingFlags.Public).ToDictionary(f => f, f => f.GetValue(null));
    readonly Dictionary<object, string> shownTexts = new Dictionary<object, string>();
    readonly Dictionary<GameObject, bool> shownWindows = new Dictionary<GameObject, bool>();
    readonly Dictionary<Animator, string> shownStates = new Dictionary<Animator, string>();

    /// <summary>A new start of the app: static state fresh, the Loading scene until the Game scene is up.</summary>
    public void Start()
    {
        ResetGlobalData();
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene("Loading");
        Engine.Step();
        Tapjoy.Connect();
        Report();
        while (Engine.ActiveScene != "Game")
        {
            Engine.Step();
            Report();
        }
        Engine.Step();
        Report();
    }

    public static void ResetGlobalData()
    {
        foreach (KeyValuePair<FieldInfo, object> field in startData)
        {
            field.Key.SetValue(null, field.Value);
        }
    }

    public void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.Length > 0 ? words[0] : "";
        if (command == "tap" && words.Length == 1)
        {
            Engine.Touch(null);
            Engine.Step();
        }
        else if (command == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) && seconds >= 0)
        {
            Engine.Run(seconds);
        }
        else if (command == "click" && words.Length == 2)
        {
            Click(words[1]);
        }
        else
        {
            Output("error: unknown command '" + line.Trim() + "' (tap, wait SECONDS, click BUTTON)");
        }
        Report();
    }

    /// <summary>A touch on the button: that frame the pointer is over UI, then the button's calls run.</summary>
    void Click(string name)
    {
        if (!Scenes.Buttons.TryGetValue(name, out Button button))
        {
            Output("error: no button '" + name + "' (" + string.Join(", ", Scenes.Buttons.Keys) + ")");
            return;
        }
        if (!button.gameObject.activeInHierarchy)
        {
            Output("error: button '" + name + "' is not on screen");
            return;
        }
        Engine.Touch(button.gameObject);
        Engine.Step();
        foreach (Action call in button.onClick)
        {
            call();
        }
    }

    /// <summary>Each on-screen text that changed, each window opened or closed, each watched animation started.</summary>
    void Report()
    {
        foreach (GameObject window in Scenes.Windows.Where(w => w != null))
        {
            bool open = window.activeInHierarchy;
            if (shownWindows.TryGetValue(window, out bool was) ? was != open : open)
            {
                Output("[window] " + window.name + (open ? " opened" : " closed"));
            }
            shownWindows[window] = open;
        }
        foreach (Animator animator in Scenes.Watched.Where(a => a != null && a.gameObject.activeInHierarchy))
        {
            if (shownStates.TryGetValue(animator, out string state) ? state != animator.State : animator.State != "")
            {
                Output("[animation] " + animator.gameObject.name + " " + animator.State);
            }
            shownStates[animator] = animator.State;
        }
        foreach ((GameObject owner, string text) in Engine.ScreenTexts())
        {
            if (shownTexts.TryGetValue(owner, out string old) ? old != text : text != "")
            {
                Output(owner.name + ": " + text);
            }
            shownTexts[owner] = text;
        }
    }
}
