// Stand-in for Unity's engine (UnityEngine and UnityEngine.UI): only the members that the game's
// scripts call, with Unity's shapes, plus the Player loop that the console host drives. There is
// no physics and no rendering.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;

		/// <summary>Puts a copy of a GameObject (its name, tag and place) into the scene.</summary>
		public static Object Instantiate (Object original)
		{
			GameObject g = (GameObject)original, copy = new GameObject (g.name + "(Clone)");
			copy.tag = g.tag;
			copy.transform.position = g.transform.position;
			copy.transform.rotation = g.transform.rotation;
			return copy;
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }
		readonly List<Component> components = new List<Component> ();

		public GameObject (string name) : this (name, true) {}

		internal GameObject (string name, bool inScene)
		{
			this.name = name;
			transform = AddComponent<Transform> ();
			if (inScene)
				Player.objects.Add (this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new ()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			return c;
		}

		public T GetComponent<T> () where T : Component { return components.OfType<T> ().FirstOrDefault (); }

		public T[] GetComponents<T> () where T : Component { return components.OfType<T> ().ToArray (); }

		/// <summary>Calls the method on every script of this object that has it.</summary>
		public void SendMessage (string methodName, object value)
		{
			foreach (MonoBehaviour b in GetComponents<MonoBehaviour> ())
				b.Call (methodName, value);
		}

		public static GameObject Find (string name) { return Player.objects.Find (g => g.activeSelf && g.name == name); }

		public static GameObject FindWithTag (string tag) { return Player.objects.Find (g => g.activeSelf && g.tag == tag); }
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T> (); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		/// <summary>Calls the method after that many seconds of scaled time.</summary>
		public void Invoke (string methodName, float time) { Player.invokes.Add ((this, methodName, Player.time + time)); }

		// As in Unity, an exception in a script is logged and the game goes on.
		internal void Call (string methodName, params object[] args)
		{
			MethodInfo m = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			try {
				m?.Invoke (this, m.GetParameters ().Length == 0 ? null : args);
			} catch (TargetInvocationException e) {
				Console.WriteLine (e.InnerException.GetType ().Name + ": " + e.InnerException.Message);
			}
		}
	}

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;

		public void Rotate (float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler (xAngle, yAngle, zAngle); }

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }

		public override string ToString () { return "(" + F (x) + ", " + F (y) + ", " + F (z) + ")"; }

		static string F (float v) { return (Math.Round (v, 2) + 0.0).ToString ("F2", CultureInfo.InvariantCulture); }
	}

	public struct Quaternion {
		public float x, y, z, w;

		public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

		public static Quaternion identity { get { return new Quaternion (0, 0, 0, 1); } }

		public static Quaternion AngleAxis (float angle, Vector3 axis)
		{
			double h = angle * Math.PI / 360, s = Math.Sin (h) / Math.Sqrt (axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
			return new Quaternion ((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos (h));
		}

		// Unity's order: z first, then x, then y.
		public static Quaternion Euler (float x, float y, float z)
		{
			return AngleAxis (y, Vector3.up) * AngleAxis (x, new Vector3 (1, 0, 0)) * AngleAxis (z, new Vector3 (0, 0, 1));
		}

		public Vector3 eulerAngles {
			get {
				double m12 = 2 * (y * z - w * x), m02 = 2 * (x * z + w * y), m22 = 1 - 2 * (x * x + y * y);
				double m10 = 2 * (x * y + w * z), m11 = 1 - 2 * (x * x + z * z);
				return new Vector3 (Deg (Math.Asin (Math.Clamp (-m12, -1, 1))), Deg (Math.Atan2 (m02, m22)), Deg (Math.Atan2 (m10, m11)));
			}
		}

		static float Deg (double radians) { return (float)((radians * 180 / Math.PI + 360) % 360); }

		public static Quaternion operator * (Quaternion a, Quaternion b)
		{
			return new Quaternion (a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator * (Quaternion q, Vector3 v)
		{
			float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
			return new Vector3 (v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
		}
	}

	public class Rigidbody : Component {
		public float drag;
		public RigidbodyConstraints constraints;
	}

	[Flags]
	public enum RigidbodyConstraints {
		None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64
	}

	public class Collider : Component {}

	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) {}
	}

	public static class AudioListener {
		public static float volume = 1;
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
	}

	/// <summary>Kept in memory for the run; a missing key reads 0.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> values = new Dictionary<string, int> ();

		public static int GetInt (string key) { return values.GetValueOrDefault (key); }

		public static void SetInt (string key, int value) { values[key] = value; }

		public static void Save () {}

		public static void DeleteAll () { values.Clear (); }
	}

	public static class Application {
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel (int index) { Player.pending = index; }

		public static void LoadLevelAsync (int index) { Player.pending = index; }

		public static void Quit ()
		{
			Console.WriteLine ("Application.Quit");
			Player.quit = true;
		}

		public static void OpenURL (string url) { Console.WriteLine ("OpenURL " + url); }
	}

	/// <summary>Like Unity's console with Collapse on, a message repeated frame after frame prints once.</summary>
	public static class Debug {
		static string last;

		public static void Log (object message)
		{
			if (message + "" != last)
				Console.WriteLine (last = message + "");
		}
	}

	public static class Resources {
		/// <summary>The project ships no art: a blank placeholder named after the path, not in the scene.</summary>
		public static Object Load (string path) { return new GameObject (path, false); }
	}

	/// <summary>
	/// The player loop that the host drives: scenes by build index, and frames at a fixed step of
	/// unscaled time. Loading a scene clears the objects and pending Invokes of the last one
	/// and wakes and starts the new one's scripts.
	/// </summary>
	public static class Player {
		public const float step = 0.02f;
		public static readonly List<GameObject> objects = new List<GameObject> ();
		public static bool quit;
		internal static readonly List<(MonoBehaviour script, string method, double at)> invokes = new List<(MonoBehaviour, string, double)> ();
		internal static double time;
		internal static int pending = -1;
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action> ();

		public static void Register (int index, Action build) { scenes[index] = build; }

		public static void Load (int index)
		{
			objects.Clear ();
			invokes.Clear ();
			pending = -1;
			Application.loadedLevel = index;
			scenes[index] ();
			Begin ();
		}

		public static void Run (float seconds)
		{
			for (int n = (int)Math.Round (seconds / step); n > 0; n--)
				Frame ();
		}

		public static void Frame ()
		{
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			Begin ();
			foreach (MonoBehaviour b in Live ().Where (b => b.enabled && b.started))
				b.Call ("Update");
			foreach (var i in invokes.Where (i => i.at <= time).OrderBy (i => i.at).ToList ())
				if (invokes.Remove (i))
					i.script.Call (i.method);
			if (pending >= 0)
				Load (pending);
		}

		// Awake for scripts whose object is active for the first time, then Start before their first Update.
		static void Begin ()
		{
			for (bool again = true; again;) {
				again = false;
				foreach (MonoBehaviour b in Live ().Where (b => !b.awoken)) {
					b.awoken = again = true;
					b.Call ("Awake");
				}
				foreach (MonoBehaviour b in Live ().Where (b => b.enabled && !b.started)) {
					b.started = again = true;
					b.Call ("Start");
				}
			}
		}

		static List<MonoBehaviour> Live () { return objects.Where (g => g.activeSelf).SelectMany (g => g.GetComponents<MonoBehaviour> ()).ToList (); }
	}
}

namespace UnityEngine.UI {

	public class Slider : Component {
		public float value;
	}

	public class Text : Component {
		public string text;
	}
}
