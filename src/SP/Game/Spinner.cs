/*
 * Turns its base object by the given angle around its local z axis on each Spin call.
 */
using UnityEngine;
using ELNOVO.Global;

namespace SP.Game
{
    public class Spinner : MonoBehaviour
    {

        public GameObject gBase;

        public int iType;
        public int iIdx;

        public void Init(float _fSpeed, int _iCnt)
        {
        }

        public void Spin(float _fSpeed)
        {
            gBase.transform.Rotate(0, 0, _fSpeed);

        }

        public float GetSpinnerRotate()
        {
            // Returns the rotation quaternion's z component, not an angle in degrees.
            return gBase.transform.rotation.z;
        }

		public GameObject GetBase()
		{
			return this.gBase;
		}
    }
}
