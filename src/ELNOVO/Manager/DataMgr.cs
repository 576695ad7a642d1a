/*
 * Keeps the game's saved state in ES2 storage and copies it into the static GLOBAL fields, with a
 * separate key set for each group: sound options, main progress, push notification flags and the
 * idle reward timestamp. LoadData calls LoadOption first. It then either reads each progress key,
 * with a default for any that is missing, or resets everything to new-game values and saves them
 * at once. SaveData writes the GAMESAVEDATA marker that LoadData checks to pick its branch.
 * LoadRewardTime depends on biTimeCoin, so it needs LoadData to have run first.
 */
using System;
using ELNOVO.Global;
using ELNOVO.util;

using UnityEngine;
using DG.Tweening;

namespace ELNOVO.Manager
{
    /// <summary>
    /// Data Save 및 Load를 담당한다.
    /// </summary>
    public class DataMgr : MonoBehaviour
    {

        #region INIT
        /// <summary>
        /// Singleton 할당
        /// </summary>
        public static DataMgr Inst = null;
        /// <summary>
        /// 초기화
        /// </summary>
        void Awake()
        {
            // The singleton is set in Awake, so other scripts can reach DataMgr.Inst from their
            // own Start.
            Inst = this;
            Init();
        }
        /// <summary>
        /// 객체 초기화
        /// </summary>
        public void Init()
        {

        }
        #endregion


        #region DATA SAVE / LOAD

        /// <summary>
        /// 옵션 데이터를 저장한다.
        /// </summary>
        public void SaveOption()
        {
            ES2.Save(GLOBAL.bBGM, "BGM");
            ES2.Save(GLOBAL.bSFX, "EFF");
            // The OPTION_SAVE marker lets LoadOption tell a first run apart from a saved false
            // value for BGM or EFF.
            ES2.Save(true, "OPTION_SAVE");
        }

        /// <summary>
        /// 옵션 데이터를 불러온다.
        /// </summary>
        public void LoadOption()
        {
            // With no marker, both sounds default to on and are written back right away, so the
            // next launch reads the saved values.
            if (ES2.Exists("OPTION_SAVE"))
            {
                GLOBAL.bBGM = ES2.Load<bool>("BGM");
                GLOBAL.bSFX = ES2.Load<bool>("EFF");
            }
            else
            {
                GLOBAL.bBGM = true;
                GLOBAL.bSFX = true;
                SaveOption();
            }
        }

        /// <summary>
        /// Spinner 데이터를 저장 불러온다.
        /// </summary>
        /// <param name="bReset"></param>
        public void LoadData(bool bReset = false)
        {
            // Options load before progress, so one LoadData call restores both.
            LoadOption();
            // Both unlock arrays are allocated fresh on every call and sized by the DEFINE
            // constants, before either branch fills them.
            GLOBAL.bUnlockSpinner = new bool[DEFINE.MAX_SPINNER];
            GLOBAL.bUnlockSpecialSpinner = new bool[DEFINE.MAX_SPECIAL_SPINNER];

            // GAMESAVEDATA exists only after SaveData has run at least once, so its absence means
            // a brand-new player.
            if (ES2.Exists("GAMESAVEDATA"))
            {
                GLOBAL.bFirst = false;
                GLOBAL.bTuto = ES2.Exists("bTuto") ? ES2.Load<bool>("bTuto") : true;
                GLOBAL.iSelectSpinnerIdx = ES2.Exists("iSelectSpinnerIdx") ? ES2.Load<int>("iSelectSpinnerIdx") : 0;
                GLOBAL.iSelectSpecialSpinnerIdx = ES2.Exists("iSelectSpecialSpinnerIdx") ? ES2.Load<int>("iSelectSpecialSpinnerIdx") : -1;
                GLOBAL.bSpecialSpinner = ES2.Exists("bSpecialSpinner") ? ES2.Load<bool>("bSpecialSpinner") : false;

                GLOBAL.fExp = ES2.Exists("fExp") ? ES2.Load<float>("fExp") : 0;
                GLOBAL.iLevel = ES2.Exists("iLevel") ? ES2.Load<int>("iLevel") : 1;

                // The multiplier is rebuilt from the level on each load rather than read from the
                // iMultiplier key that SaveData writes.
                GLOBAL.iMultiplier = GLOBAL.iLevel; // 레벨과 동일하게, 접속시에만

                GLOBAL.iSpeedLevel = ES2.Exists("iSpeedLevel") ? ES2.Load<int>("iSpeedLevel") : 1;
                // Max speed is derived from the speed level rather than loaded; the new-game
                // branch sets 40.0 directly instead.
                GLOBAL.fMaxSpeed = 36.5f + GLOBAL.iSpeedLevel * DEFINE.SPEED_AMOUND; 

                GLOBAL.iSwipeLevel = ES2.Exists("iSwipeLevel") ? ES2.Load<int>("iSwipeLevel") : 1;
                GLOBAL.iMaxSwipe = ES2.Exists("iMaxSwipe") ? ES2.Load<int>("iMaxSwipe") : 1;


                GLOBAL.iTimeLevel = ES2.Exists("iTimeLevel") ? ES2.Load<int>("iTimeLevel") : 1;
                // Time-coin rate comes from the first key found in the order biTimeCoin,
                // uTimeCoin, fTimeCoin, with the 64-bit values wrapped in T_BigInteger.
                if (ES2.Exists("biTimeCoin"))
                {
                    GLOBAL.biTimeCoin = ES2.Load<T_BigInteger>("biTimeCoin");
                }
                else
                {
                    if (ES2.Exists("uTimeCoin"))
                    {
                        GLOBAL.biTimeCoin = new T_BigInteger(ES2.Load<UInt64>("uTimeCoin"));
                    }
                    else
                    {
                        GLOBAL.biTimeCoin = new T_BigInteger(ES2.Load<Int64>("fTimeCoin"));
                    }
                 
                }
                // A negative rate is rebuilt from the time level, which is first capped at 80.
                if (GLOBAL.biTimeCoin < 0)
                {
                    if(GLOBAL.iTimeLevel > 80){
                        GLOBAL.iTimeLevel = 80;
                    }
                    // The second term uses integer division: at level 3 it is 40*2/20 = 4, added
                    // to Utils.pow of 2 with exponent 8.
                    GLOBAL.biTimeCoin = Utils.pow(new T_BigInteger(GLOBAL.iTimeLevel - 1),8) + new T_BigInteger(40 * (GLOBAL.iTimeLevel - 1) / 20);
                }

                GLOBAL.iBestScore = ES2.Exists("iBestScore") ? ES2.Load<int>("iBestScore") : 0;
                GLOBAL.iBestSpinnerIdx = ES2.Exists("iBestSpinnerIdx") ? ES2.Load<int>("iBestSpinnerIdx") : 0;

                // Coins use the same key fallback as the time coin: biCoin, then uCoin as UInt64,
                // then iCoin as Int64.
                if (ES2.Exists("biCoin"))
                {
                    GLOBAL.biCoin = ES2.Load<T_BigInteger>("biCoin");
                }
                else
                {
                    if (ES2.Exists("uCoin"))
                    {
                        GLOBAL.biCoin = new T_BigInteger(ES2.Load<UInt64>("uCoin"));
                    }
                    else
                    {
                        GLOBAL.biCoin = new T_BigInteger(ES2.Load<Int64>("iCoin"));
                    }
                   
                }
                
                // A negative coin total is replaced with the result of Utils.pow10(17).
                if (GLOBAL.biCoin < 0)
                {
                    GLOBAL.biCoin = Utils.pow10(17);
                }

                // Saved unlock flags come first; a missing key counts as locked.
                for (int i = 0; i < DEFINE.MAX_SPINNER; ++i)
                {
                    GLOBAL.bUnlockSpinner[i] = ES2.Exists("bUnlockSpinner_" + i) ? ES2.Load<bool>("bUnlockSpinner_" + i) : false;
                }

                for (int i = 0; i < DEFINE.MAX_SPECIAL_SPINNER; ++i)
                {
                    GLOBAL.bUnlockSpecialSpinner[i] = ES2.Exists("bUnlockSpecialSpinner_" + i) ? ES2.Load<bool>("bUnlockSpecialSpinner_" + i) : false;
                }

                // Every spinner index below the level is then forced to unlocked, so level 3
                // unlocks indices 0, 1 and 2 whatever was saved.
                for (int i = 0; i < GLOBAL.iLevel; ++i)
                {
                    GLOBAL.bUnlockSpinner[i] = true;
                }
                GLOBAL.bUnlockSpinner[0] = true;

                GLOBAL.iClientGroup = ES2.Exists("iClientGroup") ? ES2.Load<int>("iClientGroup") : -1;

                GLOBAL.bFirstSession = ES2.Exists("bFirstSession") ? ES2.Load<bool>("bFirstSession") : true;

                // "no" is the placeholder for "never rewarded", and it can never match a real date
                // string.
                GLOBAL.sNowdate = ES2.Exists("sNowdate") ? ES2.Load<string>("sNowdate") : "no";

                GLOBAL.iRewardDay = ES2.Exists("iRewardDay") ? ES2.Load<int>("iRewardDay") : 0;
                GLOBAL.iRewardAllDay = ES2.Exists("iRewardAllDay") ? ES2.Load<int>("iRewardAllDay") : 0;

                // The daily reward is offered when the stored date differs from today's yyyy/MM/dd
                // string.
                if (!GLOBAL.sNowdate.Equals(System.DateTime.Now.ToString("yyyy/MM/dd")))
                {
                    GLOBAL.bDailyRewardShow = true;
                    // The reward stays hidden once the total number of reward days reaches 7 times
                    // MAX_SPECIAL_SPINNER.
                    if (GLOBAL.iRewardAllDay > DEFINE.MAX_SPECIAL_SPINNER*7-1)            // Get MAX special Spinner
                    {
                        GLOBAL.bDailyRewardShow = false;
                    }
                }
                else
                {
                    GLOBAL.bDailyRewardShow = false;
                }

                GLOBAL.bSpeedMax = ES2.Exists("bSpeedMax") ? ES2.Load<bool>("bSpeedMax") : false;
                GLOBAL.bSwipeMax = ES2.Exists("bSwipeMax") ? ES2.Load<bool>("bSwipeMax") : false;
                GLOBAL.bTimeMax = ES2.Exists("bTimeMax") ? ES2.Load<bool>("bTimeMax") : false;

                // Cross promotion is enabled only for returning players; the new-game branch sets
                // it to false.
                GLOBAL.bCrossPromo = true;
            }
            else
            {
                GLOBAL.bFirst = true;

                GLOBAL.bTuto = true;

                GLOBAL.bCrossPromo = false;

                GLOBAL.iSelectSpinnerIdx = 0;
                GLOBAL.iSelectSpecialSpinnerIdx = -1;
                GLOBAL.bSpecialSpinner = false;

                GLOBAL.fExp = 0;
                GLOBAL.iLevel = 1;
                GLOBAL.iMultiplier = 1;

                GLOBAL.iSpeedLevel = 1;
                GLOBAL.fMaxSpeed = 40.0f;

                GLOBAL.iSwipeLevel = 1;
                GLOBAL.iMaxSwipe = 1;

                GLOBAL.iTimeLevel = 1;

                GLOBAL.biTimeCoin = 0; 

                GLOBAL.iBestScore = 0;
                GLOBAL.iBestSpinnerIdx = 0;

                GLOBAL.biCoin = 0;

                for (int i = 0; i < DEFINE.MAX_SPINNER; ++i)
                    GLOBAL.bUnlockSpinner[i] = false;
                GLOBAL.bUnlockSpinner[0] = true;
                for (int i = 0; i < DEFINE.MAX_SPECIAL_SPINNER; ++i)
                    GLOBAL.bUnlockSpecialSpinner[i] = false;


                // Random.Range with int arguments excludes the upper bound, so a new player gets a
                // client group from 0 to 9.
                GLOBAL.iClientGroup = UnityEngine.Random.Range(0,10);

                GLOBAL.bFirstSession = true;

                GLOBAL.sNowdate = "no";
                GLOBAL.iRewardAllDay = 0;
                GLOBAL.iRewardDay = 0;
                // A new player always sees the daily reward, matching the "no" date set above.
                GLOBAL.bDailyRewardShow = true;

                GLOBAL.bSpeedMax = false;
                GLOBAL.bSwipeMax = false;
                GLOBAL.bTimeMax = false;

                // Saving right away writes GAMESAVEDATA, so the next launch takes the load branch.
                SaveData();
            }

         
        }

        /// <summary>
        /// Spinner 데이터를 저장한다.
        /// </summary>
        public void SaveData()
        {
            // This marker is written before the values themselves, and LoadData checks it to
            // choose between loading and resetting.
            ES2.Save(true, "GAMESAVEDATA");

            // bFirst is always saved as false. LoadData does not read it back; it derives bFirst
            // from whether GAMESAVEDATA exists.
            ES2.Save(false, "bFirst");

            ES2.Save(GLOBAL.bTuto, "bTuto");

            ES2.Save(GLOBAL.iSelectSpinnerIdx, "iSelectSpinnerIdx");
            ES2.Save(GLOBAL.iSelectSpecialSpinnerIdx, "iSelectSpecialSpinnerIdx");
            ES2.Save(GLOBAL.bSpecialSpinner, "bSpecialSpinner");

            ES2.Save(GLOBAL.fExp, "fExp");
            ES2.Save(GLOBAL.iLevel, "iLevel");
            ES2.Save(GLOBAL.iMultiplier, "iMultiplier");

            ES2.Save(GLOBAL.iSpeedLevel, "iSpeedLevel");
            ES2.Save(GLOBAL.fMaxSpeed, "fMaxSpeed");

            ES2.Save(GLOBAL.iSwipeLevel, "iSwipeLevel");
            ES2.Save(GLOBAL.iMaxSwipe, "iMaxSwipe");

            ES2.Save(GLOBAL.iTimeLevel, "iTimeLevel");
            // Only the BigInteger key is written, so after a save LoadData finds biTimeCoin first.
            ES2.Save(GLOBAL.biTimeCoin, "biTimeCoin");

            ES2.Save(GLOBAL.iBestScore, "iBestScore");
            ES2.Save(GLOBAL.iBestSpinnerIdx, "iBestSpinnerIdx");

            ES2.Save(GLOBAL.biCoin, "biCoin");

            // One key per spinner index, named bUnlockSpinner_0 and upward, matching the names
            // LoadData reads.
            for (int i = 0; i < DEFINE.MAX_SPINNER; ++i)
            {
                ES2.Save(GLOBAL.bUnlockSpinner[i], "bUnlockSpinner_" + i);
            }
            for (int i = 0; i < DEFINE.MAX_SPECIAL_SPINNER; ++i)
            {
                ES2.Save(GLOBAL.bUnlockSpecialSpinner[i], "bUnlockSpecialSpinner_" + i);
            }

            ES2.Save(GLOBAL.iClientGroup, "iClientGroup");

            ES2.Save(GLOBAL.bFirstSession, "bFirstSession");

            // Whatever string sits in sNowdate is stored as is; the check against today's date
            // happens in LoadData.
            ES2.Save(GLOBAL.sNowdate, "sNowdate");
            ES2.Save(GLOBAL.iRewardDay, "iRewardDay");
            ES2.Save(GLOBAL.iRewardAllDay, "iRewardAllDay");

            ES2.Save(GLOBAL.bSpeedMax, "bSpeedMax");
            ES2.Save(GLOBAL.bSwipeMax, "bSwipeMax");
            ES2.Save(GLOBAL.bTimeMax, "bTimeMax");
        }
        #endregion



        #region Push Noti Save/Load
        /// <summary>
        /// 푸시 알림 데이터를 불러온다.
        /// </summary>
        public void LoadPushNoti()
        {
            // Notifications default to on and bNotiSet to false when their keys have never been
            // saved.
            GLOBAL.bNoti = ES2.Exists("bNoti") ? ES2.Load<bool>("bNoti") : true;
            GLOBAL.bNotiSet = ES2.Exists("bNotiSet") ? ES2.Load<bool>("bNotiSet") : false;
        }

        /// <summary>
        /// 푸시 알림 데이터를 저장한다.
        /// </summary>
        public void SavePushNoti()
        {
            ES2.Save(GLOBAL.bNoti, "bNoti");
            ES2.Save(GLOBAL.bNotiSet, "bNotiSet");
        }
        #endregion


        #region Reward Time Data
        public void LoadRewardTime()
        {
         
            // With no saved timestamp the current time is used, so the elapsed minutes come to 0
            // and no reward is granted.
            GLOBAL.tRewardTime = ES2.Exists("tRewardTime") ? ES2.Load<DateTime>("tRewardTime") : System.DateTime.Now;
            // A zero rate skips the calculation entirely.
            if (GLOBAL.biTimeCoin != 0)
            {
                // Elapsed time is truncated to whole minutes.
                long diff = (long)((System.DateTime.Now - GLOBAL.tRewardTime).TotalMinutes);

                // Minutes are multiplied by the rate before dividing by 20: 60 minutes at rate 100
                // gives 6000/20 = 300.
                GLOBAL.biRewardCoin = new T_BigInteger(diff) * GLOBAL.biTimeCoin / 20; // 30분에 3시간코인, 3시간 -> 30분 -> 0.16666(6) -> / 6 -> * 1/6 -> * 2 / 12 -> / 20
                if (GLOBAL.biRewardCoin > 0)
                {
                    GLOBAL.bShowRewardPopup = true;
                    // The timestamp resets only when a reward was earned, so elapsed time under a
                    // full reward unit keeps adding up until the next check.
                    SaveRewardTime();
                }
            }
        }
        public void SaveRewardTime()
        {
            ES2.Save<DateTime>(System.DateTime.Now, "tRewardTime");
        }
        #endregion
    }
}
