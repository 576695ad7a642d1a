/*
 * Checks the first start and a restart. A new game opens GameScene at level 1 with the daily
 * reward popup, and the 50 coins collected from it are loaded on the next start, which shows no
 * popup.
 */
using System.IO;
using UnityEngine;
using ELNOVO.Global;
using SP.Popup;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGameLoadsTheGameSceneAndOffersTheDailyReward()
    {
        Start();
        Assert.Equal("GameScene", Engine.ActiveScene);
        Assert.Contains("[Analytics] GAME_INSTALL", Log);
        Assert.Equal(DEFINE.POPUP.POPUP_DAILY, PopupMgr.Inst.curIdx);
        Assert.Equal("Lv.1", Text("Level"));
    }

    [Fact]
    public void ProgressIsSavedAndLoadedOnTheNextStart()
    {
        Start();
        Do("tap DailyPopup TouchGetCoin", "wait 1");
        Assert.Equal("50", Text("Coin"));
        Start();
        // A start with an existing save logs App_Launched rather than GAME_INSTALL.
        Assert.Contains("[Analytics] App_Launched", Log);
        Assert.Equal("50", Text("Coin"));
        Assert.False(GLOBAL.bPopupShow);
    }
}
