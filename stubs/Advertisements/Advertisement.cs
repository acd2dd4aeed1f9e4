// Stand-in for the Unity Ads SDK: it plays no video, and a shown ad reports that it finished.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		// Whether an ad has loaded on the device; the host sets it.
		public static bool loaded = true;

		public static bool IsReady() { return loaded; }

		public static void Show(string zoneId, ShowOptions options)
		{
			// Calls back at once, unlike Unity Ads, which calls once the video closes.
			options.resultCallback(ShowResult.Finished);
		}
	}
}
