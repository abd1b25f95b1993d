// Stand-in for the Unity Ads plug-in (UnityEngine.Advertisements), an ad service that is not rebuilt
// here: an ad is ready once Initialize was called, and a shown ad reports Finished,
// or the result that a test sets.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;
		public static ShowResult? result;

		public static bool isSupported { get { return true; } }

		public static void Initialize(string gameId)
		{
			initialized = true;
			Debug.Log("Unity Ads initialized");
		}

		public static bool IsReady(string placementId)
		{
			return initialized;
		}

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads shows " + placementId);
			options.resultCallback(result ?? ShowResult.Finished);
		}
	}
}
