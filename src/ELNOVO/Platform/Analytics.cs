/*
 * Turns game and app events into named analytics events sent through AnalyticsMgr.Inst. Each
 * public method builds a property dictionary and sends it under one constant from
 * AnalyticsEventName, with keys from AnalyticsPropName. The dictionary may be empty, built from
 * the method's arguments, or passed in by the caller. On Start the component loads saved data and
 * sends either an install event or a launch event. The onFirst methods use per-instance flags, so
 * each of them fires at most once while this instance lives.
 */
using UnityEngine;
using System.Collections.Generic;
using ELNOVO.Manager;
using ELNOVO.Game;
using ELNOVO.Global;
using ELNOVO.util;

namespace ELNOVO.Platform
{
	public class Analytics : MonoBehaviour {

		public static Analytics Inst;

		/// <summary>
		/// These flags live only in memory, so the first-time events can fire again after the app
		/// restarts or a new instance is created.
		/// </summary>
		private bool bFirstStart;
		private bool bFirstFinish;
		private bool bFirstRetry;
		private bool bFirstLevelUp;

		/// <summary>
		/// Sent with the social auth event; nothing in this class changes it from its initial
		/// value.
		/// </summary>
		private string _platform		= "Unknown";

		void Start ()
		{
			// Inst is set in Start rather than Awake, so any call made before this Start runs
			// finds it unset.
			Inst = this;
			DataMgr.Inst.LoadData(false);

			// When bFirst is false, App_Launched is sent; when it is true, GAME_INSTALL is sent
			// instead, so a first run reports an install and not a launch.
			if (GLOBAL.bFirst == false)
				onAppLaunch();
			else
				onGameInstall();
		}
		

		
		//	Social auth.
		public void onSocialAuth (bool _success) {
			// The success flag is sent as the string "1" or "0", not as a bool.
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.PLATFORM_NAME, _platform},
				{AnalyticsPropName.SOCIAL_AUTH_SUCCEED, _success?"1":"0"}
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SOCIAL_AUTH, props);
		}

		//	App launched
		public void onAppLaunch () {
			Debug.Log ("onAppLaunch");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.APP_LAUNCHED, props);
		}
		//	Game start
		public void onGameStart (Dictionary<string, object> _params) {
			Debug.Log ("onGameStart");
			// The caller's dictionary is sent as given; no properties are added here.
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.STARTED_PLAY, _params);
		}
		//	Game finish
		public void onGameOver (Dictionary<string, object> _params) {
			Debug.Log ("onGameOver");
			// The count is raised before it is attached, so the first finished game reports 1.
			SaveData.Inst.playCount ++;

			// This writes into the caller's dictionary, which keeps the new key afterward.
			_params[AnalyticsPropName.TOTAL_PLAY_COUNT]	= SaveData.Inst.playCount;
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.FINISHED_PLAY, _params);
		}
		//	Game continued
		public void onGameContinued (Dictionary<string, object> _params) {
			Debug.Log ("onGameContinued");
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_CONTINUE, _params);
		}
		//	Game retried
		public void onGameRetry (Dictionary<string, object> _params) {
			Debug.Log ("onGameRetry");
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_RETRY, _params);
		}
		//	Game level
		public void onGameLevelUp (int _iLevel) {
			Debug.Log ("onGameLevelUp");
			// The level is sent as a string; the speed, swipe and time events below use the same
			// property.
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.GAME_LEVEL, _iLevel.ToString()},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_LEVELUP, props);
		}

		/// <summary>
		/// Sends the same level property as onGameLevelUp, but under the GAME_SPINNERUP event name.
		/// </summary>
		public void onGameSpeedUp(int _iLevel) {
			Debug.Log ("onGameSpeedUp");
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.GAME_LEVEL, _iLevel.ToString()},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_SPINNERUP, props);
		}

		/// <summary>
		/// Same level property, under GAME_SWIPEUP.
		/// </summary>
		public void onGameSwipeUp(int _iLevel) {
			Debug.Log ("onGameSwipeUp");
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.GAME_LEVEL, _iLevel.ToString()},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_SWIPEUP, props);
		}

		/// <summary>
		/// Same level property, under GAME_TIMEUP.
		/// </summary>
		public void onGameTimeUp(int _iLevel) {
			Debug.Log ("onGameTimeUp");
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.GAME_LEVEL, _iLevel.ToString()},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_TIMEUP, props);
		}

		public void onSkinShop () {
			Debug.Log ("onSkinShop");
			// The parameterless screen events send an empty dictionary rather than null.
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_SKIN, props);
		}

		public void onGameRank () {
			Debug.Log ("onGameRank");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_RANK, props);
		}
		public void onCollect () {
			Debug.Log ("onCollect");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_COLLECT, props);
		}

		public void onGameConfig () {
			Debug.Log ("onGameConfig");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_CONFIG, props);
		}

		//	Ad accessed
		public void onAdRequested (Dictionary<string, object> _params) {
			Debug.Log ("onAdRequested");
			// Ad details come entirely from the caller and are passed through unchanged.
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACTIVATED_AD, _params);
		}
		//	App Rating accessed
		public void onAppRatingAccessed ()
		{
			Debug.Log ("onAppRatingAccessed");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_APP_RATING, props);
		}
		//	App Like/Follow accessed
		public void onAppLikeAccessed ()
		{
			Debug.Log ("onAppLikeAccessed");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_PAGE_LIKE, props);
		}
		//	Leaderboards accessed
		public void onLeaderboardsAccessed ()
		{
			Debug.Log ("onLeaderboardsAccessed");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ACCESSED_LEADERBOARDS, props);
		}
		//	Share to facebook
		public void onShareToFacebook ()
		{
			Debug.Log ("onShareToFacebook");
			// Share platform codes are sent as strings: "0" for Facebook, "1" for Twitter and "2"
			// for the native share sheet. ShareManager calls the matching method right after
			// opening each composer.
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.SHARE_PLATFORM, "0"},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SHARE, props);
		}
		//	Share to twitter
		public void onShareToTwitter ()
		{
			Debug.Log ("onShareToTwitter");
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.SHARE_PLATFORM, "1"},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SHARE, props);
		}
		//	Share to native
		public void onShareToNative ()
		{
			Debug.Log ("onShareToNative");
			Dictionary<string, object> props	= new Dictionary<string, object>() {
				{AnalyticsPropName.SHARE_PLATFORM, "2"},
			};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.ATTEMPTED_SHARE, props);
		}

		//	Install
		public void onGameInstall ()
		{
			Debug.Log ("onGameInstall");
			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.GAME_INSTALL, props);
		}

		//	First
		public void onFirstGameStart () {
			// The log runs on every call, but the guard below returns early once the flag is set,
			// so F_GAME_START is sent only on the first call for this instance.
			Debug.Log ("onFirstGameStart");
			if (bFirstStart)
				return;
			bFirstStart		= true;

			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.F_GAME_START, props);
		}
		public void onFirstGameFinish () {
			Debug.Log ("onFirstGameFinish");
			// Uses the same once-per-instance guard as onFirstGameStart.
			if (bFirstFinish)
				return;
			bFirstFinish		= true;

			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.F_GAME_FINISH, props);
		}
		public void onFirstGameRetry () {
			Debug.Log ("onFirstGameRetry");
			// Uses the same once-per-instance guard, for retries.
			if (bFirstRetry)
				return;
			bFirstRetry		= true;

			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.F_GAME_RETRY, props);
		}
		public void onFirstLevelUp () {
			Debug.Log ("onFirstLevelUp");
			// Uses the same once-per-instance guard, for level-ups.
			if (bFirstLevelUp)
				return;
			bFirstLevelUp		= true;

			Dictionary<string, object> props	= new Dictionary<string, object>() {};
			AnalyticsMgr.Inst.SendAnalyticsEvt(AnalyticsEventName.F_LEVEL_UP, props);
		}
		

	}
	
	// Event names
	public class AnalyticsEventName
	{
		/// <summary>
		/// Each value is the event name the analytics service records, so renaming a constant is
		/// harmless but changing its string changes the recorded event.
		/// </summary>
		public const string GAME_INSTALL										= "GAME_INSTALL";
		public const string F_GAME_START										= "F_GAME_START";
		public const string F_GAME_FINISH										= "F_GAME_FINISH";
		public const string F_GAME_RETRY										= "F_GAME_RETRY";
		public const string F_LEVEL_UP											= "F_LEVEL_UP";
		public const string GAME_LEVELUP										= "GAME_LEVELUP";
		public const string GAME_SPINNERUP										= "GAME_SPINNERUP";
		public const string GAME_SWIPEUP										= "GAME_SWIPEUP";
		public const string GAME_TIMEUP											= "GAME_TIMEUP";
		public const string GAME_SKIN											= "GAME_SKIN";
		public const string GAME_RANK											= "GAME_RANK";
		public const string GAME_COLLECT										= "GAME_COLLECT";
		public const string GAME_CONFIG											= "GAME_CONFIG";
		public const string APP_LAUNCHED										= "App_Launched";
		public const string STARTED_PLAY										= "Started_Play";
		public const string FINISHED_PLAY										= "Finished_Play";
		public const string ACTIVATED_AD										= "Activated_AD";
		public const string ACCESSED_PAGE_LIKE									= "Accessed_Page_Like";
		public const string ACCESSED_APP_RATING									= "Accessed_App_Rating";
		public const string ACCESSED_LEADERBOARDS								= "Accessed_Leaderboards";
		public const string ATTEMPTED_SHARE										= "Attempted_Share";
		public const string ATTEMPTED_CONTINUE									= "Attempted_Continue";
		public const string ATTEMPTED_RETRY										= "Attempted_Retry";
		public const string ATTEMPTED_SOCIAL_AUTH								= "Attempted_Social_Auth";
	}
	
	// Property names
	public class AnalyticsPropName
	{
		/// <summary>
		/// Property keys used in the event dictionaries; as with the event names, the string value
		/// is what gets recorded.
		/// </summary>
		public const string AD_TYPE												= "AD_Type";
		public const string GAME_SKIN											= "GAME_SKIN";
		public const string GAME_LEVEL											= "GAME_LEVEL";
		public const string GAME_SCORE											= "GAME_SCORE";
		public const string BEST_SCORE											= "BEST_SCORE";
		public const string TOTAL_EXP											= "TOTAL_EXP";
		public const string HIGHEST_SHOT_SCORE									= "Highest_Shot_Score";
		public const string REVIVES_USED										= "Revives_Used";
		public const string SWAP_SHOT_USED										= "Swap_Shot_Used";
		public const string REMAINING_STARS										= "Remaining_Stars";
		public const string DAYS_SINCE_INSTALL									= "Days_Since_Install";
		public const string TOTAL_EXECUTE_COUNT									= "Total_Execute_Count";
		public const string TOTAL_PLAY_COUNT									= "Total_Play_Count";
		public const string FROM_THEME_ID										= "FROM_THEME_ID";
		public const string TO_THEME_ID											= "TO_THEME_ID";
		public const string PLATFORM_NAME										= "Platform_Name";
		public const string SOCIAL_AUTH_SUCCEED									= "Social_Auth_Succeed";
		public const string AVAILABILITY_TWITTER								= "Availability_Twitter";
		public const string SHARE_TYPE											= "ShareType";
		public const string SHARE_PLATFORM										= "SharePlatform";
	}

}
