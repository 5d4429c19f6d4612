// Stand-in for Prime31's Google Play Game Services plugin: sign-in, leaderboard scores and achievements held in memory.
using System.Collections.Generic;

namespace Prime31
{
	public class PlayGameServices
	{
		static bool signedIn;
		public static Dictionary<string, long> scores = new Dictionary<string, long>();
		public static HashSet<string> achievements = new HashSet<string>();

		public static void authenticate()
		{
			signedIn = true;
		}

		public static bool isSignedIn()
		{
			return signedIn;
		}

		public static void submitScore(string leaderboardId, long score)
		{
			scores[leaderboardId] = score;
		}

		public static void unlockAchievement(string achievementId)
		{
			achievements.Add(achievementId);
		}
	}
}
