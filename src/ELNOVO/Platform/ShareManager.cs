/*
 * Captures part of the screen showing the best score and best spinner, and hands the picture to a
 * share composer. A public share method picks the target in iType, falling back to the system
 * share sheet when Facebook or Twitter sharing is unavailable. It then starts a coroutine that
 * waits 0.1 seconds, captures the image into _tex and opens the matching composer. The capture
 * must finish before the composer is built, because every composer attaches _tex.
 */
using System.Collections;
using UnityEngine;
using VoxelBusters.NativePlugins;
using ELNOVO.Manager;
using ELNOVO.Game;
using ELNOVO.Global;
using ELNOVO.util;

namespace ELNOVO.Platform {
	public class ShareManager : MonoBehaviour {

		public static ShareManager Inst;

		/// <summary>
		/// Layout size that the capture extents are scaled from; on a 720×1280 screen both ratios
		/// are 1.
		/// </summary>
		public float referenceWidth		= 720;
		public float referenceHeight	= 1280;
		public Camera[] captureTargetCamera;
		public GameObject gSpinnerContainer;
		public UnityEngine.UI.Text tScore;
		GameObject gSpinner;

		/// <summary>
		/// Half of the captured width and height at the reference layout, in pixels.
		/// </summary>
		private Vector2 _baseCaptureExtent = new Vector2 (300f, 300f);

		public Texture2D _tex;

		/// <summary>
		/// 0 means Facebook, 1 Twitter and 2 the system share sheet. It starts at 0 and is set by
		/// each public share method before the coroutine reads it.
		/// </summary>
		private int iType;

		public static bool isFBAvailable () {
			return NPBinding.Sharing.IsFBShareServiceAvailable();
		}
		
		public static bool isTwitterAvailable () {
			return NPBinding.Sharing.IsTwitterShareServiceAvailable();
		}
		
		void Awake ()
		{
			Inst	= this;			
		}


		void Start () {
			
		}

		IEnumerator delay()
		{
			// Sharing happens only after the wait; the score text and spinner are set up and
			// captured together inside makePostImage.
			yield return new WaitForSeconds(0.1f);
			makePostImage();
			ShareScreenShot();
		}

		private void ShareScreenShot()
		{
			// Any iType value other than 0, 1 or 2 opens nothing.
			if (iType == 0)
			{
				Debug.Log ("doing FB share...");
				// Creating composer instance
				FBShareComposer _composer	= new FBShareComposer();
				
				// Adding texture
				_composer.AttachImage(_tex);
				
				// Adding description
				_composer.Text				= "#Man in the hole";
				
				NPBinding.Sharing.ShowView(_composer, onSharingCompleted);
				
				Analytics.Inst.onShareToFacebook();
			} else if (iType == 1)
			{
				Debug.Log ("doing Twitter share...");
				// Creating composer instance
				TwitterShareComposer _composer	= new TwitterShareComposer();
				
				// Adding texture
				_composer.AttachImage(_tex);
				
				// Adding hastags
				_composer.Text					= "#Man in the hole";
				_composer.URL					= "https://www.facebook.com/examplestudio";
				NPBinding.Sharing.ShowView(_composer, onSharingCompleted);

				Analytics.Inst.onShareToTwitter();
			} else if (iType == 2)
			{
				// Creating sharesheet instance
				ShareSheet _composer = new ShareSheet();
				
				// Adding image
				_composer.AttachImage(_tex);
				
				_composer.Text					= "#Man in the hole";
				
				// Adding url
				_composer.URL					= "https://www.facebook.com/examplestudio";
				
				// Setting popover pont to last touch postion, for iPad only
				NPBinding.UI.SetPopoverPointAtLastTouchPosition();
				
			// 	Asking sharesheet to show view, pass view to show and a callback to receive action after completion
				NPBinding.Sharing.ShowView(_composer, onSharingCompleted);
				
				Analytics.Inst.onShareToNative();
			}
		}
		
		public void shareToFacebook () {

			if (NPBinding.Sharing.IsFBShareServiceAvailable())
			{
				iType			= 0;
			} else
			{
				// Falls back to the generic sheet, which is then reported as a native share.
				iType			= 2;
			}
			makePostImageDelayed();
		}
		
		public void shareToTwitter () {

			if (NPBinding.Sharing.IsTwitterShareServiceAvailable())
			{
				iType			= 1;
			} else
			{
				iType			= 2;
			}
			makePostImageDelayed();
		}
		
		public void shareGeneric () {
			iType			= 2;
			makePostImageDelayed();
		}
		
		
		
		private void onSharingCompleted (eShareResult _result)
		{
			Debug.Log ("Share completed");			
			Debug.Log (_result);			
		}

		void makePostImageDelayed()
		{
			StartCoroutine(delay());
		}

		public void makePostImage()
		{
			// Example: a 1080×1920 screen gives ratios of 1.5 and 1.5, an extent of 450×450, a
			// center of (540, 806.4), and a 900×900 rect at (90, 356.4).
			float widthRatio			= Screen.width/ referenceWidth;
			float heightRatio			= Screen.height/ referenceHeight;
			
			Vector2 imageCaptureCenter			= new Vector2 (Screen.width/2f, Screen.height*0.42f);
			// Width scales by the smaller ratio so the area stays within narrow screens; height
			// scales by the height ratio alone.
			Vector2 captureExtent				= new Vector2 (_baseCaptureExtent.x * Mathf.Min (widthRatio, heightRatio),
			                                       _baseCaptureExtent.y * heightRatio);
			
			Rect captureRect					= new Rect (imageCaptureCenter.x-captureExtent.x,
			                                        imageCaptureCenter.y-captureExtent.y,
			                                        captureExtent.x*2, 
			                                        captureExtent.y*2);	// x, y, width, height
			Debug.Log ("makePostImage:" + captureRect);

			tScore.text		= Utils.formatNumber2(GLOBAL.iBestScore);
			// The previous spinner is destroyed first, so only one sits in the container at each
			// capture.
			if (gSpinner != null)
			{
				DestroyObject(gSpinner);
				gSpinner	= null;
			}
			// The best spinner index is split by five: index 7 gives the parts formatNumber4(1)
			// and formatNumber4(2).
			string sPath	= "Spinner/Spinner" + Utils.formatNumber4(GLOBAL.iBestSpinnerIdx/5) + "_" + Utils.formatNumber4(GLOBAL.iBestSpinnerIdx%5);
			gSpinner		= Utils.LoadPrefab(gSpinnerContainer, sPath, new Vector3 (0f, 0f, 0f));
			
			// Synchronous render-to-texture capture through the given cameras; the result is
			// stored globally and in _tex for the composer.
			GLOBAL.ScreenShot			= ScreenCapture.Inst.GetPartialScreenshot(CaptureMethod.RenderToTex_Synch, 
			                                                     	captureRect,
			                                                     	captureTargetCamera);
			
			_tex						= GLOBAL.ScreenShot;
		}
	}
}
