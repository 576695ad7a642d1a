/*
 * Opens, switches and closes the upgrade slides kept in Slide, indexed by the SLIDE enum, and runs
 * the shared open and close animations. ShowSlide takes one of two paths, chosen by
 * GLOBAL.bSlideShow. When a slide is already open it swaps slides at once; otherwise it raises the
 * blocker and plays the slide-in tween and the stepped side-panel move. HideSlide plays the
 * reverse and resets curIdx to NONE. Every method indexes Slide with curIdx, and the level slide
 * also brings up gSpinUI, whose text and gauge SetSpinUI fills.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using ELNOVO.util;
using DG.Tweening;

namespace SP.Slide
{

    public class SlideMgr : MonoBehaviour
    {
        //----------------------------------------
        public GameObject goParent;
        public GameObject gBlocker;
        /// <summary>
        /// Indexed by the int value of a SLIDE member, so the array order must match the enum.
        /// </summary>
        public GameObject[] Slide;

        public GameObject gUpAniContainer;
        /// <summary>
        /// Four readiness badges, set by SetAni: 0 level, 1 speed, 2 swipe, 3 time.
        /// </summary>
        public GameObject[] gUpAni;

        public GameObject gSpinUI;
        public Text tLevel;
        public Image imgGuage;

        public GameObject gSide;

        public delegate void OnDelegateShowCallBack();
        public OnDelegateShowCallBack ShowDelegate;
        public OnDelegateShowCallBack HideDelegate;
        /// <summary>
        /// Slide on screen; NONE while no slide is shown.
        /// </summary>
        public ELNOVO.Global.DEFINE.SLIDE curIdx;

        /// <summary>
        /// Assigned in Awake, so it is null before any SlideMgr has woken.
        /// </summary>
        public static SlideMgr Inst;


        //----------------------------------------
        void Awake()
        {
            Inst = this;
            curIdx = ELNOVO.Global.DEFINE.SLIDE.NONE;
        }

        //----------------------------------------
        public void ShowSlide(ELNOVO.Global.DEFINE.SLIDE slideIdx, bool callback = false)
        {
            if (ELNOVO.Global.GLOBAL.bSlideShow)
            {

                // Tapping the slide already shown does nothing: no sound and no refresh.
                if (curIdx == slideIdx)
                {
                    return;
                }
                if (curIdx == ELNOVO.Global.DEFINE.SLIDE.SLIDE_LEVEL)
                {
                    gSpinUI.SetActive(false);
                }
                // On a switch, the old slide is only deactivated, with no hide callback or
                // animation, and the new slide is shown with iType 1.
                Slide[(int)curIdx].SetActive(false);

                curIdx = slideIdx;
                if (curIdx == ELNOVO.Global.DEFINE.SLIDE.SLIDE_LEVEL)
                {
                    gSpinUI.SetActive(true);
                    SetSpinUI();
                }
                Slide[(int)curIdx].SetActive(true);
                Slide[(int)curIdx].GetComponent<BaseSlide>().OnShowSlide(false, 1);

                ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_BTN0);
                // Type 1 snaps the top container and the side panel to their end positions, since
                // the panel is already open.
                ShowUpAni(1);
                ShowSideObj(1);
                SetAni();
            }
            else
            {
                // On opening, the slide gets iType 0 and the animations start from their start
                // positions; gBlocker is turned on here and off again in HideSlide.
                curIdx = slideIdx;
                if (curIdx == ELNOVO.Global.DEFINE.SLIDE.SLIDE_LEVEL)
                {
                    gSpinUI.SetActive(true);
                    SetSpinUI();
                }
                ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_SLIDE0);
                gBlocker.SetActive(true);
                Slide[(int)curIdx].SetActive(true);
                Slide[(int)curIdx].GetComponent<BaseSlide>().OnShowSlide(false, 0);

                ShowUpAni(0);
                ShowSideObj(0);
                SetAni();
            }

        }
        //----------------------------------------
        void ShowUpAni(int iType)
        {
            if (iType == 0)
            {
                gUpAniContainer.transform.localPosition = ELNOVO.Global.DEFINE.STARTPOS;
                // Only y is tweened, from STARTPOS to SLIDE_ANI_ENDPOS over SLIDE_IN_TIME, through
                // DOTween.
                gUpAniContainer.transform.DOLocalMoveY(ELNOVO.Global.DEFINE.SLIDE_ANI_ENDPOS.y, ELNOVO.Global.DEFINE.SLIDE_IN_TIME);
            }
            else
            {
                gUpAniContainer.transform.localPosition = ELNOVO.Global.DEFINE.SLIDE_ANI_ENDPOS;
            }
        }
        //----------------------------------------
        float fMoveX;
        /// <summary>
        /// Shared by ShowSideAni and HideSideAni: fMoveX is the step size and iMoveCnt counts the
        /// steps done.
        /// </summary>
        int iMoveCnt;

        public RectTransform rtSide;
        void ShowSideObj(int iType)
        {
            // A slide-in or slide-out still running is stopped, as the two share the step counter.
            StopCoroutine("ShowSideAni");
            StopCoroutine("HideSideAni");
            if (iType == 0)
            {
                fMoveX = 12;
                iMoveCnt = 0;
                rtSide.anchoredPosition = ELNOVO.Global.DEFINE.STARTPOS_SIDE;
                StartCoroutine("ShowSideAni");
            }
            else
            {
                // Already open: the side panel is put at its end position at once.
                rtSide.anchoredPosition = ELNOVO.Global.DEFINE.SIDE_ENDPOS;
            }
        }
        //----------------------------------------
        IEnumerator ShowSideAni()
        {
            // Ten waits of a tenth of SLIDE_IN_TIME each, so ten steps of 12 move the panel 120
            // units right in about SLIDE_IN_TIME; y is forced to 0 on every step.
            yield return new WaitForSeconds(ELNOVO.Global.DEFINE.SLIDE_IN_TIME / 10);
            iMoveCnt++;
            rtSide.anchoredPosition = new Vector2(rtSide.anchoredPosition.x + fMoveX, 0);
            if (iMoveCnt < 10)
            {
                // Each step starts the next coroutine by name until 10 steps are done; a new
                // ShowSideObj or HideSideObj stops a run in progress.
                StartCoroutine("ShowSideAni");
            }
        }
        //----------------------------------------
        public void HideSlide(bool callback = false)
        {
            // The spin UI belongs only to the level slide.
            if (curIdx == ELNOVO.Global.DEFINE.SLIDE.SLIDE_LEVEL)
            {
                gSpinUI.SetActive(false);
            }
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_SLIDE1);
            // curIdx is cleared to NONE only after this, since each step before it uses the
            // current slide.
            Slide[(int)curIdx].GetComponent<BaseSlide>().OnHideSlide(false);
            HideUpAni();
            HideSideObj();
            gBlocker.SetActive(false);
            curIdx = ELNOVO.Global.DEFINE.SLIDE.NONE;
        }
        //----------------------------------------
        void HideUpAni()
        {
            // Moves the top container to y −20 over SLIDE_OUT_TIME and only then turns off the
            // four badges, so they stay visible during the move.
            gUpAniContainer.transform.DOLocalMoveY(-20, ELNOVO.Global.DEFINE.SLIDE_OUT_TIME)
                .OnComplete(SetHideAni);
        }
        //----------------------------------------
        void SetHideAni()
        {
            gUpAni[0].SetActive(false);
            gUpAni[1].SetActive(false);
            gUpAni[2].SetActive(false);
            gUpAni[3].SetActive(false);

        }
        //----------------------------------------
        void HideSideObj()
        {
            // Mirrors ShowSideObj: 10 steps of 12 units to the left, back to where the slide-in
            // started; a slide-in still running is stopped and its end taken as the start.
            StopCoroutine("ShowSideAni");
            rtSide.anchoredPosition = ELNOVO.Global.DEFINE.SIDE_ENDPOS;
            fMoveX = 12;
            iMoveCnt = 0;
            StartCoroutine("HideSideAni");
        }
        //----------------------------------------
        IEnumerator HideSideAni()
        {
            // Same timing as the slide-in, with SLIDE_OUT_TIME, and each step moves left instead
            // of right.
            yield return new WaitForSeconds(ELNOVO.Global.DEFINE.SLIDE_OUT_TIME / 10);
            iMoveCnt++;
            rtSide.anchoredPosition = new Vector2(rtSide.anchoredPosition.x - fMoveX, 0);
            if (iMoveCnt < 10)
            {
                StartCoroutine("HideSideAni");
            }
        }
        //----------------------------------------
        public void SetAni()
        {

            // Badges are updated only while a slide is open; once closed they stay as SetHideAni
            // left them.
            if( ELNOVO.Global.GLOBAL.bSlideShow)
            {
                if (ELNOVO.Global.GLOBAL.bReadyToLevelUP)
                {
                    gUpAni[0].SetActive(true);
                }
                else
                {
                    gUpAni[0].SetActive(false);
                }
                if (ELNOVO.Global.GLOBAL.bReadyToSpeedUP)
                {
                    gUpAni[1].SetActive(true);
                }
                else
                {
                    gUpAni[1].SetActive(false);
                }
                if (ELNOVO.Global.GLOBAL.bReadyToSwipeUP)
                {
                    gUpAni[2].SetActive(true);
                }
                else
                {
                    gUpAni[2].SetActive(false);
                }
                if (ELNOVO.Global.GLOBAL.bReadyToTimeUP)
                {
                    gUpAni[3].SetActive(true);
                }
                else
                {
                    gUpAni[3].SetActive(false);
                }
            }
        }
        //----------------------------------------
        public void ReloadSlide()
        {
            // Forwards the reload only while a slide is open, as curIdx is NONE otherwise.
            if (ELNOVO.Global.GLOBAL.bSlideShow)
            {
                Slide[(int)curIdx].GetComponent<BaseSlide>().OnReload();
            }
        }

        //----------------------------------------
        public void SetSpinUI()
        {
            tLevel.text = "Lv." + ELNOVO.Global.GLOBAL.iLevel;
            // The fill is experience over the amount needed, capped at 1: 40 of 100 gives 0.4, and
            // 150 of 100 gives 1.5, shown as full.
            float fGuage = ELNOVO.Global.GLOBAL.fExp / ELNOVO.Global.GLOBAL.fExpToLevel;
            if (fGuage > 1)
            {
                fGuage = 1;
            }
            imgGuage.fillAmount = fGuage;
        }
    }
}
