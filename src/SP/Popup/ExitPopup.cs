/*
 * Confirmation dialog for leaving the app. TouchClose dismisses it through PopupMgr, and TouchExit
 * quits the application. Both buttons do nothing while GLOBAL.bTouch is false. Setup and the hide
 * callback move the popup to DEFINE.STARTPOS and deactivate it.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;

namespace SP.Popup
{
    public class ExitPopup : BasePopup
    {

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);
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

            ShowDelegate = new OnDelegateShowCallBack(OnShowCallBack);
            HideDelegate = new OnDelegateShowCallBack(OnHideCallBack);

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

           if (!GLOBAL.bTouch)
            {
                return;
            }
            
           // Clearing bTouch blocks further presses until other code sets it again, as BaseSlide
           // does when a slide finishes.
           GLOBAL.bTouch = false;
            
           SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);


            PopupMgr.Inst.HidePopup(false);
        }
        public void TouchExit()
        {
            Debug.Log("TouchExit");

            if (!GLOBAL.bTouch)
            {
                return;
            }

            // TouchExit checks bTouch but leaves it set; Application.Quit has no effect inside the
            // Unity editor.
            Application.Quit();
        }
    }
}
