/*
 * Runs a two-racket ball game: racket hits bounce the ball and score points, a hit on either side
 * wall ends the round, and Update reads input to restart, pause, exit or move both rackets.
 * Pausing saves the ball's velocity and audio position in fields that resuming restores. At game
 * over the score is shown and, when the service is ready, sent to a leaderboard. Restarting waits
 * one second in countdown before clearing StartScreenScript.isStarted.
 */
using UnityEngine;
using System.Collections;

public class BallMove : MonoBehaviour {

	public float speed = 2.0f;

	private bool isGameOver;
	private bool isPaused;
	private Vector2 lastVel;
	private float audioStopTime;
	private string InsTxt = "Touch to Continue, Press Back to Exit the Game.";
	void Start () {
	
		
	}
	void ShowGameOver() {
		AudioSource GameOver =
			GameObject.Find("WallLeft").GetComponent<AudioSource>();
		GameOver.Play ();
		GameObject.Find ("GameOver").GetComponent<SpriteRenderer> ().enabled = true;
		GameObject.Find ("TotalScore").guiText.enabled = true;
		// A score equal to the stored high score is shown as a new high score.
		if (Score.score != Score.highScore) {
			GameObject.Find ("TotalScore").guiText.text = "Score : "+Score.score.ToString();
		}else{
			GameObject.Find ("TotalScore").guiText.text = "New High Score : "+Score.score.ToString();
		}
		if (AGSClient.IsServiceReady ()) {
			// Removing each handler before adding it keeps one subscription, however many rounds
			// end.
			AGSLeaderboardsClient.SubmitScoreSucceededEvent -= submitScoreSucceeded;
			AGSLeaderboardsClient.SubmitScoreSucceededEvent += submitScoreSucceeded;
			AGSLeaderboardsClient.SubmitScoreFailedEvent -= submitScoreFailed;
			AGSLeaderboardsClient.SubmitScoreFailedEvent += submitScoreFailed;
			AGSLeaderboardsClient.SubmitScore ("YOUR_LEADERBOARD_ID", Score.score, 0);
		}
		GameObject.Find ("Ins").guiText.enabled = true;
		GameObject.Find ("Ins").guiText.text = InsTxt;
	}
	void submitScoreSucceeded (string leaderboardId)
	{
	}
	void submitScoreFailed (string leaderboardId, string error)
	{
	}
	void OnApplicationPause(bool pauseStatus) {
		// The isPaused check stops a second pause from replacing lastVel with the zero velocity
		// set by the first pause.
		if (pauseStatus && !isPaused) {
			PauseGame ();
		}
	}
	void HideGameOver() {
		GameObject.Find ("GameOver").GetComponent<SpriteRenderer> ().enabled = false;
		StartScreenScript.ShowStart ();

	}

	void ExitGame() {
		Application.Quit ();
	}
	void PauseGame() {
		isPaused = true;
		AudioSource Pause =
			GameObject.Find("Ball").GetComponent<AudioSource>();
		Pause.Pause ();
		// ResumeGame sets the clip time back to this value before playing, so the sound carries on
		// from the same point.
		audioStopTime = Pause.time;
		lastVel = rigidbody2D.velocity;
		rigidbody2D.velocity = Vector2.zero;
		GameObject.Find ("Ins").guiText.enabled = true;
		GameObject.Find ("Ins").guiText.text = InsTxt;
	}
	void ResumeGame() {
		isPaused = false;
		AudioSource Resume =
			GameObject.Find("Ball").GetComponent<AudioSource>();
		Resume.time = audioStopTime;
		Resume.Play ();
		rigidbody2D.velocity = lastVel;
		GameObject.Find ("Ins").guiText.enabled = false;
	}
	// Update is called once per frame
	void Update () {
		if (isGameOver) {
			if(Input.GetKeyDown(KeyCode.Space) || Input.GetMouseButtonDown(0) || Input.GetKey(KeyCode.JoystickButton0)) {
				HideGameOver();
				isGameOver=false;
				StartCoroutine(countdown(1,"Start"));
			}
		}
		// Escape or the second joystick button pauses a running game and quits from the paused or
		// game-over state.
		if (Input.GetKeyDown (KeyCode.Escape) || Input.GetKeyDown (KeyCode.JoystickButton1)) {
			if (isGameOver) {
				ExitGame ();
			} else if (isPaused) {
				ExitGame ();
			} else {
				PauseGame ();
			}
		}
		if (isPaused) {
			if (Input.GetMouseButtonDown (0) || Input.GetKeyDown (KeyCode.JoystickButton0)) {
				ResumeGame ();
			}
		}
		if (Input.GetMouseButtonDown(0)) {
			// A zero direction makes the raycast test only the point under the pointer.
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);

			MoveRacket(hit);
		}
		// A touch is read every frame it is held, so holding an arrow keeps moving the rackets 0.1
		// units per frame. A mouse click moves them only on the frame of the press.
		if (Input.touches.Length > 0) {
			RaycastHit2D hit = Physics2D.Raycast (Camera.main.ScreenToWorldPoint(Input.touches[0].position), Vector2.zero);

			MoveRacket(hit);
		}
	}
	void MoveRacket(RaycastHit2D hit){
		if (hit.collider != null) {
			Debug.Log ("T Position: " + hit.collider.gameObject.transform.position);
			
			Debug.Log ("T Position: " + hit.collider.gameObject.name);
			
			if (hit.collider.gameObject.name == "UpArrow") {
				GameObject.Find ("RacketLeft").transform.Translate (new Vector2 (0,0.1f));
				GameObject.Find ("RacketRight").transform.Translate (new Vector2 (0,0.1f));
			}
			if (hit.collider.gameObject.name == "DownArrow") {
				GameObject.Find ("RacketLeft").transform.Translate (new Vector2 (0,-0.1f));
				GameObject.Find ("RacketRight").transform.Translate (new Vector2 (0,-0.1f));
			}
		}		
	}
	void OnCollisionEnter2D(Collision2D col) {
		if (col.gameObject.name == "RacketLeft") {
			// The hit offset steers the bounce. For example, ball y 1.5, racket y 1.0 and height 2
			// give 0.25, so the direction (1, 0.25) normalizes to about (0.97, 0.24) before it is
			// scaled by speed.
			float y = hitFactor(transform.position,
			                    col.transform.position,
			                    ((BoxCollider2D)col.collider).size.y);
			
			Vector2 dir = new Vector2(1, y).normalized;
			rigidbody2D.velocity = dir * speed;
			Score.AddPoint();
			// Speed rises by 0.75 on every tenth point, at scores 10, 20 and so on.
			if(Score.score%10==0){speed+=0.75f;}
			
		}
		
		if (col.gameObject.name == "RacketRight") {
			float y = hitFactor(transform.position,
			                    col.transform.position,
			                    ((BoxCollider2D)col.collider).size.y);
			
			Vector2 dir = new Vector2(-1, y).normalized;
			rigidbody2D.velocity = dir * speed;
			Score.AddPoint();
			if(Score.score%10==0){speed+=0.75f;}
			
		}
		
		if (col.gameObject.name == "WallLeft" || col.gameObject.name == "WallRight") {
			rigidbody2D.velocity = Vector2.zero;
			ShowGameOver();
			GameObject ball = GameObject.Find ("Ball");
			ball.transform.position = Vector2.zero;
			isGameOver = true;
			// Each new round starts at speed 5, not the field's initial 2.
			speed = 5f;
		}
	}
	/// <summary>
	/// Waits the given seconds, then applies the action named by val. This file only passes
	/// "Start".
	/// </summary>
	IEnumerator countdown (float time, string val) {
		yield return new WaitForSeconds(time);	
		if(val=="Speed"){
			speed=speed+3.0f;
			rigidbody2D.velocity = rigidbody2D.velocity.normalized*speed;
		}
		if (val == "Size") {
			GameObject left = GameObject.Find ("RacketLeft");
			left.transform.localScale = new Vector2 (.8f, 1);
			GameObject right = GameObject.Find ("RacketRight");
			right.transform.localScale = new Vector2 (.8f, 1);
		} 
		if (val == "Start") {
			StartScreenScript.isStarted = false;
		}
	}

	float hitFactor(Vector2 ballPos,
	                Vector2 racketPos,
	                float racketHeight) {
		// Gives 0 when the ball meets the racket's centre. It gives ±0.5 when the ball's centre is
		// level with the racket's top or bottom edge.
		return (ballPos.y - racketPos.y) / racketHeight;
	}
}
