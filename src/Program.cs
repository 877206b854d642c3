/*
 * Builds in code the ball, rackets, walls, on-screen symbols, text and tracker objects with their
 * colliders, scripts and set values, then hands standard input to the frame loop. Every object
 * joins GameObject.all as it is made, so this order is the order in which scripts receive messages
 * and Show prints lines.
 */
using UnityEngine;

// The start: builds in code the objects that the scene would hold, hands the scripts the values that
// the inspector would, then runs the stand-in engine's frame loop on standard input.
public static class Program {
	public static void Main () {
		// Build comes first because Run only steps objects that already exist.
		Build ();
		Application.Run (Console.In);
	}

	public static void Build () {
		var ball = Make ("Ball", 0, 0, .3f, .3f);
		ball.AddComponent<Rigidbody2D> ();
		ball.AddComponent<AudioSource> ();
		ball.AddComponent<BallMove> ().speed = 5;
		Racket ("RacketLeft", -8, KeyCode.W, KeyCode.S).AddComponent<AudioSource> ();
		Racket ("RacketRight", 8, KeyCode.UpArrow, KeyCode.DownArrow);
		Make ("WallLeft", -8.6f, 0, .4f, 8).AddComponent<AudioSource> ();
		Make ("WallRight", 8.6f, 0, .4f, 8);
		Make ("WallTop", 0, 4, 18, .6f);
		Make ("WallBottom", 0, -4, 18, .6f);
		// The hand symbols, below the field.
		Make ("UpArrow", -1, -4.65f, .5f, .5f).AddComponent<SpriteRenderer> ();
		Make ("DownArrow", 1, -4.65f, .5f, .5f).AddComponent<SpriteRenderer> ();
		Make ("GameOver", 0, 0).AddComponent<SpriteRenderer> ().enabled = false;
		var start = Make ("Start", 0, 0);
		start.AddComponent<SpriteRenderer> ();
		// BallMove is added to the ball above, so this lookup finds it instead of null.
		start.AddComponent<StartScreenScript> ().ball = ball.GetComponent<BallMove> ();
		var score = Make ("Score", 0, 0);
		score.AddComponent<GUIText> ();
		score.AddComponent<Score> ();
		Make ("TotalScore", 0, 0).AddComponent<GUIText> ();
		Make ("Ins", 0, 0).AddComponent<GUIText> ();
		var tracker = Make ("Tracker", 0, 0).AddComponent<Tracker> ();
		tracker.googleAnalytics = tracker.gameObject.AddComponent<GoogleAnalyticsV3> ();
	}

	static GameObject Racket (string name, float x, KeyCode up, KeyCode down) {
		var move = Make (name, x, 0, .2f, 2).AddComponent<MoveScript> ();
		move.up = up;
		move.down = down;
		return move.gameObject;
	}

	static GameObject Make (string name, float x, float y, float width = 0, float height = 0) {
		var o = new GameObject (name);
		o.transform.position = new Vector2 (x, y);
		// Boxes are made only for a positive width, so GameOver, Start and the text objects get
		// none and raycasts pass them.
		if (width > 0) o.AddComponent<BoxCollider2D> ().size = new Vector2 (width, height);
		return o;
	}
}
