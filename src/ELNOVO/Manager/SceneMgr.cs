using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ELNOVO.Global;
using UnityEngine.SceneManagement;
using DG.Tweening;


namespace ELNOVO.Manager
{
    public class SceneMgr : MonoBehaviour
    {
#region INIT
        /// <summary>
        /// Singleton
        /// </summary>
        public static SceneMgr Inst = null;
        /// <summary>
        /// 초기화
        /// </summary>
		void Awake ()
		{
			Inst = this;
			// The managers' root outlives the logo scene, so loads and the back key work in the game scene.
			DontDestroyOnLoad(gameObject);
			Init ();
		}
        /// <summary>
        /// 초기화시 호출
        /// </summary>
		public void Init ()
		{
            // The manager starts in FIRST, so the first CloseScene matches that case.
            GLOBAL.CurrentSceneIdx = DEFINE.SCENE.FIRST;
		}


#endregion

#region Scene Control

        /// <summary>
        /// Loading 상태 출력
        /// </summary>
        /// <param name="bShow">true :출력함 / false : 출력 안함</param>
        public void PlayLoading(bool bShow)
        {
          
        }

        public void ChangeScene(DEFINE.SCENE state)
        {
            CloseScene();
            OpenScene(state);
        }

        private void CloseScene()
        {
            switch (GLOBAL.CurrentSceneIdx)
            {
              
                    
                case DEFINE.SCENE.NONE:
                    break;
                case DEFINE.SCENE.FIRST:
                    break;
                case DEFINE.SCENE.GAME:
                    break;
            }
        }

        private void OpenScene(DEFINE.SCENE state)
        {
            // The previous scene must be recorded before CurrentSceneIdx is overwritten.
            GLOBAL.PreviousSceneIdx = GLOBAL.CurrentSceneIdx;
            GLOBAL.CurrentSceneIdx = state;
            GLOBAL.bPopupShow = false;
            GLOBAL.bSlideShow = false;


            // This clears any pause left at timeScale 0 by the scene being left.
            Time.timeScale = 1;
            StartCoroutine(LoadNewScene(state));
        }

        AsyncOperation async;
        IEnumerator LoadNewScene(DEFINE.SCENE state)
        {
            AdsMgr.Inst.VideoReadyCheck();
      
            // The enum value indexes SCENE_NAME, so the two must stay in the same order.
            async = SceneManager.LoadSceneAsync(DEFINE.SCENE_NAME[(int)state]);
            // With activation allowed, the new scene replaces the current one as soon as it
            // finishes loading.
            async.allowSceneActivation = true;

            GLOBAL.bTouch = true;
            // Wait until the Asynchronous scene fully loads
            while (!async.isDone)
            {
                yield return null;
            }
        
        }
        public string GetProgress(){
            // Call this only after ChangeScene has started a load, because async is null before
            // then. Unity holds progress at 0.9 until activation, so 0.1 is added: 0.9 shows 100%
            // and 0.45 shows 55%.
            return "Loading..." + ((async.progress+0.1f)*100.0f).ToString("F0") + "%";
        }
#endregion
    }


}
