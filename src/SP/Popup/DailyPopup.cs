/*
 * Shows the daily reward board and pays out either coins or a special spinner. On show it ticks
 * the days already reached in the current seven-day cycle, loads that week's spinner prefab and
 * leaves only one claim button visible. Both claim handlers advance GLOBAL.iRewardDay, which wraps
 * after 6, and GLOBAL.iRewardAllDay. They then stamp today's date, save and close the popup
 * through PopupMgr. Each claim is gated by GLOBAL.bTouch, which the handler clears, so a second
 * tap does nothing until the flag is set again.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using SP.Game;
using UnityEngine.UI;
namespace SP.Popup
{
    public class DailyPopup : BasePopup
    {
        /// <summary>
        /// One mark per day, indexed by GLOBAL.iRewardDay, so it needs entries for days 0 to 6.
        /// </summary>
        public GameObject[] gCheck;
        public Text tCoin;
        private GameObject gSpinner;
        public GameObject[] gBtn;
        public GameObject gSpinnerContainer;

        public override void OnShowPopup(bool callback)
        {
            base.OnShowPopup(callback);

            // Days 0 through iRewardDay inclusive are ticked, and only today's mark plays the full
            // animation. With iRewardDay 2, marks 0 and 1 play the idle clip and mark 2 animates.
            for (int i = 0; i < GLOBAL.iRewardDay+1; i++)
            {
                gCheck[i].SetActive(true);
                if (GLOBAL.iRewardDay != i)
                {
                    gCheck[i].GetComponent<Animator>().Play("Ani_Check_idle");
                }
                else
                {
                    gCheck[i].GetComponent<Animator>().Play("Ani_Check");
                }
            }

            Debug.Log("GLOBAL.iRewardAllDay :" + GLOBAL.iRewardAllDay);
            // The week number picks the prefab: with iRewardAllDay 15, 15 / 7 = 2 is passed to
            // Utils.formatNumber4 to build the name.
            string sFileName = "Spinner/Spinner_Sp_" + Utils.formatNumber4(GLOBAL.iRewardAllDay / 7);
            Debug.Log("sFileName:" + sFileName);
            gSpinner = Utils.LoadPrefab(gSpinnerContainer, sFileName, new Vector3(0, 0, 0));
            gSpinner.transform.localRotation = Quaternion.identity;

            // Days 0 to 5 hide gBtn[1] and offer coins; day 6 hides gBtn[0] and offers the spinner
            // instead.
            if (GLOBAL.iRewardDay < 6)
            {
                gBtn[1].SetActive(false);
                // The coin reward is the level squared times 50 times the multiplier, plus 12
                // times biTimeCoin. With level 4, multiplier 2 and biTimeCoin 10, that is 16 * 50
                // * 2 + 120 = 1720.
                GLOBAL.biDailyCoin = Utils.pow(new T_BigInteger(GLOBAL.iLevel), 2) * 50 * GLOBAL.iMultiplier + GLOBAL.biTimeCoin * 12;
                tCoin.text = Utils.formatNumberBI(GLOBAL.biDailyCoin);
            }
            else
            {
                gBtn[0].SetActive(false);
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


        public void TouchGetCoin()
        {
            if (!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;

            GLOBAL.iRewardDay++;
            if (GLOBAL.iRewardDay > 6)
            {
                GLOBAL.iRewardDay = 0;
            }

            GLOBAL.iRewardAllDay++;
            GLOBAL.sNowdate = System.DateTime.Now.ToString("yyyy/MM/dd");

            LevelMgr.Inst.GetDailyReward();
            DataMgr.Inst.SaveData();

            PopupMgr.Inst.HidePopup(false);
        }
        public void TouchGetSpinner()
        {
            if (!GLOBAL.bTouch)
            {
                return;
            }

            GLOBAL.bTouch = false;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_LEVELUP);

            // The week index is computed before iRewardAllDay is incremented below, so the spinner
            // unlocked matches the prefab shown in OnShowPopup.
            GLOBAL.bUnlockSpecialSpinner[GLOBAL.iRewardAllDay / 7] = true;
            GLOBAL.iSelectSpecialSpinnerIdx = GLOBAL.iRewardAllDay / 7;
            GLOBAL.bSpecialSpinner = true;
            GameObject.Find("GameController").GetComponent<GameController>().SetSpinner();

            GLOBAL.iRewardDay++;
            if (GLOBAL.iRewardDay > 6)
            {
                GLOBAL.iRewardDay = 0;
            }

            GLOBAL.iRewardAllDay++;
            GLOBAL.sNowdate = System.DateTime.Now.ToString("yyyy/MM/dd");
            DataMgr.Inst.SaveData();

            PopupMgr.Inst.HidePopup(false);
        }
    }
}
