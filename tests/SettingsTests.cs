/*
 * Drives the settings menu through scripted taps and checks the results in the log, the saved
 * keys, scene objects and GLOBAL state. Each test seeds the save, starts the game and runs its
 * steps in order, opening the settings slide with TouchSetup before tapping its buttons.
 */
using System.IO;
using UnityEngine;
using ELNOVO.Global;
using Xunit;

public class SettingsTests : GameTest
{
    [Fact]
    public void TheSoundToggleSilencesTheGameAndIsKept()
    {
        Save();
        Start();
        Do("tap UiController TouchSetup", "tap FunctionSlide TouchSnd");
        Assert.NotNull(GameObject.Find("Sound_Off"));
        // Turning sound off is written to the save as BGM=False.
        Assert.Equal("False", Saved("BGM"));
        Start();
        // After a restart the setting still holds: a share tap, a swipe and a wait must log no
        // sound.
        Do("tap UiController TouchSetup", "tap FunctionSlide TouchShare", "swipe 600 0.1", "wait 20");
        Assert.DoesNotContain("[sound]", Log);
        // The result popup is closed and sound is turned back on, so the share tap then logs its
        // button sound.
        Do("tap ResultPopup TouchClose", "tap UiController TouchSetup", "tap FunctionSlide TouchSnd", "tap FunctionSlide TouchShare");
        Assert.NotNull(GameObject.Find("Sound_On"));
        Assert.Contains("[sound] btn", Log);
    }

    [Fact]
    public void SettingsLinksShareAndLeaderboard()
    {
        Save("iBestScore=42");
        Start();
        Do("tap UiController TouchSetup", "tap FunctionSlide TouchRate", "tap UiController TouchLike", "tap UiController TouchMoreGame",
           "tap FunctionSlide TouchShare", "tap FunctionSlide TouchShareScore Btn_Fb", "tap FunctionSlide TouchRank");
        // Each link goes out through a logged OpenURL call, and the share text and the leaderboard
        // line with the best score of 42 are matched exactly.
        Assert.Contains("[OpenURL] " + URLs.RATE_AND, Log);
        Assert.Contains("[OpenURL] " + URLs.FACEBOOK, Log);
        Assert.Contains("[OpenURL] " + URLs.MORE_GAME_AND, Log);
        Assert.Contains("[Share FBShareComposer] text=#Man in the hole url= image=900x900", Log);
        Assert.Contains("[Leaderboard YOUR_LEADERBOARD_ID_HIGH_SCORE, ALL_TIME] 1. You: 42", Log);
    }

    [Fact]
    public void ProgressSavedToTheCloudComesBackAfterTheLocalSaveIsLost()
    {
        Save("biCoin=777", "iLevel=3", "iSpeedLevel=5", "bUnlockSpecialSpinner_2=True");
        Start();
        // The cloud save is made while the local save holds these values. Deleting the file makes
        // the next start a new game, so the daily popup is dismissed before loading.
        Do("tap UiController TouchSetup", "tap FunctionSlide TouchCloud", "tap FunctionSlide SaveCloud");
        File.Delete(SaveFile);
        Start();
        Do("tap DailyPopup TouchGetCoin", "tap UiController TouchSetup", "tap FunctionSlide TouchCloud", "tap FunctionSlide LoadCloud", "wait 1");
        Assert.Equal("777", Text("Coin"));
        Assert.Equal("Lv.3", Text("Level"));
        Assert.Equal("X3", Text("Multiplier"));
        Assert.Equal(36.5f + 5 * DEFINE.SPEED_AMOUND, GLOBAL.fMaxSpeed);
        // Values loaded from the cloud are also written back to the local save.
        Assert.Equal("777", Saved("biCoin"));
        Assert.Equal("True", Saved("bUnlockSpecialSpinner_2"));
        // Loading must not leave a second GameController, and the HUD must still respond by
        // opening the speed slide.
        Assert.Single(Engine.Components(typeof(SP.Game.GameController)));
        Do("tap DailyPopup TouchGetCoin", "tap UiController TouchSpeed");
        Assert.Equal(DEFINE.SLIDE.SLIDE_SPEED, SP.Slide.SlideMgr.Inst.curIdx);
    }

    [Fact]
    public void BackOpensAndClosesTheExitPopupAndExitEndsTheProgram()
    {
        Save();
        Start();
        Do("back");
        // The first back opens the exit popup, the second closes it, and a third reopens it so
        // that TouchExit can quit.
        Assert.Equal(DEFINE.POPUP.POPUP_EXIT, SP.Popup.PopupMgr.Inst.curIdx);
        Do("back");
        Assert.False(GLOBAL.bPopupShow);
        Do("back", "tap ExitPopup TouchExit");
        Assert.True(Engine.Quit);
    }

    [Theory]
    [InlineData("ja_JP.UTF-8", "The device language is not available", "DefaultFont")]
    [InlineData("ko_KR.UTF-8", "language changed to Korean (kr)", "KoreanFont")]
    public void TheDeviceLanguageIsChosenWhenTheGameHasIt(string lang, string logged, string font)
    {
        // LANG sets the device language. Japanese is not available, so the default font stays;
        // Korean switches to its own font; a later change to Russian switches to the Cyrillic
        // font.
        System.Environment.SetEnvironmentVariable("LANG", lang);
        Start();
        Assert.Contains(logged, Log);
        Assert.Equal(font, ELNOVO.Manager.LocalizationMgr.Inst.GetFont().name);
        SmartLocalization.LanguageManager.Instance.ChangeLanguage("ru");
        Assert.Equal("CyrillicFont", ELNOVO.Manager.LocalizationMgr.Inst.GetFont().name);
    }
}
