/*
 * Handles the Escape key, which Unity also reports for the Android back button. With a popup open
 * it closes only the exit popup; with none open in the game scene it opens the exit popup.
 */
using UnityEngine;
using ELNOVO.Global;
using SP.Popup;

namespace ELNOVO.Manager
{
    public class BackKeyMgr : MonoBehaviour
    {
        public static BackKeyMgr Inst;

        private void Awake()
        {
            Inst = this;
        }

        void Update()
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (GLOBAL.bPopupShow)
                {
                    // Other popups have no case, so the key does nothing while they are shown.
                    switch (PopupMgr.Inst.curIdx)
                    {
                        case DEFINE.POPUP.POPUP_EXIT:
                            {
                                // Checking and clearing bTouch keeps repeated presses from hiding
                                // the popup more than once before input is unlocked again.
                                if (GLOBAL.bTouch == false)
                                    return;

                                GLOBAL.bTouch = false;
                                SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN1);
                                PopupMgr.Inst.HidePopup();
                            }
                            break;
                    }
                }
                else
                {
                    if (GLOBAL.CurrentSceneIdx == DEFINE.SCENE.GAME)
                    {
                        PopupMgr.Inst.ShowPopup(DEFINE.POPUP.POPUP_EXIT);
                    }
                }
                
            }
        }
    }
}
