/*
 * Checks idle income paid on return and doubled by ad, the cases that pay nothing, and the daily
 * reward over a week with its special spinner. Time is simulated by writing tRewardTime or
 * sNowdate into the save before Start. The login and daily popups are read through PopupMgr and
 * screen texts.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using ELNOVO.Global;
using SP.Popup;
using Xunit;

public class RewardTests : GameTest
{
    /// <summary>
    /// A negative minutesAgo puts the last reward time in the future.
    /// </summary>
    void SaveIdleIncome(int minutesAgo)
    {
        Save("biTimeCoin=100", "tRewardTime=" + DateTime.Now.AddMinutes(-minutesAgo).ToString("o"));
    }

    [Fact]
    public void IdleIncomeIsPaidForTheMinutesAwayFromTheGame()
    {
        // 41 coins buy exactly one income upgrade, leaving a balance of 0, so the later 12 is all
        // idle income.
        Save("biCoin=41");
        Start();
        // Leaving through the exit popup stores the current time as tRewardTime, within one minute
        // of now.
        Do("tap UiController TouchUnearnedincome", "tap TimeSlide TouchLevelUp", "tap SlideMgr HideSlide", "back", "tap ExitPopup TouchExit");
        Assert.InRange(DateTime.Now - DateTime.Parse(Saved("tRewardTime")), TimeSpan.Zero, TimeSpan.FromMinutes(1));
        var left = DateTime.Now.AddMinutes(-120).ToString("o");
        // Only the tRewardTime line moves back 120 minutes; the rest of the game's save is kept.
        File.WriteAllLines(SaveFile, File.ReadAllLines(SaveFile).Select(l => l.StartsWith("tRewardTime=") ? "tRewardTime=" + left : l));
        Start();
        Assert.Equal(DEFINE.POPUP.POPUP_LOGIN, PopupMgr.Inst.curIdx);
        Assert.Equal("12", Text("Popup_Login(Clone)/Coin"));
        Do("tap LoginPopup TouchClose", "wait 1");
        Assert.Equal("12", Saved("biCoin"));
        Assert.Equal("12", Text("HUD/Coin"));
    }

    [Fact]
    public void IdleIncomeDoubledByAd()
    {
        SaveIdleIncome(120);
        Start();
        Do("tap LoginPopup TouchDoubleReward", "wait 1");
        Assert.Equal("1200", Saved("biCoin"));
        Assert.False(GLOBAL.bPopupShow);
    }

    [Fact]
    public void NoIdleIncomeWithoutTimeAwayOrIncome()
    {
        // A time in the future gives no popup. The next save has a day-old time but the default
        // biTimeCoin of 0, so again nothing is offered.
        SaveIdleIncome(-120);
        Start();
        Assert.False(GLOBAL.bPopupShow);
        Save("tRewardTime=" + DateTime.Now.AddDays(-1).ToString("o"));
        Start();
        Assert.False(GLOBAL.bPopupShow);
    }

    [Fact]
    public void DailyRewardPaysCoinsOncePerDay()
    {
        // With no save at all, a new game still opens the daily bonus of 50, and the second tap
        // pays nothing more.
        Start();
        Assert.Equal("50", Text("Popup_DailyBonus(Clone)/Coin"));
        Do("tap DailyPopup TouchGetCoin", "tap DailyPopup TouchGetCoin", "wait 1");
        Assert.Equal("50", Saved("biCoin"));
        Assert.Equal("1", Saved("iRewardDay"));
        // Restarting on the same day opens no popup.
        Start();
        Assert.False(GLOBAL.bPopupShow);
    }

    [Fact]
    public void TheSeventhDayGivesASpecialSpinnerAndRestartsTheWeek()
    {
        // An old date with six days taken makes today the seventh. There is no coin button, the
        // spinner is unlocked and selected, the week counter returns to 0, and the total goes from
        // 13 to 14.
        Save("sNowdate=2020/01/01", "iRewardDay=6", "iRewardAllDay=13");
        Start();
        Assert.Null(GameObject.Find("Btn_Coin"));
        Do("tap DailyPopup TouchGetSpinner");
        Assert.True(GLOBAL.bUnlockSpecialSpinner[1]);
        Assert.True(GLOBAL.bSpecialSpinner);
        Assert.Equal("0", Saved("iRewardDay"));
        Assert.Equal("14", Saved("iRewardAllDay"));
        Assert.Equal("Spinner_Sp_01(Clone)", GameObject.Find("SpinnerContainer").transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void TheDailyViewShowsTheDaysTaken()
    {
        Save("iRewardDay=3", "iRewardAllDay=10");
        Start();
        Do("tap UiController TouchLevel", "tap LevelSlide TouchDaily");
        Assert.Equal(DEFINE.POPUP.POPUP_DAILY_VIEW, PopupMgr.Inst.curIdx);
        // With three days taken, Check2 is shown and Check3 is not, and the second special spinner
        // is on view.
        Assert.NotNull(GameObject.Find("Check2"));
        Assert.Null(GameObject.Find("Check3"));
        Assert.NotNull(GameObject.Find("Spinner_Sp_01(Clone)"));
        Do("tap DailyViewPopup TouchClose");
        Assert.False(GLOBAL.bPopupShow);
    }

    [Fact]
    public void DailyRewardStopsOnceEverySpecialSpinnerIsWon()
    {
        // With the total at seven days per special spinner, even an old date opens no popup.
        Save("sNowdate=2020/01/01", "iRewardAllDay=" + (DEFINE.MAX_SPECIAL_SPINNER * 7));
        Start();
        Assert.False(GLOBAL.bPopupShow);
    }
}
