/*
 * Plays whole runs and checks the core loop: the Go countdown, dashing on taps and where taps are
 * ignored, and the character's bob. It also covers stage progress, clearing and the next stage,
 * the clear bonus, and how ground pieces are laid and moved ahead of the character.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayTests : PlayTest
{
    [Fact]
    public void GoShowsReadyThenStartsPlayAfterOnePointTwoSeconds()
    {
        // StageLv 2 shows as Level  3, because the label counts from one.
        Save("StageLv", 2);
        Start();
        Assert.Contains("[animation] PlayWin Ready", Screen);
        // At 1.1 s after Go the Go animation and pause button are out, but play starts only by 1.2
        // s.
        Do("click Go", "wait 1.1");
        Assert.False(GlobalData.PlayGameBool);
        Assert.Contains("[animation] PlayWin Go", Screen);
        Assert.Contains("[window] PauseBtn opened", Screen);
        Do("wait 0.1");
        Assert.True(GlobalData.PlayGameBool);
        Assert.True(GlobalData.IsCamMove);
        Assert.Equal("Out", Obj("Main Camera").GetComponent<Animator>().State);
        Assert.Equal("Level  3", Text("StageLvTxt"));
    }

    [Fact]
    public void ATapDashesOneStepAndTheCharacterBobsBetweenItsLimits()
    {
        StartPlaying();
        PointRingsOnly();
        Do("tap", "wait 0.3");
        Assert.Equal(GlobalData.MoveDist, GlobalData.CurCharPos);
        Assert.Contains("[window] TouchToStart closed", Screen);
        Assert.Contains("[sound] Jump volume 1 pitch 1", Engine.Printed);

        // Over ninety frames of bobbing, the lowest and highest heights reached must fall in the
        // ranges checked.
        float low = 10, high = -10;
        for (int i = 0; i < 90; i++)
        {
            Engine.Step();
            low = System.Math.Min(low, Character.transform.position.y);
            high = System.Math.Max(high, Character.transform.position.y);
        }
        Assert.InRange(low, 0.2f, 0.6f);
        Assert.InRange(high, 4.4f, 4.8f);
        Assert.Contains("[sound] Bounce volume 0.7 pitch 1", Engine.Printed);
        Assert.True(Obj("FX_BounceT") != null || Obj("FX_BounceB") != null);
    }

    [Fact]
    public void WithVerticalMoveATapDashesAlongZ()
    {
        Start();
        // The flags are set before Go, so with vertical move on the dash goes along z and x stays
        // 0.
        GlobalData.IsHMove = false;
        GlobalData.IsVMove = true;
        Character.ReviveCharSetting();
        Do("click Go", "wait 1.3", "tap", "wait 0.3");
        Assert.Equal(GlobalData.MoveDist, GlobalData.CurCharPos);
        Assert.Equal(GlobalData.MoveDist, Mathf.Round(Character.transform.position.z));
        Assert.Equal(0, Character.transform.position.x);
    }

    [Fact]
    public void ATapOnAButtonOrWhilePausedDoesNotDash()
    {
        StartPlaying();
        PointRingsOnly();
        // A tap on the Share button does not dash, nor does a tap while paused, but after Resume a
        // tap does.
        Do("click Share", "wait 0.3");
        Assert.Equal(0, GlobalData.CurCharPos);

        Do("click Pause", "tap", "wait 0.3");
        Assert.True(GlobalData.IsPause);
        Assert.Contains("[window] PauseWin opened", Screen);
        Assert.Equal(0, GlobalData.CurCharPos);

        Do("click Resume", "tap", "wait 0.3");
        Assert.Contains("[window] PauseWin closed", Screen);
        Assert.Equal(GlobalData.MoveDist, GlobalData.CurCharPos);
    }

    [Fact]
    public void EachDashRaisesTheBarInWholePercentAndSixtyPercentChangesTheColoursOnce()
    {
        // StageLv 1 gives a 12-dash stage. One dash is 8.3 %, shown as 8, and seven are 58.3 %,
        // shown as 58. The eighth, at 66.7 %, passes 60 % and changes the colours, and the ninth
        // leaves them as they are.
        Save("StageLv", 1);
        StartPlaying();
        PointRingsOnly();
        Material stage = Obj("Ground_0").GetComponent<Renderer>().sharedMaterial;
        Dash();
        Assert.Equal(12, GlobalData.CurStageLvCount);
        Assert.Equal("8 % Complete", Text("StageProgressPerTxt"));
        Assert.Equal(8, Find<UnityEngine.UI.Slider>().value);

        Dash(6);
        Assert.Equal("58 % Complete", Text("StageProgressPerTxt"));
        Color before = stage.color;
        Dash();
        Color changed = stage.color;
        Assert.NotEqual(before, changed);
        Dash();
        Assert.Equal(changed, stage.color);
    }

    [Fact]
    public void TheLastDashClearsTheStageAndNextStartsTheLongerOne()
    {
        StartPlaying();
        PointRingsOnly();
        // At level 0 the tenth dash clears the stage and stops play, and StageLv is saved as 1 at
        // once.
        Dash(10);
        Assert.Contains("[sound] ClearLv volume 0.7 pitch 1", Engine.Printed);
        Assert.Contains("[window] ClearLvCamera opened", Screen);
        Assert.False(GlobalData.PlayGameBool);
        Assert.Equal(1, PlayerPrefs.GetInt("StageLv"));
        int scoreBefore = int.Parse(Text("ScoreTxt"));

        // 3 s after the clear the clear window opens and the 102 bonus is added to the score.
        Do("wait 3");
        Assert.Contains("[window] ClearWin opened", Screen);
        Assert.Equal("Level  1  Clear", Text("LvUpTxt"));
        Assert.Equal("102 Clear Bonus", Text("ClearBonusTxt"));
        Assert.Equal(scoreBefore + 102, int.Parse(Text("ScoreTxt")));
        Assert.Equal("In", Obj("Main Camera").GetComponent<Animator>().State);

        Do("click Next", "wait 1.3");
        Assert.Contains("[window] ClearWin closed", Screen);
        // Next starts the level-1 stage, which is 12 dashes long.
        Assert.Equal(12, GlobalData.CurStageLvCount);
        Assert.True(GlobalData.PlayGameBool);
    }

    [Fact]
    public void TwoClearsInOneRunAddUpToTheScoreAtTheSecondClear()
    {
        // 10 dashes clear level 0 and 12 more clear level 1, and the total saved then equals the
        // score shown.
        StartPlaying();
        PointRingsOnly();
        Dash(10);
        Do("wait 3", "click Next", "wait 1.3");
        Dash(12);
        Assert.Equal(int.Parse(Text("ScoreTxt")), PlayerPrefs.GetInt("TotalScore"));
    }

    [Fact]
    public void TheClearBonusRoundsItsHalfToEven()
    {
        Save("StageLv", 2);
        StartPlaying();
        PointRingsOnly();
        // Setting the progress one short of the stage length lets a single dash clear it.
        Find<ScoreCtrl>().ProgressScore = GlobalData.CurStageLvCount - 1;
        Dash();
        Do("wait 3");
        Assert.Equal("104 Clear Bonus", Text("ClearBonusTxt"));
    }

    [Fact]
    public void GroundPiecesAreLaidEvenlyWithItemsAndTheStartGroundLeapfrogs()
    {
        StartPlaying();
        // Piece a lies at (a + 1) × MoveDist, where the (a + 1)th dash lands.
        for (int a = 0; a < Scenes.GroundPieces; a++)
        {
            Assert.Equal((a + 1) * GlobalData.MoveDist, Obj("Ground_" + a).transform.position.x);
        }
        int shown = Enumerable.Range(0, Scenes.GroundPieces).Count(a => Slot(a)._Point.activeSelf || Slot(a)._Fever.activeSelf || Slot(a)._Mon.activeSelf);
        Assert.InRange(shown, Scenes.GroundPieces / 2, Scenes.GroundPieces);
        Assert.Equal("Level 1", Obj("LvText").GetComponent<TextMesh>().text);
        Assert.Equal("Best: 0", Obj("BestText").GetComponent<TextMesh>().text);

        // The start ground stays at 0 for two dashes, and on the third it jumps to the stage's end
        // at CurStageLvCount × MoveDist.
        PointRingsOnly();
        Dash(2);
        Assert.Equal(0, Obj("StartGround").transform.position.x);
        Dash();
        Assert.Equal(GlobalData.CurStageLvCount * GlobalData.MoveDist, Obj("StartGround").transform.position.x);
        Assert.Equal(GlobalData.CurStageLvCount * GlobalData.MoveDist, GlobalData.StartGroundPosX);
    }

    [Fact]
    public void PassedPiecesMoveOnPastTheLastSoPickupsGoOnBeyondIt()
    {
        StartPlaying();
        PointRingsOnly();
        // A 100-dash stage keeps the run from clearing while every piece is passed.
        GlobalData.CurStageLvCount = 100;
        Dash(Scenes.GroundPieces + 1);
        int score = int.Parse(Text("ScoreTxt"));
        Dash();
        Assert.True(int.Parse(Text("ScoreTxt")) > score);
        // Ground_0 started at MoveDist and, once passed, moved one step past the last piece, and a
        // fever item set there follows it.
        Assert.Equal((Scenes.GroundPieces + 1) * GlobalData.MoveDist, Obj("Ground_0").transform.position.x);

        Slot(0).isPoint = false;
        Slot(0).isfever = true;
        GlobalData.IsFeverItemSet = false;
        Slot(0).ItemSetting();
        Assert.Equal(Obj("Ground_0").transform.position.x, Slot(0)._Fever.transform.position.x);
    }
}
