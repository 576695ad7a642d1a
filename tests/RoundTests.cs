/*
 * Checks a full round started by a swipe: its spins become coins on the result popup, an early end
 * at high speed counts every full turn, and swipes are blocked under a popup and limited per
 * round.
 */
using System.Reflection;
using UnityEngine;
using ELNOVO.Global;
using SP.Game;
using SP.Popup;
using Xunit;

public class RoundTests : GameTest
{
    [Fact]
    public void ASwipeSpinsARoundWhoseSpinsBecomeCoins()
    {
        Save();
        Start();
        Do("swipe 600 0.1", "wait 20");
        Assert.Equal(DEFINE.POPUP.POPUP_RESULT, PopupMgr.Inst.curIdx);
        // Spins, best and coins all show the round's score, and the coins are saved from a zero
        // balance.
        Assert.True(GLOBAL.iScore > 20);
        Assert.Equal(GLOBAL.iScore.ToString(), Text("Result(Clone)/Spins"));
        Assert.Equal(GLOBAL.iScore.ToString(), Text("Result(Clone)/Best"));
        Assert.Equal(GLOBAL.iScore.ToString(), Text("Result(Clone)/Coins"));
        Assert.Equal(GLOBAL.iScore.ToString(), Saved("biCoin"));
        Assert.Contains("[sound] spin", Log);
    }

    [Fact]
    public void EndingARoundEarlyAtHighSpeedScoresEveryFullTurn()
    {
        Save("iSpeedLevel=100");
        Start();
        Do("swipe 600 0.1", "wait 5", "tap UiController TouchEndSpin", "wait 1");
        Assert.Equal(DEFINE.POPUP.POPUP_RESULT, PopupMgr.Inst.curIdx);
        var game = Engine.Components(typeof(GameController))[0];
        // The private fSpin is read by reflection; a value under 360 means at most a partial turn
        // went uncounted.
        float leftOver = (float)typeof(GameController).GetField("fSpin", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
        Assert.InRange(leftOver, 0f, 359.999f);
        // In integer arithmetic the bound is 132000 / 360 = 366.
        Assert.True(GLOBAL.iScore > 330 * 400 / 360);
    }

    [Fact]
    public void SwipesAreIgnoredWhileAPopupIsOpenAndUsedUpPerRound()
    {
        Save("iMaxSwipe=2");
        Start();
        // Back opens a popup, so this swipe leaves the HUD speed at 0. The second back clears the
        // popup and its swipe counts, leaving 1 of 2. The last swipe hides the Swipe object and
        // shows the end-spin button.
        Do("back", "swipe 600 0.1");
        Assert.Equal("0", Text("HUD/Speed"));
        Do("back", "swipe 600 0.1");
        Assert.Equal("1", Text("SwipesLeft"));
        Do("swipe 600 0.1");
        Assert.True(GameObject.Find("Btn_EndSpin") != null);
        Assert.Null(GameObject.Find("Swipe"));
    }
}
