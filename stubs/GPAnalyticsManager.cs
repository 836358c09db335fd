// Stand-in for the Google Analytics plugin (GPAnalyticsManager): it sends nothing, only logs.
using UnityEngine;

public class GPAnalyticsManager {
	public static readonly GPAnalyticsManager Instance = new GPAnalyticsManager();

	public void SendView(string name) {
		Debug.Log("[Analytics] view " + name);
	}

	public void SendEvent(string category, string action, string label) {
		Debug.Log("[Analytics] event " + category + " / " + action + " / " + label);
	}
}
