/*
 * Popup that shows one of two title objects depending on locale. It offers a close button and a
 * button that opens a link and then closes. OnSetPopupButton must be called before OnSetPopupData,
 * since m_Trans is only assigned in the former. The hide callback parks the popup at the start
 * position and deactivates it.
 */
using ELNOVO.Manager;
using ELNOVO.Global;
using ELNOVO.Game;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace SP.Popup
{
    public class CrossPopup : BasePopup
    {

        public GameObject[] gTitle;

		public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
            // Hides title 0 for the "Korean" locale and title 1 otherwise, so gTitle needs two
            // entries; the other title keeps whatever active state it already had.
            if(GLOBAL.sLocale.Equals("Korean"))
            {
                gTitle[0].SetActive(false);
            }
            else
            {
                gTitle[1].SetActive(false);
            }
        }

        public override void OnHidePopup(bool callback)
        {
            base.OnHidePopup(callback);
        }

        public override void OnHidePopupNow(bool callback)
        {
            base.OnHidePopupNow(callback);
        }

        public override void OnUpdatePopup()
        {
            base.OnUpdatePopup();
        }

        public override void OnSetPopupData()
        {
            base.OnSetPopupData();
            ShowDelegate = OnShowCallBack;
            HideDelegate = OnHideCallBack;

            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }

        public override void OnSetPopupButton()
        {
            base.OnSetPopupButton();
        }

        private void OnShowCallBack()
        {
        }

        private void OnHideCallBack()
        {
            m_Trans.localPosition = DEFINE.STARTPOS;
            gameObject.SetActive(false);
        }
        
        public void TouchClose()
        {
            Debug.Log("TouchClose");
            // bTouch acts as a one-shot latch: it is cleared on the first tap, so repeated taps
            // are ignored until a BasePopup show or hide path sets it back.
            if (!GLOBAL.bTouch)
                return;

            GLOBAL.bTouch = false;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);

            PopupMgr.Inst.HidePopup(false);
        }

        public void TouchMoreGame()
        {
            Debug.Log("TouchMoreGame");
            if (!GLOBAL.bTouch)
                return;

            GLOBAL.bTouch = false;

            Application.OpenURL(URLs.CROSS_GAME_AND);

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);

            PopupMgr.Inst.HidePopup(false);
        }
    }

}
