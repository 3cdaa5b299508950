// Stand-in for the engine's ads plug-in (UnityEngine.Advertisements, an ad service, not rebuilt): a
// rewarded video is ready once the service is initialised with a game id, and is watched to the end.
using System;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public enum ShowResult {
		Failed,
		Skipped,
		Finished
	}

	public class ShowOptions {
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement {
		static string gameId;

		public static bool isSupported {
			get { return true; }
		}

		public static void Initialize(string appId, bool testMode) {
			gameId = appId;
		}

		public static bool IsReady(string zoneId) {
			return !string.IsNullOrEmpty(gameId);
		}

		public static void Show(string zoneId, ShowOptions options) {
			Debug.Log("Video ad " + zoneId + " watched");
			if (options != null && options.resultCallback != null) {
				options.resultCallback(ShowResult.Finished);
			}
		}
	}
}
