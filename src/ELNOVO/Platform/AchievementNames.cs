/*
 * Holds the achievement global identifiers as string constants. AchievementManager matches loaded
 * achievements against them and reports progress under them, so each value must match the
 * identifier registered with the game service.
 */
using UnityEngine;

namespace ELNOVO.Platform
{
	// Achievements in iTunes Connect / Google Play Console
	public class AchievementNames
	{
		public const string I_like_it							        = "YOUR_ACHIEVEMENT_ID_I_LIKE_IT";
		public const string Late_rate							        = "YOUR_ACHIEVEMENT_ID_LATE_RATE";
		public const string This_is_competition						    = "YOUR_ACHIEVEMENT_ID_THIS_IS_COMPETITION";
		public const string Hole_of_fame					        	= "YOUR_ACHIEVEMENT_ID_HOLE_OF_FAME";
		public const string Sharing_is_caring	        				= "YOUR_ACHIEVEMENT_ID_SHARING_IS_CARING";
		public const string Video_miner					        		= "YOUR_ACHIEVEMENT_ID_VIDEO_MINER";
		public const string Video_alchemist								= "YOUR_ACHIEVEMENT_ID_VIDEO_ALCHEMIST";
	}

}
