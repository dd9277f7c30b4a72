// Stand-in for the Unity engine: only the members the game's scripts and the start use. No renderer,
// physics or sound device: objects live in one list, the start calls Engine.Step for each frame and
// hands on collisions with SendMessage.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		public string name;
		internal bool destroyed;

		public static implicit operator bool (Object o) => o != null && !o.destroyed;

		/// <summary>
		/// Only the object's own components are copied, shallowly, and not its children, whereas
		/// Unity clones the whole hierarchy. The clone is active even when the original is
		/// inactive, unlike Unity, which keeps the original's active state.
		/// </summary>
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			var from = (GameObject)original;
			var copy = new GameObject (from.name + "(Clone)") { tag = from.tag };
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (var c in from.components)
				copy.components.Add (c.CopyTo (copy));
			return copy;
		}

		public static void Destroy (Object o, float t) {
			Engine.destroys.Add ((o, Engine.time + t));
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component> ();
		bool active = true;

		public GameObject (string name) {
			this.name = name;
			transform = new Transform { gameObject = this };
			Engine.objects.Add (this);
		}

		public bool activeSelf => active;
		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive (bool value) => active = value;

		public T AddComponent<T> () where T : Component, new() {
			var c = new T { gameObject = this };
			components.Add (c);
			return c;
		}

		/// <summary>
		/// Transform is not in the component list, so GetComponent&lt;Transform&gt; gives null
		/// here, unlike Unity.
		/// </summary>
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();

		public T[] GetComponentsInChildren<T> () =>
			Engine.objects.Where (o => o.activeInHierarchy && o.Below (this)).SelectMany (o => o.components.OfType<T> ()).ToArray ();

		bool Below (GameObject g) => this == g || (transform.parent != null && transform.parent.gameObject.Below (g));

		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.name == name);

		public static GameObject FindGameObjectWithTag (string tag) => Engine.objects.FirstOrDefault (o => o.activeInHierarchy && o.tag == tag);

		/// <summary>
		/// A message that no component handles is dropped silently here; Unity by default logs an
		/// error for a missing receiver.
		/// </summary>
		public void SendMessage (string method, object value) {
			foreach (var m in components.OfType<MonoBehaviour> ().ToArray ())
				m.Call (method, value);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public AudioSource audio => GetComponent<AudioSource> ();
		public T GetComponent<T> () => gameObject.GetComponent<T> ();

		internal virtual Component CopyTo (GameObject g) {
			var c = (Component)MemberwiseClone ();
			c.gameObject = g;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) => Engine.Resume (this, routine);

		internal override Component CopyTo (GameObject g) {
			var c = (MonoBehaviour)base.CopyTo (g);
			c.awoken = c.started = false;
			return c;
		}

		// Unity finds message methods by name, private ones too, and logs what they throw.
		internal void Call (string method, params object[] args) {
			var m = GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (this, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine ($"{GetType ().Name}.{method}: {e.InnerException.Message}");
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Transform parent;

		// Every rotation in the scenes stays identity, so local and world moves are the same.
		public void Translate (float x, float y, float z) => position += new Vector3 (x, y, z);
		public void Translate (Vector3 v) => position += v;
		/// <summary>
		/// Does nothing here; Unity turns the transform.
		/// </summary>
		public void Rotate (float x, float y, float z) { }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) => this.seconds = seconds;
	}

	// The frame loop that Unity runs; the start calls Step once a frame.
	public static class Engine {
		public static List<GameObject> objects = new List<GameObject> ();
		internal static List<(Object o, double at)> destroys = new List<(Object, double)> ();
		static List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)> ();
		internal static double time;

		public static void Clear () {
			objects.Clear ();
			destroys.Clear ();
			routines.Clear ();
		}

		internal static void Resume (MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext ())
				routines.Add ((owner, routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
		}

		static void Each (Action<MonoBehaviour> f) {
			for (int i = 0; i < objects.Count; i++)
				if (objects[i].activeInHierarchy)
					foreach (var m in objects[i].components.OfType<MonoBehaviour> ().ToArray ())
						f (m);
		}

		// Once, when the object is first active: what was made active during Start wakes before its own Start.
		static void Awake (MonoBehaviour m) {
			if (!m.awoken) {
				m.awoken = true;
				m.Call ("Awake");
			}
		}

		public static void Step (float deltaTime) {
			Time.deltaTime = deltaTime * Time.timeScale;
			time += Time.deltaTime;
			Each (Awake);
			Each (m => {
				Awake (m);
				if (m.enabled && !m.started) { m.started = true; m.Call ("Start"); }
			});
			Each (m => { if (m.enabled && m.started) m.Call ("Update"); });
			foreach (var r in routines.ToArray ())
				if (r.at <= time && r.owner.gameObject.activeInHierarchy) {
					routines.Remove (r);
					Resume (r.owner, r.routine);
				}
			GUI.drawn.Clear ();
			Each (m => { if (m.enabled) m.Call ("OnGUI"); });
			foreach (var d in destroys.Where (d => d.at <= time).ToArray ()) {
				destroys.Remove (d);
				d.o.destroyed = true;
				objects.Remove (d.o as GameObject);
			}
			Input.EndFrame ();
			GUI.click = null;
		}
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3 (0, 0, 0);
		public static Vector3 up => new Vector3 (0, 1, 0);
		public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator * (Vector3 a, float f) => new Vector3 (a.x * f, a.y * f, a.z * f);
		public float sqrMagnitude => x * x + y * y + z * z;
		/// <summary>
		/// A zero vector gives NaN here; Unity sets it to zero.
		/// </summary>
		public void Normalize () => this = this * (1 / (float)Math.Sqrt (sqrMagnitude));
		public static float Distance (Vector3 a, Vector3 b) => (float)Math.Sqrt ((a + b * -1).sqrMagnitude);
		public override string ToString () => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion {
		public float x, y, z, w;
		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
		public static Quaternion identity => new Quaternion (0, 0, 0, 1);

		// The shortest turn from a to b: axis a x b, half the angle between them.
		public static Quaternion FromToRotation (Vector3 a, Vector3 b) {
			a.Normalize ();
			b.Normalize ();
			var q = new Quaternion (a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x, 1 + a.x * b.x + a.y * b.y + a.z * b.z);
			var n = (float)Math.Sqrt (q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion (q.x / n, q.y / n, q.z / n, q.w / n);
		}
	}

	public static class Mathf {
		public static float Clamp (float value, float min, float max) => Math.Max (min, Math.Min (max, value));
		public static float Round (float f) => (float)Math.Round (f);
	}

	public static class Random {
		static System.Random random = new System.Random ();
		public static void InitState (int seed) => random = new System.Random (seed);
		public static float Range (float min, float max) => min + (max - min) * random.Next (16777217) / 16777216f;
		public static int Range (int min, int max) => max > min ? random.Next (min, max) : min;
	}

	public static class Time {
		public static float deltaTime;
		public static float timeScale = 1;
	}

	public enum KeyCode { LeftArrow, RightArrow, Escape }

	// What the device gives: the start sets it; a touch, a release and a key press last one frame.
	public static class Input {
		public static Vector3 acceleration;
		static bool held, touched, released;
		static HashSet<KeyCode> keys = new HashSet<KeyCode> (), pressed = new HashSet<KeyCode> ();

		public static bool GetMouseButton (int button) => button == 0 && held;
		public static bool GetMouseButtonDown (int button) => button == 0 && touched;
		public static bool GetMouseButtonUp (int button) => button == 0 && released;
		public static bool GetKey (KeyCode key) => keys.Contains (key);
		public static bool GetKeyDown (KeyCode key) => pressed.Contains (key);

		public static void SetMouse (bool down) {
			touched |= !held && down;
			released |= held && !down;
			held = down;
		}

		public static void SetKey (KeyCode key, bool down) {
			if (down && keys.Add (key))
				pressed.Add (key);
			if (!down)
				keys.Remove (key);
		}

		internal static void EndFrame () {
			touched = released = false;
			pressed.Clear ();
		}
	}

	// Kept for the whole run, across scene loads.
	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int> ();
		static Dictionary<string, float> floats = new Dictionary<string, float> ();
		public static int GetInt (string key) => ints.GetValueOrDefault (key);
		public static void SetInt (string key, int value) => ints[key] = value;
		public static float GetFloat (string key, float defaultValue = 0) => floats.GetValueOrDefault (key, defaultValue);
		public static void SetFloat (string key, float value) => floats[key] = value;

		public static void DeleteAll () {
			ints.Clear ();
			floats.Clear ();
		}
	}

	public class AudioClip : Object { }

	// No sound device: a source keeps the clip it last played.
	public class AudioSource : Behaviour {
		public float volume = 1;
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// Stores the sound in clip, which Unity's PlayOneShot leaves unchanged; isPlaying stays
		/// true until Stop.
		/// </summary>
		public void PlayOneShot (AudioClip sound) {
			if (enabled && gameObject.activeInHierarchy) {
				clip = sound;
				isPlaying = true;
			}
		}

		public void Stop () => isPlaying = false;
	}

	public class MeshRenderer : Behaviour { }

	public class Collider : Component { }

	public struct ContactPoint {
		public Vector3 point, normal;
	}

	public class Collision {
		public GameObject gameObject;
		public ContactPoint[] contacts;
	}

	// The art is missing: a texture is a blank placeholder with a name.
	public class Texture2D : Object { }

	public struct Rect {
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
		internal bool Contains ((float x, float y) p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
	}

	public static class Screen {
		/// <summary>
		/// Fixed at 800 by 480 here; Unity reports the real screen size.
		/// </summary>
		public static int width = 800, height = 480;
	}

	// Keeps what the last OnGUI drew; a click is used by the first button that holds it, as Unity uses the event.
	public static class GUI {
		public static List<(Texture2D texture, Rect rect)> drawn = new List<(Texture2D, Rect)> ();
		public static (float x, float y)? click;

		public static void DrawTexture (Rect rect, Texture2D texture) => drawn.Add ((texture, rect));

		/// <summary>
		/// The style is ignored here; Unity draws the button with it.
		/// </summary>
		public static bool Button (Rect rect, Texture2D texture, string style) {
			DrawTexture (rect, texture);
			if (click is not { } p || !rect.Contains (p))
				return false;
			click = null;
			return true;
		}
	}

	public static class Application {
		public static string levelToLoad;
		public static bool quitting;
		public static void LoadLevel (string name) => levelToLoad = name;
		public static void Quit () => quitting = true;
		/// <summary>
		/// Only prints the link here; Unity opens it.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("open " + url);
	}
}

namespace UnityEngine.UI {
	public class Slider : MonoBehaviour {
		/// <summary>
		/// Setting value here neither clamps it nor fires onValueChanged, as Unity's Slider does.
		/// </summary>
		public float value;
	}
}
