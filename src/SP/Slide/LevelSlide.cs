/*
 * Level panel that lists normal and special spinners in two horizontal scroll views, shows the
 * current and next level, and lets the player pick a spinner or level up. Showing the panel
 * refreshes the labels, builds both slot lists the first time, scrolls to the selected slot and
 * hides whichever view does not match GLOBAL.bSpecialSpinner. Selection state lives in
 * ELNOVO.Global.GLOBAL (selected indices, unlock arrays, special flag). The class mirrors that
 * state onto SpinnerSlot highlights and then asks the game controller and SlideMgr to refresh.
 * bSpecial only tracks which view is on screen, which can differ from the spinner in use after
 * TouchChange.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

namespace SP.Slide
{
    public class LevelSlide : BaseSlide
    {
        public SP.Game.GameController gamecontroller;
        public GameObject gLevelBtn;
        /// <summary>
        /// tLevel shows the current level and tLevel2 the next one, iLevel + 1.
        /// </summary>
        public Text tLevel;
        public Text tLevel2;

        public GameObject gPrefab;
        public GameObject gScrollview;
        public GameObject gSpinnerGrid;
        public ScrollRect scroll;

        /// <summary>
        /// Normal slot objects are created once, on first show, in index order, so a list index
        /// equals SpinnerSlot.iIdx and GLOBAL.iSelectSpinnerIdx.
        /// </summary>
        List<GameObject> gSpinnerList = null;

        public GameObject gPrefab2;
        public GameObject gScrollview2;
        public GameObject gSpinnerGrid2;
        public ScrollRect scroll2;

        /// <summary>
        /// Same for the special list, sized by MAX_SPECIAL_SPINNER and indexed like
        /// GLOBAL.iSelectSpecialSpinnerIdx.
        /// </summary>
        List<GameObject> gSpinnerList2 = null;

        /// <summary>
        /// True while the special view is on screen; TouchChange flips it, and every show resets it
        /// from GLOBAL.bSpecialSpinner.
        /// </summary>
        bool bSpecial = false;

        /// <summary>
        /// gBtns[0] is shown with the normal view and gBtns[1] with the special view.
        /// </summary>
        public GameObject[] gBtns;
        public GameObject gSpecialTooltip;
        /// <summary>
        /// Stays true only when no special spinner is unlocked; the tooltip appears with the
        /// special view only in that case.
        /// </summary>
        bool bTooltipShow = true;

        //----------------------------------------
        public override void OnShowSlide(bool callback, int iType = 0)
        {
            base.OnShowSlide(callback, iType);

            // SetDisplay turns both views and both buttons on, and SetSpinner then turns off the
            // pair not in use; in the reverse order both views would stay visible.
            SetDisplay();
            SetSpinner();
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
        }

        //----------------------------------------
        void SetSpinner()
        {


            //----------------------------------------
            bTooltipShow = true;
            // A single unlocked special spinner is enough to clear the flag.
            for (int i = 0; i < ELNOVO.Global.DEFINE.MAX_SPECIAL_SPINNER; i++)
            {
                if (ELNOVO.Global.GLOBAL.bUnlockSpecialSpinner[i])
                {
                    bTooltipShow = false;
                }
            }

            //----------------------------------------
            if (gSpinnerList == null)
            {
                gSpinnerList = new List<GameObject>();
                // The template is activated so the copies start active, and it is deactivated
                // again after the loop so the template itself stays hidden.
                gPrefab.SetActive(true);
                for (int i = 0; i < ELNOVO.Global.DEFINE.MAX_SPINNER; i++)
                {
                    gSpinnerList.Add((GameObject)Instantiate(gPrefab, new Vector3(0, 0, 0), Quaternion.identity));
                    gSpinnerList[i].transform.SetParent(gSpinnerGrid.transform);
                    // SetParent keeps the world transform by default, which can alter the local
                    // scale, so it is reset to 1.
                    gSpinnerList[i].transform.localScale = new Vector3(1, 1, 1);
                    // Each slot reads its own unlock and selection state from GLOBAL here; the
                    // lists are never rebuilt, so later changes reach slots only through
                    // SelectSpinner, UnSelectSpinner and UnlockSpinner.
                    gSpinnerList[i].GetComponent<SpinnerSlot>().SetSpinner(i);
                }
                gPrefab.SetActive(false);
            }

            //----------------------------------------
            if (gSpinnerList2 == null)
            {
                gSpinnerList2 = new List<GameObject>();
                gPrefab2.SetActive(true);
                for (int i = 0; i < ELNOVO.Global.DEFINE.MAX_SPECIAL_SPINNER; i++)
                {
                    gSpinnerList2.Add((GameObject)Instantiate(gPrefab2, new Vector3(0, 0, 0), Quaternion.identity));
                    gSpinnerList2[i].transform.SetParent(gSpinnerGrid2.transform);
                    gSpinnerList2[i].transform.localScale = new Vector3(1, 1, 1);
                    // Passing true makes the slot use the special unlock array, the special
                    // selection index and the special prefab path.
                    gSpinnerList2[i].GetComponent<SpinnerSlot>().SetSpinner(i, true);
                }
                gPrefab2.SetActive(false);
            }

            //----------------------------------------
            SetCenter();
            //----------------------------------------
            if (ELNOVO.Global.GLOBAL.bSpecialSpinner)
            {
                if (bTooltipShow)
                {
                    gSpecialTooltip.SetActive(true);
                }
                // Only the view not in use is switched off; the other stays as SetDisplay left it.
                gScrollview.SetActive(false);
                gBtns[0].SetActive(false);
                bSpecial = true;
            }
            else
            {
                gSpecialTooltip.SetActive(false);
                gScrollview2.SetActive(false);
                gBtns[1].SetActive(false);
                bSpecial = false;
            }

            //----------------------------------------

        }
        //----------------------------------------
        void SetDisplay()
        {
            //----------------------------------------
            gScrollview.SetActive(true);
            gScrollview2.SetActive(true);
            gBtns[0].SetActive(true);
            gBtns[1].SetActive(true);
            gSpecialTooltip.SetActive(false);
            //----------------------------------------
            tLevel.text = ELNOVO.Global.GLOBAL.iLevel.ToString();
            tLevel2.text = (ELNOVO.Global.GLOBAL.iLevel + 1).ToString();
            //----------------------------------------
            if (ELNOVO.Global.GLOBAL.bReadyToLevelUP)
            {
                gLevelBtn.SetActive(true);
            }
            else
            {
                gLevelBtn.SetActive(false);
            }
        }

        //----------------------------------------
        void SetCenter()
        {
            // Scrolls the list of the spinner in use so its selected slot is in view, as a
            // horizontal position from 0 to 1.
            float fMove;
            if (ELNOVO.Global.GLOBAL.bSpecialSpinner)
            {
                // A special selection of -1 gives (−1 + 1) / MAX_SPECIAL_SPINNER = 0, the left
                // edge.
                fMove = (float)(ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx + 1) / ELNOVO.Global.DEFINE.MAX_SPECIAL_SPINNER;
                scroll2.horizontalNormalizedPosition = fMove;
            }
            else
            {
                // Indices 0 to 3 pin to the left edge and the last four to the right edge; in
                // between, if MAX_SPINNER were 20, index 9 gives 10 / 20 = 0.5 and indices 16 to
                // 19 give 1.
                if (ELNOVO.Global.GLOBAL.iSelectSpinnerIdx < 4)
                {
                    fMove = 0;
                }
                else if (ELNOVO.Global.GLOBAL.iSelectSpinnerIdx > ELNOVO.Global.DEFINE.MAX_SPINNER - 5)
                {
                    fMove = 1;
                }
                else
                {
                    fMove = (float)(ELNOVO.Global.GLOBAL.iSelectSpinnerIdx + 1) / ELNOVO.Global.DEFINE.MAX_SPINNER;
                }


                scroll.horizontalNormalizedPosition = fMove;
            }
        }
        //----------------------------------------
        public void TouchDaily()
        {
            SP.Popup.PopupMgr.Inst.ShowPopup(ELNOVO.Global.DEFINE.POPUP.POPUP_DAILY_VIEW, false);
        }
        //----------------------------------------
        public void TouchChange()
        {
            // Only the visible list changes; the spinner in use and the GLOBAL selection stay as
            // they are until a slot is tapped.
            bSpecial = !bSpecial;
            ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_BTN0);
            if (bSpecial)
            {
                gScrollview.SetActive(false);
                gScrollview2.SetActive(true);
                gBtns[0].SetActive(false);
                gBtns[1].SetActive(true);
                if (bTooltipShow)
                {
                    gSpecialTooltip.SetActive(true);
                }
                // While a normal spinner is in use, the highlight on the last chosen special slot
                // is cleared, so only the active spinner looks selected; -1 means no special
                // spinner was chosen yet and there is no slot to clear.
                if (ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx != -1 && !ELNOVO.Global.GLOBAL.bSpecialSpinner)
                {
                    gSpinnerList2[ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx].GetComponent<SpinnerSlot>().UnSelectSpinner();
                }
            }
            else
            {
                gScrollview.SetActive(true);
                gScrollview2.SetActive(false);
                gBtns[0].SetActive(true);
                gBtns[1].SetActive(false);
                gSpecialTooltip.SetActive(false);
                // Mirror case: while a special spinner is in use, the normal slot's highlight is
                // cleared when the normal view is shown.
                if (ELNOVO.Global.GLOBAL.iSelectSpinnerIdx != -1 && ELNOVO.Global.GLOBAL.bSpecialSpinner)
                {
                    gSpinnerList[ELNOVO.Global.GLOBAL.iSelectSpinnerIdx].GetComponent<SpinnerSlot>().UnSelectSpinner();
                }
            }

        }
        //----------------------------------------
        public void TouchLevelUp()
        {
            Debug.Log("TouchLevelUp");

            Debug.Log("GLOBAL.bSpecialSpinner:" + ELNOVO.Global.GLOBAL.bSpecialSpinner);
            // Levelling up leads back to a normal spinner, so special mode is left first and the
            // normal view is shown.
            if (ELNOVO.Global.GLOBAL.bSpecialSpinner)
            {
                ELNOVO.Global.GLOBAL.bSpecialSpinner = false;
                bSpecial = false;
                gScrollview.SetActive(true);
                gScrollview2.SetActive(false);
                gBtns[0].SetActive(true);
                gBtns[1].SetActive(false);
            }

            // The old highlight is removed before the selection index changes, or the previously
            // selected slot would keep it.
            gSpinnerList[ELNOVO.Global.GLOBAL.iSelectSpinnerIdx].GetComponent<SpinnerSlot>().UnSelectSpinner();
            // The slot at the old iLevel is the one the new level opens. At level 3, slot 3 is
            // unlocked and selected. The index is then set to iLevel − 1, which names slot 3 again
            // if LevelUp raised the level to 4.
            gSpinnerList[ELNOVO.Global.GLOBAL.iLevel].GetComponent<SpinnerSlot>().UnlockSpinner();
            gSpinnerList[ELNOVO.Global.GLOBAL.iLevel].GetComponent<SpinnerSlot>().SelectSpinner();
            SP.Game.LevelMgr.Inst.LevelUp();
            ELNOVO.Global.GLOBAL.iSelectSpinnerIdx = ELNOVO.Global.GLOBAL.iLevel - 1;
            // The controller and the scroll position both read the new index, so they run after it
            // is stored.
            gamecontroller.SetSpinner();
            SetCenter();

            // The first-level-up event is sent only while GLOBAL.bFirst is set; the general event
            // carries the level after LevelUp.
            if (ELNOVO.Global.GLOBAL.bFirst)
            {
                ELNOVO.Platform.Analytics.Inst.onFirstLevelUp();
            }

            ELNOVO.Platform.Analytics.Inst.onGameLevelUp(ELNOVO.Global.GLOBAL.iLevel);



            // SetDisplay refreshes the labels and level button but also turns both views and
            // buttons back on, so the special view and its button are hidden again right after.
            SetDisplay();
            gScrollview.SetActive(true);
            gScrollview2.SetActive(false);
            gBtns[0].SetActive(true);
            gBtns[1].SetActive(false);
            // Updates the level text and the experience gauge kept by SlideMgr.
            SlideMgr.Inst.SetSpinUI();

        }
        //----------------------------------------
        public void TouchSelectSpinner(SpinnerSlot slot)
        {
            // A normal slot is taken only if it is unlocked and either differs from the selected
            // one or a special spinner is in use, so tapping the selected normal slot in special
            // mode switches back to it.
            if (((slot.iIdx != ELNOVO.Global.GLOBAL.iSelectSpinnerIdx) && ELNOVO.Global.GLOBAL.bUnlockSpinner[slot.iIdx]) ||
                (ELNOVO.Global.GLOBAL.bSpecialSpinner && ELNOVO.Global.GLOBAL.bUnlockSpinner[slot.iIdx]))

            {
                ELNOVO.Global.GLOBAL.bSpecialSpinner = false;
                ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_SELECT);
                // Same order as in TouchLevelUp: old highlight off, new one on, index stored, then
                // the controller and scroll read it.
                gSpinnerList[ELNOVO.Global.GLOBAL.iSelectSpinnerIdx].GetComponent<SpinnerSlot>().UnSelectSpinner();
                gSpinnerList[slot.iIdx].GetComponent<SpinnerSlot>().SelectSpinner();
                ELNOVO.Global.GLOBAL.iSelectSpinnerIdx = slot.iIdx;
                gamecontroller.SetSpinner();
                SetCenter();
            }
        }
        //----------------------------------------
        public void TouchSelectSpecialSpinner(SpinnerSlot slot)
        {
            Debug.Log("slot.iIdx:" + slot.iIdx);
            // Mirror rule for special slots: the slot must be unlocked and either differ from the
            // selected one or a normal spinner must currently be in use.
            if (((slot.iIdx != ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx) && ELNOVO.Global.GLOBAL.bUnlockSpecialSpinner[slot.iIdx]) ||
                ((!ELNOVO.Global.GLOBAL.bSpecialSpinner) && ELNOVO.Global.GLOBAL.bUnlockSpecialSpinner[slot.iIdx]))
            {
                ELNOVO.Global.GLOBAL.bSpecialSpinner = true;
                ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_SELECT);
                // -1 means no special spinner was chosen yet, so there is no old highlight to
                // clear.
                if (ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx != -1)
                {
                    gSpinnerList2[ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx].GetComponent<SpinnerSlot>().UnSelectSpinner();
                }
                gSpinnerList2[slot.iIdx].GetComponent<SpinnerSlot>().SelectSpinner();
                ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx = slot.iIdx;
                gamecontroller.SetSpinner();
                SetCenter();
            }
        }



    }
}
