using UnityEngine;

namespace ELNOVO.Manager
{
    public class CloudSaveMgr : MonoBehaviour
    {
        public static CloudSaveMgr Inst;

        private bool bInit;

        public CloudSaveMgr() {
        }

        private void Awake() {

            // The last instance to wake replaces Inst.
            Inst = this;
            bInit = false;
        }

        public void Init() {
            if (bInit)
                return;
            // Repeat calls return early, so initialisation runs once per instance.
            bInit = true;
        }

        public void SaveData() { }
        public void LoadData() { }
    }
}
