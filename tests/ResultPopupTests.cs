/*
 * Checks each result-popup button after one played round: collect, double by ad, close, share,
 * rate and rank. PlayRound starts from a save with a best score of 5, so a round scoring more sets
 * a new best. The state is read through PopupMgr.Inst.curIdx, GLOBAL and the save.
 */
using ELNOVO.Global;
using SP.Popup;
using Xunit;

public class ResultPopupTests : GameTest
{
    void PlayRound()
    {
        Save("iBestScore=5");
        Start();
        Do("swipe 600 0.1", "wait 20");
        Assert.Equal(DEFINE.POPUP.POPUP_RESULT, PopupMgr.Inst.curIdx);
    }

    [Fact]
    public void CollectStartsTheNextRoundAndThenOffersTheCrossPromotion()
    {
        PlayRound();
        // Collect moves on to the cross-promotion popup with the HUD's spin count back at 0. Its
        // more-games button opens the store link and leaves no popup shown.
        Do("tap ResultPopup TouchGetCoin");
        Assert.Equal(DEFINE.POPUP.POPUP_CROSS, PopupMgr.Inst.curIdx);
        Assert.Equal("0", Text("HUD/Spins"));
        Do("tap CrossPopup TouchMoreGame", "wait 1");
        Assert.Contains("[OpenURL] " + URLs.CROSS_GAME_AND, Log);
        Assert.False(GLOBAL.bPopupShow);
        Assert.Equal(GLOBAL.iScore.ToString(), Text("Coin"));
    }

    [Fact]
    public void DoubleByAdAddsTheRoundsCoinsOnceMore()
    {
        PlayRound();
        // The ad pays the round's coins again on top of the first payment, so from a zero balance
        // the total is twice the score.
        Do("tap ResultPopup TouchAdResult", "wait 1");
        Assert.Equal((GLOBAL.iScore * 2).ToString(), Saved("biCoin"));
        Assert.Equal(DEFINE.POPUP.POPUP_CROSS, PopupMgr.Inst.curIdx);
    }

    [Fact]
    public void CloseKeepsTheCoinsAndTheBestScore()
    {
        PlayRound();
        Do("tap ResultPopup TouchClose");
        Assert.False(GLOBAL.bPopupShow);
        Assert.Equal(GLOBAL.iScore.ToString(), Saved("biCoin"));
        // The best score must equal this round's score, which holds only if the round beat the
        // saved 5.
        Assert.Equal(GLOBAL.iScore.ToString(), Saved("iBestScore"));
    }

    [Fact]
    public void ShareButtonsPostTheCapturedScore()
    {
        PlayRound();
        // The Twitter share logs its fixed text, link and a 900x900 image, and the capture shows
        // the best score. The Facebook share and the share sheet follow, and one of the three
        // shares logs SharePlatform=2.
        Do("tap ResultPopup TouchShare", "tap ResultPopup TouchShareScore Btn_Tw");
        Assert.Contains("[Share TwitterShareComposer] text=#Man in the hole url=https://www.facebook.com/examplestudio image=900x900", Log);
        Assert.Equal(GLOBAL.iBestScore.ToString(), Text("CaptureScore"));
        Do("tap ResultPopup TouchShare", "tap ResultPopup TouchShareScore Btn_Fb", "tap ResultPopup TouchShare", "tap ResultPopup TouchShareScore Btn_Share");
        Assert.Contains("[Share FBShareComposer]", Log);
        Assert.Contains("[Share ShareSheet]", Log);
        Assert.Contains("[Analytics] Attempted_Share {SharePlatform=2", Log);
    }

    [Fact]
    public void RateOpensTheStoreAndRankShowsTheBestScore()
    {
        PlayRound();
        // Rate logs the store link; rank shows the high-score board with the best score as its
        // only entry.
        Do("tap ResultPopup TouchRate", "tap ResultPopup TouchRank");
        Assert.Contains("[OpenURL] " + URLs.RATE_AND, Log);
        Assert.Contains("[Leaderboard YOUR_LEADERBOARD_ID_HIGH_SCORE, ALL_TIME] 1. You: " + GLOBAL.iBestScore, Log);
    }
}
