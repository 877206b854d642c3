/*
 * Keeps the current and best score in static fields so other scripts can call AddPoint, which
 * plays the left racket's sound and, on a new best, reports full progress on one achievement.
 * Start resets the score, loads the saved best and starts the AGS service; OnDestroy saves the
 * best and Update redraws both every frame.
 */
using UnityEngine;

public class Score : MonoBehaviour {
	public static int score = 0;
	public static int highScore;

	public static void AddPoint() {
		score ++;
		AudioSource hit = GameObject.Find("RacketLeft").GetComponent<AudioSource>();
		hit.Play();
		if (score > highScore) {
			highScore = score;
			// Without a ready service the new best is kept locally but not reported.
			if (AGSClient.IsServiceReady ()) {
				// Removed first, so that these handlers stand once however many best scores follow.
				AGSAchievementsClient.UpdateAchievementSucceededEvent -= updateAchievementSucceeded;
				AGSAchievementsClient.UpdateAchievementSucceededEvent += updateAchievementSucceeded;
				AGSAchievementsClient.UpdateAchievementFailedEvent -= updateAchievementFailed;
				AGSAchievementsClient.UpdateAchievementFailedEvent += updateAchievementFailed;
				AGSAchievementsClient.UpdateAchievementProgress ("DEEP_PING_A_HS", 100f);
			}
		}
	}

	private static void updateAchievementSucceeded (string achievementId)
	{
	}

	private static void updateAchievementFailed (string achievementId, string error)
	{
	}
	
	void Start() {
		score = 0;
		// Starts at 0 if nothing was saved.
		highScore = PlayerPrefs.GetInt ("highScore", 0);
		AGSClient.ServiceReadyEvent += serviceReadyHandler;
		AGSClient.ServiceNotReadyEvent += serviceNotReadyHandler;
		AGSClient.Init(true, true, true);
	}

	private void serviceNotReadyHandler(string error) {
		Debug.Log("Service is not ready");
	}
		
	private void serviceReadyHandler() {
		Debug.Log("Service is ready");
	}
	
	void OnDestroy() {
		PlayerPrefs.SetInt("highScore", highScore);
		PlayerPrefs.Save();
	}

	void Update () {
		guiText.text = "Score: " + score + "\nHigh Score: " + highScore;
	}
}
