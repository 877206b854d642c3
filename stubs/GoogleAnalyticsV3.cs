// Stand-in for the Google Analytics plugin: sends nothing, logs the screen's name as a line.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void LogScreen (string title) => Debug.Log ("Analytics: screen " + title);
}
