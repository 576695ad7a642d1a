/*
 * Checks achievements, leaderboards, sign-in and analytics through GameCenterManager and
 * AchievementManager, mostly by reading the console log. Local counters live in SaveData.Inst and
 * in the save file, and restarts through Start show what carries over.
 */
using System.IO;
using ELNOVO.Game;
using ELNOVO.Global;
using ELNOVO.Platform;
using Xunit;

public class PlatformTests : GameTest
{
    [Fact]
    public void AchievementsAreReportedShownAndLoadedBackIntoTheLocalCounters()
    {
        Save("VIDEO=3");
        Start();
        // The first onReportOnce logs no "Reporting". The second, together with the ad report and
        // the achievement view, logs I_like_it at 100% and Video_miner at 30% under the saved
        // VIDEO=3.
        Do("tap GameCenterManager onReportOnce " + AchievementNames.I_like_it);
        Assert.DoesNotContain("Reporting", Log);
        Do("tap GameCenterManager onReportOnce " + AchievementNames.I_like_it, "tap GameCenterManager onReportAd", "tap GameCenterManager showAchievement");
        Assert.Contains("[Achievements] " + AchievementNames.I_like_it + " 100%, " + AchievementNames.Video_miner + " 30%", Log);
        // With the save gone the counters start at 0, and loadAchievementStatus alone leaves them
        // there. Only after showAchievement do like and ad return as 1 and 3, with I_LIKE_IT
        // written to the save.
        File.Delete(SaveFile);
        Start();
        Assert.Equal(0, SaveData.Inst.like);
        Do("tap AchievementManager loadAchievementStatus");
        Assert.Equal(0, SaveData.Inst.like);
        Do("tap GameCenterManager showAchievement");
        Assert.Contains("[Achievements] ", Log);
        Assert.Equal(1, SaveData.Inst.like);
        Assert.Equal(3, SaveData.Inst.ad);
        Assert.Equal("1", Saved("I_LIKE_IT"));
    }

    [Fact]
    public void ACompletedAchievementIsNotReportedAgain()
    {
        Start();
        GameCenterManager.Inst.showAchievement();
        // No save is written first. The completed Late_rate must still hold after the restart, so
        // reporting it again logs no "reportAchievement 1", while a new achievement does.
        GameCenterManager.Inst.reportAchievement(AchievementNames.Late_rate, 100.0);
        Start();
        GameCenterManager.Inst.showAchievement();
        AchievementManager.Inst.onReportOnce(AchievementNames.Late_rate);
        Assert.DoesNotContain("reportAchievement 1", Log);
        AchievementManager.Inst.onReportOnce(AchievementNames.Sharing_is_caring);
        Assert.Contains("reportAchievement 1", Log);
    }

    [Fact]
    public void SignedOutCallsSignInFirstAndThenDoWhatTheyWerePut()
    {
        Save("iBestScore=12");
        Start();
        // An achievement report while signed out does not sign in. The score report does, and its
        // log shows the high-score board with the saved best of 12, not OTHER_BOARD.
        GameCenterManager.Inst.reportAchievement(AchievementNames.Hole_of_fame, 50.0);
        Assert.DoesNotContain("[GameServices] signed in", Log);
        GameCenterManager.Inst.reportScore("OTHER_BOARD", 99);
        Assert.Contains("[GameServices] signed in", Log);
        Assert.Contains("[Leaderboard YOUR_LEADERBOARD_ID_HIGH_SCORE, ALL_TIME] 1. You: 12", Log);
        Assert.Contains("[Analytics] Attempted_Social_Auth {Platform_Name=Unknown, Social_Auth_Succeed=1", Log);
        Start();
        // After a restart the first showLeaderBoard opens the high-score board again, and only the
        // second opens OTHER_BOARD, which has no scores. The Hole_of_fame report from before the
        // restart never appears.
        GameCenterManager.Inst.showLeaderBoard("OTHER_BOARD");
        Assert.Contains("[Leaderboard YOUR_LEADERBOARD_ID_HIGH_SCORE, ALL_TIME] 1. You: 12", Log);
        GameCenterManager.Inst.showLeaderBoard("OTHER_BOARD");
        GameCenterManager.Inst.showAchievement();
        Assert.Contains("[Leaderboard OTHER_BOARD, ALL_TIME] no scores", Log);
        Assert.DoesNotContain(AchievementNames.Hole_of_fame, Log);
    }

    [Fact]
    public void AnalyticsEventsCarryTheClientDetails()
    {
        Start();
        // Collect on the result popup logs a retry. The later swipe round adds no second
        // F_GAME_START, so the log holds exactly one.
        Do("tap DailyPopup TouchGetCoin", "swipe 600 0.1", "wait 20", "tap ResultPopup TouchGetCoin");
        Assert.Contains("[Analytics] F_GAME_START {ClientVersion=114, ClientGroup=" + GLOBAL.iClientGroup + ", ElapsedTime=", Log);
        Assert.Contains("[Analytics] F_GAME_FINISH {", Log);
        Assert.Contains("[Analytics] F_GAME_RETRY {", Log);
        Do("swipe 600 0.1", "wait 20");
        Assert.Single(System.Text.RegularExpressions.Regex.Matches(Log, "F_GAME_START"));
    }
}
