/*
 * Time upgrade slide: shows the time coin reward tripled, a reward figure computed from the time
 * level, the coin cost and the untripled reward. Once time is maxed it shows only the tripled
 * reward. It is refreshed on show, on reload and after LevelMgr performs a level-up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SP.Slide
{
    public class TimeSlide : BaseSlide
    {

        /// <summary>
        /// Text slots: 0 current reward × 3, 1 computed reward × 3, 2 cost when affordable, 3 cost
        /// when not, 4 untripled reward, 5 reward × 3 at max.
        /// </summary>
        public Text[] tNum;
        public GameObject gLevelBtn;
        public GameObject gMax;

        public override void OnShowSlide(bool callback, int iType = 0)
        {
            base.OnShowSlide(callback, iType);
            SetDisplay();
        }

        public override void EndShowSlide()
        {
            base.EndShowSlide();
        }

        public override void OnHideSlide(bool callback)
        {
            base.OnHideSlide(callback);
        }

        public override void OnHideSlideNow(bool callback)
        {
            base.OnHideSlideNow(callback);
        }

        public override void OnReload()
        {
            base.OnReload();
            SetDisplay();
        }


        //----------------------------------------
        void SetDisplay()
        {
            if (ELNOVO.Global.GLOBAL.bTimeMax)
            {
                gMax.SetActive(true);
                gLevelBtn.SetActive(false);
                tNum[5].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biTimeCoin * 3);

            }
            else
            {
                gLevelBtn.SetActive(true);
                tNum[0].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biTimeCoin * 3);

                // The figure is (pow(level, 8) + 40 × level) / 20 on the current iTimeLevel; if
                // pow is the eighth power, level 10 gives (100000000 + 400) / 20 = 5000020, shown
                // as 15000060.
                T_BigInteger biCoin = (ELNOVO.util.Utils.pow(new T_BigInteger(ELNOVO.Global.GLOBAL.iTimeLevel), 8) + (40 * ELNOVO.Global.GLOBAL.iTimeLevel)) / 20;

                tNum[1].text = ELNOVO.util.Utils.formatNumberBI(biCoin * 3);
                if (ELNOVO.Global.GLOBAL.bReadyToTimeUP)
                {
                    tNum[2].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biCoinToLevel_Time);
                }
                else
                {
                    tNum[3].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biCoinToLevel_Time);
                    gLevelBtn.SetActive(false);
                }
                tNum[4].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biTimeCoin);
            }
        }
        //----------------------------------------
        public void TouchLevelUp()
        {
            Debug.Log("TouchLevelUp");
            // Readiness is not checked again here; SetDisplay hides gLevelBtn when bReadyToTimeUP
            // is false. The analytics event carries the level after TimeLevelUp.
            SP.Game.LevelMgr.Inst.TimeLevelUp();
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            ELNOVO.Platform.Analytics.Inst.onGameTimeUp(ELNOVO.Global.GLOBAL.iTimeLevel);

            SetDisplay();
        }

    }
}
