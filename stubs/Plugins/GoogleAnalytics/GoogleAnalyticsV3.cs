// Stand-in for the Google Analytics plug-in (an analytics service, not rebuilt): each event is one log
// line; nothing is sent.
using UnityEngine;

public class EventHitBuilder {
	string category;
	string action;
	string label;
	long value;

	public EventHitBuilder SetEventCategory(string eventCategory) {
		category = eventCategory;
		return this;
	}

	public EventHitBuilder SetEventAction(string eventAction) {
		action = eventAction;
		return this;
	}

	public EventHitBuilder SetEventLabel(string eventLabel) {
		label = eventLabel;
		return this;
	}

	public EventHitBuilder SetEventValue(long eventValue) {
		value = eventValue;
		return this;
	}

	public override string ToString() {
		return category + "/" + action + (label == null ? "" : "/" + label) + (value == 0 ? "" : " = " + value);
	}
}

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession() {
		Debug.Log("Analytics: session started");
	}

	public void StopSession() {
		Debug.Log("Analytics: session stopped");
	}

	public void LogEvent(EventHitBuilder builder) {
		Debug.Log("Analytics: " + builder);
	}
}
