/*
 * Offers the login reward held in GLOBAL.biRewardCoin, with two labels showing the same amount.
 * TouchClose takes the plain reward through LevelMgr and hides the popup. TouchDoubleReward
 * instead requests the AD_LOGIN video and leaves the popup open. GetReward grants the doubled
 * reward through LevelMgr.GetDoubleRewardLogin and then hides the popup.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using SP.Game;
using UnityEngine.UI;


namespace SP.Popup
{
    public class LoginPopup : BasePopup
    {

        public Text tCoin1;
        public Text tCoin2;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            tCoin1.text = Utils.formatNumberBI(GLOBAL.biRewardCoin);
            tCoin2.text = Utils.formatNumberBI(GLOBAL.biRewardCoin);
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
            if (!GLOBAL.bTouch)
            {
                return;
            }
            
            GLOBAL.bTouch = false;
            
            // The reward is granted before HidePopup is called, so it is applied before the popup
            // starts closing.
            LevelMgr.Inst.GetRewardLogin();
            PopupMgr.Inst.HidePopup(false);
        }

        public void TouchDoubleReward()
        {
            if (!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;

            // bTouch stays cleared after the video request, so the touch-gated buttons stay inert
            // until something sets the flag again.
            AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_LOGIN);
        }

        /// <summary>
        /// Not gated by bTouch, so it still runs after TouchDoubleReward has cleared the flag.
        /// </summary>
        public void GetReward()
        {
            LevelMgr.Inst.GetDoubleRewardLogin();
            PopupMgr.Inst.HidePopup(false);
        }
    }
}
