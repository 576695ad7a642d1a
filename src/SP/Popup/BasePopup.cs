/*
 * Base for popups. Showing marks a popup as open, places it at a start position and grows it from
 * minimum to maximum scale followed by a punch; input is re-enabled only when that sequence ends.
 * Hiding blocks input, then destroys the object and re-enables input at once, with no animation.
 * Subclasses override the virtual hooks and call the base versions.
 */
using UnityEngine;
using ELNOVO.Manager;
using ELNOVO.Global;
using ELNOVO.Game;
using DG.Tweening;

namespace SP.Popup
{
    /// <summary>
    /// 공용 팝업 스크립트
    /// </summary>
    public class BasePopup : MonoBehaviour
    {
        public delegate void OnDelegateShowCallBack();

        /// <summary>
        /// Assigned by subclasses; nothing in this class invokes them.
        /// </summary>
        public OnDelegateShowCallBack ShowDelegate;
        public OnDelegateShowCallBack HideDelegate;

        protected Transform m_Trans;

        public DEFINE.POPUP type;

        private bool ShowCallBack = false;
        private bool HideCallBack = false;

        public virtual void OnSetPopupData()
        {

        }

        public virtual void OnSetPopupButton()
        {
            m_Trans = this.transform;
        }

        public virtual void OnShowPopup(bool callback)
        {
            GLOBAL.bPopupShow = true;

            gameObject.transform.localPosition = DEFINE.POPUP_STARTPOS;

            SoundMgr.Inst.PlaySFX(SOUND.SFX_POPUP0);

            gameObject.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN, DEFINE.POPUP_SCALE_MIN);
            // SetUpdate(true) runs the tween on unscaled time, so it still finishes when
            // Time.timeScale is zero.
            DOTween.Sequence().Append(gameObject.transform.DOScale(DEFINE.POPUP_SCALE_MAX, DEFINE.POPUP_ANI_TIME)).Append(gameObject.transform.DOPunchScale(new Vector3(DEFINE.POPUP_PUNCH_SCALE, DEFINE.POPUP_PUNCH_SCALE, DEFINE.POPUP_PUNCH_SCALE), DEFINE.POPUP_ANI_TIME2, 10, 1f)).SetUpdate(true).OnComplete(() => { EndShowPopup(); });
        }

        public virtual void EndShowPopup()
        {
            gameObject.transform.localScale = new Vector3(DEFINE.POPUP_SCALE_MAX, DEFINE.POPUP_SCALE_MAX, DEFINE.POPUP_SCALE_MAX);

            GLOBAL.bTouch = true;
        }

        public virtual void OnHidePopup(bool callback)
        {
            // Input stays off only for the synchronous teardown in EndHidePopup.
            GLOBAL.bTouch = false;

            EndHidePopup();
        }

        public virtual void OnHidePopupNow(bool callback)
        {
            GLOBAL.bPopupShow = false;

            // Gives the same result as OnHidePopup but without clearing bTouch first.
            DestroyObject(this.gameObject);

            GLOBAL.bTouch = true;
        }

        private void EndHidePopup()
        {
            GLOBAL.bPopupShow = false;

            DestroyObject(this.gameObject);

            GLOBAL.bTouch = true;
        }

        public virtual void OnUpdatePopup()
        {

        }
    }
}
