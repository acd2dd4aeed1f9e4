/*
 * Checks the challenge, online reward, multi-button, box, video, backdrop, viewport and
 * character-combining code against the stubbed engine. xUnit builds a fresh GameTests for each
 * Fact, so the constructor resets every static the game reads before loading the play scene. These
 * are prefs, the clock, the online-time fields, the screen, the OS string and ad readiness. Most
 * tests then set prefs or time, run a frame or click, and read labels and active flags back
 * through the Scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Data;
using Xunit;

// One class, so that the tests, sharing the engine's static state, run one at a time.
public class GameTests
{
	Scene s;

	public GameTests()
	{
		PlayerPrefs.DeleteAll();
		// The chained assignment sets frameCount to 0 and then the float clock to the same 0.
		Time.realtimeSinceStartup = Time.frameCount = 0;
		SaveAndLoad.LastClaimTime = SaveAndLoad.OnlineTime = 0;
		Screen.width = 800;
		Screen.height = 480;
		// No build tag is needed; GetApiLevel still finds 19 in "API-19".
		SystemInfo.operatingSystem = "Android OS 4.4.2 / API-19";
		// Ads ready, so MultiBT may choose the video whenever the box costs more than the coins.
		Advertisement.loaded = true;
		s = Scene.Load(1);
	}

	/// <summary>
	/// Each value is sent as one separate event of the given type.
	/// </summary>
	void Play(ChanllengeType type, params int[] values)
	{
		foreach (int value in values) ChallengeManager.CheckChallengeType(type, value);
	}

	[Fact]
	public void ChallengeIsCountedFinishedAndShown()
	{
		ChallengeManager.SetCurrentChallenge(5);
		Play(ChanllengeType.Star, 3, 3);
		Assert.True(ChallengeManager.HasFinishedCurrentChallenge());
		Assert.Equal(5, ChallengeManager.GetCurrentChallengeNum());
		ChallengeManager.FinishedCurrentChallenge();
		// UnLockItem stores "Item" + type + index, so Head item 4 is the key "ItemHead4".
		Assert.Equal(1, PlayerPrefs.GetInt("ItemHead4", 0));
		// No frame runs before these reads, so finishing refreshes the labels by itself; the next
		// challenge starts at 0 of 50.
		Assert.Equal("Get 50 scores without mistake", s.Challenge.Content.text);
		Assert.Equal("0/50", s.Challenge.Progress.text);
	}

	[Fact]
	public void ChallengeRules()
	{
		ChallengeManager.SetCurrentChallenge(9);
		// With challenge 9, three score events and one Play event leave the count at 2, as the
		// assert pins.
		Play(ChanllengeType.ReachScores, 99, 150, 100);
		Play(ChanllengeType.Play, 1);
		Assert.Equal(2, ChallengeManager.GetCurrentChallengeNum());
		Play(ChanllengeType.ReachScores, 100);
		Assert.True(ChallengeManager.HasFinishedCurrentChallenge());

		ChallengeManager.SetCurrentChallenge(7);
		// A failed jump after 4 resets the count to 0; after 5 it keeps 5.
		Play(ChanllengeType.JumpNoMistake, 4);
		ChallengeManager.JumpFailed();
		Assert.Equal(0, ChallengeManager.GetCurrentChallengeNum());
		Play(ChanllengeType.JumpNoMistake, 5);
		ChallengeManager.JumpFailed();
		Assert.Equal(5, ChallengeManager.GetCurrentChallengeNum());
		ChallengeManager.SetCurrentChallenge(1);
		Play(ChanllengeType.Play, 1);
		// On challenge 1, a failed jump leaves the Play count at 1.
		ChallengeManager.JumpFailed();
		Assert.Equal(1, ChallengeManager.GetCurrentChallengeNum());

		ChallengeManager.SetCurrentChallenge(10);
		Play(ChanllengeType.OpenBox, 1);
		// The label reads 1/1 at once, with no frame in between.
		Assert.Equal("1/1", s.Challenge.Progress.text);
	}

	[Fact]
	public void OnlineRewardCountsDownAndPays()
	{
		// Load picked the free box, so the online button is turned on for its Update to run.
		s.Multi.OnlineBt.SetActive(true);
		// After 20 one-second frames, level 1 needs 60 s, so 40 s remain and the label reads
		// "00:40".
		for (int i = 0; i < 20; i++) Scene.Frame(1);
		Assert.Equal("00:40", s.Online.OnlineTime.text);
		Assert.False(s.Online.OnlineTimeScale.enabled);
		// At 60 s, online time 60 reaches OnlineTimeNeed[1] = 60: level 1 is due, the label says
		// BONUS and the tween pulses.
		for (int i = 0; i < 40; i++) Scene.Frame(1);
		Assert.Equal("BONUS", s.Online.OnlineTime.text);
		Assert.True(s.Online.OnlineTimeScale.enabled);

		Scene.Click(s.Online.OnlineButton);
		int coins = SaveAndLoad.GetCoins();
		// Level 1's reward row gives a range of 10 to 20 coins.
		Assert.InRange(coins, GameBalance.OnlineTimeReward[1, 0], GameBalance.OnlineTimeReward[1, 1]);
		Assert.Equal("Received " + coins + " coins!", s.Dialogs.CommonContent.text);
		Assert.False(s.Dialogs.Container.activeSelf);
		Scene.Click(s.Dialogs.CommonOk);
		Assert.False(s.Dialogs.Common.activeSelf);
		Assert.True(s.Dialogs.Container.activeSelf);
		// With the bonus taken and the box free at price 0, MultiBT now shows the box.
		Assert.True(s.Box.gameObject.activeSelf);
	}

	[Fact]
	public void OnlineRewardRules()
	{
		// At time 0, CalculateOnlineLevel gives 0 because 0 s is below 60 s, so nothing is paid
		// and no dialog opens.
		Scene.Click(s.Online.OnlineButton);
		Assert.Equal(0, SaveAndLoad.GetCoins());
		Assert.False(s.Dialogs.Common.activeSelf);

		SaveAndLoad.SetCurrentTimeLevel(6);
		// Level 7 is due, since 3600 s ≥ OnlineTimeNeed[7], but OnlineTimeReward has rows 0 to 6
		// only. The asserts expect the level to stay 6 and a payment from row 6, 120 to 200.
		Time.realtimeSinceStartup = GameBalance.OnlineTimeNeed[7];
		Scene.Click(s.Online.OnlineButton);
		Assert.Equal(6, SaveAndLoad.GetCurrentTimeLevel());
		Assert.InRange(SaveAndLoad.GetCoins(), GameBalance.OnlineTimeReward[6, 0], GameBalance.OnlineTimeReward[6, 1]);
	}

	string Shown()
	{
		// SetMultiButton runs first, so the answer reflects the prefs and time set just before.
		s.Multi.SetMultiButton();
		return s.Shown();
	}

	[Fact]
	public void MultiButtonOrder()
	{
		// Level 0: next is 1 and 60 ≥ 60, so the level is due → online. Level 1: next needs 180 >
		// 60 → 0, and coins 0 ≥ price 0 → box. Price 10 with ads ready → video. Ads not ready →
		// the default, online.
		Time.realtimeSinceStartup = 60;
		Assert.Equal("online", Shown());
		SaveAndLoad.SetCurrentTimeLevel(1);
		Assert.Equal("box", Shown());
		PlayerPrefs.SetInt("ChestPrice", 10);
		Assert.Equal("video", Shown());
		Advertisement.loaded = false;
		Assert.Equal("online", Shown());
	}

	[Fact]
	public void TestPlatformButtonChoosesAgain()
	{
		// Coins 0 below price 10, so a new choice can only be the video; load had picked the box
		// at price 0.
		PlayerPrefs.SetInt("ChestPrice", 10);
		// Frame(0) runs OnGUI with this touch and no clock change; the touch is cleared after so
		// later frames press nothing.
		GUI.touch = new Vector2(10, 300);
		Scene.Frame(0);
		GUI.touch = new Vector2(-1, -1);
		Assert.True(s.Video.gameObject.activeSelf);
	}

	[Fact]
	public void BoxLabelAndPulse()
	{
		// Price 0 reads FREE and pulses; 40 of 100 shows "40/100" still; at 100 coins the box is
		// affordable and pulses again.
		Assert.Equal("FREE", s.Box.boxNumNeed.text);
		TweenScale pulse = s.Box.GetComponent<TweenScale>();
		Assert.True(pulse.enabled);
		PlayerPrefs.SetInt("ChestPrice", 100);
		SaveAndLoad.ChangeCoin(40);
		Scene.Frame(0);
		Assert.Equal("40/100", s.Box.boxNumNeed.text);
		Assert.False(pulse.enabled);
		SaveAndLoad.ChangeCoin(60);
		Scene.Frame(0);
		Assert.Equal("100/100", s.Box.boxNumNeed.text);
		Assert.True(pulse.enabled);
	}

	[Fact]
	public void VideoPaysItsReward()
	{
		// Price 50 with 0 coins gives the video; the stub ad finishes at once, so the 50 coins are
		// paid and now afford the box.
		PlayerPrefs.SetInt("ChestPrice", GameBalance.VideoReward);
		Assert.Equal("video", Shown());
		Scene.Click(s.Video.UnityAds);
		Assert.Equal(GameBalance.VideoReward, SaveAndLoad.GetCoins());
		Assert.Equal("Received 50 coins!", s.Dialogs.CommonContent.text);
		Assert.True(s.Box.gameObject.activeSelf);

		// LoadLevel leaves PlayerPrefs alone, so coins stay 50; with API level 8 the click pays
		// nothing more.
		SystemInfo.operatingSystem = "Android OS 2.2 / API-8";
		s = Scene.Load(1);
		Scene.Click(s.Video.UnityAds);
		Assert.Equal(GameBalance.VideoReward, SaveAndLoad.GetCoins());
	}

	[Fact]
	public void ShowInSceneHidesInTheMenuOnly()
	{
		Assert.True(s.Hidden.activeSelf);
		s = Scene.Load(0);
		Assert.False(s.Hidden.activeSelf);
		// Index 0 is Backdrop's own Transform, so index 1 is the Picture child, which must be
		// hidden too.
		Assert.False(s.Hidden.transform.GetComponentsInChildren<Transform>(true)[1].gameObject.activeSelf);
	}

	[Fact]
	public void ViewportFitsItsTransforms()
	{
		Scene.Frame(0);
		// Main camera at (0,0,-10), size 5, on 800 x 480: 48 px per unit puts the corners (-2,2)
		// and (2,-2) at x 304–496 and y 144–336. That is x 0.38, width 0.24, y 0.3, height 0.4.
		Assert.Equal(new Rect(0.38f, 0.3f, 0.24f, 0.4f), s.Viewport.camera.rect);
		Assert.Equal(0.4f, s.Viewport.camera.orthographicSize);
	}

	[Fact]
	public void CombineMergesTheParts()
	{
		Transform character = Scene.Character();
		Util.CharacterCombiner.Combine(character);
		SkinnedMeshRenderer merged = character.GetComponentsInChildren<SkinnedMeshRenderer>(true)[0];
		// Three quads of 4 vertices give 12; in the 160-wide, 64-high atlas, Body's corner (1,1)
		// maps to 0.4, Legs' to 0.8, and the 32-pixel hat's to (1, 0.5).
		Assert.Equal(12, merged.sharedMesh.vertexCount);
		Assert.Equal(new Vector2(0.4f, 1), merged.sharedMesh.uv[3]);
		Assert.Equal(new Vector2(0.8f, 1), merged.sharedMesh.uv[7]);
		Assert.Equal(new Vector2(1, 0.5f), merged.sharedMesh.uv[11]);
		// Each skinned part brings its two bones and the hat its own Transform; Legs' weights
		// shift by 2 and the hat's point at index 4.
		Assert.Equal(new[] { "Hip", "Spine", "Hip", "Spine", "Hat" }, System.Array.ConvertAll(merged.bones, b => b.name));
		Assert.Equal(2, merged.sharedMesh.boneWeights[4].boneIndex0);
		Assert.Equal(4, merged.sharedMesh.boneWeights[11].boneIndex0);
		Assert.Equal(5, merged.sharedMesh.bindposes.Length);
		Assert.Equal(160, merged.sharedMaterial.mainTexture.width);
		Assert.Null(character.GetComponentInChildren<MeshRenderer>());
		Assert.Single(character.GetComponentsInChildren<SkinnedMeshRenderer>());

		character = Scene.Character();
		foreach (Renderer r in character.GetComponentsInChildren<Renderer>()) r.sharedMaterial.mainTexture = null;
		Util.CharacterCombiner.Combine(character);
		// With no textures, Legs' first corner is expected at x = 4/12; 4 is Body's vertex count
		// and 12 the total.
		Assert.Equal(new Vector2(4f / 12, 0), character.GetComponentInChildren<SkinnedMeshRenderer>().sharedMesh.uv[4]);
	}
}
