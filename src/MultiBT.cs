using UnityEngine;
using Data;

// Shows one of its buttons: the online bonus when due, else the box when affordable, else a video when ready.
public class MultiBT : MonoBehaviour
{
	public GameObject OnlineBt;
	public GameObject BoxBt;
	public GameObject VideoBt;

	public void SetMultiButton()
	{
		GameObject show = OnlineBt;
		// No bonus is due when CalculateOnlineLevel gives 0 or a level already reached; online
		// still shows when nothing else can.
		if (SaveAndLoad.GetCurrentTimeLevel() >= GameBalance.CalculateOnlineLevel())
		{
			if (SaveAndLoad.GetCoins() >= SaveAndLoad.GetChestPrice())
			{
				show = BoxBt;
			}
			else if (Platform.IsUnityAdsReady)
			{
				show = VideoBt;
			}
		}
		OnlineBt.SetActive(show == OnlineBt);
		BoxBt.SetActive(show == BoxBt);
		VideoBt.SetActive(show == VideoBt);
	}
}
