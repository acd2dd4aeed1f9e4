using UnityEngine.Advertisements;

public static class Platform
{
	public static bool IsUnityAdsReady
	{
		get { return Advertisement.IsReady(); }
	}

	// Runs onFinished once the ad has been watched to its end.
	public static void showUnityAds(EventDelegate onFinished)
	{
		Advertisement.Show(null, new ShowOptions
		{
			resultCallback = result =>
			{
				// A skipped or failed view runs nothing, so it pays no reward.
				if (result == ShowResult.Finished) onFinished.Execute();
			}
		});
	}
}
