/*
 * Runs whole sessions into monster deaths and checks what follows. These are the death effects,
 * the revive window that a long enough run earns after a delay, and the final game-over path. They
 * also cover the saved vibration switch and the stopwatch and best time kept during play and game
 * over.
 */
using UnityEngine;
using Xunit;

public class DeathTests : PlayTest
{
    /// <summary>
    /// Three dashes before the death earn the revive offer, and the death comes on the fourth dash,
    /// into piece 3.
    /// </summary>
    [Fact]
    public void AMonsterKillsThenReviveBringsTheCharacterBackAndPlayResumes()
    {
        StartPlaying();
        PointRingsOnly();
        Dash(3);
        DieOnNextDash();
        Assert.False(GlobalData.PlayGameBool);
        Assert.Contains("[sound] MonDamage volume 0.7 pitch 1", Engine.Printed);
        Assert.Contains("[vibrate]", Engine.Printed);
        Assert.NotNull(Obj("FX_Death"));
        Assert.NotNull(Obj("DeadLook"));
        Assert.Equal("IsOops", Obj("CharFx").GetComponent<Animator>().State);

        // The revive window opens between 1.5 and 2 seconds after the death.
        Do("wait 1.5");
        Assert.DoesNotContain("[window] ReviveWin opened", Screen);
        Do("wait 0.5");
        Assert.Contains("[window] ReviveWin opened", Screen);

        // The next dash enters piece 3 again, so its monster is hidden first or the revived
        // character would die again.
        Slot(3)._Mon.SetActive(false);
        Do("click Revive");
        Assert.Contains("[window] ReviveWin closed", Screen);
        // 6 is where the three dashes left the character, and one more dash from there gives the 8
        // checked below.
        Assert.Equal(6, Obj("ReviveGround").transform.position.x);
        Assert.Equal(new Vector3(6, 2, 0).ToString(), Character.transform.position.ToString());
        Assert.NotNull(Obj("NormalLook"));
        Do("wait 1.3");
        Dash();
        Assert.Equal(8, GlobalData.CurCharPos);
    }

    /// <summary>
    /// Two dashes are too few for a revive, so the death goes straight to game over and sends its
    /// analytics event once.
    /// </summary>
    [Fact]
    public void ADeathBeforeTheReviveDistanceIsAFinalGameOverReportedOnce()
    {
        StartPlaying();
        PointRingsOnly();
        Dash(2);
        DieOnNextDash();
        Do("wait 2");
        Assert.Contains("[window] GameOverWin opened", Screen);
        Assert.DoesNotContain("[window] ReviveWin opened", Screen);
        Assert.Equal(1, Count("[tapjoy] event Gameplay/Die 1"));
        Assert.Equal(0, Count("[tapjoy] event Gameplay/DieAdAvailable 1"));
    }

    [Fact]
    public void VibrationButtonsSwapAndSaveAndADeathVibratesOnlyWhenOn()
    {
        StartPlaying();
        Do("click VibrateOff");
        Assert.Null(Obj("VibrateOnIcon"));
        Assert.NotNull(Obj("VibrateOffIcon"));
        // The saved value is 1 while vibration is off and 0 while it is on.
        Assert.Equal(1, PlayerPrefs.GetInt("VIBRATE"));
        DieOnNextDash();
        Assert.DoesNotContain("[vibrate]", Engine.Printed);

        StartPlaying();
        Do("click VibrateOn");
        Assert.Equal(0, PlayerPrefs.GetInt("VIBRATE"));
        Assert.NotNull(Obj("VibrateOnIcon"));
        DieOnNextDash();
        Assert.Contains("[vibrate]", Engine.Printed);
    }

    /// <summary>
    /// Play begins 1.2 s after Go, so the 1.3 s wait adds 0.1 s. Then 3.25 s shows as 00 : 03 : 25
    /// (minutes, seconds, hundredths), and 57.75 s more makes 61 s.
    /// </summary>
    [Fact]
    public void TheStopwatchShowsThePlayTimeRollsTheMinuteAndGameOverAddsTheTime()
    {
        StartPlaying();
        Do("wait 3.15");
        Assert.Equal("00 : 03 : 25", Text("CurTimeScoreText"));
        Assert.Equal(Text("BestTimeScoreText"), PlayerPrefs.GetString("BestTimeScoreStr"));
        Do("wait 57.75");
        Assert.Equal("01 : 01 : 00", Text("CurTimeScoreText"));

        DieOnNextDash();
        Do("wait 2");
        Assert.StartsWith("01 : 03 : ", Text("ResultCurTimeScoreText"));
        Assert.Equal(63, PlayerPrefs.GetInt("TotalPlayTime"));
        Assert.False(GlobalData.IsStopWatchGo);
    }

    [Fact]
    public void TheBestTimeSurvivesARestartAndAShorterRunDoesNotReplaceIt()
    {
        StartPlaying();
        Do("wait 3");
        string best = Text("BestTimeScoreText");
        StartPlaying();
        Assert.Equal(best, Text("BestTimeScoreText"));
        Do("wait 1");
        Assert.Equal(best, Text("BestTimeScoreText"));
        Assert.Equal(best, PlayerPrefs.GetString("BestTimeScoreStr"));
        Assert.Equal(4, PlayerPrefs.GetInt("BestTimeScore"));
    }
}
