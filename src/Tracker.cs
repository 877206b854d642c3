using UnityEngine;

public class Tracker : MonoBehaviour {

	public GoogleAnalyticsV3 googleAnalytics;
	
	// Use this for initialization
	void Start () {
		// Logged once, when this object starts, as the app-launch count.
		googleAnalytics.LogScreen("App Started");
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
