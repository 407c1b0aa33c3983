// A stand-in for the Unity engine, not Unity's code: only the UnityEngine members that
// PiojoGoool's scripts call, and the smallest frame loop that runs them, with the console as the screen.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public struct Vector2 {
		public float x, y;
		public static Vector2 zero;

		public Vector2 (float x, float y) {
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public static Vector3 up = new Vector3(0, 1, 0), right = new Vector3(1, 0, 0);

		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return a + -b; }
		public static Vector3 operator - (Vector3 a) { return a * -1; }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * t; }
	}

	public struct Quaternion {
	}

	public struct Rect {
		public float x, y, width, height;

		public Rect (float x, float y, float width, float height) {
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains (Vector2 p) { return p.x >= x && p.x < x + width && p.y >= y && p.y < y + height; }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public enum KeyCode { A, S, Escape }

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Mathf {
		public static float Sign (float f) { return f >= 0 ? 1 : -1; }
	}

	public static class Random {
		public static System.Random random = new System.Random();

		public static int Range (int min, int max) { return random.Next(min, max); }
	}

	public static class Time {
		/// <summary>
		/// Fixed at a thirtieth of a second, unlike Unity, where it is the measured length of the
		/// last frame.
		/// </summary>
		public const float deltaTime = 1 / 30f;

		public static float time { get { return Engine.frame * deltaTime; } }
	}

	public static class Screen {
		public const int width = 1280, height = 720;
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine(message); }
	}

	public static class Input {
		public static Touch[] touches { get { return Engine.touches; } }
		public static int touchCount { get { return touches.Length; } }

		public static Touch GetTouch (int index) { return touches[index]; }
		public static bool GetKeyDown (KeyCode key) { return Engine.key == key; }
	}

	public static class Application {
		public static void LoadLevel (string name) { LoadLevel(Engine.levels.FindIndex(l => l.name == name)); }
		public static void LoadLevel (int index) { Engine.next = index; }
	}

	public static class PlayerPrefs {
		static string file = "PlayerPrefs.txt";
		static Dictionary<string, int> prefs;

		public static string path { set { file = value; prefs = null; } }

		static Dictionary<string, int> Prefs () {
			// Values live in a key=value text file, read once and cached until path is set; Unity
			// keeps them in platform storage.
			return prefs ??= File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
		}

		public static int GetInt (string key) { int value; Prefs().TryGetValue(key, out value); return value; }
		public static void SetInt (string key, int value) { Prefs()[key] = value; }
		public static void Save () { File.WriteAllLines(file, Prefs().Select(p => p.Key + "=" + p.Value)); }
	}

	public class Object {
		public string name;
		internal bool destroyed;

		static bool Gone (Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator == (Object a, Object b) { return Gone(a) ? Gone(b) : ReferenceEquals(a, b); }
		public static bool operator != (Object a, Object b) { return !(a == b); }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			// Copies this object's components but no child objects, unlike Unity, which clones the
			// whole hierarchy.
			GameObject o = (GameObject)original, g = new GameObject(o.name + "(Clone)") { tag = o.tag };
			g.components = o.components.Select(c => (Component)c.MemberwiseClone()).ToList();
			g.components.ForEach(c => c.gameObject = g);
			g.transform = g.GetComponent<Transform>();
			g.transform.position = position;
			g.transform.rotation = rotation;
			Engine.scene.Add(g);
			g.Send("Awake");
			return g;
		}

		public static void Destroy (Object obj, float t) {
			// Marks only the object passed, so a destroyed GameObject's components and children
			// still compare unequal to null here, unlike Unity.
			Engine.At(t, () => { obj.destroyed = true; Engine.scene.Remove(obj as GameObject); });
		}

		public static T FindObjectOfType<T> () where T : Object { return FindObjectsOfType(typeof(T)).FirstOrDefault() as T; }

		public static Object[] FindObjectsOfType (Type type) {
			Object[] found = Engine.Components().Where(type.IsInstanceOfType).ToArray();
			Array typed = Array.CreateInstance(type, found.Length);
			found.CopyTo(typed, 0);
			return (Object[])typed;
		}
	}

	public class GameObject : Object {
		public string tag;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
		}

		public T AddComponent<T> () where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T>().FirstOrDefault(); }

		internal void Send (string message, params object[] args) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) b.Call(message, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject;

		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }

		public T GetComponentInChildren<T> () where T : Component {
			return GetComponent<T>() ?? Engine.scene.Where(g => g.transform.parent == transform)
				.Select(g => g.transform.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}
	}

	public class Transform : Component {
		/// <summary>
		/// Position is a plain field: moving a parent does not move its children, unlike Unity.
		/// </summary>
		public Vector3 position, localScale, eulerAngles;
		public Quaternion rotation;
		public Transform parent;

		public void Rotate (Vector3 eulers) { eulerAngles = eulerAngles + eulers; }
	}

	public class Rigidbody : Component {
		/// <summary>
		/// Only holds flags; the stub moves no body, so gravity and kinematic settings change
		/// nothing, unlike Unity's physics.
		/// </summary>
		public bool useGravity = true, isKinematic;
	}

	// A box: its centre is the transform's position.
	public class Collider : Component {
		public Vector3 size;
		public bool isTrigger;
	}

	public class Collision {
		public Rigidbody rigidbody;
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class GUITexture : Behaviour {
		public Rect pixelInset;
	}

	public class Animator : Behaviour {
		/// <summary>
		/// Prints the trigger name instead of driving an animation state machine as Unity does.
		/// </summary>
		public void SetTrigger (string name) { Console.WriteLine(gameObject.name + " animation: " + name); }
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		/// <summary>
		/// Takes a Vector2 where Unity takes a Vector3, and only prints the clip name.
		/// </summary>
		public static void PlayClipAtPoint (AudioClip clip, Vector2 position, float volume) { Console.WriteLine("sound: " + clip.name); }
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal void Call (string message, params object[] args) {
			GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}

		public void Invoke (string method, float time) { Engine.At(time, () => Call(method)); }

		public void StartCoroutine (IEnumerator routine) {
			// Only WaitForSeconds delays; any other yielded value, null included, gets a
			// zero-second timer that can run in the same frame, where Unity waits for the next
			// one.
			if (routine.MoveNext()) Engine.At(routine.Current is WaitForSeconds w ? w.seconds : 0, () => StartCoroutine(routine));
		}
	}

	public class GUIStyle {
		public int fontSize;
	}

	public class GUISkin {
		public GUIStyle label = new GUIStyle();
		public GUIStyle[] customStyles;
	}

	public static class GUI {
		public static GUISkin skin;

		public static void Label (Rect position, string text, GUIStyle style = null) { Engine.drawn.Add(text); }

		public static bool Button (Rect position, string text) {
			Engine.drawn.Add("[" + text + "]");
			return Engine.click.HasValue && position.Contains(Engine.click.Value);
		}
	}

	// The host's side: the levels, one frame's input, and the frame loop.
	public static class Engine {
		public static List<(string name, Func<GameObject[]> build)> levels = new List<(string, Func<GameObject[]>)>();
		public static Vector2? click;
		public static KeyCode? key;
		public static Touch[] touches = { };
		internal static int frame, next = -1;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<string> drawn = new List<string>();
		static List<(float at, Action run)> timers = new List<(float, Action)>();
		static HashSet<(Collider, Rigidbody)> inside = new HashSet<(Collider, Rigidbody)>();
		static string shown = "";

		internal static IEnumerable<Component> Components () { return scene.SelectMany(g => g.components).ToList(); }

		internal static void At (float seconds, Action run) { timers.Add((Time.time + seconds, run)); }

		public static void Frame () {
			frame++;
			Physics();
			List<MonoBehaviour> live = Components().OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in live.Where(b => !b.started)) {
				b.started = true;
				b.Call("Start");
			}
			live.ForEach(b => b.Call("Update"));
			List<(float at, Action run)> due = timers.FindAll(t => t.at <= Time.time);
			timers.RemoveAll(t => t.at <= Time.time);
			due.ForEach(t => t.run());
			drawn.Clear();
			foreach (MonoBehaviour b in Components().OfType<MonoBehaviour>()) b.Call("OnGUI");
			IEnumerable<GUITexture> textures = Components().OfType<GUITexture>().Where(t => t.enabled);
			string screen = string.Join(" | ", drawn.Concat(textures.Select(t => t.gameObject.name)));
			if (screen != shown) Console.WriteLine("screen: " + (shown = screen));
			if (next >= 0) Load();
			click = null;
			key = null;
			touches = new Touch[0];
		}

		static void Physics () {
			List<Collider> colliders = Components().OfType<Collider>().ToList();
			foreach (Rigidbody r in Components().OfType<Rigidbody>()) {
				foreach (Collider c in colliders) {
					Vector3 d = r.transform.position - c.transform.position;
					if (Math.Abs(d.x) * 2 > c.size.x || Math.Abs(d.y) * 2 > c.size.y || Math.Abs(d.z) * 2 > c.size.z) {
						inside.Remove((c, r));
					} else if (inside.Add((c, r))) {
						// Trigger entry goes only to the rigidbody's object and collision only to
						// the collider's object, while Unity sends both messages to both objects.
						if (c.isTrigger) r.gameObject.Send("OnTriggerEnter", c);
						else c.gameObject.Send("OnCollisionEnter", new Collision { rigidbody = r });
					}
				}
			}
		}

		static void Load () {
			Console.WriteLine("level: " + levels[next].name);
			timers.Clear();
			inside.Clear();
			scene = levels[next].build().ToList();
			next = -1;
			scene.ForEach(g => g.Send("Awake"));
		}
	}
}
