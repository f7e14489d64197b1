// Stand-in for the Unity engine's scripting API (UnityEngine): only the members that the game's
// scripts, the example program and the tests call. No renderer, physics or device here: values are
// kept, and what a player would see happen is printed through Engine.Say.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net;

namespace UnityEngine {
	public class Object {
		public string name;

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			return Engine.Copy((GameObject)original, position, rotation.eulerAngles);
		}
		public static void Destroy(Object obj, float t = 0f) {
			Engine.Destroy((GameObject)obj, t);
		}
		public static T FindObjectOfType<T>() where T : Object {
			return Engine.All().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
		}
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf { get; private set; } = true;
		internal bool live = true;
		internal readonly List<Component> components = new List<Component>();
		public Transform transform { get; }
		public GameObject gameObject => this;

		/// <summary>A new object goes into the loaded scene, as in Unity.</summary>
		public GameObject(string name = "GameObject") {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.roots.Add(this);
		}
		public bool activeInHierarchy => activeSelf && live && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
		public void SetActive(bool value) {
			activeSelf = value;
		}
		public T AddComponent<T>() where T : Component, new() {
			T c = new T { gameObject = this };
			components.Add(c);
			return c;
		}
		public T GetComponent<T>() {
			return components.OfType<T>().FirstOrDefault();
		}
		/// <summary>Calls the named method, public or not, on each behaviour of this object.</summary>
		public void SendMessage(string methodName, object value = null) {
			foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToList()) {
				Engine.Call(b, methodName, value);
			}
		}
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.All().Where(g => g.tag == tag).ToArray();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public T GetComponent<T>() {
			return gameObject.GetComponent<T>();
		}
		internal Component Copy() {
			return (Component)MemberwiseClone();
		}
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;
		public void StartCoroutine(IEnumerator routine) {
			Engine.Step(this, routine);
		}
	}

	public class Transform : Component {
		Vector3 pos, angles;
		Transform up;
		internal readonly List<GameObject> children = new List<GameObject>();

		/// <summary>World position; moving an object moves its children with it.</summary>
		public Vector3 position {
			get { return pos; }
			set {
				foreach (GameObject c in children) {
					c.transform.position += value - pos;
				}
				pos = value;
			}
		}
		/// <summary>Read back between 0 and 360, as Unity does.</summary>
		public Vector3 eulerAngles {
			get { return angles; }
			set { angles = new Vector3((value.x % 360 + 360) % 360, (value.y % 360 + 360) % 360, (value.z % 360 + 360) % 360); }
		}
		public Quaternion rotation => new Quaternion { eulerAngles = angles };
		public Transform parent {
			get { return up; }
			set {
				(up == null ? Engine.roots : up.children).Remove(gameObject);
				up = value;
				(up == null ? Engine.roots : up.children).Add(gameObject);
			}
		}
		public Transform GetChild(int index) {
			return children[index].transform;
		}
		/// <summary>Space.Self turns the move by the object's rotation (Unity's Z, X, Y order).</summary>
		public void Translate(Vector3 translation, Space relativeTo = Space.Self) {
			if (relativeTo == Space.Self) {
				const float deg = MathF.PI / 180;
				System.Numerics.Vector3 v = System.Numerics.Vector3.Transform(new System.Numerics.Vector3(translation.x, translation.y, translation.z),
					System.Numerics.Quaternion.CreateFromYawPitchRoll(angles.y * deg, angles.x * deg, angles.z * deg));
				translation = new Vector3(v.X, v.Y, v.Z);
			}
			position += translation;
		}
	}

	public enum Space { World, Self }

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		/// <summary>Moves at most maxDistanceDelta towards target, landing on it when it is that near.</summary>
		public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta) {
			Vector3 d = target - current;
			float m = d.magnitude;
			return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
		}
	}

	/// <summary>Kept as Euler angles: the scripts only hand a rotation on to Instantiate.</summary>
	public struct Quaternion {
		public Vector3 eulerAngles;
	}

	public static class Time {
		public static float timeScale = 1f;
		/// <summary>One frame of 1/60 s, scaled by timeScale.</summary>
		public static float deltaTime { get; internal set; }
		/// <summary>Scaled seconds since the program began.</summary>
		public static float time => (float)Engine.now;
	}

	/// <summary>Kept in memory for the whole run, across scene loads.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key) {
			return ints.TryGetValue(key, out int v) ? v : 0;
		}
		public static void SetInt(string key, int value) {
			ints[key] = value;
		}
		public static void DeleteAll() {
			ints.Clear();
		}
	}

	public static class Application {
		public static void LoadLevel(string name) {
			Engine.Say("load level " + name);
			Engine.next = name;
		}
		public static void OpenURL(string url) {
			Engine.Say("open URL " + url);
		}
		public static void Quit() {
			Engine.Say("quit");
		}
	}

	/// <summary>No device here: the example program and the tests press keys and lay touches.</summary>
	public static class Input {
		public static readonly List<Touch> touches = new List<Touch>();
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();
		public static int touchCount => touches.Count;
		public static Touch GetTouch(int index) {
			return touches[index];
		}
		public static bool GetKey(KeyCode key) {
			return held.Contains(key);
		}
		/// <summary>True on the one frame that the key went down.</summary>
		public static bool GetKeyDown(KeyCode key) {
			return down.Contains(key);
		}
		public static void Press(KeyCode key) {
			held.Add(key);
			down.Add(key);
		}
		public static void Release(KeyCode key) {
			held.Remove(key);
		}
	}

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum TouchPhase { Began, Ended }

	public enum KeyCode { A, D, S, W, Escape }

	public class Animator : Behaviour {
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		public void SetBool(string name, bool value) {
			bools[name] = value;
		}
		public bool GetBool(string name) {
			return bools.TryGetValue(name, out bool v) && v;
		}
	}

	public class AudioSource : Behaviour {
		/// <summary>The names of the sounds started, for the example program to show and clear.</summary>
		public static readonly List<string> started = new List<string>();
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		public void Play() {
			isPlaying = true;
			started.Add(clip != null ? clip.name : gameObject.name);
		}
		public void Stop() {
			isPlaying = false;
		}
		public void PlayOneShot(AudioClip clip) {
			started.Add(clip.name);
		}
	}

	public class AudioClip : Object {
	}

	public class Collider2D : Behaviour {
	}

	public class Rigidbody2D : Component {
		public float gravityScale = 1f;
		public Vector2 velocity;
		/// <summary>No physics here: the force acts for one step of 0.02 s on a unit mass.</summary>
		public void AddForce(Vector2 force) {
			velocity = new Vector2(velocity.x + force.x * 0.02f, velocity.y + force.y * 0.02f);
		}
	}

	public static class Debug {
		public static void Log(object message) {
			Engine.Say("log: " + message);
		}
	}

	public static class Mathf {
		public static float Abs(float f) {
			return Math.Abs(f);
		}
	}

	public static class Random {
		static System.Random rng = new System.Random();
		public static void InitState(int seed) {
			rng = new System.Random(seed);
		}
		/// <summary>The upper bound is excluded.</summary>
		public static int Range(int min, int max) {
			return rng.Next(min, max);
		}
		public static float Range(float min, float max) {
			return min + (float)rng.NextDouble() * (max - min);
		}
		public static int RandomRange(int min, int max) {
			return Range(min, max);
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;
		public WaitForSeconds(float seconds) {
			this.seconds = seconds;
		}
	}

	public static class WWW {
		public static string EscapeURL(string s) {
			return WebUtility.UrlEncode(s);
		}
	}
}
