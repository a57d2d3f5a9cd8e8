// Stand-in for the Unity engine: the members that the game's scripts use, and the engine's part that they rely on:
// frames at a fixed step with Start, Update and coroutines, input set for one frame, 2D and 3D box overlaps,
// audio that plays for its clip's length, PlayerPrefs and scene loading. Player is the host's side of it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum KeyCode { None, Space, Escape }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator *(Vector2 v, float k) => new Vector2(v.x * k, v.y * k);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 v, float k) => new Vector3(v.x * k, v.y * k, v.z * k);
		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	/// <summary>Only the turn about z, in degrees: all that the game's 2D scenes turn.</summary>
	public struct Quaternion { public float z; }

	public class Object {
		public string name;
		internal bool gone;
		public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.gone;
		public static bool operator ==(Object a, Object b) => a ? ReferenceEquals(a, b) : !b;
		public static bool operator !=(Object a, Object b) => !(a == b);

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			// Unity calls Awake on the copy at once, while this stub never calls Awake.
			var copy = ((GameObject)original).Clone(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy;
		}

		/// <summary>Takes the object out at the end of the frame.</summary>
		public static void Destroy(Object o) => Player.doomed.Add(o);
	}

	public class GameObject : Object {
		internal List<Component> parts = new List<Component>();
		public bool activeSelf { get; internal set; } = true;
		public string tag = "Untagged";
		public Transform transform;

		public GameObject(string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Player.roots.Add(this);
		}

		public bool activeInHierarchy => activeSelf && !gone && (transform.parent ? transform.parent.gameObject.activeInHierarchy : Player.roots.Contains(this));
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Renderer renderer => GetComponent<Renderer>();
		/// <summary>
		/// Only the flag changes here; Unity also calls OnEnable or OnDisable.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;
		public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();
		public T[] GetComponents<T>() => parts.OfType<T>().ToArray();

		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			parts.Add(c);
			return c;
		}

		/// <summary>Calls the method of that name, public or not, on each of the object's scripts.</summary>
		public void SendMessage(string method, object arg = null) {
			// A message that no script takes is dropped silently, where Unity by default logs an
			// error.
			foreach (var c in parts.ToArray()) Player.Call(c, method, arg);
		}

		/// <summary>The active object whose path ends with this one, as "a/b".</summary>
		public static GameObject Find(string path) => Player.Active().FirstOrDefault(g => ("/" + Player.PathOf(g)).EndsWith("/" + path));

		internal GameObject Clone(Transform parent) {
			// The copy keeps the original's name, unlike Unity, which adds "(Clone)".
			var copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
			if (parent) copy.transform.parent = parent;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.angle = transform.angle;
			foreach (var c in parts.Where(c => !(c is Transform))) {
				// Fields are copied as they are, so a field pointing into the original's tree
				// still points there; Unity remaps such references to the copy.
				var part = c.Copy();
				part.gameObject = copy;
				copy.parts.Add(part);
			}
			foreach (var child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
			return copy;
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public bool enabled = true;
		internal bool started;
		public Transform transform => gameObject.transform;
		public string tag => gameObject.tag;
		public AudioSource audio => GetComponent<AudioSource>();
		public Collider2D collider2D => GetComponent<Collider2D>();
		public Renderer renderer => GetComponent<Renderer>();
		public T GetComponent<T>() => gameObject.GetComponent<T>();
		public void SendMessage(string method, object arg = null) => gameObject.SendMessage(method, arg);
		internal Component Copy() { var c = (Component)MemberwiseClone(); c.started = false; return c; }
	}

	public class MonoBehaviour : Component {
		public void StartCoroutine(IEnumerator routine) => Player.Resume(this, routine);
	}

	public class Transform : Component {
		Transform up;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		/// <summary>The turn about z, in degrees, against the parent.</summary>
		public float angle;

		/// <summary>Setting a parent keeps the world position.</summary>
		public Transform parent {
			get => up;
			set {
				var at = position;
				float turn = rotation.z;
				if (up) up.children.Remove(this); else Player.roots.Remove(gameObject);
				up = value;
				if (up) up.children.Add(this); else Player.roots.Add(gameObject);
				position = at;
				rotation = new Quaternion { z = turn };
			}
		}

		public Vector3 position {
			get => up ? up.position + Turn(localPosition, up.rotation.z) : localPosition;
			set => localPosition = up ? Turn(value - up.position, -up.rotation.z) : value;
		}

		public Quaternion rotation {
			get => new Quaternion { z = (up ? up.rotation.z : 0) + angle };
			set => angle = value.z - (up ? up.rotation.z : 0);
		}

		public void Translate(Vector3 by) => position = position + Turn(by, rotation.z);

		static Vector3 Turn(Vector3 v, float degrees) {
			double r = degrees * Math.PI / 180, c = Math.Cos(r), s = Math.Sin(r);
			return new Vector3((float)(v.x * c - v.y * s), (float)(v.x * s + v.y * c), v.z);
		}
	}

	/// <summary>An axis-aligned box around the object's world position; a 2D one ignores z.</summary>
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		internal bool Overlaps(Collider o, bool flat) {
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) * 2 < size.x + o.size.x && Math.Abs(a.y - b.y) * 2 < size.y + o.size.y
				&& (flat || Math.Abs(a.z - b.z) * 2 < size.z + o.size.z);
		}

		internal bool Holds(Vector2 p) {
			var a = transform.position;
			return Math.Abs(a.x - p.x) * 2 <= size.x && Math.Abs(a.y - p.y) * 2 <= size.y;
		}
	}
	public class BoxCollider : Collider { }
	public class Collider2D : Collider { }
	public class BoxCollider2D : Collider2D { }

	public class Renderer : Component { }
	public class Sprite : Object { }
	public class SpriteRenderer : Renderer { public Sprite sprite; }
	public class TextMesh : Component { public string text; }

	public class AudioClip : Object {
		public float length;
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream) =>
			new AudioClip { name = name, length = (float)lengthSamples / frequency };
	}

	/// <summary>Plays its clip for the clip's length; Play after Pause goes on where it stopped.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		float end, pausedAt;
		bool on;
		public bool isPlaying => on && Time.time < end;

		public void Play() {
			end = Time.time + (clip ? clip.length : 0) - (isPlaying ? 0 : pausedAt);
			pausedAt = 0;
			on = true;
			Console.WriteLine("play " + (clip ? clip.name : "nothing"));
		}

		public void Pause() {
			if (isPlaying) { pausedAt = clip.length - (end - Time.time); on = false; }
		}

		public void Stop() { on = false; pausedAt = 0; }
	}

	public class Camera : Component {
		public static Camera main = new Camera();
		public bool orthographic = true;
		/// <summary>The screen and the world share x and y.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 p) => p;
	}

	public struct Touch { public TouchPhase phase; public Vector2 position; }

	public static class Input {
		internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static bool mouseDown, mouseUp;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int i) => touches[i];
		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		/// <summary>
		/// The button number is ignored, so every button reads the one state that Player.Click
		/// sets.
		/// </summary>
		public static bool GetMouseButtonDown(int button) => mouseDown;
		public static bool GetMouseButtonUp(int button) => mouseUp;
	}

	public static class Physics2D {
		/// <summary>The active, enabled 2D box under the point, the one nearest the camera where several are.</summary>
		public static Collider2D OverlapPoint(Vector2 p) => Player.Active().SelectMany(g => g.GetComponents<Collider2D>())
			.Where(c => c.enabled && c.Holds(p)).OrderBy(c => c.transform.position.z).FirstOrDefault();
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		/// <summary>
		/// Nothing in this stub reads timeScale, so frames keep their 0.02 s step; in Unity it
		/// scales time and deltaTime.
		/// </summary>
		public static float timeScale = 1;
	}

	public static class Random {
		static System.Random dice = new System.Random();
		public static int Range(int min, int max) => dice.Next(min, max);
		public static float Range(float min, float max) => min + (float)dice.NextDouble() * (max - min);
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>Done by the next frame.</summary>
	public class ResourceRequest { public Object asset; }

	public static class Resources {
		public static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static ResourceRequest LoadAsync(string path) => new ResourceRequest { asset = assets.GetValueOrDefault(path) };
		public static void UnloadUnusedAssets() { }
	}

	public static class StaticBatchingUtility { public static void Combine(GameObject root) { } }

	public static class PlayerPrefs {
		/// <summary>
		/// Prefs live in memory only and are cleared by Player.Reset, while Unity keeps them
		/// between runs.
		/// </summary>
		internal static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) => ints.GetValueOrDefault(key);
		public static void SetInt(string key, int value) => ints[key] = value;
		public static bool HasKey(string key) => ints.ContainsKey(key);
	}

	public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

	public static class Application {
		public static int loadedLevel { get; internal set; }

		/// <summary>The scene is built once the frame is over.</summary>
		public static void LoadLevel(string name) {
			Console.WriteLine("LoadLevel " + name);
			Player.next = name;
		}

		public static void LoadLevel(int index) => LoadLevel(Player.scenes[index].name);
		public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);

		public static void Quit() {
			Console.WriteLine("Quit");
			Player.quit = true;
		}
	}

	/// <summary>The host's side: it registers the scenes in build order, loads one, and runs the frames.</summary>
	public static class Player {
		public const float Step = 0.02f;
		public static List<(string name, Action build)> scenes = new List<(string, Action)>();
		public static List<GameObject> roots = new List<GameObject>();
		public static bool quit;
		internal static string next;
		internal static List<Object> doomed = new List<Object>();
		static long frame;
		static List<(MonoBehaviour owner, IEnumerator routine, long frame, float until)> routines = new List<(MonoBehaviour, IEnumerator, long, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>A new run: time from zero, no saved prefs.</summary>
		public static void Reset() {
			frame = 0;
			quit = false;
			PlayerPrefs.ints.Clear();
		}

		public static void Load(string name) {
			var scene = scenes.First(s => s.name == name);
			next = null;
			Bury(roots.ToArray());
			roots.Clear();
			routines.Clear();
			touching.Clear();
			Application.loadedLevel = scenes.IndexOf(scene);
			scene.build();
		}

		public static IEnumerable<GameObject> Active() => Tree(roots.Where(g => g.activeSelf).ToArray(), true);

		static IEnumerable<GameObject> Tree(IEnumerable<GameObject> from, bool activeOnly = false) {
			foreach (var g in from) {
				yield return g;
				foreach (var c in Tree(g.transform.children.Select(t => t.gameObject).Where(c => !activeOnly || c.activeSelf).ToArray(), activeOnly)) yield return c;
			}
		}

		public static string PathOf(GameObject g) => g.transform.parent ? PathOf(g.transform.parent.gameObject) + "/" + g.name : g.name;

		public static void Frame() {
			Time.time = (float)(frame * (double)Step);
			Time.deltaTime = Step;
			var live = Active().ToList();
			var scripts = live.SelectMany(g => g.parts.OfType<MonoBehaviour>()).ToList();
			// Start runs even for a disabled script, unlike Unity.
			foreach (var s in scripts.Where(s => !s.started)) { s.started = true; Call(s, "Start"); }
			Triggers(live.SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToList());
			// Only OnMouseDown is sent; Unity also sends OnMouseUp, OnMouseUpAsButton and the
			// other mouse messages.
			if (Input.mouseDown) Physics2D.OverlapPoint(Input.mousePosition)?.SendMessage("OnMouseDown");
			// Update runs even when a script's enabled is false, which Unity skips.
			foreach (var s in scripts.Where(s => s.gameObject.activeInHierarchy)) Call(s, "Update");
			foreach (var r in routines.ToArray()) {
				// A routine here stops only when its owner is destroyed; Unity also stops it when
				// the object is deactivated.
				if (!r.owner) routines.Remove(r);
				else if (frame > r.frame && Time.time >= r.until) { routines.Remove(r); Resume(r.owner, r.routine); }
			}
			foreach (var o in doomed) Remove(o);
			doomed.Clear();
			Input.down.Clear();
			Input.up.Clear();
			Input.mouseDown = Input.mouseUp = false;
			Input.touches = new Touch[0];
			frame++;
			if (next != null) Load(next);
		}

		public static void Wait(float seconds) {
			for (int i = 0; i < Math.Round(seconds / Step); i++) Frame();
		}

		/// <summary>The mouse button goes down in one frame and up in the next.</summary>
		public static void Click(float x, float y) {
			Input.mousePosition = new Vector3(x, y, 0);
			Input.mouseDown = true;
			Frame();
			Input.mouseUp = true;
			Frame();
		}

		public static void Key(KeyCode key) {
			Input.down.Add(key);
			Frame();
			Input.up.Add(key);
			Frame();
		}

		/// <summary>A touch begins at each x, y pair, all in one frame.</summary>
		public static void Touch(params float[] xy) {
			Input.touches = Enumerable.Range(0, xy.Length / 2).Select(i => new Touch { phase = TouchPhase.Began, position = new Vector2(xy[2 * i], xy[2 * i + 1]) }).ToArray();
			Frame();
		}

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) {
			try {
				if (!routine.MoveNext()) return;
			} catch (Exception e) { Console.WriteLine("Exception: " + e); return; }
			// Any other yielded value waits one frame. A yielded IEnumerator is not run, where
			// Unity waits for it as a nested coroutine.
			float until = routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
			routines.Add((owner, routine, frame, until));
		}

		/// <summary>Each pair of overlapping boxes of which one is a trigger: Enter, Stay and Exit for 3D, Stay2D for 2D.</summary>
		static void Triggers(List<Collider> boxes) {
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < boxes.Count; i++) {
				if (!boxes[i].isTrigger) continue;
				for (int j = 0; j < boxes.Count; j++) {
					Collider a = boxes[i], b = boxes[j];
					bool flat = a is Collider2D;
					if (j == i || flat != b is Collider2D || (b.isTrigger && j < i) || !a.Overlaps(b, flat)) continue;
					// No Rigidbody is needed here, and 2D pairs never get the OnTriggerEnter2D and
					// OnTriggerExit2D that Unity sends.
					string message = flat ? "OnTriggerStay2D" : touching.Contains((a, b)) ? "OnTriggerStay" : "OnTriggerEnter";
					a.SendMessage(message, b);
					b.SendMessage(message, a);
					now.Add((a, b));
				}
			}
			foreach (var (a, b) in touching.Where(p => !now.Contains(p) && p.Item1 && p.Item2)) {
				a.SendMessage("OnTriggerExit", b);
				b.SendMessage("OnTriggerExit", a);
			}
			touching = now;
		}

		static void Remove(Object o) {
			if (o is Component c) { c.gameObject.parts.Remove(c); c.gone = true; return; }
			var g = (GameObject)o;
			if (g.transform.parent) g.transform.parent.children.Remove(g.transform); else roots.Remove(g);
			Bury(new[] { g });
		}

		static void Bury(GameObject[] from) {
			foreach (var g in Tree(from)) {
				g.gone = true;
				g.parts.ForEach(c => c.gone = true);
			}
		}

		/// <summary>Calls a script's method by name, as the engine sends its messages; an exception is logged, as the console does.</summary>
		internal static void Call(Component c, string name, object arg = null) {
			if (!(c is MonoBehaviour) || !c) return;
			var key = (c.GetType(), name);
			if (!methods.TryGetValue(key, out var m)) methods[key] = m = key.Item1.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			if (m == null) return;
			try {
				// A Start written as an IEnumerator is only called, so its body never runs; Unity
				// runs it as a coroutine.
				m.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
			} catch (Exception e) { Console.WriteLine("Exception: " + e); }
		}
	}

}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser { void Authenticate(Action<bool> callback); }

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ReportProgress(string achievement, double progress, Action<bool> callback);
		void ShowLeaderboardUI();
	}
}

namespace UnityEngine {
	/// <summary>Hands each call to the active platform, which a plug-in's Activate sets.</summary>
	public static class Social {
		public static SocialPlatforms.ISocialPlatform Active;
		public static SocialPlatforms.ILocalUser localUser => Active.localUser;
		public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
		public static void ReportProgress(string achievement, double progress, Action<bool> callback) => Active.ReportProgress(achievement, progress, callback);
		public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
	}
}
