/*
 * Drives the game code through the stubbed engine as a console run. It loads the play scene, feeds
 * challenge events, advances simulated frames, and presses buttons and a touch, logging a one-line
 * snapshot of the visible state after each step. It then logs the viewport camera, combines a
 * generated character, and reloads the menu to compare the backdrop. The static s holds the
 * current Scene that Print reads, so it is reassigned after each Scene.Load.
 */
using UnityEngine;
using Data;

public static class Program
{
	static Scene s;

	static string Pulse(TweenScale tween)
	{
		return tween.enabled ? " (pulsing)" : "";
	}

	static void Print(string what)
	{
		// {0,-22} pads the step name to 22 columns so the snapshots line up; the dialog's title
		// and content are added only while the common dialog is active.
		Debug.Log(string.Format("{0,-22}| challenge \"{1}\" {2} | online {3}{4} | box {5}{6} | coins {7} | shows {8}{9}", what,
			s.Challenge.Content.text, s.Challenge.Progress.text, s.Online.OnlineTime.text, Pulse(s.Online.OnlineTimeScale),
			s.Box.boxNumNeed.text, Pulse(s.Box.GetComponent<TweenScale>()), SaveAndLoad.GetCoins(),
			s.Shown(),
			s.Dialogs.Common.activeSelf ? " | " + s.Dialogs.CommonTitle.text + ": " + s.Dialogs.CommonContent.text : ""));
	}

	static void Frames(int count)
	{
		// Each frame adds one second to realtimeSinceStartup, so Frames(20) stands for 20 seconds
		// of play.
		for (int i = 0; i < count; i++) Scene.Frame(1);
	}

	static void Main()
	{
		Screen.width = 800;
		Screen.height = 480;
		SystemInfo.operatingSystem = "Android OS 4.4.2 / API-19 (KOT49H)";
		s = Scene.Load(1);
		Print("play scene loaded");
		for (int i = 0; i < 3; i++) ChallengeManager.CheckChallengeType(ChanllengeType.Play, 1);
		if (ChallengeManager.HasFinishedCurrentChallenge()) ChallengeManager.FinishedCurrentChallenge();
		Print("challenge finished");

		// Load chose the free box, so the online button is switched on by hand; Send reaches only
		// active objects, and without this its countdown would not update.
		s.Multi.OnlineBt.SetActive(true);
		Frames(20);
		Print("20 s on line");
		Frames(40);
		Print("60 s on line");
		Scene.Click(s.Online.OnlineButton);
		Print("online button clicked");
		Scene.Click(s.Dialogs.CommonOk);
		Frames(1);
		Print("OK clicked");
		PlayerPrefs.SetInt("ChestPrice", 60);
		Frames(1);
		Print("next box costs 60");
		GUI.touch = new Vector2(10, 300);
		Frames(1);
		GUI.touch = new Vector2(-1, -1);
		Print("SetMultiButton touched");
		Scene.Click(s.Video.UnityAds);
		Frames(1);
		Print("video watched");

		Rect r = s.Viewport.camera.rect;
		Debug.Log(string.Format("viewport rect ({0}, {1}, {2}, {3}), size {4}", r.x, r.y, r.width, r.height, s.Viewport.camera.orthographicSize));
		Transform character = Scene.Character();
		Util.CharacterCombiner.Combine(character);
		SkinnedMeshRenderer body = character.GetComponentInChildren<SkinnedMeshRenderer>();
		Debug.Log(string.Format("combined character: {0} vertices, {1} bones, one {2}x{3} atlas", body.sharedMesh.vertexCount,
			body.bones.Length, body.sharedMaterial.mainTexture.width, body.sharedMaterial.mainTexture.height));
		Debug.Log("backdrop shown in the play scene: " + s.Hidden.activeSelf);
		s = Scene.Load(0);
		Debug.Log("backdrop shown in the menu: " + s.Hidden.activeSelf);
	}
}
