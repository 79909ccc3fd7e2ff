/*
 * Tests what item slots hold and what a pickup gives. This covers the level's weighted draw of
 * empty, monster or fever item and the spacing of fever items. It also covers the score by how
 * near a pickup was, the combo words, sounds and particles of quick hits, and when a best score is
 * saved.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ItemTests : PlayTest
{
    [Fact]
    public void SlotsShowNothingAMonsterOrAFeverItemByTheLevelsWeights()
    {
        StartPlaying();
        ItemCtrl slot = Slot(40);
        int empty = 0, monster = 0, fever = 0;
        // 1600 draws at the weights below give 300 empty, 100 monsters and 1200 fever items, the
        // centres of the ranges checked.
        for (int i = 0; i < 1600; i++)
        {
            // Clearing the flag each time keeps fever spacing from turning fever draws into rings.
            GlobalData.IsFeverItemSet = false;
            slot.ItemSetting();
            if (slot._Mon.activeSelf) monster++;
            if (slot._Fever.activeSelf) fever++;
            if (!slot._Mon.activeSelf && !slot._Fever.activeSelf && !slot._Point.activeSelf) empty++;
        }
        // Weights at level 0: 3 empty, 1 monster, 12 fever, of 16.
        Assert.InRange(empty, 230, 370);
        Assert.InRange(monster, 60, 140);
        Assert.InRange(fever, 1120, 1280);
    }

    [Fact]
    public void NoFeverItemNearTheStartGroundAndFeverItemsAreSpacedApart()
    {
        StartPlaying();
        // Piece 1 is too near the start for a fever item, so a fever slot there gets a ring.
        ItemCtrl near = Slot(1);
        near.isfever = true;
        near.ItemSetting();
        Assert.False(near._Fever.activeSelf);
        Assert.True(near._Point.activeSelf);

        GlobalData.IsFeverItemSet = false;
        GlobalData.MoveWithFever = 0;
        ItemCtrl far = Slot(20);
        far.isfever = true;
        far.ItemSetting();
        Assert.True(far._Fever.activeSelf);
        // After a fever item, the next MoveWithFeverMax - 1 settings give rings, and the one after
        // gives fever again.
        for (int i = 1; i < GlobalData.MoveWithFeverMax; i++)
        {
            far.ItemSetting();
            Assert.True(far._Point.activeSelf);
        }
        far.ItemSetting();
        Assert.True(far._Fever.activeSelf);
    }

    [Fact]
    public void APickupScoresOnceByHowCloseItWas()
    {
        StartPlaying();
        PointCollCheck ring = Slot(30)._Point.GetComponent<PointCollCheck>();
        Slot(30)._Point.SetActive(true);
        // Each pair is a height above the character and the score it adds, from 6 at 1 down to 1
        // at 12.
        var steps = new[] { (1f, 6), (3f, 5), (5f, 4), (7f, 3), (9f, 2), (12f, 1) };
        foreach ((float distance, int step) in steps)
        {
            // Moving the ring far off and stepping ends the last contact before ResetColl clears
            // it.
            ring.transform.position = new Vector3(500, 0, 0);
            Engine.Step();
            ring.ResetColl();
            int before = int.Parse(Text("ScoreTxt"));
            Vector3 at = Character.transform.position;
            ring.transform.position = new Vector3(at.x, at.y + distance, 0);
            // A collider 2 × distance + 2 tall reaches the character from that height.
            ring.GetComponent<BoxCollider>().size = new Vector3(0.5f, 2 * distance + 2, 1);
            Engine.Step();
            Assert.Equal(before + step, int.Parse(Text("ScoreTxt")));
        }

        // Without ResetColl, a second contact adds nothing and CollCheck stays set.
        ring.transform.position = new Vector3(500, 0, 0);
        Engine.Step();
        ring.transform.position = Character.transform.position;
        int scored = int.Parse(Text("ScoreTxt"));
        Engine.Step();
        Assert.Equal(scored, int.Parse(Text("ScoreTxt")));
        Assert.True(ring.CollCheck);
    }

    [Fact]
    public void QuickHitsRaiseTheComboWithItsParticlesWordAndPitch()
    {
        StartPlaying();
        PointRingsOnly();
        // Each hit 0.15 s after the last raises the combo and lifts the PointGet volume by 0.15
        // and its pitch by 0.1.
        Do("tap", "wait 0.15", "tap", "wait 0.15", "tap", "wait 0.15");
        Assert.Equal(new[] { "FX_ComboTxt: Cool", "FX_ComboTxt: Great", "FX_ComboTxt: Awesome" }, Screen.Where(l => l.StartsWith("FX_ComboTxt")));
        Assert.Equal(new[] { "[sound] PointGet volume 0.5 pitch 0.3", "[sound] PointGet volume 0.65 pitch 0.4", "[sound] PointGet volume 0.8 pitch 0.5" },
            Engine.Printed.Where(l => l.StartsWith("[sound] PointGet")));
        Assert.Contains(Screen, l => l.StartsWith("FX_PointTxt: "));

        ScoreCtrlAddCtrl add = Find<ScoreCtrlAddCtrl>();
        // Eight more quick hits take the combo to Marvelous and the particle rate to 24, and 12 s
        // without a hit brings the rate back to 0.
        for (int i = 0; i < 8; i++)
        {
            add.StepTimeGet(1, "Point", Vector3.zero);
        }
        Do("wait 0");
        Assert.Equal(24, add.FXStepA.emission.rateOverTime.constant);
        Assert.Equal("FX_ComboTxt: Marvelous", Screen.Last(l => l.StartsWith("FX_ComboTxt")) ?? "");
        Do("wait 12");
        Assert.Equal(0, add.FXStepA.emission.rateOverTime.constant);
    }

    [Fact]
    public void ABestBeyondTheSavedOneIsSavedFromLevelTwoOn()
    {
        // At level 0 the score is not saved as best, but once StageLv is 1 it is saved and shown
        // as a new record.
        StartPlaying();
        PointRingsOnly();
        Dash();
        Assert.True(int.Parse(Text("ScoreTxt")) > 0);
        Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
        Assert.Null(Obj("FX_NewRecord"));

        Save("StageLv", 1);
        StartPlaying();
        PointRingsOnly();
        Dash();
        int score = int.Parse(Text("ScoreTxt"));
        Assert.Equal(score, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal("Best Score: " + score, Text("BestScoreTxt"));
        Assert.Equal("New Record!", Obj("NewRecordTxt").GetComponent<TextMesh>().text);
    }
}
