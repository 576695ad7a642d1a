/*
 * Sends custom Unity Analytics events with client version, client group and unscaled elapsed time
 * added. Inst stays null until Start runs.
 */
using ELNOVO.Global;
using UnityEngine;

namespace ELNOVO.Manager
{
    public class AnalyticsMgr : MonoBehaviour
    {
        public AnalyticsMgr()
        {
        }

        private void Start()
        {
            Inst = this;
        }

        public void SendAnalyticsEvt(string _name, System.Collections.Generic.Dictionary<string, object> _dic)
        {
            var appVer = DEFINE.APP_VERSION_ANDROID.ToString();

            // Writes into the caller's dictionary, overwriting any entries that use these three
            // keys.
            _dic["ClientVersion"] = appVer;
            _dic["ClientGroup"] = GLOBAL.iClientGroup.ToString();
            _dic["ElapsedTime"] = Time.unscaledTime.ToString();

            UnityEngine.Analytics.Analytics.CustomEvent(_name, _dic);
        }

        public static AnalyticsMgr Inst = null;
    }
}
