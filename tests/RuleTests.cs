/*
 * Checks the game's rules through saved state. Each test seeds the save file or starts with none,
 * starts the game, then reads GLOBAL values, saved keys and on-screen text. The save is rewritten
 * before the second Start, so the second start reads different values.
 */
using System.IO;
using ELNOVO.Global;
using SP.Game;
using Xunit;

public class RuleTests : GameTest
{
    [Fact]
    public void ANewSaveStartsAtLevelOneWithTheFirstSpinner()
    {
        Start();
        Assert.True(GLOBAL.bFirst);
        // A new save records GAMESAVEDATA as True and no special spinner selected (-1), and
        // spinner 0 is unlocked while spinner 1 is not.
        Assert.Equal("True", Saved("GAMESAVEDATA"));
        Assert.Equal("-1", Saved("iSelectSpecialSpinnerIdx"));
        Assert.Equal("True", Saved("bUnlockSpinner_0"));
        Assert.Equal("False", Saved("bUnlockSpinner_1"));
        Assert.Equal(40f, GLOBAL.fMaxSpeed);
        Assert.InRange(GLOBAL.iClientGroup, 0, 9);
    }

    [Fact]
    public void OlderCoinKeysAndNegativeAmountsAreReadAndMended()
    {
        Directory.CreateDirectory(folder);
        File.WriteAllLines(SaveFile, new[] { "GAMESAVEDATA=True", "uCoin=5000", "uTimeCoin=7" });
        Start();
        // The older uCoin and uTimeCoin keys are expected to fill biCoin and biTimeCoin.
        Assert.Equal(new T_BigInteger(5000), GLOBAL.biCoin);
        Assert.Equal(new T_BigInteger(7), GLOBAL.biTimeCoin);
        File.WriteAllLines(SaveFile, new[] { "GAMESAVEDATA=True", "iCoin=-5", "fTimeCoin=-1", "iTimeLevel=3" });
        Start();
        // A negative saved coin count is not kept: the test expects this fixed value in its place,
        // and 260 in place of the negative time coin at time level 3.
        Assert.Equal(new T_BigInteger("100000000000000000"), GLOBAL.biCoin);
        Assert.Equal(new T_BigInteger(260), GLOBAL.biTimeCoin);
    }

    [Fact]
    public void TheLevelUnlocksTheSpinnersBelowItAndSetsTheMultiplier()
    {
        Save("iLevel=4", "iMultiplier=9", "iSpeedLevel=3");
        Start();
        // Level 4 unlocks spinners 0 to 3 but not 4, and the multiplier reads X4, following the
        // level rather than the saved iMultiplier of 9.
        Assert.True(GLOBAL.bUnlockSpinner[3]);
        Assert.False(GLOBAL.bUnlockSpinner[4]);
        Assert.Equal("X4", Text("Multiplier"));
        Assert.Equal(36.5f + 3 * DEFINE.SPEED_AMOUND, GLOBAL.fMaxSpeed);
    }

    [Theory]
    [InlineData(10, 580f)]
    [InlineData(11, 701.91f)]
    [InlineData(27, 2716.47f)]
    [InlineData(28, 4108f)]
    public void TheExperienceCurveChangesAtLevelsElevenAndTwentyEight(int level, float cost)
    {
        Save();
        Start();
        GLOBAL.iLevel = level;
        // One below the cost leaves the player short; setting fExp equal to the cost then shows
        // that readiness is reached at equality.
        GLOBAL.fExp = cost - 1;
        LevelMgr.Inst.CalculateLevel();
        Assert.Equal(cost, GLOBAL.fExpToLevel, 1);
        Assert.False(GLOBAL.bReadyToLevelUP);
        GLOBAL.fExp = GLOBAL.fExpToLevel;
        LevelMgr.Inst.CalculateLevel();
        Assert.True(GLOBAL.bReadyToLevelUP);
    }

    [Fact]
    public void UpgradesAreReadyWhenTheCoinsReachTheirCostUntilTheyAreMaxed()
    {
        Save("iSpeedLevel=2", "iSwipeLevel=2", "iTimeLevel=2", "biCoin=335");
        Start();
        Assert.Equal(new T_BigInteger(592), GLOBAL.biCoinToLevel_Speed);
        Assert.Equal(new T_BigInteger(4176), GLOBAL.biCoinToLevel_Swipe);
        Assert.Equal(new T_BigInteger(336), GLOBAL.biCoinToLevel_Time);
        // 335 coins is one short of the 336 time cost, so the time upgrade is not ready.
        Assert.False(GLOBAL.bReadyToTimeUP);
        // 4176 equals the largest of the three costs, the swipe cost, so all three upgrades are
        // ready at equality.
        GLOBAL.biCoin = 4176;
        LevelMgr.Inst.CalculateAll();
        Assert.True(GLOBAL.bReadyToSpeedUP && GLOBAL.bReadyToSwipeUP && GLOBAL.bReadyToTimeUP);
        // The max flags win over coins: with all three maxed, none is ready.
        GLOBAL.bSpeedMax = GLOBAL.bSwipeMax = GLOBAL.bTimeMax = true;
        LevelMgr.Inst.CalculateAll();
        Assert.False(GLOBAL.bReadyToSpeedUP || GLOBAL.bReadyToSwipeUP || GLOBAL.bReadyToTimeUP);
    }
}
