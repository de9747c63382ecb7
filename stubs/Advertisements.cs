// Stand-in for the Unity Ads service (outside code, not available here): no real ads; it logs
// what would be shown, counts it, and reports the result at once.
namespace UnityEngine.Advertisements
{
	/// <summary>
	/// Counts and logs ads without showing any; Show's resultCallback runs at once, not when an ad
	/// closes as it does in Unity Ads.
	/// </summary>
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public System.Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		public static bool adsAvailable = true;
		public static int shown;

		static bool initialized;

		public static void Initialize(string gameId)
		{
			initialized = true;
			Debug.Log("Advertisement initialised with game id " + gameId);
		}

		public static bool IsReady()
		{
			return initialized && adsAvailable;
		}

		public static bool IsReady(string placementId)
		{
			return IsReady();
		}

		public static void Show()
		{
			if (!IsReady())
			{
				Debug.LogWarning("Advertisement: no ad ready for the default placement");
				return;
			}
			shown++;
			Debug.Log("Advertisement shown: default placement");
		}

		public static void Show(string placementId, ShowOptions options)
		{
			ShowResult result;
			if (IsReady(placementId))
			{
				shown++;
				Debug.Log("Advertisement shown: " + placementId);
				result = ShowResult.Finished;
			}
			else
			{
				Debug.LogWarning("Advertisement: no ad ready for " + placementId);
				result = ShowResult.Failed;
			}
			if (options != null && options.resultCallback != null)
				options.resultCallback(result);
		}

		public static void Reset()
		{
			initialized = false;
			shown = 0;
			adsAvailable = true;
		}
	}
}
