/*
 * Wraps the native game services for sign-in, achievement reports, leaderboard scores, and the
 * built-in leaderboard and achievement screens. Each public action first checks whether the local
 * user is signed in. If so, it calls the service directly. If not, it stores a follow-up in
 * _authSuccessCallback and starts sign-in, and authProcessed runs that follow-up on success and
 * then clears it. Analytics.Inst is told of every successful sign-in that reaches authProcessed.
 */
using UnityEngine;
using VoxelBusters.NativePlugins;

namespace ELNOVO.Platform
{
	public class LeaderboardNames
	{
		/// <summary>
		/// Static but not const, so it can be changed at run time. It is the default board for
		/// display and for deferred score reports.
		/// </summary>
		public static string HIGH_SCORE = "YOUR_LEADERBOARD_ID_HIGH_SCORE";
	}
}



namespace ELNOVO.Platform {
	public class GameCenterManager : MonoBehaviour {

		/// <summary>
		/// Holds at most one pending action for the next successful sign-in. Most setters assign
		/// rather than add, so a newer request drops an older one that has not yet run.
		/// </summary>
		private PlatformEvent _authSuccessCallback;
		private bool isAvailable;
		/// <summary>
		/// Becomes true once achievements have been requested through loadAchievements.
		/// </summary>
		private bool bInit;

		public static GameCenterManager Inst;

		// Use this for initialization
		void Start () {
			// Set in Start, so calls arriving before Start has run find Inst unset.
			Inst	= this;

			isAvailable = false;
			bInit		= false;
		}

		private void initialize () {
			// When already signed in, achievements load at once; otherwise the load is deferred
			// until sign-in succeeds.
			isAvailable	= NPBinding.GameServices.IsAvailable();
			if (isAvailable)
			{
				if(NPBinding.GameServices.LocalUser.IsAuthenticated)
				{
					Debug.Log("Social auth already done");
					loadAchievements();
				}
				else
				{
					Debug.Log("Social auth trying...");

					_authSuccessCallback	= loadAchievements;
					tryAuthenticate();
				}
			}
		}

		private void tryAuthenticate () {
			Debug.Log("tryAuthenticate 1");
			// Availability is rechecked on each attempt. When the service is unavailable, no
			// sign-in starts and any stored follow-up stays pending.
			isAvailable	= NPBinding.GameServices.IsAvailable();
			if (isAvailable)
			{
				Debug.Log("tryAuthenticate 2");
				NPBinding.GameServices.LocalUser.Authenticate(authProcessed);
			}
		}

		//	Google calls multiple times
		//	Apple calls once
		private void authProcessed (bool _success, string _error) {
			Debug.Log("authProcessed");
			if(_success) {
				// The callback runs once and is cleared, so later sign-in results do not run it again.
				if (_authSuccessCallback != null)
					_authSuccessCallback();
				_authSuccessCallback	= null;
				// Analytics is told on every success, including repeated callbacks, while the
				// follow-up runs only the first time because it was cleared above.
				Analytics.Inst.onSocialAuth(_success);
				Debug.Log("authProcessed success");
			}
			else
			{
				Debug.Log("authProcessed fail");
				Debug.Log(_error);
			}
		}



		private void loadAchievements () {
			Debug.Log ("loadAchievements");
			AchievementManager.Inst.loadAchievementStatus ();
			// Clears the follow-up itself too, since this method also runs outside authProcessed.
			_authSuccessCallback	= null;
			bInit	= true;
		}












		//	Achievements

		public delegate void PlatformEvent();
		public event PlatformEvent onScoreReported;
		public event PlatformEvent onAchievementReported;

		public void onReportOnce (string _name) {
			Debug.Log ("onReportOnce");

			// Reports immediately only when signed in. Otherwise this report is dropped, and a
			// successful sign-in loads achievements instead of retrying it.
			if (NPBinding.GameServices.LocalUser.IsAuthenticated) {
				AchievementManager.Inst.onReportOnce(_name);
			}
			else
			{
				_authSuccessCallback	= loadAchievements;
				tryAuthenticate();
			}
		}

		public void onReportAd () {
			Debug.Log ("onReportAd");

			if (NPBinding.GameServices.LocalUser.IsAuthenticated) {
				AchievementManager.Inst.onReportAd();
			}
			else
			{
				_authSuccessCallback	= loadAchievements;
				tryAuthenticate();
			}
		}












		// Leaderboards
		public void reportScore (string _leaderboardName, int _score) {
			// Widened to long and passed to the long overload.
			reportScore (_leaderboardName, (long)_score);
		}

		public void reportTimeScore (string _leaderboardName, int _timeAsMiliseconds) {
			// The millisecond count is reported as the raw score value.
			reportScore (_leaderboardName, (long)_timeAsMiliseconds);
		}

		public void reportScore (string _leaderboardName, long _score) {
			if (NPBinding.GameServices.LocalUser.IsAuthenticated)
			{
				// Reporting score
				NPBinding.GameServices.ReportScoreWithGlobalID(_leaderboardName, _score, (bool _success, string _error) => {
					if(_success) {
						Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} finished successfully.", _leaderboardName));
						Debug.Log(string.Format("New score= {0}.", _score));

						// After any successful report the high score board is shown, whichever
						// board received the score.
						showLeaderBoard(LeaderboardNames.HIGH_SCORE);
					}
					else {
						Debug.Log(string.Format("Request to report score to leaderboard with GID= {0} failed.", _leaderboardName));
						Debug.Log(string.Format("Error= {0}.", _error.ToString()));
					}
					// Runs on both success and failure, so onScoreReported subscribers cannot tell
					// which one happened.
					onReportScoreCompleted(_success);
				});
			}
			else
			{
				// The deferred report ignores this call's arguments: after sign-in it sends
				// GLOBAL.iBestScore to the high score board.
				_authSuccessCallback	= reportScoreCallback;
				tryAuthenticate();
			}
		}

		private void reportScoreCallback () {
			reportScore (LeaderboardNames.HIGH_SCORE, Global.GLOBAL.iBestScore);
		}

		private void onReportScoreCompleted (bool _success)
		{
			if (onScoreReported != null)
				onScoreReported();
		}



		public void reportAchievement (string _achievementID, float _progress) {
			reportAchievement(_achievementID, (double) _progress);
		}
		public void reportAchievement (string _achievementID, double _progress) {
			Debug.Log("reportAchievement 000");

			// Without sign-in the progress is dropped; unlike the other actions, no sign-in
			// attempt is made.
			if (NPBinding.GameServices.LocalUser.IsAuthenticated)
			{
				Debug.Log (string.Format("Reporting {0} as {1} progress", _achievementID, _progress));

				// Reporting
				NPBinding.GameServices.ReportProgressWithGlobalID(_achievementID, _progress, (bool _status, string _error) => {
					if(_status) {
						Debug.Log(string.Format("Request to report progress of achievement with GID= {0} finished successfully.", _achievementID));
						Debug.Log(string.Format("Percentage completed= {0}.", _progress));
					}
					else {
						Debug.Log(string.Format("Request to report progress of achievement with GID= {0} failed.", _achievementID));
						Debug.Log(string.Format("Error= {0}.", _error.ToString()));
					}
				});
			}
		}

		private void onReportAchievementCompleted (bool _success)
		{
			if (onAchievementReported != null)
				onAchievementReported();
		}


		public void showLeaderBoard (string _leaderboardName = null) {
			if (NPBinding.GameServices.LocalUser.IsAuthenticated) {
				showLeaderBoardActually(_leaderboardName);
			}
			else {
				// After sign-in the default board is shown, not the one that was asked for.
				_authSuccessCallback	= showDefaultLeaderBoardOnAuth;
				tryAuthenticate();
			}
		}

		private void showDefaultLeaderBoardOnAuth () {
			showLeaderBoardActually();
		}

		public void showLeaderBoardActually (string _leaderboardName = null) {
			if(NPBinding.GameServices.LocalUser.IsAuthenticated)
			{
				// A null name falls back to the high score board, and the time scope is always
				// all-time.
				if (_leaderboardName == null)
					_leaderboardName	= LeaderboardNames.HIGH_SCORE;
				NPBinding.GameServices.ShowLeaderboardUIWithGlobalID(_leaderboardName, eLeaderboardTimeScope.ALL_TIME, onLeaderboardClosed);
			}
		}
		private void onLeaderboardClosed (string _error) {
		}

		public void showAchievement () {
			if (NPBinding.GameServices.LocalUser.IsAuthenticated)
				showAchievementActually();
			else
			{
				// After sign-in the achievement list loads and then the screen asked for is shown.
				_authSuccessCallback	= loadAchievements;
				// += chains a second method. loadAchievements nulls the field when it runs, but
				// the delegate already being invoked still goes on to call
				// showAchievementByCallback.
				_authSuccessCallback	+= showAchievementByCallback;
				tryAuthenticate();
			}
		}

		private void showAchievementByCallback ()
		{
			// Rechecks sign-in before opening the screen, since this runs as a deferred callback.
			if (NPBinding.GameServices.LocalUser.IsAuthenticated)
				showAchievementActually();
		}



		private void showAchievementActually () {
			// The callback runs when the screen closes, and a non-empty error is only logged.
			NPBinding.GameServices.ShowAchievementsUI((string _error) => {
				Debug.Log("Achievements view dismissed.");	
				if(!string.IsNullOrEmpty(_error))
				{
					Debug.Log(string.Format("Error= {0}.", _error));
				}
			});
		}
		
	}
}
