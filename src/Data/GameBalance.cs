using UnityEngine;

namespace Data
{
	public static class GameBalance
	{
		// Seconds online since the last claim that each time level needs.
		public static int[] OnlineTimeNeed = { 0, 60, 180, 300, 600, 900, 1800, 3600 };
		// The coins of each time level: from, to.
		public static int[,] OnlineTimeReward = { { 0, 0 }, { 10, 20 }, { 20, 40 }, { 40, 60 }, { 60, 90 }, { 90, 120 }, { 120, 200 } };
		public static int VideoReward = 50;

		// The next time level once its online time is reached, else 0.
		public static int CalculateOnlineLevel()
		{
			int next = SaveAndLoad.GetCurrentTimeLevel() + 1;
			// Carried time plus time since start, less the last claim: 0 + 60 - 0 = 60 reaches
			// level 1.
			float online = SaveAndLoad.OnlineTime + Time.realtimeSinceStartup - SaveAndLoad.LastClaimTime;
			return online >= OnlineTimeNeed[next] ? next : 0;
		}
	}
}
