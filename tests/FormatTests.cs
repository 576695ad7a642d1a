/*
 * Checks how big coin amounts, unsigned numbers, times and names are formatted, both on the HUD
 * after a start and through direct Utils calls. The last test checks that RandomRange gives many
 * distinct values in a tight loop.
 */
using ELNOVO.util;
using Xunit;

public class FormatTests : GameTest
{
    [Fact]
    public void BigCoinAmountsShowOnTheHudWithTheirSuffix()
    {
        // The 24 digits show as 123.45s: the fraction is cut, not rounded, since 123.456… would
        // round to 123.46.
        Save("biCoin=123456789012345678901234");
        Start();
        Assert.Equal("123.45s", Text("Coin"));
        // Restarting on a rewritten save shows that the HUD text follows the new balance.
        Save("biCoin=1050000");
        Start();
        Assert.Equal("1.05M", Text("Coin"));
    }

    /// <summary>
    /// Each row is cut to two fraction digits: 999999 gives 999.99k rather than rounding up to the
    /// next suffix, and 1005 followed by 27 zeros gives 1.00N.
    /// </summary>
    [Theory]
    [InlineData("999", "999")]
    [InlineData("1050", "1.05k")]
    [InlineData("999999", "999.99k")]
    [InlineData("1000000000", "1.00B")]
    [InlineData("1005000000000000000000000000000", "1.00N")]
    [InlineData("1000000000000000000000000000000000000000000000000000000000000000", "1.00V")]
    public void CoinsKeepTwoFractionDigitsBelowEachThreshold(string coins, string shown)
    {
        Assert.Equal(shown, Utils.formatNumberBI(new T_BigInteger(coins)));
    }

    [Fact]
    public void UnsignedFormatsKeepTheirFractionToo()
    {
        Assert.Equal("1.05k", Utils.formatNumber3(1050));
        Assert.Equal("1.05M", Utils.formatNumber3(1050000));
        Assert.Equal("999", Utils.formatNumber3(999));
        Assert.Equal("1.05Q", Utils.formatNumber6(1050));
        Assert.Equal("999q", Utils.formatNumber6(999));
    }

    [Fact]
    public void TimesShowMinutesAndHours()
    {
        // 3725 seconds is 62 min 5 s. The MS form lets minutes run past 59, while the HMS form
        // splits out 1 h 2 min 5 s.
        Assert.Equal("62:05", Utils.formatTimeMS(3725));
        Assert.Equal("01:02:05", Utils.formatTimeHMS(3725));
        Assert.Equal("01", Utils.getHour(3725));
        Assert.Equal("02", Utils.getMin(3725));
        Assert.Equal("05", Utils.getSec(3725));
        // formatName keeps the first 4 characters and adds "..".
        Assert.Equal("Spin..", Utils.formatName("Spinner", 4));
    }

    [Fact]
    public void RandomRangeGivesNewValuesWithinOneMillisecond()
    {
        var drawn = new System.Collections.Generic.HashSet<int>();
        // These are 50 draws in a tight loop; more than 10 distinct values means draws in the same
        // millisecond are not all equal.
        for (int i = 0; i < 50; i++) drawn.Add(Utils.RandomRange(1, 1000000));
        Assert.True(drawn.Count > 10);
    }
}
