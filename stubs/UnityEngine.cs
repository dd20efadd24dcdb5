// Stand-in for the engine: not the engine, just the members src/ calls and what a host needs to drive
// it (Engine.Frame runs one frame). It keeps the state the scripts set and does what they ask.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2(v.x, v.y); }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		/// <summary>
		/// Prints only x and y, with up to two decimals; Unity's ToString also prints z.
		/// </summary>
		public override string ToString () { return string.Format(System.Globalization.CultureInfo.InvariantCulture, "({0:0.##}, {1:0.##})", x, y); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color (float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
		public static Color white { get { return new Color(1, 1, 1); } }
		public static Color yellow { get { return new Color(1, 0.92f, 0.016f); } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public struct Bounds {
		public Vector3 center, size;
		public bool Contains (Vector3 p) {
			return System.Math.Abs(p.x - center.x) <= size.x / 2 && System.Math.Abs(p.y - center.y) <= size.y / 2 && System.Math.Abs(p.z - center.z) <= size.z / 2;
		}
	}

	public enum KeyCode { Escape }

	public class GameObject {
		public string name, tag = "Untagged";
		public readonly List<Component> components = new List<Component>();
		public Transform transform;
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		public bool activeSelf { get { return active; } }
		/// <summary>
		/// Deactivating sends no OnDisable here, unlike Unity. Activating does not call OnEnable at
		/// once, as Unity does; it is sent when the next Send pass reaches the object.
		/// </summary>
		public void SetActive (bool value) {
			if(!value) {
				foreach(Component c in components) {
					if(c is MonoBehaviour) ((MonoBehaviour) c).enableSent = false;
				}
			}
			active = value;
		}
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		public T GetComponent<T> () where T : Component {
			foreach(Component c in components) {
				if(c is T) return (T) c;
			}
			return null;
		}
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public void BroadcastMessage (string methodName) {
			foreach(Component c in components.ToArray()) {
				if(c is MonoBehaviour) ((MonoBehaviour) c).Call(methodName);
			}
		}
	}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody2D rigidbody2D { get { return GetComponent<Rigidbody2D>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		/// <summary>
		/// This only checks for null; Unity also treats a destroyed object as false.
		/// </summary>
		public static implicit operator bool (Component c) { return (object) c != null; }
	}

	public class Transform : Component {
		public Vector3 position;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal class Repeating { public string name; public float next, rate; }
		internal bool enableSent, started;
		internal readonly List<Repeating> invokes = new List<Repeating>();

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			invokes.Add(new Repeating { name = methodName, next = Time.time + time, rate = repeatRate });
		}
		public void CancelInvoke () {
			invokes.Clear();
		}
		internal void Call (string message, params object[] args) {
			MethodInfo m = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if(m != null) m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : args, null);
		}
	}

	public class Material { public Color color; }
	public class Font { public Material material = new Material(); }
	public class GUIText : Behaviour {
		public string text = "";
		public int fontSize;
		public Font font = new Font();
	}
	public class Camera : Behaviour {
		/// <summary>
		/// The aspect stays 0 until it is set here, whereas Unity derives it from the screen size.
		/// </summary>
		public float aspect, orthographicSize = 5;
		public Color backgroundColor;

		// The first enabled camera tagged MainCamera.
		public static Camera main {
			get {
				foreach(GameObject go in Engine.objects) {
					if(go.activeSelf && go.tag == "MainCamera" && go.camera && go.camera.enabled) return go.camera;
				}
				return null;
			}
		}
		// Orthographic: screen pixel p (y from the bottom) at p.z in front of the camera.
		public Vector3 ScreenToWorldPoint (Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x * 2 / Screen.width - 1) * orthographicSize * aspect, c.y + (p.y * 2 / Screen.height - 1) * orthographicSize, c.z + p.z);
		}
	}
	public class Light : Behaviour { public float intensity; public Color color; }
	public class SpriteRenderer : Behaviour { }
	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool (string name, bool value) { bools[name] = value; }
		public bool GetBool (string name) { bool value; return bools.TryGetValue(name, out value) && value; }
	}

	public class Collider : Behaviour {
		public Vector3 size;
		public Bounds bounds {
			get {
				Bounds b = new Bounds();
				if(enabled && gameObject.activeSelf) {
					b.center = transform.position;
					b.size = size;
				}
				return b;
			}
		}
	}
	public class BoxCollider : Collider { }
	public class Collider2D : Behaviour { }
	public class BoxCollider2D : Collider2D { public Vector2 size = new Vector2(1, 1); }
	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float gravityScale = 1;
	}
	public class Collision2D {
		public Collider2D collider;
		public GameObject gameObject;
	}

	public class GUIStyle { public int fontSize; }
	public class GUISkin {
		public GUIStyle button = new GUIStyle();
		public GUIStyle label = new GUIStyle();
	}

	public static class Screen {
		/// <summary>
		/// The screen size is fixed at 1280 by 720, where Unity reports the real window size.
		/// </summary>
		public static int width = 1280, height = 720;
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Input {
		public static Vector3 mousePosition;
		public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		static bool held;
		static int pressFrame = -1;

		// Host side: a press starts at screen pixel x, y (y from the bottom) and is held until Release.
		public static void Press (float x, float y) {
			mousePosition = new Vector3(x, y, 0);
			held = true;
			pressFrame = Engine.frameCount;
		}
		public static void Release () { held = false; }
		public static bool GetKey (KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// The button index is ignored, so every mouse button reads as the single held press.
		/// </summary>
		public static bool GetMouseButton (int button) { return held; }
		public static bool GetMouseButtonDown (int button) { return held && pressFrame == Engine.frameCount; }
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static int seed { set { rng = new System.Random(value); } }
		public static int Range (int min, int max) { return rng.Next(min, max); }
		public static float Range (float min, float max) { return min + (max - min) * rng.Next(0, 1000001) / 1000000f; }
	}

	public static class Debug {
		public static void Log (object message) { System.Console.WriteLine(message); }
		public static void LogWarning (object message) { System.Console.WriteLine("warning: " + message); }
	}

	public static class Application {
		public static bool isEditor, quit;
		/// <summary>
		/// This only sets a flag for the host loop; Unity closes the player.
		/// </summary>
		public static void Quit () { quit = true; }
	}

	public static class AudioListener {
		public static bool pause;
	}

	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		static string file;

		// Host side: names the file that Save writes, and reads what an earlier run saved there.
		public static void Load (string path) {
			file = path;
			if(!System.IO.File.Exists(path)) return;
			foreach(string line in System.IO.File.ReadAllLines(path)) {
				string[] kv = line.Split('=');
				ints[kv[0]] = int.Parse(kv[1]);
			}
		}
		public static bool HasKey (string key) { return ints.ContainsKey(key); }
		public static int GetInt (string key) { int value; ints.TryGetValue(key, out value); return value; }
		public static void SetInt (string key, int value) { ints[key] = value; }
		public static void DeleteAll () { ints.Clear(); }
		/// <summary>
		/// Nothing is written until Load has named a file; Unity stores prefs without a path.
		/// </summary>
		public static void Save () {
			if(file == null) return;
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> kv in ints) lines.Add(kv.Key + "=" + kv.Value);
			System.IO.File.WriteAllLines(file, lines);
		}
	}

	public static class GUI {
		public static GUISkin skin;
		// What OnGUI drew in the last frame, centres in screen pixels (y from the bottom) as a tap takes them.
		public static readonly List<string> drawn = new List<string>();

		static void Draw (string kind, Rect r, string text) {
			drawn.Add(kind + " \"" + text + "\" at " + new Vector3(r.x + r.width / 2, Screen.height - r.y - r.height / 2, 0));
		}
		public static void Box (Rect position, string text) { Draw("box", position, text); }
		public static void Label (Rect position, string text) { Draw("label", position, text); }
		public static bool Button (Rect position, string text) {
			Draw("button", position, text);
			// This returns true on the frame of the press, whereas Unity's GUI.Button fires on
			// release. The y coordinate is flipped because GUI rects measure from the top.
			return Input.GetMouseButtonDown(0) && position.Contains(new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y));
		}
	}

	public static class Social {
		public static readonly LocalUser localUser = new LocalUser();
		public static void ShowLeaderboardUI () { Debug.Log("sign-in stand-in: leaderboard UI asked for"); }
		public static void ShowAchievementsUI () { Debug.Log("sign-in stand-in: achievements UI asked for"); }
	}
	// Sign-in stand-in: there is no sign-in service on this machine, so every try fails.
	public class LocalUser {
		public void Authenticate (System.Action<bool> callback) { callback(false); }
	}

	// The frame loop and 2D physics of the stand-in; nothing of it is the engine's own API.
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static int frameCount;
		static float fixedTime;
		static HashSet<(GameObject, GameObject)> contacts = new HashSet<(GameObject, GameObject)>();

		// Forgets every object and the clocks (for tests).
		public static void Clear () {
			objects.Clear();
			contacts.Clear();
			Time.time = fixedTime = 0;
			Time.timeScale = 1;
			Input.Release();
			Input.keys.Clear();
			Application.quit = false;
		}

		// One frame of 1/60 s scaled time: OnEnable and Start, FixedUpdate with physics every 0.02 s, Update,
		// due invokes, OnGUI.
		public static void Frame () {
			GameObject[] all = objects.ToArray();
			float dt = Time.timeScale / 60f;
			Send(all, null);
			for(fixedTime += dt; fixedTime >= 0.02f - 1e-6f; fixedTime -= 0.02f) {
				Time.deltaTime = 0.02f;
				Send(all, "FixedUpdate");
				Step(all, 0.02f);
			}
			Time.deltaTime = dt;
			Time.time += dt;
			Send(all, "Update");
			foreach(GameObject go in all) {
				foreach(MonoBehaviour b in Behaviours(go)) {
					foreach(MonoBehaviour.Repeating r in b.invokes.ToArray()) {
						if(Time.time >= r.next) {
							r.next += r.rate;
							b.Call(r.name);
						}
					}
				}
			}
			GUI.drawn.Clear();
			Send(all, "OnGUI");
			frameCount++;
		}

		static List<MonoBehaviour> Behaviours (GameObject go) {
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach(Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if(b != null && b.enabled && go.activeSelf) list.Add(b);
			}
			return list;
		}

		static void Send (GameObject[] all, string message, params object[] args) {
			foreach(GameObject go in all) {
				foreach(MonoBehaviour b in Behaviours(go)) {
					if(!go.activeSelf) break;
					if(!b.enableSent) {
						b.enableSent = true;
						b.Call("OnEnable");
					}
					if(!b.started) {
						b.started = true;
						b.Call("Start");
					}
					if(message != null) b.Call(message, args);
				}
			}
		}

		static BoxCollider2D Box (GameObject go) {
			BoxCollider2D box = go.GetComponent<BoxCollider2D>();
			return go.activeSelf && box != null && box.enabled ? box : null;
		}

		// Bodies fall and move; an overlap with another box is pushed out along the shallower axis,
		// and its first step sends OnCollisionEnter2D to both.
		static void Step (GameObject[] all, float dt) {
			HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();
			foreach(GameObject go in all) {
				Rigidbody2D body = go.GetComponent<Rigidbody2D>();
				if(body == null || !go.activeSelf) continue;
				body.velocity.y += -9.81f * body.gravityScale * dt;
				Vector3 p = go.transform.position;
				p.x += body.velocity.x * dt;
				p.y += body.velocity.y * dt;
				BoxCollider2D box = Box(go);
				foreach(GameObject other in box == null ? new GameObject[0] : all) {
					BoxCollider2D otherBox = Box(other);
					if(other == go || otherBox == null) continue;
					Vector3 q = other.transform.position;
					float dx = (box.size.x + otherBox.size.x) / 2 - System.Math.Abs(p.x - q.x);
					float dy = (box.size.y + otherBox.size.y) / 2 - System.Math.Abs(p.y - q.y);
					if(dx < -1e-4f || dy < -1e-4f || ((dx <= 0 || dy <= 0) && !contacts.Contains((go, other)))) continue;
					touching.Add((go, other));
					if(dx > 0 && dy > 0) {
						if(dx < dy) {
							p.x += p.x >= q.x ? dx : -dx;
							body.velocity.x = 0;
						} else {
							p.y += p.y >= q.y ? dy : -dy;
							body.velocity.y = 0;
						}
					}
					go.transform.position = p;
					if(!contacts.Contains((go, other))) {
						Send(new GameObject[] { go }, "OnCollisionEnter2D", new Collision2D { collider = otherBox, gameObject = other });
						Send(new GameObject[] { other }, "OnCollisionEnter2D", new Collision2D { collider = box, gameObject = go });
						p = go.transform.position;
					}
				}
				go.transform.position = p;
			}
			contacts = touching;
		}
	}
}
