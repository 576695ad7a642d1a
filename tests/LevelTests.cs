/*
 * Checks the upgrade panels: a level-up that unlocks and selects the next spinner, choosing an
 * unlocked special spinner, paid speed, swipe and income upgrades, and the max view after the last
 * upgrade. A UiController tap opens each panel, and taps on its slide act on it. Results are read
 * from GLOBAL, saved keys, texts and the first child of the spinner container.
 */
using UnityEngine;
using ELNOVO.Global;
using SP.Game;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void LevelUpUnlocksAndSelectsTheNextSpinnerThatCanBeChangedBack()
    {
        // Enough saved experience makes the LevelAni object present at start.
        Save("fExp=1000");
        Start();
        Assert.True(GameObject.Find("LevelAni") != null);
        Do("tap UiController TouchLevel", "tap LevelSlide TouchLevelUp");
        // Level 2 brings an X2 multiplier and unlocks spinner index 1, whose prefab clone then
        // sits in the container.
        Assert.Equal(2, GLOBAL.iLevel);
        Assert.Equal("X2", Text("Multiplier"));
        Assert.True(GLOBAL.bUnlockSpinner[1]);
        Assert.Equal("Spinner00_01(Clone)", GameObject.Find("SpinnerContainer").transform.GetChild(0).gameObject.name);
        Assert.Equal("2", Saved("iLevel"));
        Assert.Contains("[Analytics] GAME_LEVELUP {GAME_LEVEL=2", Log);
        // Index 0 is unlocked and is taken; index 5 is still locked, so the selection stays at 0.
        Do("tap LevelSlide TouchSelectSpinner 0");
        Assert.Equal(0, GLOBAL.iSelectSpinnerIdx);
        Do("tap LevelSlide TouchSelectSpinner 5");
        Assert.Equal(0, GLOBAL.iSelectSpinnerIdx);
    }

    [Fact]
    public void AnUnlockedSpecialSpinnerCanBeChosen()
    {
        Save("bUnlockSpecialSpinner_0=True");
        Start();
        // Change switches the panel to special spinners before one is picked.
        Do("tap UiController TouchLevel", "tap LevelSlide TouchChange", "tap LevelSlide TouchSelectSpecialSpinner 0");
        Assert.True(GLOBAL.bSpecialSpinner);
        Assert.Equal(0, GLOBAL.iSelectSpecialSpinnerIdx);
        Assert.Equal("Spinner_Sp_00(Clone)", GameObject.Find("SpinnerContainer").transform.GetChild(0).gameObject.name);
    }

    [Fact]
    public void SpeedSwipeAndIncomeUpgradesCostCoins()
    {
        Save("biCoin=100000");
        Start();
        Do("tap UiController TouchSpeed");
        // The speed panel shows 41 as the next cost, the same price the balance check expects for
        // each of the three upgrades.
        Assert.Equal("41", Text("Speed_2"));
        Do("tap SpeedSlide TouchLevelUp", "tap UiController TouchCnt", "tap SwipeSlide TouchLevelUp",
           "tap UiController TouchUnearnedincome", "tap TimeSlide TouchLevelUp");
        Assert.Equal(2, GLOBAL.iSpeedLevel);
        Assert.Equal(36.5f + 2 * DEFINE.SPEED_AMOUND, GLOBAL.fMaxSpeed);
        Assert.Equal(2, GLOBAL.iMaxSwipe);
        Assert.Equal("2", Text("SwipesLeft"));
        Assert.Equal("2", Saved("biTimeCoin"));
        // 100000 − 3 × 41 = 99877, which the HUD shows as 99.87k with the fraction cut.
        Assert.Equal((100000 - 3 * 41).ToString(), Saved("biCoin"));
        Assert.Equal("99.87k", Text("Coin"));
    }

    [Fact]
    public void TheLastUpgradeShowsTheMaxViewInPlaceOfTheButton()
    {
        // The huge balance pays for the upgrade that takes each saved level to its last. After
        // that, Max shows and Btn_LevelUp is gone.
        Save("biCoin=10000000000000000000000000000", "iSpeedLevel=250", "iSwipeLevel=200", "iTimeLevel=300");
        Start();
        foreach (var tab in new[] { "TouchSpeed SpeedSlide", "TouchCnt SwipeSlide", "TouchUnearnedincome TimeSlide" })
        {
            // Each entry is "tab slide": the first word is the UiController handler, the second is
            // the slide whose level-up is tapped.
            Do("tap UiController " + tab.Split(' ')[0], "tap " + tab.Split(' ')[1] + " TouchLevelUp");
            Assert.NotNull(GameObject.Find("Max"));
            Assert.Null(GameObject.Find("Btn_LevelUp"));
        }
    }
}
