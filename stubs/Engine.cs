// Stand-in for the Unity engine's own part, the loop that Unity runs and scripts never call: scenes,
// frames, messages, coroutines, deferred destroys and trigger contacts. The example program and
// the tests drive it; no physics or rendering is done.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		sealed class Contact {
			public Collider2D a, b;
			public bool entered;
		}

		internal static readonly List<GameObject> roots = new List<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<(MonoBehaviour owner, IEnumerator routine, double at)> routines = new List<(MonoBehaviour, IEnumerator, double)>();
		static readonly List<(GameObject obj, double at)> doomed = new List<(GameObject, double)>();
		static readonly List<Contact> contacts = new List<Contact>();
		internal static double now;
		internal static string next;

		/// <summary>The name of the loaded scene.</summary>
		public static string Scene { get; private set; }

		/// <summary>Prints what a person running the game would see happen.</summary>
		internal static void Say(string line) {
			Console.WriteLine(line);
		}

		/// <summary>Registers what makes the scene called name, as Unity's build settings list scenes.</summary>
		public static void Register(string name, Action build) {
			builders[name] = build;
		}

		/// <summary>Replaces the whole scene with a new one made by its builder, then wakes and starts it.</summary>
		public static void Load(string name) {
			if (!builders.TryGetValue(name, out Action build)) {
				Say("no scene " + name + " is built");
				return;
			}
			roots.Clear();
			routines.Clear();
			doomed.Clear();
			contacts.Clear();
			Scene = name;
			build();
			Begin();
		}

		/// <summary>Keeps an object out of the scene, so that it comes in only through Instantiate.</summary>
		public static GameObject Prefab(GameObject g) {
			roots.Remove(g);
			g.live = false;
			return g;
		}

		/// <summary>The active objects of the scene, parents before their children.</summary>
		public static List<GameObject> All() {
			List<GameObject> list = new List<GameObject>();
			void Add(GameObject g) {
				if (g.activeSelf) {
					list.Add(g);
					g.transform.children.ForEach(Add);
				}
			}
			roots.ToList().ForEach(Add);
			return list;
		}

		public static List<MonoBehaviour> Behaviours() {
			return All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
		}

		/// <summary>Two colliders meet: Enter on the next frame, then Stay on every later one while both last.</summary>
		public static void Meet(Collider2D a, Collider2D b) {
			contacts.Add(new Contact { a = a, b = b });
		}

		/// <summary>One frame of 1/60 s: Awake and Start for newcomers, trigger contacts, Update,
		/// coroutines, destroys, then a level load that was asked for.</summary>
		public static void Frame() {
			Time.deltaTime = Time.timeScale / 60f;
			now += Time.deltaTime;
			Begin();
			foreach (Contact c in contacts.ToList()) {
				if (!(c.a.enabled && c.b.enabled && c.a.gameObject.activeInHierarchy && c.b.gameObject.activeInHierarchy)) {
					contacts.Remove(c);
					continue;
				}
				string message = c.entered ? "OnTriggerStay2D" : "OnTriggerEnter2D";
				c.entered = true;
				Deliver(c.a, c.b, message);
				Deliver(c.b, c.a, message);
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) {
					Call(b, "Update");
				}
			}
			foreach (var r in routines.ToList()) {
				if (r.at <= now && r.owner.gameObject.activeInHierarchy) {
					routines.Remove(r);
					Step(r.owner, r.routine);
				}
			}
			foreach (var d in doomed.ToList()) {
				if (d.at <= now) {
					doomed.Remove(d);
					(d.obj.transform.parent == null ? roots : d.obj.transform.parent.children).Remove(d.obj);
					d.obj.live = false;
				}
			}
			Input.down.Clear();
			if (next != null) {
				string name = next;
				next = null;
				Load(name);
			}
		}

		/// <summary>Wakes, then starts, the behaviours that came in, and those that their Start made.</summary>
		static void Begin() {
			for (List<MonoBehaviour> fresh; (fresh = Behaviours().Where(b => !b.started && b.enabled).ToList()).Count > 0;) {
				foreach (MonoBehaviour b in fresh.Where(b => !b.awoken)) {
					b.awoken = true;
					Call(b, "Awake");
				}
				foreach (MonoBehaviour b in fresh) {
					b.started = true;
					Call(b, "Start");
				}
			}
		}

		/// <summary>The message goes to the collider's object and, for a child's collider, to its parent.</summary>
		static void Deliver(Collider2D self, Collider2D other, string message) {
			self.gameObject.SendMessage(message, other);
			if (self.transform.parent != null) {
				self.transform.parent.gameObject.SendMessage(message, other);
			}
		}

		/// <summary>Unity finds these methods by name, private ones too.</summary>
		internal static void Call(MonoBehaviour b, string method, object arg = null) {
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
		}

		/// <summary>Runs a coroutine to its next yield; a WaitForSeconds resumes it after that much scaled time.</summary>
		internal static void Step(MonoBehaviour owner, IEnumerator routine) {
			if (routine.MoveNext()) {
				routines.Add((owner, routine, now + (routine.Current is WaitForSeconds w ? w.seconds : 0)));
			}
		}

		internal static void Destroy(GameObject obj, float t) {
			doomed.Add((obj, now + t));
		}

		/// <summary>Copies a prefab with its components and children into the scene.</summary>
		internal static GameObject Copy(GameObject original, Vector3 position, Vector3 eulerAngles) {
			GameObject g = new GameObject(original.name + "(Clone)") { tag = original.tag };
			g.SetActive(original.activeSelf);
			g.transform.position = position;
			g.transform.eulerAngles = eulerAngles;
			foreach (Component c in original.components.Where(c => !(c is Transform))) {
				Component k = c.Copy();
				k.gameObject = g;
				if (k is MonoBehaviour m) {
					m.awoken = m.started = false;
				}
				g.components.Add(k);
			}
			foreach (GameObject child in original.transform.children) {
				Copy(child, position + (child.transform.position - original.transform.position), child.transform.eulerAngles).transform.parent = g.transform;
			}
			return g;
		}
	}
}
