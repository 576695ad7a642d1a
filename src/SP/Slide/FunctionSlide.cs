/*
 * Settings slide with a music toggle, a share menu, a rating link, a leaderboard report and a
 * cloud save menu. The share and cloud button groups exclude each other: opening or toggling one
 * closes the other, and both close when the slide hides. gSnd shows the music state both on show
 * and on toggle, and the music choice is saved with DataMgr.SaveOption. Loading from the cloud
 * also saves locally and loads the GAME scene again.
 */
using UnityEngine;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using SP.Game;
using SP.Popup;
using ELNOVO.Platform;

namespace SP.Slide
{
    public class FunctionSlide : BaseSlide
    {
        /// <summary>
        /// Index 0 is shown when music is on and index 1 when it is off, so the array needs two
        /// entries.
        /// </summary>
        public GameObject[] gSnd;
        public GameObject gShareBtns;
        public GameObject gCloudBtns;

        public override void OnShowSlide(bool callback, int iType = 0)
        {
            base.OnShowSlide(callback, iType);
            if (GLOBAL.bBGM)
            {
                gSnd[0].SetActive(true);
                gSnd[1].SetActive(false);
            }
            else
            {
                gSnd[1].SetActive(true);
                gSnd[0].SetActive(false);
            }

        }

        public override void EndShowSlide()
        {
            base.EndShowSlide();
        }

        public override void OnHideSlide(bool callback)
        {
            base.OnHideSlide(callback);

            // Open sub-menus are closed as the slide-out starts, so they are hidden the next time
            // the slide is shown.
            if (gShareBtns.activeSelf)
            {
                gShareBtns.SetActive(false);
            }
            
            if (gCloudBtns.activeSelf)
            {
                gCloudBtns.SetActive(false);
            }
        }

        public override void OnHideSlideNow(bool callback)
        {
            base.OnHideSlideNow(callback);
        }

        public override void OnReload()
        {
            base.OnReload();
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

            if (gCloudBtns.activeSelf)
            {
                gCloudBtns.SetActive(false);
            }
            SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
        }

        public void TouchShareScore(GameObject _go)
        {
            Debug.Log("TouchShareScore : " + _go.name);

            // Sharing is ignored while a popup is on screen.
            if (GLOBAL.bPopupShow)
                return;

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
            GameCenterManager.Inst.reportScore(LeaderboardNames.HIGH_SCORE, GLOBAL.iBestScore);
        }

        public void TouchSnd()
        {
            Debug.Log("TouchSnd");
            GLOBAL.bBGM = !GLOBAL.bBGM;
            if (GLOBAL.bBGM)
            {
                gSnd[0].SetActive(true);
                gSnd[1].SetActive(false);
                SoundMgr.Inst.PlaySFX(SOUND.SFX_BTN0);
                // Turning music on restarts BGM_GAME, and the button sound plays only in this
                // branch, so turning music off makes no click.
                SoundMgr.Inst.PlayBGM(SOUND.BGM_GAME, false);
            }
            else
            {
                gSnd[1].SetActive(true);
                gSnd[0].SetActive(false);
                SoundMgr.Inst.StopBGM();
            }

            DataMgr.Inst.SaveOption();
        }

        public void TouchCloud()
        {
            Debug.Log("TouchCloud");
            if (gCloudBtns.activeSelf)
            {
                gCloudBtns.SetActive(false);
            }
            else
            {
                gCloudBtns.SetActive(true);
            }

            if (gShareBtns.activeSelf)
            {
                gShareBtns.SetActive(false);
            }

            // CloudSaveMgr.Init runs on every tap, whether the menu is opening or closing.
            CloudSaveMgr.Inst.Init();
        }

        public void SaveCloud()
        {
            Debug.Log("SaveCloud");

            CloudSaveMgr.Inst.SaveData();
            gCloudBtns.SetActive(false);
        }

        public void LoadCloud()
        {
            Debug.Log("LoadCloud");

            CloudSaveMgr.Inst.LoadData();
            // After the cloud load, the data is written locally with DataMgr.SaveData and the GAME
            // scene is loaded again.
            DataMgr.Inst.SaveData();

            SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME);
            gCloudBtns.SetActive(false);
        }
    }
}
