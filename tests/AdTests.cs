/*
 * Checks that rewarded ads pay what they offer: a coin ad, a fever ad that doubles the multiplier
 * and a round's coins for a limited time, and each ad type on both video networks. Each test
 * writes a save and starts the game. It then drives the game with tap, swipe and wait commands and
 * reads the save file, screen texts, GLOBAL fields and the captured console log.
 */
using System;
using UnityEngine;
using ELNOVO.Global;
using SP.Popup;
using Xunit;

public class AdTests : GameTest
{
    [Fact]
    public void CoinAdPaysTheAmountShown()
    {
        Save("iLevel=3");
        Start();
        // With iLevel=3 the ad offers 1.35k, and the next check expects exactly 1350 saved, so the
        // amount paid is the amount shown before formatting.
        Assert.Equal("1.35k", Text("AdCoin"));
        Do("tap UiController TouchAd", "wait 1");
        Assert.Equal("1350", Saved("biCoin"));
        Assert.Contains("[Vungle] playing an ad", Log);
    }

    [Fact]
    public void FeverByAdDoublesTheMultiplierAndTheCoinsForAWhile()
    {
        Save();
        Start();
        Do("tap UiController TouchAd2", "wait 1");
        Assert.True(GLOBAL.bFever);
        Assert.Equal("X2", Text("Multiplier"));
        Do("swipe 600 0.1", "wait 20");
        // One fever round from a zero balance must save twice the round's score.
        Assert.Equal((GLOBAL.iScore * 2).ToString(), Saved("biCoin"));
        // The waits after the fever tap add up to 116 with fever still on, then 122 with it off,
        // so fever ends between the two.
        Do("tap ResultPopup TouchClose", "wait 95");
        Assert.True(GLOBAL.bFever);
        Do("wait 6");
        Assert.False(GLOBAL.bFever);
        Assert.Equal("X1", Text("Multiplier"));
        // This save sets no speed level, so after fever the max speed falls back to level 1 under
        // the base-plus-level rule checked in LevelTests.
        Assert.Equal(36.5f + DEFINE.SPEED_AMOUND, GLOBAL.fMaxSpeed);
    }

    /// <summary>Each ad type's reward, on Vungle and on the Unity Ads fallback.</summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void EachAdTypeGivesItsRewardOnBothNetworks(bool noVungle)
    {
        // The GameTest constructor clears this variable, so only the true case runs with Vungle
        // off.
        Environment.SetEnvironmentVariable("SPINNER_NO_VUNGLE", noVungle ? "1" : null);
        Save("biTimeCoin=100", "tRewardTime=" + DateTime.Now.AddMinutes(-20).ToString("o"));
        Start();
        Do("tap LoginPopup TouchDoubleReward", "wait 1");
        Assert.Equal("200", Saved("biCoin"));
        Do("tap AdsMgr TouchShowVideo AD_COIN", "wait 1");
        // The coin ad's reward is added to the 200 from the doubled idle income; the 1450 total is
        // reused below.
        Assert.Equal((200 + 50 + 1200).ToString(), Saved("biCoin"));
        Do("tap AdsMgr TouchShowVideo AD_FEVER", "wait 1");
        Assert.True(GLOBAL.bFever);
        Do("swipe 600 0.1", "wait 20", "tap ResultPopup TouchAdResult", "wait 1");
        // A fever round pays twice its score, and the ad on the result pays that once more, giving
        // 4 × iScore on top of 1450.
        Assert.Equal((1450 + 4 * GLOBAL.iScore).ToString(), Saved("biCoin"));
        // The log must show the chosen network playing and never the other.
        Assert.Contains(noVungle ? "[Unity Ads] playing rewardedVideo" : "[Vungle] playing an ad", Log);
        Assert.DoesNotContain(noVungle ? "[Vungle] playing an ad" : "[Unity Ads]", Log);
    }
}
