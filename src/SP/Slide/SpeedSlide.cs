/*
 * Speed upgrade slide: shows the speed value at the current and next level with the coin cost, or
 * only the final value once speed is maxed. The display is refreshed on show, on reload and after
 * each level-up. The level-up itself is done by LevelMgr, after which the class reads the new
 * level back from GLOBAL.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SP.Slide
{
    public class SpeedSlide : BaseSlide
    {

        /// <summary>
        /// Text slots: 0 current value, 1 next value, 2 cost when affordable, 3 cost when not, 4
        /// value at max.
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
            if (ELNOVO.Global.GLOBAL.bSpeedMax)
            {
                gMax.SetActive(true);
                gLevelBtn.SetActive(false);

                // Speed is shown as (36.5 + level × SPEED_AMOUND) × 10, cut to an int, so one
                // decimal is kept as a whole number: with SPEED_AMOUND 0.5 at level 3, (36.5 +
                // 1.5) × 10 = 380.
                tNum[4].text = ((int)((36.5f + (ELNOVO.Global.GLOBAL.iSpeedLevel) * ELNOVO.Global.DEFINE.SPEED_AMOUND) * 10)).ToString();
            }
            else
            {
                gLevelBtn.SetActive(true);

                tNum[0].text = ((int)((36.5f + (ELNOVO.Global.GLOBAL.iSpeedLevel) * ELNOVO.Global.DEFINE.SPEED_AMOUND) * 10)).ToString();
                tNum[1].text = ((int)((36.5f + (ELNOVO.Global.GLOBAL.iSpeedLevel + 1) * ELNOVO.Global.DEFINE.SPEED_AMOUND) * 10)).ToString();
                // The cost goes into slot 2 or slot 3 by readiness, and the level button is hidden
                // when the upgrade is not ready.
                if (ELNOVO.Global.GLOBAL.bReadyToSpeedUP)
                {
                    tNum[2].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biCoinToLevel_Speed);
                }
                else
                {
                    tNum[3].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biCoinToLevel_Speed);
                    gLevelBtn.SetActive(false);
                }
            }
        }
        //----------------------------------------
        public void TouchLevelUp()
        {
            Debug.Log("TouchLevelUp");
            // Readiness is not checked again here; SetDisplay hides gLevelBtn when bReadyToSpeedUP
            // is false. The analytics event is sent after LevelMgr, so it carries the new level.
            SP.Game.LevelMgr.Inst.SpeedLevelUP();

            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            ELNOVO.Platform.Analytics.Inst.onGameSpeedUp(ELNOVO.Global.GLOBAL.iSpeedLevel);

            SetDisplay();
        }

    }
}
