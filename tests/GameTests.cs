/*
 * xUnit tests that build a new game for each case, feed it input lines through Application.Run and
 * check what it prints or the state of its objects. The constructor clears saved prefs and
 * rebuilds the scene. Play captures the console, which also catches every Debug.Log line. Throw
 * puts the ball in a known place and runs a few frames, so racket and wall cases start from fixed
 * positions.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts share static state, so these run one at a time, each on a newly built game.
public class GameTests {
	/// <summary>
	/// Find returns the first object with that name, so these helpers rely on New having emptied
	/// the list.
	/// </summary>
	static GameObject Ball => GameObject.Find ("Ball");
	static Vector2 Velocity => Ball.GetComponent<Rigidbody2D> ().velocity;
	static GUIText Text (string name) => GameObject.Find (name).guiText;
	const string Continue = "Touch to Continue, Press Back to Exit the Game.";

	public GameTests () {
		// PlayerPrefs reads this file on every GetInt, so deleting it makes each key fall back to
		// its default.
		File.Delete ("PlayerPrefs.txt");
		New ();
	}

	static void New () {
		// Without this clear, the old objects would stay in the list ahead of the new ones, and
		// Find would return them.
		GameObject.all.Clear ();
		// Statics outlive the object list, so this flag has to be reset by hand.
		StartScreenScript.isStarted = false;
		Program.Build ();
	}

	static string Play (params string[] lines) {
		var output = new StringWriter ();
		Console.SetOut (output);
		// The trailing newline ends the last line. Play("") still gives one empty line, which runs
		// one frame with no input and sends Start to new scripts.
		Application.Run (new StringReader (string.Join ("\n", lines) + "\n"));
		return output.ToString ();
	}

	// Sends the ball along x from (x, y) to the nearest racket or wall.
	static string Throw (float x, float y, int score) {
		Score.score = score;
		Ball.transform.position = new Vector2 (x, y);
		Ball.GetComponent<Rigidbody2D> ().velocity = new Vector2 (x > 0 ? 5 : -5, 0);
		// Four frames at 5 units per second and 0.02 per frame move the ball 0.4 units.
		return Play ("4");
	}

	[Fact]
	public void StartScreenThenSpaceLaunches () {
		var shown = Play ("show");
		Assert.Equal (36, Text ("Score").fontSize);
		Assert.Contains ("Start (0.00, 0.00, 0.00)\n", shown);
		Assert.Contains ("TotalScore (0.00, 0.00, 0.00) hidden \"\"", shown);
		Assert.Contains ("Ins (0.00, 0.00, 0.00) \"Touch hand symbols to move the rackets up and down.\"", shown);
		// 5 split evenly over both axes gives 5/√2 ≈ 3.54 each.
		Assert.Contains ("Ball (0.00, 0.00, 0.00) v=(3.54, 3.54)", Play ("Space show"));
		Assert.False (GameObject.Find ("Start").GetComponent<SpriteRenderer> ().enabled);
	}

	[Fact]
	public void RacketsMoveByKeys () {
		// Keys on a line stay held for all its frames, but GetKeyDown is true only on the first,
		// because down is cleared after frame 0.
		Play ("10 W DownArrow", "3 W S UpArrow DownArrow", "2 JoystickButton3", "axis:-1");
		Assert.Equal (1.1, GameObject.Find ("RacketLeft").transform.position.y, 3);
		Assert.Equal (-.9, GameObject.Find ("RacketRight").transform.position.y, 3);
	}

	[Fact]
	public void HandSymbolsMoveBothRackets () {
		// With 108 pixels per unit, (852 − 960)/108 = −1 and (38 − 540)/108 ≈ −4.65.
		Assert.Contains ("T Position: (-1.00, -4.65, 0.00)\nT Position: UpArrow", Play ("click:852,38"));
		Play ("5 touch:1068,38", "click:960,300");
		Assert.Equal (-.4, GameObject.Find ("RacketLeft").transform.position.y, 3);
		Assert.Equal (-.4, GameObject.Find ("RacketRight").transform.position.y, 3);
	}

	[Fact]
	public void RacketReturnsBallAndTenthPointSpeedsUp () {
		Play ("");
		Throw (-7.5f, -.5f, 0);
		Assert.Equal ("(4.85, -1.21)", Velocity.ToString ());
		Throw (7.5f, .5f, 9);
		Assert.Equal ("(-4.85, 1.21)", Velocity.ToString ());
		Assert.Equal (5.75f, Ball.GetComponent<BallMove> ().speed);
		Assert.True (GameObject.Find ("RacketLeft").GetComponent<AudioSource> ().isPlaying);
		Assert.Equal ("Score: 10\nHigh Score: 10", Text ("Score").text);
	}

	[Fact]
	public void BestScoreIsKeptAcrossStarts () {
		Play ("");
		Score.highScore = 2;
		Assert.Contains ("GameCircle: achievement DEEP_PING_A_HS at 100", Throw (7.5f, 0, 2));
		Assert.Equal (3, Score.highScore);
		New ();
		Play ("");
		Assert.Equal ("Score: 0\nHigh Score: 3", Text ("Score").text);
	}

	[Fact]
	public void WallEndsTheRound () {
		Play ("");
		Ball.GetComponent<BallMove> ().speed = 8;
		Score.highScore = 7;
		Assert.Contains ("GameCircle: score 4 submitted to YOUR_LEADERBOARD_ID", Throw (-8, 2, 4));
		Assert.Equal ("(0.00, 0.00, 0.00) v=(0.00, 0.00)", Ball.transform.position + " v=" + Velocity);
		Assert.True (GameObject.Find ("WallLeft").GetComponent<AudioSource> ().isPlaying);
		Assert.True (GameObject.Find ("GameOver").GetComponent<SpriteRenderer> ().enabled);
		Assert.True (Text ("TotalScore").enabled);
		Assert.Equal ("Score : 4", Text ("TotalScore").text);
		Assert.Equal (Continue, Text ("Ins").text);
		Assert.Equal (5, Ball.GetComponent<BallMove> ().speed);
		Throw (-8, 2, 7);
		Assert.Equal ("New High Score : 7", Text ("TotalScore").text);
		// Escape stops the loop before the show line is read, so nothing is printed.
		Assert.Empty (Play ("Escape", "show"));
	}

	[Fact]
	public void NewRoundLaunchesAfterOneSecond () {
		Play ("Space");
		Throw (8, 2, 0);
		// 45 frames are 0.9 s at 0.02 s each; the 10 more frames below bring the total past one
		// second.
		Play ("Space", "45", "Space");
		Assert.False (GameObject.Find ("GameOver").GetComponent<SpriteRenderer> ().enabled);
		Assert.True (GameObject.Find ("Start").GetComponent<SpriteRenderer> ().enabled);
		Assert.Equal (Vector2.zero, Velocity);
		Play ("10", "Space");
		Assert.NotEqual (Vector2.zero, Velocity);
	}

	[Fact]
	public void PauseResumeAndExit () {
		Play ("Space", "10");
		var velocity = Velocity;
		var sound = Ball.GetComponent<AudioSource> ();
		sound.time = 1.5f;
		sound.Play ();
		Play ("Escape");
		Assert.Equal (Vector2.zero, Velocity);
		Assert.False (sound.isPlaying);
		Assert.Equal (Continue, Text ("Ins").text);
		// The pause token sends OnApplicationPause(true) to every script before its frame runs.
		Play ("pause");
		sound.time = 0;
		Play ("click:960,300");
		Assert.Equal (velocity, Velocity);
		Assert.Equal (1.5f, sound.time);
		Assert.True (sound.isPlaying);
		Assert.False (Text ("Ins").enabled);
		Play ("pause");
		Assert.Equal (Vector2.zero, Velocity);
		Assert.Empty (Play ("Escape", "show"));
	}

	[Fact]
	public void StartReachesGameCircleAndAnalytics () {
		// Drops the handlers of earlier tests' Score objects.
		typeof (AGSClient).GetField ("ServiceReadyEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue (null, null);
		Assert.Equal ("Service is ready\nAnalytics: screen App Started\n", Play (""));
	}
}
