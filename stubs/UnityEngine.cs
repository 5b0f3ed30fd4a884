// Stand-in for the Unity 4 engine (UnityEngine), which cannot be had here: the members the game's scripts call,
// doing their work for real, plus Player, the Unity player's part that a host needs (scenes, frames, input, what a frame drew).
// No rendering, physics or quaternion maths.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	// An orientation is carried as Transform.forward; no script does quaternion maths.
	public struct Quaternion { }

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"({x:0},{y:0},{width:0},{height:0})";
	}

	public enum RuntimePlatform { Android }
	public enum KeyCode { Escape }

	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var source = (GameObject)original;
			var copy = new GameObject(source.name + "(Clone)") { active = source.active };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.forward = source.transform.forward;
			// Components are cloned member by member, the started flag included, so Start runs on
			// the copy only if it never ran on the source; Unity calls Start on every new
			// instance.
			foreach (var c in source.components) {
				var k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				copy.components.Add(k);
			}
			return copy;
		}

		/// <summary>
		/// Removes the object at once and takes only a GameObject; Unity defers destruction to the
		/// end of the frame and also destroys single components.
		/// </summary>
		public static void Destroy(Object obj) => Player.objects.Remove((GameObject)obj);
		public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, kept;
		public readonly Transform transform;

		// A new object joins the loaded scene.
		public GameObject(string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Player.objects.Add(this);
		}

		public GameObject gameObject => this;
		public bool activeInHierarchy => active && Player.objects.Contains(this);
		public Renderer renderer => GetComponent<Renderer>();
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public void SetActive(bool value) => active = value;
		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

		// As Unity's serializer does, a script's GUIStyles are made; each is named after its field.
		public T AddComponent<T>() where T : Component, new() {
			var c = new T { gameObject = this };
			foreach (var f in typeof(T).GetFields().Where(f => f.FieldType == typeof(GUIStyle)))
				f.SetValue(c, new GUIStyle { name = f.Name });
			components.Add(c);
			return c;
		}

		public static GameObject Find(string name) => Player.objects.FirstOrDefault(o => o.active && o.name == name);

		// Calls the method on every behaviour of the object; with no receiver Unity reports an error.
		public void SendMessage(string methodName, object value = null) {
			var receivers = components.Where(c => Player.Method(c, methodName) != null).ToList();
			// This stub throws here instead of logging, so a message with no receiver stops the
			// host.
			if (receivers.Count == 0)
				throw new MissingMethodException($"SendMessage {methodName} has no receiver on {name}!");
			foreach (var c in receivers)
				Player.Run(c, methodName, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource>();
		public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
	}

	public class Transform : Component {
		public Vector3 position, localPosition, forward = new Vector3(0, 0, 1);
		public Quaternion rotation;
		public void LookAt(Transform target) => forward = (target.position - position).normalized;
	}

	public class MonoBehaviour : Component {
		public void Invoke(string methodName, float time) => Player.Wait(this, methodName, null, time);
		public void CancelInvoke(string methodName) => Player.waits.RemoveAll(w => w.behaviour == this && w.method == methodName);
		public static void print(object message) => Console.WriteLine(message);
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Camera : Component {
		/// <summary>
		/// The first Camera on any active object; Unity also requires the MainCamera tag.
		/// </summary>
		public static Camera main => Player.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Rigidbody : Component {
		public Vector3 force;
		public void AddForce(Vector3 force) => this.force = this.force + force;
	}

	public class Animator : Component {
		readonly Dictionary<string, int> values = new Dictionary<string, int>();
		/// <summary>
		/// Unlike Unity's own hash, string.GetHashCode can differ between runs.
		/// </summary>
		public static int StringToHash(string name) => name.GetHashCode();
		public void SetInteger(string name, int value) => values[name] = value;
	}

	// Moves its transform straight toward the destination at speed.
	public class NavMeshAgent : Component {
		public float speed = 3.5f;
		public Vector3 velocity;
		Vector3 destination;
		bool moving, stopped;

		public void SetDestination(Vector3 target) { destination = target; moving = true; }
		public void Stop() { stopped = true; velocity = Vector3.zero; }
		public void Resume() => stopped = false;

		void Update() {
			var way = destination - transform.position;
			if (!moving || stopped)
				velocity = Vector3.zero;
			else if (way.magnitude <= speed * Time.deltaTime) {
				transform.position = destination;
				moving = false;
				velocity = Vector3.zero;
			}
			else {
				velocity = way.normalized * speed;
				transform.position = transform.position + velocity * Time.deltaTime;
			}
		}
	}

	public class AudioClip : Object { }
	public class Texture : Object { }

	// Prints a line for each sound it starts, and when it stops one.
	public class AudioSource : Component {
		public AudioClip clip;
		public bool loop, isPlaying;
		public void Play() { isPlaying = true; Console.WriteLine("sound: " + clip.name + (loop ? " (loop)" : "")); }
		public void Stop() { if (isPlaying) Console.WriteLine("sound stops: " + clip.name); isPlaying = false; }
		public void PlayOneShot(AudioClip sound) => Console.WriteLine("sound: " + sound.name);
	}

	public class Collision {
		public readonly GameObject gameObject;
		public Collision(GameObject gameObject) { this.gameObject = gameObject; }
	}

	public class GUIStyle {
		public string name;
		public int fontSize;
		public Vector2 contentOffset;
	}

	// A Button is true in the frame the pointer is let go inside it, a RepeatButton while it is held inside;
	// all that a frame draws is kept in Player.drawn.
	public static class GUI {
		public static Color color = new Color(1, 1, 1, 1);
		static bool Hit(Rect r, bool held) => r.Contains(Player.pointer) && (held ? Player.held : Player.released);
		public static void Label(Rect r, string text, GUIStyle style) => Player.drawn.Add($"Label {style.name} \"{text?.Replace('\n', ' ')}\"");
		public static void DrawTexture(Rect r, Texture image) => Player.drawn.Add($"Texture {image.name} {r} alpha {color.a:0.##}");
		public static bool Button(Rect r, string text, GUIStyle style) { Player.drawn.Add($"Button {style.name} {r}"); return Hit(r, false); }
		public static bool RepeatButton(Rect r, string text, GUIStyle style) { Player.drawn.Add($"RepeatButton {style.name} {r}"); return Hit(r, true); }
		public static bool Toggle(Rect r, bool value, string text, GUIStyle style) {
			Player.drawn.Add($"Toggle {style.name} {r} {(value ? "on" : "off")}");
			return Hit(r, false) ? !value : value;
		}
	}

	public static class Screen {
		public static int width => 800;
		public static int height => 480;
	}

	public static class Time {
		public static float time, deltaTime, timeScale = 1;
	}

	public static class Random {
		static System.Random generator = new System.Random();
		public static int seed { set => generator = new System.Random(value); }
		public static int Range(int min, int max) => generator.Next(min, max);
		public static float Range(float min, float max) => min + (float)generator.NextDouble() * (max - min);
	}

	public static class PlayerPrefs {
		/// <summary>
		/// Held in memory only and cleared by Player.Start, where Unity saves the values between
		/// runs.
		/// </summary>
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) => values.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => values[key] = value;
		public static void DeleteAll() => values.Clear();
	}

	public static class Input {
		/// <summary>
		/// True only for Escape, in the one frame after a back line; Unity reads the real keyboard.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) => key == KeyCode.Escape && Player.back;
	}

	public static class Application {
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static void LoadLevel(string name) => Player.pending = name;
		public static void Quit() => Player.quit = true;
		public static void OpenURL(string url) => Console.WriteLine("open " + url);
	}

	// The Unity player's part: the loaded scene's objects, the frame loop, the input a host feeds and what a frame drew.
	public static class Player {
		public static readonly List<GameObject> objects = new List<GameObject>();
		public static readonly List<string> drawn = new List<string>();
		internal static readonly List<(MonoBehaviour behaviour, string method, IEnumerator routine, float due)> waits = new();
		static Action<string> build;
		public static string scene, pending;
		public static bool quit, back, held, released;
		public static Vector2 pointer;

		// A fresh start: nothing loaded, time and saved values cleared; build makes a scene's objects.
		public static void Start(Action<string> builder) {
			objects.Clear();
			waits.Clear();
			PlayerPrefs.DeleteAll();
			Time.time = 0;
			Time.timeScale = 1;
			quit = back = held = released = false;
			build = builder;
		}

		// The scene's objects go, but those marked to stay, and the named scene is built.
		public static void Load(string name) {
			objects.RemoveAll(o => !o.kept);
			scene = name;
			pending = null;
			build(name);
		}

		// One frame of 1/30 s scaled time: Start, due Invokes and coroutines, Update, OnGUI; then a pending load.
		public static void Frame() {
			// Every frame lasts exactly 1/30 s of scaled time, whereas Unity measures the real
			// time a frame took.
			Time.deltaTime = Time.timeScale / 30;
			Time.time += Time.deltaTime;
			drawn.Clear();
			var live = objects.ToList();
			Each(live, c => {
				c.started = true;
				if (Run(c, "Start", null) is IEnumerator routine)
					Resume((MonoBehaviour)c, routine);
			}, false);
			// Due coroutines resume before Update here; Unity resumes a WaitForSeconds coroutine
			// after every Update of the frame.
			foreach (var w in waits.Where(w => w.due <= Time.time).OrderBy(w => w.due).ToList()) {
				if (!waits.Remove(w) || !w.behaviour.gameObject.activeInHierarchy)
					continue;
				if (w.routine != null)
					Resume(w.behaviour, w.routine);
				else
					Run(w.behaviour, w.method, null);
			}
			Each(live, c => Run(c, "Update", null), true);
			Each(live, c => Run(c, "OnGUI", null), true);
			back = released = false;
			if (pending != null)
				Load(pending);
		}

		static void Each(List<GameObject> live, Action<Component> act, bool started) {
			foreach (var o in live.Where(o => o.activeInHierarchy))
				foreach (var c in o.components.Where(c => c.started == started).ToList())
					act(c);
		}

		internal static void Wait(MonoBehaviour behaviour, string method, IEnumerator routine, float seconds) =>
			waits.Add((behaviour, method, routine, Time.time + seconds));

		static void Resume(MonoBehaviour behaviour, IEnumerator routine) {
			if (routine.MoveNext())
				Wait(behaviour, null, routine, (routine.Current as WaitForSeconds)?.seconds ?? 0);
		}

		internal static MethodInfo Method(Component c, string name) =>
			c.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

		internal static object Run(Component c, string name, object value) {
			var m = Method(c, name);
			return m?.Invoke(c, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { value }, null);
		}
	}
}
