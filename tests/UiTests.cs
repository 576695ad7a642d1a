/*
 * Checks the HUD slides and the popup queue by tapping buttons, then reading SlideMgr and PopupMgr
 * state and which objects exist in the scene.
 */
using UnityEngine;
using ELNOVO.Global;
using SP.Popup;
using SP.Slide;
using Xunit;

public class UiTests : GameTest
{
    [Fact]
    public void SlidesOpenSwitchAndClose()
    {
        Save("biCoin=600");
        Start();
        Do("tap UiController TouchLevel");
        Assert.Equal(DEFINE.SLIDE.SLIDE_LEVEL, SlideMgr.Inst.curIdx);
        Assert.NotNull(GameObject.Find("LevelBar"));
        // An open slide puts the side panel at x 0, and with 600 coins TabBadge1 is shown.
        Assert.Equal(0f, SlideMgr.Inst.rtSide.anchoredPosition.x, 3);
        Assert.NotNull(GameObject.Find("TabBadge1"));
        Do("tap UiController TouchSpeed");
        Assert.Equal(DEFINE.SLIDE.SLIDE_SPEED, SlideMgr.Inst.curIdx);
        // Switching slides removes the previous slide along with its level bar.
        Assert.Null(GameObject.Find("LevelSlide"));
        Assert.Null(GameObject.Find("LevelBar"));
        Do("tap SlideMgr HideSlide");
        Assert.False(GLOBAL.bSlideShow);
        Assert.Null(GameObject.Find("SpeedSlide"));
        Assert.Null(GameObject.Find("TabBadge1"));
        // Hiding moves the panel back to x -120 and removes the badge.
        Assert.Equal(-120f, SlideMgr.Inst.rtSide.anchoredPosition.x, 3);
    }

    [Fact]
    public void PopupsWaitTheirTurnInOrder()
    {
        Start();
        Assert.Equal(DEFINE.POPUP.POPUP_DAILY, PopupMgr.Inst.curIdx);
        Assert.Equal(Vector3.one.x, GameObject.Find("Popup_DailyBonus(Clone)").transform.localScale.x, 3);
        // The daily popup is showing, so neither ShowPopup nor AddWaitPopup replaces it. The test
        // expects them to follow in the order they were called, EXIT before CROSS.
        PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_EXIT);
        PopupMgr.Inst.AddWaitPopup(DEFINE.POPUP.POPUP_CROSS);
        PopupMgr.Inst.AddWaitPopup(DEFINE.POPUP.POPUP_DAILY);
        Assert.Equal(DEFINE.POPUP.POPUP_DAILY, PopupMgr.Inst.curIdx);
        Do("tap DailyPopup TouchGetCoin");
        Assert.Equal(DEFINE.POPUP.POPUP_EXIT, PopupMgr.Inst.curIdx);
        Assert.Null(GameObject.Find("Popup_DailyBonus(Clone)"));
        Do("tap ExitPopup TouchClose");
        Assert.Equal(DEFINE.POPUP.POPUP_CROSS, PopupMgr.Inst.curIdx);
        Do("tap CrossPopup TouchClose");
        // No popup follows CROSS, so the second DAILY request does not show the daily popup again.
        Assert.False(GLOBAL.bPopupShow);
        Assert.Null(GameObject.Find("PopupMgr").GetComponentInChildren<BasePopup>());
    }

    [Fact]
    public void HudTapsAreIgnoredWhileAPopupIsOpen()
    {
        Start();
        // At start the daily popup is open, so the level tap opens no slide and the ad tap logs no
        // ad call.
        Do("tap UiController TouchLevel", "tap UiController TouchAd");
        Assert.False(GLOBAL.bSlideShow);
        Assert.DoesNotContain("[Vungle]", Log);
    }
}
