// Plain stand-in for Unity Ads (legacy API): an ad is always ready, and Show reports it at once as
// watched to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult
	{
		Finished,
	}

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback { get; set; }
	}

	public static class Advertisement
	{
		public static void Initialize(string gameId)
		{
			Debug.Log("Advertisement.Initialize " + gameId);
		}

		public static bool IsReady()
		{
			return true;
		}

		public static void Show(string placementId, ShowOptions showOptions)
		{
			if (null != showOptions && null != showOptions.resultCallback)
				showOptions.resultCallback(ShowResult.Finished);
		}
	}
}
