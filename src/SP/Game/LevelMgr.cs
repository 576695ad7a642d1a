/*
 * Computes the experience needed for the next player level and the coin prices of the speed, swipe
 * and time upgrades, raises the ready flags the UI shows, and applies level-ups, upgrades and coin
 * rewards. The Calculate methods must run before their flags or costs are read. Each upgrade
 * spends the cost its Calculate method last stored. CalculateAll then reprices everything against
 * the new coin total, and UiController.SetAni and SlideMgr.SetAni redraw the indicators.
 */
using ELNOVO.Manager;
using SP.Game;
using SP.Slide;
using UnityEngine;

namespace SP.Game
{
    /// <summary>
    /// Level, upgrade costs and reward claims for the player; all state lives in ELNOVO.Global.GLOBAL,
    /// and each change is saved at once through DataMgr.
    /// </summary>
    public class LevelMgr : MonoBehaviour
    {
        /// <summary>
        /// Holds the last instance to run Awake; other scripts reach the manager through it.
        /// </summary>
        public static LevelMgr Inst;
        public UiController uicontroller;

        void Awake()
        {
            Inst = this;
        }


        /// <summary>
        /// Recomputes all four thresholds before redrawing, since SetAni reads the ready flags
        /// these calls set.
        /// </summary>
        public void CalculateAll()
        {
            CalculateLevel();
            CalculateSpeed();
            CalculateSwipe();
            CalculateTime();

            uicontroller.SetAni();
            SlideMgr.Inst.SetAni();
        }

        public void CalculateLevel()
        {
            // The experience curve has three pieces: quadratic below level 11, cubic from 11 to
            // 27, and quadratic again from 28. Level 5 needs 25*4 + 18*5 = 190. Level 28 needs
            // (6272 - 462 - 675) * 0.8 = 4108.
            if (ELNOVO.Global.GLOBAL.iLevel < 11)
            {
                ELNOVO.Global.GLOBAL.fExpToLevel = Mathf.Pow(ELNOVO.Global.GLOBAL.iLevel, 2) * 4 + 18 * ELNOVO.Global.GLOBAL.iLevel;
            }
            else if (ELNOVO.Global.GLOBAL.iLevel < 28)
            {
                ELNOVO.Global.GLOBAL.fExpToLevel = (-Mathf.Pow(ELNOVO.Global.GLOBAL.iLevel, 3)) * 0.03f + Mathf.Pow(ELNOVO.Global.GLOBAL.iLevel, 2) * 3.44f + 29.6f * ELNOVO.Global.GLOBAL.iLevel;
            }
            else
            {
                ELNOVO.Global.GLOBAL.fExpToLevel = (Mathf.Pow(ELNOVO.Global.GLOBAL.iLevel, 2) * 8 - 16.5f * ELNOVO.Global.GLOBAL.iLevel - 675) * 0.8f;
            }


            // Ready once experience equals or passes the threshold; the flag is only set here, so
            // it stays stale until this method runs again.
            if (ELNOVO.Global.GLOBAL.fExp >= ELNOVO.Global.GLOBAL.fExpToLevel)
                ELNOVO.Global.GLOBAL.bReadyToLevelUP = true;
            else
                ELNOVO.Global.GLOBAL.bReadyToLevelUP = false;
        }

        public void LevelUp()
        {
            // Unlocks the spinner indexed by the level before the increment, so level 3 unlocks
            // slot 3 and then becomes 4; the array needs an entry for every level reached.
            ELNOVO.Global.GLOBAL.bUnlockSpinner[ELNOVO.Global.GLOBAL.iLevel] = true;
            ELNOVO.Global.GLOBAL.iLevel++;
            // The multiplier tracks the level, and any experience above the threshold is dropped
            // rather than carried into the next level.
            ELNOVO.Global.GLOBAL.iMultiplier = ELNOVO.Global.GLOBAL.iLevel;
            ELNOVO.Global.GLOBAL.fExp = 0;

            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            // The threshold is recomputed for the new level before the gauge and ad-coin amount
            // are redrawn, so both use the new values.
            CalculateLevel();
            uicontroller.SetLevel();
            uicontroller.SetAni();
            uicontroller.SetAdCoin();
            uicontroller.SetMultiplier();
            SlideMgr.Inst.SetAni();

            DataMgr.Inst.SaveData();
        }


        public void CalculateSpeed()
        {
            if (ELNOVO.Global.GLOBAL.bSpeedMax)
                ELNOVO.Global.GLOBAL.bReadyToSpeedUP = false;
            else
            {
                // The price is Utils.pow of the current speed level with exponent 9, plus 40 coins
                // per level; swipe and time use exponents 12 and 8 in the same form.
                ELNOVO.Global.GLOBAL.biCoinToLevel_Speed = ELNOVO.util.Utils.pow(new T_BigInteger(ELNOVO.Global.GLOBAL.iSpeedLevel), 9) + (40 * ELNOVO.Global.GLOBAL.iSpeedLevel);
                if (ELNOVO.Global.GLOBAL.biCoinToLevel_Speed <= ELNOVO.Global.GLOBAL.biCoin)
                    ELNOVO.Global.GLOBAL.bReadyToSpeedUP = true;
                else
                    ELNOVO.Global.GLOBAL.bReadyToSpeedUP = false;
            }
        }

        public void SpeedLevelUP()
        {
            // Does not check bReadyToSpeedUP itself; it spends biCoinToLevel_Speed as last set by
            // CalculateSpeed, so callers gate it on that flag.
            ELNOVO.Global.GLOBAL.iSpeedLevel++;
            ELNOVO.Global.GLOBAL.fMaxSpeed += ELNOVO.Global.DEFINE.SPEED_AMOUND;
            ELNOVO.Global.GLOBAL.biCoin -= ELNOVO.Global.GLOBAL.biCoinToLevel_Speed;

            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            // The cap is tested after the increment, so it becomes true when the level reaches
            // 251.
            if (ELNOVO.Global.GLOBAL.iSpeedLevel > 250)
                ELNOVO.Global.GLOBAL.bSpeedMax = true;

            CalculateAll();
            uicontroller.SetCoin();

            DataMgr.Inst.SaveData();
        }

        public void CalculateSwipe()
        {
            if (ELNOVO.Global.GLOBAL.bSwipeMax)
                ELNOVO.Global.GLOBAL.bReadyToSwipeUP = false;
            else
            {
                ELNOVO.Global.GLOBAL.biCoinToLevel_Swipe = ELNOVO.util.Utils.pow(new T_BigInteger(ELNOVO.Global.GLOBAL.iSwipeLevel), 12) + (40 * ELNOVO.Global.GLOBAL.iSwipeLevel);
                if (ELNOVO.Global.GLOBAL.biCoinToLevel_Swipe <= ELNOVO.Global.GLOBAL.biCoin)
                    ELNOVO.Global.GLOBAL.bReadyToSwipeUP = true;
                else
                    ELNOVO.Global.GLOBAL.bReadyToSwipeUP = false;
            }
        }

        public void SwipeLevelUp()
        {
            ELNOVO.Global.GLOBAL.iSwipeLevel++;
            // Each swipe level raises the swipe limit by one and, through AddRemainCnt, adds one
            // swipe to the current count.
            ELNOVO.Global.GLOBAL.iMaxSwipe++;
            ELNOVO.Global.GLOBAL.biCoin -= ELNOVO.Global.GLOBAL.biCoinToLevel_Swipe;

            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            if (ELNOVO.Global.GLOBAL.iSwipeLevel > 200)
                ELNOVO.Global.GLOBAL.bSwipeMax = true;

            CalculateAll();
            uicontroller.AddRemainCnt(1);
            uicontroller.SetCoin();

            DataMgr.Inst.SaveData();
        }

        public void CalculateTime()
        {
            if (ELNOVO.Global.GLOBAL.bTimeMax)
                ELNOVO.Global.GLOBAL.bReadyToTimeUP = false;
            else
            {
                ELNOVO.Global.GLOBAL.biCoinToLevel_Time = ELNOVO.util.Utils.pow(new T_BigInteger(ELNOVO.Global.GLOBAL.iTimeLevel), 8) + (40 * ELNOVO.Global.GLOBAL.iTimeLevel);
                if (ELNOVO.Global.GLOBAL.biCoinToLevel_Time <= ELNOVO.Global.GLOBAL.biCoin)
                    ELNOVO.Global.GLOBAL.bReadyToTimeUP = true;
                else
                    ELNOVO.Global.GLOBAL.bReadyToTimeUP = false;
            }
        }

        public void TimeLevelUp()
        {
            ELNOVO.Global.GLOBAL.iTimeLevel++;
            // Passive income becomes one twentieth of the price just paid, read before the balance
            // is reduced; UiController.SetAdCoin then adds twelve times this to the ad reward.
            ELNOVO.Global.GLOBAL.biTimeCoin = ELNOVO.Global.GLOBAL.biCoinToLevel_Time / 20;
            ELNOVO.Global.GLOBAL.biCoin -= ELNOVO.Global.GLOBAL.biCoinToLevel_Time;

            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            if (ELNOVO.Global.GLOBAL.iTimeLevel > 300)
                ELNOVO.Global.GLOBAL.bTimeMax = true;

            CalculateAll();
            uicontroller.SetAdCoin();
            uicontroller.SetCoin();

            DataMgr.Inst.SaveData();
        }

        public void GetReward()
        {
            // Adds the ad reward last computed by UiController.SetAdCoin, so that method must have
            // run for the current level and multiplier.
            ELNOVO.Global.GLOBAL.biCoin += ELNOVO.Global.GLOBAL.biGetAdCoin;

            SP.UI.CoinEffMgr.Inst.StartEff();
            CalculateAll();

            SlideMgr.Inst.ReloadSlide();
            DataMgr.Inst.SaveData();
        }


        public void GetDailyReward()
        {
            ELNOVO.Global.GLOBAL.biCoin += ELNOVO.Global.GLOBAL.biDailyCoin;

            SP.UI.CoinEffMgr.Inst.StartEff();
            CalculateAll();

            SlideMgr.Inst.ReloadSlide();
            DataMgr.Inst.SaveData();
        }


        public void GetRewardLogin()
        {
            ELNOVO.Global.GLOBAL.biCoin += ELNOVO.Global.GLOBAL.biRewardCoin;

           SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_BTN1);

            SP.UI.CoinEffMgr.Inst.StartEff();
            CalculateAll();

            // Records the claim time before the full save.
            DataMgr.Inst.SaveRewardTime();
            DataMgr.Inst.SaveData();
        }

        public void GetDoubleRewardLogin()
        {
            // Same as GetRewardLogin with the reward doubled.
            ELNOVO.Global.GLOBAL.biCoin += (ELNOVO.Global.GLOBAL.biRewardCoin * 2);

            SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_BTN1);

            SP.UI.CoinEffMgr.Inst.StartEff();
            CalculateAll();

            DataMgr.Inst.SaveRewardTime();
            DataMgr.Inst.SaveData();
        }

    }
}
