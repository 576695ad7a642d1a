/*
 * Keeps the player's achievement list from the native game services and feeds it into local save
 * data. loadAchievementStatus fetches the achievements, caches each one by its global identifier
 * and raises the matching SaveData counter. reportAchievement later reads that cache to skip
 * achievements already completed and passes everything else to GameCenterManager.Inst. The cache
 * is only filled once a load succeeds.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using VoxelBusters.NativePlugins;
using ELNOVO.Game;

namespace ELNOVO.Platform
{
	public class AchievementManager : MonoBehaviour {

		public static AchievementManager Inst;

		/// <summary>
		/// Keyed by GlobalIdentifier and empty until a load succeeds, so before then
		/// reportAchievement treats every id as not yet completed.
		/// </summary>
		private Dictionary<string, Achievement> _loadedAchievements;

		void Awake ()
		{
			Inst = this;

			_loadedAchievements	= new Dictionary<string, Achievement>();
		}

		public void loadAchievementStatus ()
		{
			Debug.Log ("AchievementManager : loadAchievementStatus");

			// The list arrives asynchronously; a null array means failure and leaves both the
			// cache and the save data untouched.
			NPBinding.GameServices.LoadAchievements((_achievements, _error) => {
				if (_achievements == null) {
					Debug.Log("Couldn't load achievement list with error = " + _error);
					return;
				}
				int count	= _achievements.Length;
				Debug.Log(string.Format("Successfully loaded achievement list. Count={0}.", count));

				//	Save.
				for (int iter = 0 ; iter < count ; iter++) {
					// A later entry with the same identifier overwrites the earlier one in the
					// cache.
					_loadedAchievements[_achievements[iter].GlobalIdentifier]	= _achievements[iter];
					makeSaveDataFromAchievement(_achievements[iter]);
					Debug.Log(string.Format("[Index {0}]: {1}", iter, _achievements[iter]));
				}
				return;
			});
		}

		//	Company's internal data management.
		private void makeSaveDataFromAchievement (Achievement _achv)
		{
			int iUnlocked	= 0;
			if (_achv.GlobalIdentifier == AchievementNames.I_like_it)
			{
				// Percent is turned back into a count: 100 gives 1 and 40 rounds to 0. A value of
				// 50 gives 0.5, which Math.Round takes to the even 0, so these one-shot
				// achievements count only when more than half done.
				iUnlocked = (int)System.Math.Round (0.01 * _achv.PercentageCompleted);
				// Save values are only raised, never lowered, so the larger of the local and the
				// loaded progress wins.
				if (SaveData.Inst.like < iUnlocked)	//	local vs cloud
					SaveData.Inst.like = iUnlocked;	//	sending local to the cloud
			} else if (_achv.GlobalIdentifier == AchievementNames.Late_rate)
			{
				iUnlocked = (int)System.Math.Round (0.01 * _achv.PercentageCompleted);
				if (SaveData.Inst.rate < iUnlocked)
					SaveData.Inst.rate = iUnlocked;
			} else if (_achv.GlobalIdentifier == AchievementNames.This_is_competition)
			{
				iUnlocked = (int)System.Math.Round (0.01 * _achv.PercentageCompleted);
				if (SaveData.Inst.ranking < iUnlocked)
					SaveData.Inst.ranking = iUnlocked;
			} else if (_achv.GlobalIdentifier == AchievementNames.Hole_of_fame)
			{
				iUnlocked = (int)System.Math.Round (0.01 * _achv.PercentageCompleted);
				if (SaveData.Inst.achivement < iUnlocked)
					SaveData.Inst.achivement = iUnlocked;
			} else if (_achv.GlobalIdentifier == AchievementNames.Sharing_is_caring)
			{
				iUnlocked = (int)System.Math.Round (0.01 * _achv.PercentageCompleted);
				if (SaveData.Inst.share < iUnlocked)
					SaveData.Inst.share = iUnlocked;
			} else if (_achv.GlobalIdentifier == AchievementNames.Video_miner)
			{
				// Uses 0.1 because onReportAd reports the ad count against a quota of 10, so 70
				// percent maps back to 7.
				iUnlocked = (int)System.Math.Round (0.1 * _achv.PercentageCompleted);
				if (SaveData.Inst.ad < iUnlocked)
					SaveData.Inst.ad = iUnlocked;
			}
		}



		public void onReportOnce (string _name) {
			Debug.Log ("onReportOnce");
			// getProgress(1, 1) is 100, so the achievement is reported as complete in a single
			// call.
			reportAchievement(_name, getProgress(1, 1));
		}

		public void onReportAd () {
			Debug.Log ("onReportAd");
			reportAchievement(AchievementNames.Video_miner, getProgress(SaveData.Inst.ad, 10));
		}

		public void onShare (int _score) {
			bool bReported = false;
			if (bReported == false)
			{
				if (_score >= 10)
				{

				}
			}
		}








		//	ultilities
		private double getProgress (int _counter, int _quota) {
			// Example: counter 3 and quota 10 give 30; counter 12 gives 120, which is clamped to
			// 100; a negative counter is clamped to 0.
			double progress = _counter*100d/_quota;
			if (progress > 100f)
				progress = 100f;
			else if (progress < 0f)
				progress = 0f;
			return progress;
		}

		private void reportAchievement (string _achievementID, double _progress) {
			Debug.Log ("reportAchievement 0");

			// Ids missing from the cache are still reported; only a cached achievement already
			// marked Completed is skipped.
			if ((_loadedAchievements.ContainsKey(_achievementID) == false) || (_loadedAchievements[_achievementID].Completed == false))
			{
				Debug.Log ("reportAchievement 1");
				GameCenterManager.Inst.reportAchievement(_achievementID, _progress);
			}
		}
	}


}
