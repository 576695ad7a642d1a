/*
 * Swipe upgrade slide, with the same flow as the speed slide but showing the raw swipe level. It
 * shows the current and next level with the coin cost, or only the level once swipe is maxed. It
 * is refreshed on show, on reload and after LevelMgr performs a level-up.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SP.Slide
{
    public class SwipeSlide : BaseSlide
    {

        /// <summary>
        /// Text slots: 0 current level, 1 next level, 2 cost when affordable, 3 cost when not, 4
        /// level at max.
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
            if (ELNOVO.Global.GLOBAL.bSwipeMax)
            {
                gMax.SetActive(true);
                gLevelBtn.SetActive(false);

                tNum[4].text = ELNOVO.Global.GLOBAL.iSwipeLevel.ToString();
            }
            else
            {
                gLevelBtn.SetActive(true);

                tNum[0].text = ELNOVO.Global.GLOBAL.iSwipeLevel.ToString();
                tNum[1].text = (ELNOVO.Global.GLOBAL.iSwipeLevel + 1).ToString();
                // The cost goes into slot 2 or slot 3 by readiness, and the level button is hidden
                // when the upgrade is not ready.
                if (ELNOVO.Global.GLOBAL.bReadyToSwipeUP)
                {
                    tNum[2].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biCoinToLevel_Swipe);
                }
                else
                {
                    tNum[3].text = ELNOVO.util.Utils.formatNumberBI(ELNOVO.Global.GLOBAL.biCoinToLevel_Swipe);
                    gLevelBtn.SetActive(false);
                }
            }
        }
        //----------------------------------------
        public void TouchLevelUp()
        {
            Debug.Log("TouchLevelUp");
            // Readiness is not checked again here; SetDisplay hides gLevelBtn when bReadyToSwipeUP
            // is false. The analytics event follows the level-up, so it carries the new level.
            SP.Game.LevelMgr.Inst.SwipeLevelUp();
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_LEVELUP);

            ELNOVO.Platform.Analytics.Inst.onGameSwipeUp(ELNOVO.Global.GLOBAL.iSwipeLevel);

            SetDisplay();
        }

    }
}
