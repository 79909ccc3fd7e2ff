/*
 * Drives the game through PlayTest helpers and matches the printed output or screen text against
 * the expected calls to the share sheet, Tapjoy, Facebook, Google Play Games and the test panel.
 * Each test starts play, then clicks, dashes and waits before checking.
 */
using UnityEngine;
using GooglePlayGames;
using Pritavel.SocialUtility;
using Xunit;

public class ServiceTests : PlayTest
{
    [Fact]
    public void ShareHandsTheStoreLinkToTheShareSheetAndThePageButtonOpensTheUrl()
    {
        StartPlaying();
        Do("click Share", "click FacebookPage");
        Assert.Contains("[share sheet] https://play.google.com/store/apps/details?id=com.example.game", Engine.Printed);
        Assert.Contains("[open url] https://www.facebook.com/examplegames", Engine.Printed);
        // Each of the two clicks plays the button sound once, so the count is exactly two.
        Assert.Equal(2, Count("[sound] BtnA volume 0.7 pitch 1"));
    }

    [Fact]
    public void GameEventsGoToTapjoyAndFacebook()
    {
        StartPlaying();
        PointRingsOnly();
        Assert.True(Printed("[tapjoy] event Funnel/AppLaunch"));
        Assert.True(Printed("[facebook] init"));
        Dash();
        Assert.True(Printed("[tapjoy] event Funnel/TapToStart"));
        Assert.True(Printed("[facebook] event TapToStart category=Funnel"));
        Assert.True(Printed("[tapjoy] event Funnel/Stage1Start"));
        Assert.True(Printed("[tapjoy] event Gameplay/StageAnyStart 1"));
        Assert.True(Printed("[tapjoy] user level 1"));
        // Together with the first dash this makes ten, enough to clear stage 1 and send its clear
        // events.
        Dash(9);
        Assert.True(Printed("[tapjoy] event Funnel/Stage1Clear"));
        Assert.True(Printed("[facebook] event StageAnyClear category=Gameplay paramOne=1"));
        Do("wait 3", "click Next", "wait 1.3");
        Dash(2);
        DieOnNextDash();
        Do("wait 2", "click Revive");
        // Dying in stage 2 offers and then takes the revive ad, and both events carry the stage
        // number 2.
        Assert.True(Printed("[tapjoy] event Gameplay/DieAdAvailable 2"));
        Assert.True(Printed("[tapjoy] event Gameplay/DieAdClick 2"));
    }

    [Fact]
    public void FunnelEventsAreSentOnceAndPlacementsShowAtTheirStages()
    {
        StartPlaying();
        TrackController track = TrackController.Instance;
        // Stage index 0 is reported as stage 1. Starting it twice shows that funnel events are
        // sent once while the gameplay event fires on every call.
        track.StageStart(0);
        track.StageStart(0);
        Assert.Equal(1, Count("[tapjoy] event Funnel/Stage1Start"));
        Assert.Equal(2, Count("[tapjoy] event Gameplay/StageAnyStart 1"));

        // Indices are zero-based, so 4, 9, 14 and 19 are stages 5, 10, 15 and 20 and show clear005
        // to clear020, while index 3 (stage 4) shows no placement.
        foreach (int level in new[] { 3, 4, 9, 14, 19 }) track.StageClear(level);
        Assert.Equal(new[] { "[tapjoy] placement shown clear005", "[tapjoy] placement shown clear010", "[tapjoy] placement shown clear015", "[tapjoy] placement shown clear020" },
            Engine.Printed.FindAll(l => l.StartsWith("[tapjoy] placement")));

        // Unlike the funnel events, the button placement is shown on every click.
        Do("click MoreGames", "click MoreGames");
        Assert.Equal(2, Count("[tapjoy] placement shown BtnMoreGames"));
    }

    [Fact]
    public void SignInAtStartReportsOnClearAndOpensItsWindows()
    {
        StartPlaying();
        Assert.True(MultiPlatformSocial.Instance.IsAuthenticated);
        PointRingsOnly();
        Dash(10);
        // Clearing stage 1 reports its achievement at 100, and later stage achievements stay
        // unreported.
        Assert.Equal(100, PlayGamesPlatform.Instance.Progress["achievement_clear_stage_1"]);
        Assert.False(PlayGamesPlatform.Instance.Progress.ContainsKey("achievement_clear_stage_5"));
        Do("wait 3");
        Assert.True(Printed("[play games] score 0 to leaderboard_best_score"));

        Do("click Leaderboard", "click Achievements", "click SignOut");
        Assert.True(Printed("[play games] leaderboard window leaderboard_best_score: best 0"));
        Assert.True(Printed("[play games] achievements window: achievement_clear_stage_1"));
        Assert.False(MultiPlatformSocial.Instance.IsAuthenticated);

        // With UseLogIn saved as 1, a fresh start must not sign in again.
        Save("UseLogIn", 1);
        Start();
        Assert.False(MultiPlatformSocial.Instance.IsAuthenticated);
    }

    [Fact]
    public void TheTestPanelRaisesTheStatsAndRechecksTheSelectedCharacter()
    {
        Save("SelectCharacter", 1);
        StartPlaying();
        // Raising stage level, total score and best score here still leaves character 1 locked.
        Do("click AddStageLv", "click AddStageLv", "click AddStageLv", "click AddTotalScore", "click AddTotalScore", "click AddBestScore", "click AddBestScore");
        Assert.Contains("Test_StageLv: StageLv: 3", Screen);
        Assert.Contains("Test_TotalScore: TotalScore: 1000", Screen);
        Assert.Contains("[window] CharLocked opened", Screen);
        Do("click AddPlayDays");
        Assert.Contains("Test_PlayDayTime: PlayDayTime: 2", Screen);
        Assert.Contains("[window] CharLocked opened", Screen);
        // This third best-score click reaches 300, which unlocks character 1, so the locked window
        // closes and the open one appears.
        Do("click AddBestScore");
        Assert.Contains("Test_BestScore: BestScore: 300", Screen);
        Assert.Contains("[window] CharOpen opened", Screen);
        Assert.Contains("[window] CharLocked closed", Screen);
    }
}
