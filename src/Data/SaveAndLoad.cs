using UnityEngine;
using System.Text.RegularExpressions;

namespace Data
{
	public static class SaveAndLoad
	{
		public enum ItemType { Head, Back, Hand, Waist }

		/// <summary>
		/// In Time.realtimeSinceStartup seconds, the clock CalculateOnlineLevel subtracts it from.
		/// </summary>
		public static float LastClaimTime;
		// Online time carried in from earlier play.
		public static float OnlineTime;

		public static void UnLockItem(ItemType type, int idx)
		{
			// The key joins type and index: Head 4 is "ItemHead4".
			PlayerPrefs.SetInt("Item" + type + idx, 1);
		}

		public static int GetCoins()
		{
			// 0 until coins are first saved.
			return PlayerPrefs.GetInt("Coins", 0);
		}

		public static void ChangeCoin(int delta)
		{
			PlayerPrefs.SetInt("Coins", GetCoins() + delta);
		}

		public static int GetCurrentTimeLevel()
		{
			return PlayerPrefs.GetInt("CurrentTimeLevel", 0);
		}

		public static void SetCurrentTimeLevel(int level)
		{
			PlayerPrefs.SetInt("CurrentTimeLevel", level);
		}

		// The price of the next box; 0 is free.
		public static int GetChestPrice()
		{
			return PlayerPrefs.GetInt("ChestPrice", 0);
		}

		// The Android API level, as in "Android OS 4.4.2 / API-19 (KOT49H)"; 0 when the OS names none.
		public static int GetApiLevel()
		{
			Match api = Regex.Match(SystemInfo.operatingSystem, @"API-(\d+)");
			return api.Success ? int.Parse(api.Groups[1].Value) : 0;
		}
	}
}
