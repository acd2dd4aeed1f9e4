/*
 * Holds the scene's dialog objects and offers static calls that go through Instance, which Awake
 * sets, so they work only after this component has woken. ShowCommon hides the container and shows
 * the common dialog with one OK handler. ShowVideoReward pays first, then shows that dialog, whose
 * OK hides it and brings the container back. Awake also loads the Challenge sheet.
 */
using UnityEngine;
using Data;

// The dialogs of every scene: the container of the scene's panels and the common dialog.
public class InitiateDialogs : MonoBehaviour
{
	public static InitiateDialogs Instance;
	public GameObject Container;
	public GameObject Common;
	public UILabel CommonTitle;
	public UILabel CommonContent;
	public UIButton CommonOk;

	void Awake()
	{
		Instance = this;
		ChallengeSheet.Init(Resources.Load("Challenge") as TextAsset, 100);
	}

	public static void ShowCommon(string content, EventDelegate onOk, string title)
	{
		Instance.Container.SetActive(false);
		Instance.CommonTitle.text = title;
		Instance.CommonContent.text = content;
		// Clearing first keeps handlers from an earlier dialog from also running on this OK.
		Instance.CommonOk.onClick.Clear();
		Instance.CommonOk.onClick.Add(onOk);
		Instance.Common.SetActive(true);
	}

	public static void HideCommon()
	{
		Instance.Common.SetActive(false);
	}

	public void ShowContainer()
	{
		Container.SetActive(true);
	}

	public static void ShowVideoReward()
	{
		SaveAndLoad.ChangeCoin(GameBalance.VideoReward);
		ShowCommon(string.Format("Received {0} coins!", GameBalance.VideoReward), new EventDelegate(() =>
		{
			HideCommon();
			Instance.ShowContainer();
		}), "VIDEO REWARD");
	}
}
