/*
 * Holds the game's mutable state as static fields, shared by every scene and script without any
 * instance. Static values start from these initialisers on every launch. Scripts communicate
 * through it: AdsMgr writes bAdReady, Logo writes sLocale, and BackKeyMgr reads bPopupShow, bTouch
 * and CurrentSceneIdx to decide what the back key does.
 */
using UnityEngine;
using ELNOVO.Global;
using SP.Game;
using System;

namespace ELNOVO.Global
{
    public class GLOBAL
    {
        public static int iDataVersion = 10200;
        public static string CurrentSceneName;
        public static DEFINE.SCENE CurrentSceneIdx;
        public static DEFINE.SCENE PreviousSceneIdx;

        public static bool bBGM = true;
        public static bool bSFX = true;
        public static bool bNoti = true;
        public static bool bNotiSet = false;
        public static bool bLoading = false;
        /// <summary>
        /// Works as an input lock: BackKeyMgr ignores the back key while it is false and clears it
        /// before hiding the exit popup.
        /// </summary>
        public static bool bTouch = true;
        /// <summary>
        /// Read by BackKeyMgr to choose between handling the open popup and opening the exit popup.
        /// </summary>
        public static bool bPopupShow = false;
        public static bool bSlideShow = false;
        public static bool bSlideAni = false;
        public static bool bTuto = false;
        public static bool bFirst = true;

        public static string sResultData;
        public static Texture2D ScreenShot;
        public static int iIapIdx;

        /// <summary>
        /// Refreshed by AdsMgr.VideoReadyCheck, so it is only as current as the last call to it.
        /// </summary>
        public static bool bAdReady = false;

        /// <summary>
        /// Filled by Logo with the name of the Application.systemLanguage member, such as
        /// "English".
        /// </summary>
        public static string sLocale;

        public static int iClientGroup;

        public static bool bFirstSession;

        public static bool bReadyToLevelUP;
        public static float fExp = 0f;
        public static float fExpToLevel = 0f;
        public static int iLevel = 1;
        public static int iMultiplier = 1;

        public static int iBestScore = 0;
        public static int iScore = 0;

        /// <summary>
        /// These arrays have no initialiser, so they are null until assigned elsewhere and must be
        /// allocated before indexing.
        /// </summary>
        public static bool[] bUnlockSpinner;
        public static int iSelectSpinnerIdx = 0;
        public static int iBestSpinnerIdx = 0;

        public static bool[] bUnlockSpecialSpinner;
        public static int iSelectSpecialSpinnerIdx = 0;
        public static bool bSpecialSpinner;

        public static T_BigInteger biCoin;
        public static T_BigInteger biEarnedCoin;

        public static bool bReadyToSpeedUP;
        public static int iSpeedLevel = 1;
        public static float fMaxSpeed = 1f;
        public static T_BigInteger biCoinToLevel_Speed;
        public static bool bSpeedMax;

        public static bool bReadyToSwipeUP;
        public static int iSwipeLevel = 1;
        public static int iMaxSwipe = 1;
        /// <summary>
        /// Initialised from an int literal, so T_BigInteger accepts an implicit conversion from
        /// int.
        /// </summary>
        public static T_BigInteger biCoinToLevel_Swipe = 0;
        public static bool bSwipeMax;

        public static bool bReadyToTimeUP;
        public static T_BigInteger biTimeCoin;
        public static int iTimeLevel = 1;
        public static T_BigInteger biCoinToLevel_Time;

        public static DateTime tRewardTime;
        public static bool bShowRewardPopup;
        public static bool bTimeMax;
        public static int iRewardDay = 0;
        public static int iRewardAllDay = 0;
        public static T_BigInteger biRewardCoin;

        public static T_BigInteger biGetAdCoin;

        public static bool bFever;

        public static bool bDailyRewardShow = true;

        public static bool bCrossPromo = true;

        public static T_BigInteger biDailyCoin;

        public static string sNowdate;

    }

}
