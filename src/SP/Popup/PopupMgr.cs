/*
 * Singleton that loads popup prefabs, tracks which ones are open and queues the rest. ShowPopup
 * loads and shows a popup only while GLOBAL.bPopupShow is false; it then sets that flag, enables
 * the input blocker and records the popup as active. Otherwise the request goes to
 * m_WaitPopupList, and Update calls ShowWaitPopup every frame to show the head of that queue once
 * the flag is clear. The hide methods act on the last prefab loaded, remove one active entry and
 * disable the blocker, but none of them clears GLOBAL.bPopupShow.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace SP.Popup
{
    public class PopupMgr : MonoBehaviour
    {
        public delegate void OnDelegateShowCallBack();
        public GameObject goParent;
        public GameObject gBlocker;
        [HideInInspector]
        public int m_iPopupCount;

        [HideInInspector]
        public int m_iSlideCount;

        [HideInInspector]
        public bool m_bisWaiting;
        [HideInInspector]
        public bool m_bisWaitingSlide;

        public OnDelegateShowCallBack ShowDelegate;
        public OnDelegateShowCallBack HideDelegate;

        private GameObject Popup;
        public ELNOVO.Global.DEFINE.POPUP curIdx;


        /// <summary>
        /// Assigned in Awake; other components reach the manager through this static instance.
        /// </summary>
        public static PopupMgr Inst;

        List<ELNOVO.Global.DEFINE.POPUP> m_WaitPopupList = new List<ELNOVO.Global.DEFINE.POPUP>();
        List<ELNOVO.Global.DEFINE.POPUP> m_ActivePopup = new List<ELNOVO.Global.DEFINE.POPUP>();


        void Awake()
        {
            gBlocker.SetActive(false);
            
            Inst = this;

            m_iPopupCount=0;
            
        }
        

        void Update()
        {
            ShowWaitPopup();
        }

        public void ShowPopup(ELNOVO.Global.DEFINE.POPUP popupIdx, bool callback = false)
        {

            // The enum value is cast to int and used as an index into DEFINE.POPUP_NAME to get the
            // prefab name.
            string strPopupName = ELNOVO.Global.DEFINE.POPUP_NAME[(int)popupIdx];
           
            if (!ELNOVO.Global.GLOBAL.bPopupShow)
            {
            
                    ELNOVO.Global.GLOBAL.bPopupShow = true;
                    gBlocker.SetActive(true);

                    m_iPopupCount++;
                    ELNOVO.Manager.SoundMgr.Inst.PlaySFX(ELNOVO.Global.SOUND.SFX_POPUP0);
                    Popup = ELNOVO.util.Utils.LoadPopupPrefab(goParent, strPopupName);
           
                    Popup.GetComponent<BasePopup>().OnShowPopup(false);

                    m_ActivePopup.Add(popupIdx);
                    curIdx = popupIdx;
           
                    // A popup that came from the queue is removed from it here, so ShowWaitPopup
                    // does not pick it up again.
                    if (m_WaitPopupList.Contains(popupIdx))
                    {
                        m_WaitPopupList.Remove(popupIdx);
                    }

            }
            else
            {
                
                    AddWaitPopup(popupIdx);
                
            }
        }


        public void HidePopup(ELNOVO.Global.DEFINE.POPUP popupIdx, bool callback = false)
        {

            if (m_ActivePopup.Contains(popupIdx))
            {
                m_iPopupCount--;
                // Acts on the prefab held in Popup, the last one ShowPopup loaded; popupIdx only
                // has to be in the active list for anything to happen.
                Popup.GetComponent<BasePopup>().OnHidePopup(callback);
               
                m_ActivePopup.Remove(popupIdx);
                gBlocker.SetActive(false);
            }
        }

        public void HidePopup(bool callback = false)
        {

            if (m_ActivePopup.Count > 0)
            {
                // Takes the oldest active entry, and the hide call goes to the last loaded prefab.
                ELNOVO.Global.DEFINE.POPUP popupIdx = m_ActivePopup[0] ;
                m_iPopupCount--;
                Popup.GetComponent<BasePopup>().OnHidePopup(callback);
                
                m_ActivePopup.Remove(popupIdx);
                gBlocker.SetActive(false);
            }
        }




        /// <summary>
        /// Same bookkeeping as HidePopup, but it calls the popup's OnHidePopupNow variant.
        /// </summary>
        public void HidePopupNow(bool callback = false)
        {

            if (m_ActivePopup.Count > 0)
            {
                ELNOVO.Global.DEFINE.POPUP popupIdx = m_ActivePopup[0];
                m_iPopupCount--;
                Popup.GetComponent<BasePopup>().OnHidePopupNow(callback);
                
                m_ActivePopup.Remove(popupIdx);
                gBlocker.SetActive(false);
            }
        }

        public void AddWaitPopup(ELNOVO.Global.DEFINE.POPUP popupIdx)
        {
            // A popup already waiting or on screen is not queued twice.
            if (m_WaitPopupList.Contains(popupIdx) || m_ActivePopup.Contains(popupIdx))
            {
                return;
            }

           
            // m_bisWaiting records whether another popup was active when this one was queued.
            if (m_ActivePopup.Count > 0)
            {
                m_bisWaiting = true;
            }
            else
            {
                m_bisWaiting = false;
            }

            m_WaitPopupList.Add(popupIdx);

        }

        public void InsertWaitPopup(ELNOVO.Global.DEFINE.POPUP popupIdx)
        {
            if (m_ActivePopup.Count > 0)
            {
                m_bisWaiting = true;
            }
            else
            {
                m_bisWaiting = false;
            }

            // Inserting at index 0 makes this the next popup shown, ahead of earlier requests.
            // Unlike AddWaitPopup, it does not skip entries that are already queued or active.
            m_WaitPopupList.Insert(0, popupIdx);
        }

        public void ShowWaitPopup()
        {
            if (m_WaitPopupList.Count > 0 &&  !ELNOVO.Global.GLOBAL.bPopupShow)

            {
                Debug.Log("ShowWaitPopup");
                m_bisWaiting = true;

                // Only the first queued popup is shown; ShowPopup takes it off the queue and the
                // others wait their turn.
                ShowPopup(m_WaitPopupList[0], true);
            }
        }

      

       
        
    }
}
