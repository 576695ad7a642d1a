/*
 * Read-only view of the daily reward board after a claim has already advanced the counters. It
 * subtracts one from GLOBAL.iRewardDay and GLOBAL.iRewardAllDay to recover the day just claimed,
 * then ticks the marks and loads that week's spinner prefab. TouchClose only hides it.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using SP.Game;

namespace SP.Popup
{
    public class DailyViewPopup : BasePopup
    {
        public GameObject[] gCheck;
        private GameObject gSpinner;
        public GameObject gSpinnerContainer;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            // After a claim on day 6, iRewardDay has wrapped to 0, so iDaily is -1 and the loop
            // below ticks no marks.
            int iDaily = (GLOBAL.iRewardDay-1);
            int iWeekDaily = (GLOBAL.iRewardAllDay - 1);

            for (int i = 0; i < iDaily + 1; i++)
            {
                gCheck[i].SetActive(true);
                if (iDaily != i)
                {
                    gCheck[i].GetComponent<Animator>().Play("Ani_Check_idle");
                }
                else
                {
                    gCheck[i].GetComponent<Animator>().Play("Ani_Check");
                }
            }

            // Uses the previous total, so a claim that moved iRewardAllDay from 14 to 15 still
            // shows week 14 / 7 = 2.
            string sFileName = "Spinner/Spinner_Sp_" + Utils.formatNumber4(iWeekDaily / 7);
            Debug.Log("sFileName:" + sFileName);
            gSpinner = Utils.LoadPrefab(gSpinnerContainer, sFileName, new Vector3(0, 0, 0));
            gSpinner.transform.localRotation = Quaternion.identity;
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
        /// Closing here neither checks nor clears GLOBAL.bTouch.
        /// </summary>
        public void TouchClose()
        {

            PopupMgr.Inst.HidePopup(false);
        }

        
    }
}
