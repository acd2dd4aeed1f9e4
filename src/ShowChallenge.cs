/*
 * Writes the current challenge's text and its current/needed progress into two labels each time
 * the object is enabled.
 */
using UnityEngine;

public class ShowChallenge : MonoBehaviour
{
	public UILabel Content;
	public UILabel Progress;

	void OnEnable()
	{
		SetChallenge();
	}

	public void SetChallenge()
	{
		Content.text = ChallengeManager.GetChallengeContent();
		Progress.text = ChallengeManager.GetCurrentChallengeNum() + "/" + ChallengeManager.GetChallengeNeedNum();
	}
}
