/*
 * One slot in a spinner list. It remembers its index and whether it belongs to the special list,
 * shows a selection frame and a lock cover, and loads the spinner prefab into gSpinnerContainer
 * once unlocked. SetSpinner has to run first, since UnlockSpinner builds the prefab path from
 * bSpecial and iIdx. Afterwards LevelSlide keeps the slot in step through SelectSpinner,
 * UnSelectSpinner and UnlockSpinner.
 */
using UnityEngine;
using UnityEngine.UI;

namespace SP.Slide
{
    public class SpinnerSlot : MonoBehaviour
    {
        public int iIdx;

        public GameObject gSpinnerContainer;
        public GameObject gSelect;
        public GameObject gLocked;
        GameObject gSpinner;


        bool bShow;
        bool bSelect;
        bool bSpecial;


        public void SetSpinner(int _iIdx, bool _bSpecial = false)
        {
            iIdx = _iIdx;
            bSpecial = _bSpecial;
            if (bSpecial)
            {
                bShow = ELNOVO.Global.GLOBAL.bUnlockSpecialSpinner[iIdx];
                bSelect = ELNOVO.Global.GLOBAL.iSelectSpecialSpinnerIdx == iIdx;
            }
            else
            {
                bShow = ELNOVO.Global.GLOBAL.bUnlockSpinner[iIdx];
                bSelect = ELNOVO.Global.GLOBAL.iSelectSpinnerIdx == iIdx;
            }
            gSelect.SetActive(bSelect);
            gLocked.SetActive(!bShow);

            if (bShow)
            {
                UnlockSpinner();
            }
        }

        public void SelectSpinner()
        {
            bSelect = true;
            gSelect.SetActive(bSelect);
        }

        public void UnSelectSpinner()
        {
            bSelect = false;
            gSelect.SetActive(bSelect);
        }

        public void UnlockSpinner()
        {
            // Returns once a prefab has been loaded, so repeated unlocks keep a single copy.
            if (gSpinner != null)
                return;
            bShow = true;
            gLocked.SetActive(!bShow);
            string sPath;
            if (bSpecial)
            {
                sPath = "Spinner/Spinner_Sp_" + ELNOVO.util.Utils.formatNumber4(iIdx);
            }
            else
            {
                // Normal spinners are grouped in fives: index 7 gives group 7 / 5 = 1 and item 7 %
                // 5 = 2 in the path.
                sPath = "Spinner/Spinner" + ELNOVO.util.Utils.formatNumber4(iIdx / 5) + "_" + ELNOVO.util.Utils.formatNumber4(iIdx % 5);
            }
            gSpinner = ELNOVO.util.Utils.LoadPrefab(gSpinnerContainer, sPath, new Vector3(0, 0, 0));
        }

    }
}
