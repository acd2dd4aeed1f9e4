/*
 * Runs a linear chain of challenges whose state lives in PlayerPrefs: "CurrentChallenge" holds the
 * 1-based challenge id (default 1), and "CurrentChallengeNum" holds the progress count, which
 * SetCurrentChallenge resets to 0. Gameplay events arrive through CheckChallengeType. It looks up
 * the current row in ChallengeSheet, ignores events of any other type, and adds progress through
 * AddCurrentChallengeNum, capped at the needed count. Ids 5, 10, 15 and 20 also map to an item,
 * which FinishedCurrentChallenge unlocks before moving to the next id and refreshing every
 * ShowChallenge view. Several queries treat ids above 100 as having no active challenge.
 */
using UnityEngine;

/// <summary>
/// Values start at 1 so that they equal ChallengeData.Type and so that Type - 1 indexes the content
/// array.
/// </summary>
public enum ChanllengeType
{
	Play = 1,
	Score,
	RotateCircle,
	PerfectDiving,
	Star,
	ScoreNoMistake,
	JumpNoMistake,
	CircleNoMistake,
	ReachScores,
	OpenBox,
}


public class ChallengeManager
{
	/// <summary>
	/// Indexed by Type - 1, with {0} filled from Value1 and {1} from Value2; only the ReachScores
	/// text uses both.
	/// </summary>
	public static string[] content = 
	{
		"Play {0} games", 
		"Get {0} scores", 
		"Rotate {0} circles", 
		"Achieve {0} PERFECT DIVING", 
		"Get {0} stars in special level", 		
		
		"Get {0} scores without mistake", 
		"Success {0} jumps without mistake", 
		"Rotate {0} circles without mistake", 
		"Reach {0} scores {1} times",
		"Open {0} boxes"
	};

	public static void JumpFailed()
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge > 100)
		{
			return;
		}
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		// For the three no-mistake types, a failed jump wipes progress unless the target was
		// already met, so the count has to be reached in one unbroken streak.
		if(data.Type == (int)ChanllengeType.ScoreNoMistake 
		   || data.Type == (int)ChanllengeType.JumpNoMistake
		   || data.Type == (int)ChanllengeType.CircleNoMistake)
		{
			if(!HasFinishedCurrentChallenge())
			{
				PlayerPrefs.SetInt("CurrentChallengeNum", 0);
			}
		}
	}
	
	public static bool IsSpecialChallengeReward()
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge == 5 || currentChallenge == 10 || currentChallenge == 15 || currentChallenge == 20)
		{
			return true;
		}	
		return false;
	}
	
	public static int GetNormalChallengeReward()
	{
		int currentChallenge = GetCurrentChallenge();
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		return data.Reward;		
	}
	
	/// <summary>
	/// Rounds idx up to the next milestone and writes it back through ref, e.g. 7 becomes 10 and
	/// returns "back3"; an idx above 20 is left unchanged and gives an empty string.
	/// </summary>
	public static string GetNextSpecialRewardSpriteName(ref int idx)
	{
		if(idx <= 5)
		{
			idx = 5;			
		}
		else if(idx <= 10)
		{
			idx = 10;			
		}
		else if(idx <= 15)
		{
			idx = 15;			
		}			
		else if(idx <= 20)
		{
			idx = 20;			
		}
		
		switch(idx)
		{
		case 5:
			return "head4";
		case 10:
			return "back3";
		case 15:
			return "hand6";
		case 20:
			return "waist4";
		default:
			return string.Empty;
		}
	}
	
	public static string GetSpecialRewardSpriteName()
	{
		int currentChallenge = GetCurrentChallenge();
		switch(currentChallenge)
		{
		case 5:
			return "head4";
		case 10:
			return "back3";
		case 15:
			return "hand6";
		case 20:
			return "waist4";
		default:
			return string.Empty;
		}
	}
	
	/// <summary>
	/// Reverse of the milestone mapping: returns the challenge id that unlocks the given item, or
	/// -1 if no challenge grants it.
	/// </summary>
	public static int IsChallengeReward(Data.SaveAndLoad.ItemType type, int idx)
	{
		if(type == Data.SaveAndLoad.ItemType.Head && idx == 4)
		{
			return 5;
		}
		else if(type == Data.SaveAndLoad.ItemType.Back && idx == 3)
		{
			return 10;
		}
		else if(type == Data.SaveAndLoad.ItemType.Hand && idx == 6)
		{
			return 15;
		}
		else if(type == Data.SaveAndLoad.ItemType.Waist && idx == 4)
		{
			return 20;
		}
		return -1;
	}
	
	public static void GetRewardItem(out Data.SaveAndLoad.ItemType type, out int idx)
	{
		int currentChallenge = GetCurrentChallenge();		
		// Hand with index 1 is what the caller gets when the current id is not a milestone.
		type = Data.SaveAndLoad.ItemType.Hand;
		idx = 1;
		switch(currentChallenge)
		{
		case 5:
			type = Data.SaveAndLoad.ItemType.Head;
			idx = 4;
			break;
		case 10:
			type = Data.SaveAndLoad.ItemType.Back;
			idx = 3;
			break;
		case 15:
			type = Data.SaveAndLoad.ItemType.Hand;
			idx = 6;
			break;
		case 20:
			type = Data.SaveAndLoad.ItemType.Waist;
			idx = 4;
			break;
		}		
	}
	
	public static bool CheckChallengeType(ChanllengeType type, int value)
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge > 100)
		{
			return false;
		}
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		if((int)type != data.Type)
		{
			return false;
		}
		
		bool res = false;		
		// ReachScores counts one per event whose value reaches the Value1 threshold; every other
		// type adds the reported value itself.
		if(type == ChanllengeType.ReachScores)
		{
			if(value >= data.Value1)
			{
				res = AddCurrentChallengeNum(1);
			}
		}
		else
		{
			res = AddCurrentChallengeNum(value);
		}
		// Only OpenBox progress refreshes the ShowChallenge views here, and never while scene 0 is
		// loaded.
		if(res && Application.loadedLevel != 0 && type == ChanllengeType.OpenBox)
		{
			UpdateChallenge();
		}
		return res;		
	}
	
	public static bool HasFinishedCurrentChallenge()
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge > 100)
		{
			return false;
		}
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		// ReachScores needs Value2 qualifying runs; every other type needs Value1.
		if(data.Type == (int)ChanllengeType.ReachScores)
		{
			return GetCurrentChallengeNum() >= data.Value2;
		}
		return GetCurrentChallengeNum() >= data.Value1;	
	}
	
	public static string GetChallengeContent()
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge > 100)
		{
			return string.Empty;
		}
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		// E.g. Type 9 with Value1 500 and Value2 3 gives "Reach 500 scores 3 times".
		return string.Format(content[data.Type - 1], data.Value1, data.Value2);
	}
	
	public static float GetChallengeProgress()
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge > 100)
		{
			return 0;
		}
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		// Divides by Value2 when it is positive, else by Value1, the same choice
		// GetChallengeNeedNum makes; e.g. 2 of a Value1 of 5 gives 0.4.
		return (GetCurrentChallengeNum() * 1.0f) / (data.Value2 > 0 ? data.Value2 : data.Value1);
	}
	

	
	public static int GetChallengeNeedNum()
	{
		int currentChallenge = GetCurrentChallenge();
		if(currentChallenge > 100)
		{
			return 0;
		}
		ChallengeSheet.ChallengeData data = ChallengeSheet.GetById(currentChallenge);
		return data.Value2 > 0 ? data.Value2 : data.Value1;
	}
	
	public static void FinishedCurrentChallenge()
	{
		int currentChallenge = GetCurrentChallenge();
		Data.SaveAndLoad.ItemType type = Data.SaveAndLoad.ItemType.Hand;
		int idx = -1;
		// Same milestone mapping as GetRewardItem, but -1 marks a non-milestone id so that nothing
		// is unlocked.
		switch(currentChallenge)
		{
		case 5:
			type = Data.SaveAndLoad.ItemType.Head;
			idx = 4;
			break;
		case 10:
			type = Data.SaveAndLoad.ItemType.Back;
			idx = 3;
			break;
		case 15:
			type = Data.SaveAndLoad.ItemType.Hand;
			idx = 6;
			break;
		case 20:
			type = Data.SaveAndLoad.ItemType.Waist;
			idx = 4;
			break;
		}
		if(idx != -1)
		{
			Data.SaveAndLoad.UnLockItem(type, idx);
		}
		
		// Advancing also zeroes the progress count, and the views are refreshed only after the new
		// id is stored.
		SetCurrentChallenge(currentChallenge + 1);
		UpdateChallenge();
		
	}
	
	
	
	public static void UpdateChallenge()
	{
		// Scene index 0 is skipped, matching ShowInScene, which hides objects there.
		if(Application.loadedLevel == 0)
		{
			return;
		}
		ShowChallenge[] allShow = GameObject.FindObjectsOfType<ShowChallenge>();
		for(int i = 0;i <allShow.Length; i++)
		{
			allShow[i].SetChallenge();
		}
	}
	
	
	
	public static int GetCurrentChallenge()
	{
		return PlayerPrefs.GetInt("CurrentChallenge", 1);
	}
	
	public static void SetCurrentChallenge(int idx)
	{
		PlayerPrefs.SetInt("CurrentChallenge", idx);
		PlayerPrefs.SetInt("CurrentChallengeNum", 0);
		
	}
	
	public static int GetCurrentChallengeNum()
	{
		return PlayerPrefs.GetInt("CurrentChallengeNum", 0);
	}
	
	/// <summary>
	/// Returns false without any change once the need is already met, so events after completion do
	/// not count. Otherwise it adds num and clamps the result, e.g. need 10, current 8, num 5
	/// stores 10 and returns true.
	/// </summary>
	public static bool AddCurrentChallengeNum(int num = 1)
	{		
		int challengeNeedNum = GetChallengeNeedNum();
		int currentNum =PlayerPrefs.GetInt("CurrentChallengeNum", 0);
		if(challengeNeedNum <= currentNum)
		{
			return false;
		}
		currentNum += num;		
		if(currentNum > challengeNeedNum)
		{
			currentNum = challengeNeedNum;
		}
		PlayerPrefs.SetInt("CurrentChallengeNum", currentNum);
		return true;
	}
}
