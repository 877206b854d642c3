// Stand-in for the Unity engine: not the engine, only the types and members that the scripts in src/ and
// the start call, a frame loop driven by lines of standard input, a plain box physics and a text view of
// the objects. No renderer, no sound device. The input format is in README.md.
using System.Collections;
using System.Globalization;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { None, Space, Escape, W, S, UpArrow, DownArrow, JoystickButton0, JoystickButton1, JoystickButton3 }

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero => new Vector2 (0, 0);
		public static Vector2 one => new Vector2 (1, 1);
		public Vector2 normalized { get { float m = MathF.Sqrt (x * x + y * y); return m > 0 ? new Vector2 (x / m, y / m) : zero; } }
		public static Vector2 operator * (Vector2 v, float f) => new Vector2 (v.x * f, v.y * f);
		public static implicit operator Vector3 (Vector2 v) => new Vector3 (v.x, v.y, 0);
		public static implicit operator Vector2 (Vector3 v) => new Vector2 (v.x, v.y);
		public override string ToString () => $"({x:F2}, {y:F2})";
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public override string ToString () => $"({x:F2}, {y:F2}, {z:F2})";
	}

	public static class Mathf {
		public static int Min (int a, int b) => Math.Min (a, b);
	}

	public static class Screen {
		public static int width = 1920, height = 1080;
	}

	public static class Debug {
		public static void Log (object message) => Console.WriteLine (message);
	}

	public class GameObject {
		// Every object, in the order the start made them.
		public static List<GameObject> all = new ();
		public string name;
		public List<Component> components = new ();
		public Transform transform;
		public GameObject (string name) { this.name = name; transform = AddComponent<Transform> (); all.Add (this); }
		public static GameObject Find (string name) => all.Find (o => o.name == name);
		internal static List<T> All<T> () => all.SelectMany (o => o.components.OfType<T> ()).ToList ();
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();
		public GUIText guiText => GetComponent<GUIText> ();
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public GUIText guiText => gameObject.guiText;
		public Rigidbody2D rigidbody2D => GetComponent<Rigidbody2D> ();
		public T GetComponent<T> () where T : Component => gameObject.GetComponent<T> ();
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;
		List<IEnumerator> routines = new ();
		public void StartCoroutine (IEnumerator routine) { if (routine.MoveNext ()) routines.Add (routine); }
		internal void StepCoroutines () => routines.RemoveAll (r => !(r.Current is WaitForSeconds w && w.steps-- > 0) && !r.MoveNext ());
		// Sends an engine message (Start, Update, ...) to the script where it has that method.
		internal void Send (string message, params object[] args) =>
			GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}

	public class WaitForSeconds {
		internal int steps;
		public WaitForSeconds (float seconds) { steps = (int) MathF.Round (seconds / Application.step); }
	}

	public class Transform : Component {
		public Vector3 position, localScale = new Vector3 (1, 1, 1);
		public void Translate (Vector3 v) => position = new Vector3 (position.x + v.x, position.y + v.y, position.z + v.z);
	}

	public class Renderer : Behaviour { }
	public class SpriteRenderer : Renderer { }

	public class GUIText : Behaviour {
		public string text;
		public int fontSize;
	}

	public class AudioSource : Behaviour {
		public bool isPlaying;
		public float time;
		public void Play () => isPlaying = true;
		public void Pause () => isPlaying = false;
	}

	public class Rigidbody2D : Component {
		public Vector2 velocity;
	}

	public class Collider2D : Behaviour { }

	public class BoxCollider2D : Collider2D {
		public Vector2 size;
		internal Vector2 extent => new Vector2 (size.x * transform.localScale.x, size.y * transform.localScale.y);
		// Whether this box overlaps a box of extent e centred on p.
		internal bool Overlaps (Vector3 p, Vector2 e) =>
			MathF.Abs (p.x - transform.position.x) * 2 < extent.x + e.x && MathF.Abs (p.y - transform.position.y) * 2 < extent.y + e.y;
	}

	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject => collider.gameObject;
		public Transform transform => collider.transform;
	}

	public struct RaycastHit2D {
		public Collider2D collider;
	}

	public static class Physics2D {
		// Only a zero direction is used: the hit is the box under the point.
		public static RaycastHit2D Raycast (Vector2 origin, Vector2 direction) {
			return new RaycastHit2D { collider = GameObject.All<BoxCollider2D> ().Find (b => b.Overlaps (origin, Vector2.zero)) };
		}

		// Moves each body by its velocity; a body that comes to overlap a box goes back, is reflected on
		// the axis that it came in on, and its scripts get OnCollisionEnter2D.
		internal static void Step () {
			foreach (var body in GameObject.All<Rigidbody2D> ()) {
				var t = body.transform; var from = t.position; var v = body.velocity;
				var box = body.GetComponent<BoxCollider2D> (); var e = box.extent;
				t.position = new Vector3 (from.x + v.x * Application.step, from.y + v.y * Application.step, from.z);
				var other = GameObject.All<BoxCollider2D> ().Find (b => b != box && b.Overlaps (t.position, e) && !b.Overlaps (from, e));
				if (other == null) continue;
				t.position = from;
				bool onX = !other.Overlaps (new Vector3 (from.x, other.transform.position.y, 0), e);
				body.velocity = onX ? new Vector2 (-v.x, v.y) : new Vector2 (v.x, -v.y);
				foreach (var s in body.gameObject.components.OfType<MonoBehaviour> ().ToList ())
					s.Send ("OnCollisionEnter2D", new Collision2D { collider = other });
			}
		}
	}

	public class Camera {
		public static Camera main = new Camera ();
		// Orthographic, centred on (0, 0), 5 units from the centre to the top.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			float unit = Screen.height / 10f;
			return new Vector3 ((p.x - Screen.width / 2f) / unit, (p.y - Screen.height / 2f) / unit, 0);
		}
	}

	public struct Touch {
		public Vector2 position;
	}

	public static class Input {
		internal static HashSet<KeyCode> held = new (), down = new ();
		internal static bool click;
		internal static float vertical;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static bool GetKey (KeyCode key) => held.Contains (key);
		public static bool GetKeyDown (KeyCode key) => down.Contains (key);
		public static bool GetMouseButtonDown (int button) => button == 0 && click;
		public static float GetAxis (string axis) => axis == "Vertical" ? vertical : 0;

		// Sets what a line of input holds: key names, click:X,Y, touch:X,Y, axis:V.
		internal static void Set (List<string> tokens) {
			held.Clear (); down.Clear (); click = false; vertical = 0; touches = new Touch[0];
			foreach (var w in tokens) {
				var p = w.Split (':', ',');
				if (Enum.TryParse (w, out KeyCode key)) { held.Add (key); down.Add (key); }
				else if (p[0] == "axis") vertical = float.Parse (p[1]);
				else if (p.Length == 3) {
					var at = new Vector3 (float.Parse (p[1]), float.Parse (p[2]), 0);
					if (p[0] == "click") { click = true; mousePosition = at; }
					else touches = new[] { new Touch { position = at } };
				}
			}
		}
	}

	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, int> Read () => File.Exists (file)
			? File.ReadAllLines (file).Select (l => l.Split ('=')).ToDictionary (p => p[0], p => int.Parse (p[1])) : new ();
		public static int GetInt (string key, int value) => Read ().GetValueOrDefault (key, value);
		public static void SetInt (string key, int value) {
			var prefs = Read ();
			prefs[key] = value;
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
		// SetInt writes the file at once.
		public static void Save () { }
	}

	public static class Application {
		public const float step = 0.02f;
		static bool quit;
		public static void Quit () => quit = true;

		// The frame loop: one line of input for [N] frames, until the input ends or the game quits;
		// then every script gets OnDestroy.
		public static void Run (TextReader input) {
			CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
			quit = false;
			for (string line; !quit && (line = input.ReadLine ()) != null;) {
				var tokens = line.Split (' ', StringSplitOptions.RemoveEmptyEntries).ToList ();
				int frames;
				if (tokens.Count > 0 && int.TryParse (tokens[0], out frames)) tokens.RemoveAt (0); else frames = 1;
				Input.Set (tokens);
				if (tokens.Contains ("pause")) foreach (var s in GameObject.All<MonoBehaviour> ()) s.Send ("OnApplicationPause", true);
				for (int i = 0; i < frames && !quit; i++) {
					Frame ();
					if (i > 0) continue;
					if (tokens.Contains ("show")) Show ();
					Input.down.Clear ();
					Input.click = false;
				}
			}
			foreach (var s in GameObject.All<MonoBehaviour> ()) s.Send ("OnDestroy");
		}

		static void Frame () {
			var scripts = GameObject.All<MonoBehaviour> ();
			foreach (var s in scripts.Where (s => !s.started)) { s.started = true; s.Send ("Start"); }
			foreach (var s in scripts) s.Send ("FixedUpdate");
			Physics2D.Step ();
			foreach (var s in scripts) s.Send ("Update");
			foreach (var s in scripts) s.StepCoroutines ();
		}

		// One line per object: name, position, hidden, "text", v=velocity, playing.
		static void Show () {
			foreach (var o in GameObject.all) {
				var line = o.name + " " + o.transform.position;
				if (o.components.Any (c => (c is Renderer || c is GUIText) && !((Behaviour) c).enabled)) line += " hidden";
				if (o.guiText != null) line += " \"" + o.guiText.text?.Replace ("\n", "\\n") + "\"";
				if (o.GetComponent<Rigidbody2D> () is Rigidbody2D body) line += " v=" + body.velocity;
				if (o.GetComponent<AudioSource> () is { isPlaying: true }) line += " playing";
				Console.WriteLine (line);
			}
		}
	}
}
