/*
 * Exercises the fever gauge: pickups and FeverCheck fill it, and it drains over time. A full gauge
 * starts a timed fever that enlarges the character and destroys monsters instead of dying to them.
 * The fever also pauses an ambient sound and sets off one explosion shortly before it ends.
 */
using System;
using UnityEngine;
using Xunit;

public class FeverTests : PlayTest
{
    /// <summary>
    /// Reads the current value from a label shaped like 37/100.
    /// </summary>
    int Gauge => int.Parse(Text("FeverCountTxt").Split('/')[0]);

    [Fact]
    public void PickupsFillTheGaugeAndAFullGaugeTurnsFeverOnUntilItDrains()
    {
        StartPlaying();
        PointRingsOnly();
        Dash();
        int filled = Gauge;
        Assert.InRange(filled, 8, 12);
        Do("wait 2");
        // The gauge drains by 2 a second, so 4 in the 2 s waited.
        Assert.Equal(filled - 4, Gauge);

        FeverCtrl fever = Find<FeverCtrl>();
        fever.FeverCheck(100);
        Assert.True(GlobalData.isFeverOn);
        Assert.Equal(1f, Character.GetComponent<SphereCollider>().radius);
        Assert.Equal(1.5f, Obj("Mesh").transform.localScale.x);
        Assert.NotNull(Obj("Trail_Fever"));
        Assert.Null(Obj("Trail_Normal"));
        Do("wait 0");
        Assert.Contains("[window] SkyFever opened", Screen);
        Assert.Contains("[window] FeverUI opened", Screen);

        // The next dash's slot holds a monster, and in fever the dash destroys it while play goes
        // on.
        PointCollCheck monster = MonsterIn(GlobalData.CurCharPos / GlobalData.MoveDist);
        Dash();
        Assert.True(GlobalData.PlayGameBool);
        Assert.False(monster._Mesh.activeSelf);
        Assert.Contains("[sound] Destroy volume 0.7 pitch 1", Engine.Printed);

        Do("wait 10");
        Assert.False(GlobalData.isFeverOn);
        Assert.Contains("[window] FeverUI closed", Screen);
        Assert.Equal(0.5f, Character.GetComponent<SphereCollider>().radius);
    }

    [Fact]
    public void TheAmbientSoundStopsForFeverAndPlaysAgainAfterIt()
    {
        Start();
        AudioSource ambient = null;
        Action build = Engine.Scenes["Game"];
        // Wraps the scene builder so the Game scene gets the BGM switch and a playing ambient
        // source.
        Engine.Scenes["Game"] = () =>
        {
            build();
            Find<FeverCtrl>().IsUseBGM = true;
            ambient = Obj("Character").AddComponent<AudioSource>();
            ambient.Play();
        };
        Engine.LoadScene("Game");
        Do("click Go", "wait 1.3");
        Find<FeverCtrl>().FeverCheck(100);
        Assert.False(ambient.isPlaying);
        Do("wait 11");
        Assert.False(GlobalData.isFeverOn);
        Assert.True(ambient.isPlaying);
        Assert.Equal(0.3f, ambient.volume);
    }

    [Fact]
    public void TheGaugeStopsAtZeroAndAtItsMaxAndExplodesOnceNearTheEnd()
    {
        StartPlaying();
        FeverCtrl fever = Find<FeverCtrl>();
        fever.FeverCheck(37);
        Do("wait 0.02");
        Assert.Equal("37/100", Text("FeverCountTxt"));
        // At 2 a second, 37 is gone after 18.5 s, so the 20 s wait shows the gauge holds at 0.
        Do("wait 20");
        Assert.Equal("0/100", Text("FeverCountTxt"));

        fever.FeverCheck(150);
        Do("wait 0.02");
        Assert.Equal("100/100", Text("FeverCountTxt"));
        // The explosion appears between 8.8 and 9.1 s into the fever, and its sound plays only
        // once, even after the fever ends.
        Do("wait 8.8");
        Assert.Null(Obj("Explosion"));
        Do("wait 0.3");
        Assert.NotNull(Obj("Explosion"));
        Assert.Equal(1, Count("[sound] Destroy volume 0.7 pitch 1"));
        Do("wait 1");
        Assert.False(GlobalData.isFeverOn);
        Assert.Equal(1, Count("[sound] Destroy volume 0.7 pitch 1"));
        Do("wait 2");
        Assert.Null(Obj("Explosion"));
    }
}
