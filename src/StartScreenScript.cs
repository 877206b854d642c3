/*
 * Shows the start screen and waits for a start input, then launches the ball diagonally and hides
 * the screen. The static isStarted flag blocks repeat launches; ShowStart and HideStart toggle
 * named objects and both reset Score.score. ShowStart shows the InsTxt that FireTv sets, so FireTv
 * must run first.
 */
using UnityEngine;

public class StartScreenScript : MonoBehaviour {

	public static bool isStarted = false;
	public BallMove ball;
	
	private bool IsFireTv;
	private static string InsTxt;
	
	void Start () {
		SetFontSize ();
		FireTv ();
		ShowStart();
	}
	
	private void SetFontSize() {
		// For example, a 1920 by 1080 screen gives 1080 / 30 = 36 points.
		int fontSize = Mathf.Min(Screen.width, Screen.height) / 30;
		GameObject.Find ("TotalScore").guiText.fontSize = fontSize;
		GameObject.Find ("Ins").guiText.fontSize = fontSize;
		GameObject.Find ("Score").guiText.fontSize = fontSize;
	}
	
	private void FireTv() {
		if (IsFireTv) {
			GameObject.Find ("UpArrow").GetComponent<SpriteRenderer> ().enabled = 
				GameObject.Find ("DownArrow").GetComponent<SpriteRenderer> ().enabled = false;
			InsTxt = "Press D-Pad(Center) or A button to start the Game\nD-Pad Down or A button to move racket down\nD-Pad Up or Y button to move racket up";
		} else {
			InsTxt = "Touch hand symbols to move the rackets up and down.";
		}
	}
	
	public static void HideStart () {
		GameObject.Find ("TotalScore").guiText.enabled =
		GameObject.Find ("Ins").guiText.enabled = false;
		Score.score = 0;
		GameObject.Find ("Start").GetComponent<SpriteRenderer> ().enabled = false;
	}
	
	public static void ShowStart () {
		GameObject.Find ("TotalScore").guiText.enabled = false;
		GameObject.Find ("Ins").guiText.enabled = true;
		GameObject.Find ("Ins").guiText.text = InsTxt;
		Score.score = 0;
		GameObject.Find ("Start").GetComponent<SpriteRenderer> ().enabled = true;
	}
	
	void Update () {
		if (!isStarted) {
			if (Input.GetKeyDown (KeyCode.Space)
				|| Input.GetMouseButtonDown (0) || Input.GetKey (KeyCode.JoystickButton0)) {
				// Vector2.one normalized is about (0.707, 0.707), so the speed is split evenly up
				// and right.
				ball.rigidbody2D.velocity = Vector2.one.normalized * ball.speed;
				isStarted = true;
				HideStart ();
			}
		}
	}
}
