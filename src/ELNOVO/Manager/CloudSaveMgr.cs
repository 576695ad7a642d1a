/*
 * Copies the player's progress between the static GLOBAL fields and the cloud key-value store of
 * the native plugin. Awake publishes the component as Inst and clears the init flag, and Init then
 * initialises the cloud services at most once per instance. SaveData writes each field under its
 * own key and LoadData reads the same keys back, so the two lists must stay matched key for key
 * and type for type. The spinner unlock flags are stored one key per index.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;
using ELNOVO.Global;

namespace ELNOVO.Manager
{
    public class CloudSaveMgr : MonoBehaviour
    {
        public static CloudSaveMgr Inst;

        /// <summary>
        /// Guards Init so the cloud services are initialised once; Awake resets it to false.
        /// </summary>
        private bool bInit;

        public CloudSaveMgr() {
        }

        private void Awake() {

            Inst = this;
            bInit = false;
        }

        public void Init() {
            if (bInit)
                return;
            bInit = true;
            NPBinding.CloudServices.Initialise();
        }

        /// <summary>
        /// Puts the player's progress into the cloud store, under the keys DataMgr saves it with.
        /// </summary>
        public void SaveData()
        {
            CloudServices cloud = NPBinding.CloudServices;
            // Big integers go to the store as text, and LoadData rebuilds them through the
            // T_BigInteger string constructor.
            cloud.SetString("biCoin", GLOBAL.biCoin.ToString());
            cloud.SetString("biTimeCoin", GLOBAL.biTimeCoin.ToString());
            // The float is stored widened to double, and LoadData narrows it back to float.
            cloud.SetDouble("fExp", GLOBAL.fExp);
            cloud.SetLong("iLevel", GLOBAL.iLevel);
            cloud.SetLong("iSpeedLevel", GLOBAL.iSpeedLevel);
            cloud.SetLong("iSwipeLevel", GLOBAL.iSwipeLevel);
            cloud.SetLong("iMaxSwipe", GLOBAL.iMaxSwipe);
            cloud.SetLong("iTimeLevel", GLOBAL.iTimeLevel);
            cloud.SetLong("iBestScore", GLOBAL.iBestScore);
            cloud.SetLong("iBestSpinnerIdx", GLOBAL.iBestSpinnerIdx);
            cloud.SetLong("iSelectSpinnerIdx", GLOBAL.iSelectSpinnerIdx);
            cloud.SetLong("iSelectSpecialSpinnerIdx", GLOBAL.iSelectSpecialSpinnerIdx);
            cloud.SetBool("bSpecialSpinner", GLOBAL.bSpecialSpinner);
            cloud.SetLong("iRewardDay", GLOBAL.iRewardDay);
            cloud.SetLong("iRewardAllDay", GLOBAL.iRewardAllDay);
            cloud.SetString("sNowdate", GLOBAL.sNowdate);
            cloud.SetBool("bSpeedMax", GLOBAL.bSpeedMax);
            cloud.SetBool("bSwipeMax", GLOBAL.bSwipeMax);
            cloud.SetBool("bTimeMax", GLOBAL.bTimeMax);
            // Keys run from bUnlockSpinner_0 to bUnlockSpinner_ followed by MAX_SPINNER minus one;
            // with a MAX_SPINNER of 3 they are _0, _1 and _2.
            for (int i = 0; i < DEFINE.MAX_SPINNER; ++i)
                cloud.SetBool("bUnlockSpinner_" + i, GLOBAL.bUnlockSpinner[i]);
            for (int i = 0; i < DEFINE.MAX_SPECIAL_SPINNER; ++i)
                cloud.SetBool("bUnlockSpecialSpinner_" + i, GLOBAL.bUnlockSpecialSpinner[i]);
            Debug.Log("CloudSaveMgr : saved");
        }

        /// <summary>
        /// Brings the progress in the cloud store back into GLOBAL; with nothing stored the game
        /// keeps its own. The caller saves it locally.
        /// </summary>
        public void LoadData()
        {
            CloudServices cloud = NPBinding.CloudServices;
            // LoadData treats a missing biCoin string as meaning there is no cloud save at all. It
            // then returns before reading any other key, so GLOBAL keeps every local value.
            if (cloud.GetString("biCoin") == null)
            {
                Debug.Log("CloudSaveMgr : nothing saved in the cloud");
                return;
            }
            GLOBAL.biCoin = new T_BigInteger(cloud.GetString("biCoin"));
            GLOBAL.biTimeCoin = new T_BigInteger(cloud.GetString("biTimeCoin"));
            GLOBAL.fExp = (float)cloud.GetDouble("fExp");
            // The values are stored as longs and cast to int. That cast is unchecked by default,
            // so a stored value outside the int range would wrap.
            GLOBAL.iLevel = (int)cloud.GetLong("iLevel");
            GLOBAL.iSpeedLevel = (int)cloud.GetLong("iSpeedLevel");
            GLOBAL.iSwipeLevel = (int)cloud.GetLong("iSwipeLevel");
            GLOBAL.iMaxSwipe = (int)cloud.GetLong("iMaxSwipe");
            GLOBAL.iTimeLevel = (int)cloud.GetLong("iTimeLevel");
            GLOBAL.iBestScore = (int)cloud.GetLong("iBestScore");
            GLOBAL.iBestSpinnerIdx = (int)cloud.GetLong("iBestSpinnerIdx");
            GLOBAL.iSelectSpinnerIdx = (int)cloud.GetLong("iSelectSpinnerIdx");
            GLOBAL.iSelectSpecialSpinnerIdx = (int)cloud.GetLong("iSelectSpecialSpinnerIdx");
            GLOBAL.bSpecialSpinner = cloud.GetBool("bSpecialSpinner");
            GLOBAL.iRewardDay = (int)cloud.GetLong("iRewardDay");
            GLOBAL.iRewardAllDay = (int)cloud.GetLong("iRewardAllDay");
            GLOBAL.sNowdate = cloud.GetString("sNowdate");
            GLOBAL.bSpeedMax = cloud.GetBool("bSpeedMax");
            GLOBAL.bSwipeMax = cloud.GetBool("bSwipeMax");
            GLOBAL.bTimeMax = cloud.GetBool("bTimeMax");
            // These loops read exactly as many flags as SaveData wrote. The GLOBAL arrays must
            // hold at least MAX_SPINNER and MAX_SPECIAL_SPINNER entries.
            for (int i = 0; i < DEFINE.MAX_SPINNER; ++i)
                GLOBAL.bUnlockSpinner[i] = cloud.GetBool("bUnlockSpinner_" + i);
            for (int i = 0; i < DEFINE.MAX_SPECIAL_SPINNER; ++i)
                GLOBAL.bUnlockSpecialSpinner[i] = cloud.GetBool("bUnlockSpecialSpinner_" + i);

            // As DataMgr.LoadData: the multiplier and the top speed follow the levels.
            GLOBAL.iMultiplier = GLOBAL.iLevel;
            // The top speed is derived, not stored. For example, a speed level of 2 gives 36.5 + 2
            // * SPEED_AMOUND.
            GLOBAL.fMaxSpeed = 36.5f + GLOBAL.iSpeedLevel * DEFINE.SPEED_AMOUND;
            Debug.Log("CloudSaveMgr : loaded");
        }
    }
}
