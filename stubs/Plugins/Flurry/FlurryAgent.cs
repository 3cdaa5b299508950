// Stand-in for the Flurry analytics plug-in (an analytics service, not rebuilt): each call is one log
// line; nothing is sent.
using System.Collections.Generic;
using UnityEngine;

public class FlurryAgent {
	static FlurryAgent instance = new FlurryAgent();

	public static FlurryAgent Instance {
		get { return instance; }
	}

	public void onStartSession(string apiKey) {
		Debug.Log("Flurry: session started");
	}

	public void onEndSession() {
		Debug.Log("Flurry: session ended");
	}

	public void logEvent(string eventName) {
		Debug.Log("Flurry: " + eventName);
	}

	public void logEvent(string eventName, Dictionary<string, string> parameters) {
		List<string> pairs = new List<string>();
		foreach (KeyValuePair<string, string> p in parameters) {
			pairs.Add(p.Key + "=" + p.Value);
		}
		Debug.Log("Flurry: " + eventName + " " + string.Join(" ", pairs));
	}
}
