// Stand-in for the Amazon GameCircle plugin: no sign-in and no server. Init makes the service ready;
// a score submitted or an achievement updated is logged as a line and its succeeded event raised.
using UnityEngine;

public static class AGSClient {
	static bool ready;
	public static event Action ServiceReadyEvent;
	public static event Action<string> ServiceNotReadyEvent;
	public static bool IsServiceReady () => ready;
	public static void Init (bool usesLeaderboards, bool usesAchievements, bool usesWhispersync) {
		ready = true;
		ServiceReadyEvent?.Invoke ();
	}
}

public static class AGSLeaderboardsClient {
	public static event Action<string> SubmitScoreSucceededEvent;
	public static event Action<string, string> SubmitScoreFailedEvent;
	public static void SubmitScore (string leaderboardId, long score, int context) {
		Debug.Log ("GameCircle: score " + score + " submitted to " + leaderboardId);
		SubmitScoreSucceededEvent?.Invoke (leaderboardId);
	}
}

public static class AGSAchievementsClient {
	public static event Action<string> UpdateAchievementSucceededEvent;
	public static event Action<string, string> UpdateAchievementFailedEvent;
	public static void UpdateAchievementProgress (string achievementId, float progress) {
		Debug.Log ("GameCircle: achievement " + achievementId + " at " + progress);
		UpdateAchievementSucceededEvent?.Invoke (achievementId);
	}
}
