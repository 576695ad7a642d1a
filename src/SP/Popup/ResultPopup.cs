/*
 * End-of-round summary that reads the score, best score, coin count, the multiplier in effect and
 * the coins earned from GLOBAL. GetReward adds biEarnedCoin to the coin total and saves, while
 * TouchGetCoin skips that step. Both play the coin effect, reset the GameController, queue the
 * cross-promotion popup if GLOBAL.bCrossPromo is set, and close the popup. The other handlers
 * request the AD_RESULT video, toggle and use the share buttons, open the rating page or report
 * the best score to the leaderboard.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using SP.Game;
using SP.UI;
using UnityEngine.UI;
using ELNOVO.Platform;

namespace SP.Popup
{
    public class ResultPopup : BasePopup
    {
        public Text tSpinCnt;
        public Text tBestCnt;
        public Text tCoinCnt;
        public Text tMultiple;
        public Text tCoinCnt2;
        public GameObject gShareBtns;
        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            tSpinCnt.text = Utils.formatNumber2(GLOBAL.iScore);
            tBestCnt.text = Utils.formatNumber2(GLOBAL.iBestScore);
            // The score is cast to ulong for formatNumber3, so a negative score would wrap to a
            // very large value.
            tCoinCnt.text = Utils.formatNumber3((ulong)GLOBAL.iScore);
            if (GLOBAL.bFever)
            {
                // Fever doubles the displayed multiplier, so iMultiplier 3 shows "X6".
                tMultiple.text = "X" + GLOBAL.iMultiplier * 2;
            }
            else
            {
                tMultiple.text = "X" + GLOBAL.iMultiplier;
            }
            tCoinCnt2.text = Utils.formatNumberBI(GLOBAL.biEarnedCoin);
            
            if (GLOBAL.bFirst)
            {
                Analytics.Inst.onFirstGameFinish();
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

        /// <summary>
        /// Unlike TouchGetCoin, this method is not gated by GLOBAL.bTouch, so it runs even while
        /// the flag is cleared.
        /// </summary>
        public void GetReward()
        {

            Debug.Log("GetReward");

            CoinEffMgr.Inst.StartEff();

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);

            if (GLOBAL.bFirst)
            {
                Analytics.Inst.onFirstGameRetry();
            }

            // Of the two collect paths, only this one adds biEarnedCoin to the saved coin total.
            GLOBAL.biCoin = GLOBAL.biCoin + GLOBAL.biEarnedCoin;
            DataMgr.Inst.SaveData();

            // GameController.Init runs before the popup hides. The cross-promo popup is only
            // queued, and PopupMgr shows it from the queue once bPopupShow is clear.
            GameObject.Find("GameController").GetComponent<GameController>().Init();
            if (GLOBAL.bCrossPromo)
            {
                // The flag is cleared before queuing, so each time it is set yields one queued
                // cross-promo popup.
                GLOBAL.bCrossPromo = false;

                PopupMgr.Inst.AddWaitPopup(DEFINE.POPUP.POPUP_CROSS);
            }
            PopupMgr.Inst.HidePopup(false);
        }
        public void TouchClose()
        {
            Debug.Log("TouchClose");

            if (!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);
            PopupMgr.Inst.HidePopup(false);
        }
        public void TouchAdResult()
        {
            Debug.Log("TouchAdResult");

            if (!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;

            AdsMgr.Inst.TouchShowVideo(DEFINE.AD.AD_RESULT);
            // bTouch stays cleared after the video request, so the touch-gated result buttons stay
            // inert until something sets it again.
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);
        }
        public void TouchGetCoin()
        {

            if (!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;

            CoinEffMgr.Inst.StartEff();

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);

            if (GLOBAL.bFirst)
            {
                Analytics.Inst.onFirstGameRetry();
            }
            
            GameObject.Find("GameController").GetComponent<GameController>().Init();
            if (GLOBAL.bCrossPromo)
            {
                GLOBAL.bCrossPromo = false;

                PopupMgr.Inst.AddWaitPopup(DEFINE.POPUP.POPUP_CROSS);
            }
            PopupMgr.Inst.HidePopup(false);
        }
        public void TouchShare()
        {
            Debug.Log("TouchShare");
            if (gShareBtns.activeSelf)
            {
                gShareBtns.SetActive(false);
            }
            else
            {
                gShareBtns.SetActive(true);
            }
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
        }

        public void TouchShareScore(GameObject _go)
        {
            Debug.Log("TouchShareScore : " + _go.name);

            // The pressed button is identified by its GameObject name; any name other than Btn_Fb
            // or Btn_Tw falls through to the generic share.
            if (_go.name.Equals("Btn_Fb"))
            {
                ShareManager.Inst.shareToFacebook();
            }
            else if (_go.name.Equals("Btn_Tw"))
            {
                ShareManager.Inst.shareToTwitter();
            }
            else
            {
                ShareManager.Inst.shareGeneric();
            }
            gShareBtns.SetActive(false);

        }

        public void TouchRate()
        {
            Debug.Log("TouchRate");

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            Application.OpenURL(URLs.RATE_AND);
        }

        public void TouchRank()
        {
            Debug.Log("TouchRank");

            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
            // Reports the stored best score, not the score of the round just played.
            GameCenterManager.Inst.reportScore(LeaderboardNames.HIGH_SCORE, GLOBAL.iBestScore);
        }
    }
}
