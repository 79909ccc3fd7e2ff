/*
 * Checks the start-up path: the loading scene counting up into the Game scene, the wipe of saved
 * data after a version change, the play-day counter across cultures and elapsed hours, and the
 * sound manager's delayed, name-based playback. Tests set PlayerPrefs before Start and read them
 * afterwards.
 */
using System;
using System.Globalization;
using TapjoyUnity;
using UnityEngine;
using Xunit;

public class StartTests : PlayTest
{
    [Fact]
    public void LoadingCountsUpAndOpensTheGame()
    {
        Start();
        Assert.Contains("ProgressTxt: 25", Screen);
        Assert.Contains("ProgressTxt: 50", Screen);
        Assert.Equal("Game", Engine.ActiveScene);
        Assert.NotNull(Find<CharCtrl>());
    }

    [Fact]
    public void SavedDataOfAnotherVersionIsWipedOnceAndTheSameVersionKeepsIt()
    {
        // A stored version of 1 differs from the current one, so Start clears values such as
        // BestScore and stores version 2.
        PlayerPrefs.SetInt("VersionNum", 1);
        PlayerPrefs.SetInt("BestScore", 50);
        PlayerPrefs.Save();
        Start();
        Assert.Equal(0, PlayerPrefs.GetInt("BestScore"));
        Assert.Equal(2, PlayerPrefs.GetInt("VersionNum"));

        // Once the version matches, a second Start keeps the saved best score.
        Save("BestScore", 50);
        Start();
        Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));
    }

    [Fact]
    public void FirstStartCountsDayOneAndAStartADayLaterOneMore()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // Starting under de-DE and then under en-US checks that a date saved in one culture still
        // parses in the other without an exception.
        CultureInfo.CurrentCulture = new CultureInfo("de-DE");
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("PlayDayTime"));
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        Start();
        // The culture is restored before the assertions, so a failure does not leave it changed
        // for later tests.
        CultureInfo.CurrentCulture = culture;
        Assert.DoesNotContain(Engine.Printed, line => line.StartsWith("Exception"));
        Assert.Equal(1, PlayerPrefs.GetInt("PlayDayTime"));

        // Only a stored date more than a day old counts a new day: 23 hours back keeps 1, and 25
        // hours back makes 2.
        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddHours(-23), CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
        Start();
        Assert.Equal(1, PlayerPrefs.GetInt("PlayDayTime"));

        PlayerPrefs.SetString("PlayDate", Convert.ToString(DateTime.Now.AddHours(-25), CultureInfo.InvariantCulture));
        PlayerPrefs.Save();
        Start();
        Assert.Equal(2, PlayerPrefs.GetInt("PlayDayTime"));
    }

    [Fact]
    public void AddPlayDaysAddsTheDaysGiven()
    {
        StartLoadingScene();
        Find<PlayDaysCtrl>().AddPlayDays(3);
        // The first start counts day one, so adding three gives 1 + 3 = 4.
        Assert.Equal(4, PlayerPrefs.GetInt("PlayDayTime"));
    }

    [Fact]
    public void SoundsAreSilentUntilTheirStartTimeThenPlayByNameWithTheirSettings()
    {
        StartLoadingScene();
        SoundMgr sound = Find<SoundMgr>();
        sound.PlaySound("BtnA");
        Assert.DoesNotContain(Engine.Printed, l => l.StartsWith("[sound]"));

        // After one second of engine time sounds play. An unknown name prints nothing, PlaySound
        // uses BtnA's own volume and pitch, and PlaySoundSFX uses the values passed in.
        Engine.Run(1f);
        sound.PlaySound("BtnA");
        sound.PlaySoundSFX("PointGet", 0.5f, 1.25f);
        sound.PlaySound("NoSuchSound");
        Assert.Equal(new[] { "[sound] BtnA volume 0.7 pitch 1", "[sound] PointGet volume 0.5 pitch 1.25" },
            Engine.Printed.FindAll(l => l.StartsWith("[sound]")));
        Assert.Equal(7, sound.gameObject.GetComponentsInChildren<AudioSource>().Length);
    }
}
