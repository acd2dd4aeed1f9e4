/*
 * Wires a button to play a Unity Ads video when the saved API level is at least 9 and an ad is
 * ready, then shows the video reward dialog in CallBack.
 */
using UnityEngine;
using Data;

public class UnityAdVideo : MonoBehaviour {
	public UIButton UnityAds;

 
	// Use this for initialization
	void Start () 
	{
        Debug.Log("+++ UnityAdVideo.Start");
		if( UnityAds != null && SaveAndLoad.GetApiLevel() >= 9 )
		{
			UnityAds.onClick.Add(
			                       new EventDelegate(()=>
			                                         {
				if( Platform.IsUnityAdsReady ) 
				{ 
					Platform.showUnityAds( new EventDelegate(CallBack));
				} 
			}));
		}
	}
	public void CallBack()
	{
		InitiateDialogs.ShowVideoReward();
		if(Application.loadedLevel!=0)
		{
			// Outside scene 0, the MultiBT found in the scene refreshes its button.
			FindObjectOfType<MultiBT>().SetMultiButton();
		}
		
	}
}
