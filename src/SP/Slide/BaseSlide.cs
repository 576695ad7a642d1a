/*
 * Base class for sliding panels that drives GLOBAL.bSlideAni, GLOBAL.bSlideShow and GLOBAL.bTouch
 * as a panel moves in and out with DOTween. Showing sets both slide flags, and when the slide-in
 * ends, bSlideAni is cleared and touch input is enabled again. Hiding disables touch and tweens
 * back to SLIDE_STARTPOS's Y. When that tween completes, the panel is deactivated and touch is
 * restored.
 */
using UnityEngine;
using DG.Tweening;
using ELNOVO.Global;
using ELNOVO.Manager;
using ELNOVO.util;
using SP.Game;
using SP.Popup;

namespace SP.Slide
{
    public class BaseSlide : MonoBehaviour
    {
        public delegate void OnDelegateShowCallBack();
        public ELNOVO.Global.DEFINE.SLIDE type;

        protected Transform m_Trans;
        
        public OnDelegateShowCallBack ShowDelegate;
        public OnDelegateShowCallBack HideDelegate;


        public virtual void OnSetPopupData()
        {
           
        }

        public virtual void OnSetPopupButton()
        {
            // m_Trans is only assigned here, so this method must run before anything reads it.
            m_Trans = transform;
        }

        public virtual void OnShowSlide(bool callback, int iType=0)
        {
            GLOBAL.bSlideAni = true;
            GLOBAL.bSlideShow = true;
            // Type 0 animates in from STARTPOS to the local Y of SLIDE_ENDPOS; any other type jumps
            // straight to SLIDE_ENDPOS.
            if (iType == 0)
            {
                gameObject.transform.localPosition = DEFINE.STARTPOS;
                // Only the Y coordinate is tweened, so X and Z keep the values taken from
                // STARTPOS.
                gameObject.transform.DOLocalMoveY(DEFINE.SLIDE_ENDPOS.y, DEFINE.SLIDE_IN_TIME).OnComplete(EndShowSlide);
            }
            else
            {
                gameObject.transform.localPosition = DEFINE.SLIDE_ENDPOS;
                // Calling EndShowSlide directly leaves the flags in the same state as when the
                // tween completes.
                EndShowSlide();
            }
        }

        public virtual void OnReload()
        {
             
        }

        public virtual void EndShowSlide()
        {
            GLOBAL.bSlideAni = false;
            GLOBAL.bTouch = true;
        }

        public virtual void OnHideSlide(bool callback)
        {
            GLOBAL.bTouch = false;
            gameObject.transform.DOLocalMoveY(DEFINE.SLIDE_STARTPOS.y, DEFINE.SLIDE_OUT_TIME).OnComplete(EndHideSlide);
        }

        /// <summary>
        /// Hides without a tween and leaves bSlideAni unchanged.
        /// </summary>
        public virtual void OnHideSlideNow(bool callback)
        {
            gameObject.SetActive(false);
            GLOBAL.bSlideShow = false;

            GLOBAL.bTouch = true;
        }



        private void EndHideSlide()
        {
            gameObject.SetActive(false);
            GLOBAL.bSlideShow = false;

            GLOBAL.bTouch = true;
        }
    }
}
