/*
 * Displays coins, level, multiplier, swipe count and upgrade indicators from GLOBAL values, tints
 * a background layer with the spin speed, and runs the fever countdown gauge. Awake fills the
 * texts once; after that, LevelMgr and other callers invoke the Set methods whenever the values
 * change. SetAdCoin also computes and stores the ad reward that LevelMgr.GetReward pays out. The
 * Touch handlers ignore input while a popup is shown or a slide is animating. Otherwise they open
 * a slide, an ad or a link, or end the spin through GameController.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using ELNOVO.Game;
using ELNOVO.Global;
using DG.Tweening;
using ELNOVO.Manager;
using SP.Slide;

namespace SP.Game
{

    public class UiController : MonoBehaviour
    {
        public GameController gameControl;

        public SlideController slideController;

        public Text tCoin;
        public Text tSpeed;
        public Text tRemainCnt;
        public Text tTotalCnt;
        public Text tMultiple;
        public Text tLevel;
        public Image imgGuage;

        float expVal;

        public GameObject gLevelAni;
        public GameObject gSpeedAni;
        public GameObject gSwipeAni;
        public GameObject gTimeAni;
        bool bShowSwipeCnt;

        public GameObject gNewBest;
        public GameObject gSwipeCnt;

        public Text tAdCoin;
        public GameObject gLevelup;

        public Image gBg2;

        public Image gFeverGuage;

        int iColorIdx;
        int iPreColorIdx;

        float fColorIdx;
        float fPreColorIdx;

        float fFeverTime;

        void Awake()
        {
            SetCoin();
            SetAdCoin();
            SetLevel();
            SetMultiplier();
            iColorIdx = 0;
            iPreColorIdx = 0;
        }

        public void SetBG(float fSpeed, bool bStop = false)
        {
            // Background alpha is speed divided by 200, capped at 1, and a fade starts only when
            // the value crosses into a new twentieth. Speed 50 gives 0.25 (step 5), speed 55 gives
            // 0.275 (still step 5, so no tween), and speed 60 gives 0.3 (step 6, so a 0.4 second
            // fade).
            fColorIdx = fSpeed / 200f;

            if (fColorIdx > 1) fColorIdx = 1;

            if (((int)(fColorIdx * 20)) != ((int)(fPreColorIdx * 20)))
                gBg2.DOColor(new Color(gBg2.color.r, gBg2.color.g, gBg2.color.b, fColorIdx), 0.4f);


            // The previous value is stored even when no tween ran, so steps are compared from call
            // to call.
            fPreColorIdx = fColorIdx;
        }

        public void SetFeverGuage(bool bStart = false)
        {
            // Starts the countdown only when the gauge image is enabled and the caller asks to
            // start; otherwise nothing changes.
            if (gFeverGuage.enabled && bStart)
            {
                fFeverTime = DEFINE.FEVER_TIME;
                // Started by name, so the coroutine's method must keep the name FeverTimeCheck.
                StartCoroutine("FeverTimeCheck");
                tLevel.color = new Color(0.964f, 0.235f, 0.353f);
                tMultiple.color = new Color(0.964f, 0.235f, 0.353f);
            }
        }

        IEnumerator FeverTimeCheck()
        {
            // Ticks once a second: the fill is set to remaining over total, one second is taken
            // off, and the coroutine restarts itself while time remains. With a total of 3 the
            // fill goes 1, 2/3, 1/3 and then the chain stops.
            yield return new WaitForSeconds(1);

            gFeverGuage.fillAmount = fFeverTime / DEFINE.FEVER_TIME;

            fFeverTime--;

            if (fFeverTime > 0)
                StartCoroutine("FeverTimeCheck");
        }

        /// <summary>
        /// Returns the level and multiplier texts to their non-fever colour.
        /// </summary>
        public void EndFeverColor()
        {
            tLevel.color = new Color(0.023f, 0.411f, 0.541f);
            tMultiple.color = new Color(0.023f, 0.411f, 0.541f);
        }

        public void SetAdCoin()
        {
            // The ad reward is Utils.pow of the level with exponent 2, times 50, times the
            // multiplier, plus twelve times the passive income. It is stored in GLOBAL for
            // LevelMgr.GetReward, so call this after the level, multiplier or time income changes.
            GLOBAL.biGetAdCoin = ELNOVO.util.Utils.pow(new T_BigInteger(GLOBAL.iLevel), 2) * 50 * GLOBAL.iMultiplier + GLOBAL.biTimeCoin * 12;
            tAdCoin.text = ELNOVO.util.Utils.formatNumberBI(GLOBAL.biGetAdCoin);
        }

        public void SetCoin()
        {
            tCoin.text = ELNOVO.util.Utils.formatNumberBI(GLOBAL.biCoin);
        }

        public void SetLevel(bool bAni = false)
        {
            tLevel.text = "Lv." + ELNOVO.Global.GLOBAL.iLevel;
            SetGuage(bAni);
        }

        public void SetGuage(bool bAni = false)
        {
            // Fraction of the level filled, capped at 1 because experience may exceed the
            // threshold before the player levels up.
            expVal = ELNOVO.Global.GLOBAL.fExp / ELNOVO.Global.GLOBAL.fExpToLevel;

            if (expVal > 1)
                expVal = 1;

            if (bAni)
                imgGuage.DOFillAmount(expVal, 0.5f);
            else
                imgGuage.fillAmount = expVal;
        }

        public void SetMultiplier()
        {
            // Shows the multiplier doubled during fever; the stored multiplier itself is
            // unchanged.
            if (GLOBAL.bFever)
                tMultiple.text = "X" + (GLOBAL.iMultiplier * 2);
            else
                tMultiple.text = "X" + GLOBAL.iMultiplier;
        }

        public void SetSpeed(int _iSpeed)
        {
            tSpeed.text = _iSpeed.ToString();
        }

        public void SetTotalCnt(int _iCnt)
        {
            tTotalCnt.text = _iCnt.ToString();
        }

        public void SetRemainCnt(int _iCnt)
        {
            // The count object is hidden only when the count falls to zero while it is showing,
            // and shown for any non-zero count. Its text is written only while it is shown, so a
            // zero never appears.
            if (_iCnt == 0 && bShowSwipeCnt)
            {
                bShowSwipeCnt = false;
                gSwipeCnt.SetActive(false);
            }

            if (_iCnt != 0)
            {
                bShowSwipeCnt = true;
                gSwipeCnt.SetActive(true);
            }

            if (bShowSwipeCnt)
                tRemainCnt.text = _iCnt.ToString();
        }

        public void SetBest(bool _bShow)
        {
            gNewBest.SetActive(_bShow);
        }

        /// <summary>
        /// Mirrors the four ready flags onto their indicators; the flags come from LevelMgr's
        /// Calculate methods and are not recomputed here.
        /// </summary>
        public void SetAni()
        {
            if (GLOBAL.bReadyToLevelUP)
            {
                gLevelAni.SetActive(true);
                gLevelup.SetActive(true);
            }
            else
            {
                gLevelAni.SetActive(false);
                gLevelup.SetActive(false);
            }

            if (GLOBAL.bReadyToSpeedUP)
            {
                gSpeedAni.SetActive(true);
            }
            else
            {
                gSpeedAni.SetActive(false);
            }

            if (GLOBAL.bReadyToSwipeUP)
            {
                gSwipeAni.SetActive(true);
            }
            else
            {
                gSwipeAni.SetActive(false);
            }

            if (GLOBAL.bReadyToTimeUP)
            {
                gTimeAni.SetActive(true);
            }
            else
            {
                gTimeAni.SetActive(false);
            }
        }

        public void AddRemainCnt(int _cnt)
        {
            gameControl.AddRemainCnt(_cnt);
        }

        public void TouchLevel()
        {
            Debug.Log("TouchLevel");

            // The same guard runs in every Touch handler, so taps are ignored while a popup is up
            // or a slide is animating.
            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            SlideMgr.Inst.ShowSlide(DEFINE.SLIDE.SLIDE_LEVEL);
        }

        public void TouchCnt()
        {
            Debug.Log("TouchCnt");

            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            SlideMgr.Inst.ShowSlide(DEFINE.SLIDE.SLIDE_SWIPE);
        }

        public void TouchSpeed()
        {
            Debug.Log("TouchSpeed");

            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            SlideMgr.Inst.ShowSlide(DEFINE.SLIDE.SLIDE_SPEED);
        }

        public void TouchUnearnedincome()
        {
            Debug.Log("TouchUnearnedincome");

            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            SlideMgr.Inst.ShowSlide(DEFINE.SLIDE.SLIDE_TIME);
        }

        public void TouchSetup()
        {
            Debug.Log("TouchSetup");

            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            SlideMgr.Inst.ShowSlide(DEFINE.SLIDE.SLIDE_FUNCTION);
        }

        public void TouchAd()
        {
            Debug.Log("TouchAd");
            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_COIN);
        }

        public void TouchAd2()
        {
            Debug.Log("TouchAd2");
            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_FEVER);
        }

        public void TouchLike()
        {
            Debug.Log("TouchLike");

            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            Application.OpenURL(URLs.FACEBOOK);
        }

        public void TouchMoreGame()
        {
            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            Application.OpenURL(URLs.MORE_GAME_AND);
        }

        public void TouchEndSpin()
        {
            Debug.Log("TouchEndSpin");

            if (GLOBAL.bPopupShow || GLOBAL.bSlideAni)
                return;

            gameControl.EndSpin();
        }
    }
}
