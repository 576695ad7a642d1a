/*
 * Splash scene script: records the device language in GLOBAL.sLocale, waits fSceneChangeTime
 * seconds, then switches to the game scene through SceneMgr.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ELNOVO.Global;
using ELNOVO.Manager;

namespace ELNOVO.Logo
{

	public class Logo : MonoBehaviour 
	{
        public float fSceneChangeTime;

        void Awake()
        {
            GLOBAL.sLocale = Application.systemLanguage.ToString();
            Debug.Log("GLOBAL.sLocale:" + GLOBAL.sLocale);
            // The coroutine is started by its string name, which must stay equal to the method's
            // name.
            StartCoroutine("GoMain");
        }

        IEnumerator GoMain()
        {
            yield return new WaitForSeconds(fSceneChangeTime);
            SceneMgr.Inst.ChangeScene(DEFINE.SCENE.GAME);
        }
	}
}
