/*
 * Turns lines of standard input into player actions on the loaded scene: Start registers both
 * scene builders, loads "menu" and prints the first state line, then Run parses one command, acts
 * through taps, method calls, touches, keys or held buttons, advances frames and prints the state.
 * Blank, unknown and malformed lines, and commands naming nothing found, print no state. State
 * reads objects and behaviours through Engine and clears the started-sound list, so each line
 * reports only sounds since the last one.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Does Unity's part for the scripts: registers the scenes, loads "menu", then runs one command a
/// line from standard input and prints what a player would see after each.
/// </summary>
public static class Example {
	static void Main() {
		Start();
		for (string line; (line = Console.ReadLine()) != null;) {
			Run(line);
		}
	}

	public static void Start() {
		Engine.Register("menu", Scenes.Menu);
		Engine.Register("GamePlay", Scenes.GamePlay);
		Engine.Load("menu");
		Console.WriteLine(State());
	}

	public static void Run(string line) {
		// Runs of spaces count as one separator, so a blank line gives no words and prints
		// nothing.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		try {
			switch (w[0]) {
			case "tap":
				// All lists parents before children, so the first active object with that name
				// wins; prefabs and inactive objects are never found.
				GameObject target = Engine.All().FirstOrDefault(g => g.name == w[1]);
				if (target == null) {
					Console.WriteLine("no object " + w[1] + " in " + Engine.Scene);
					return;
				}
				target.SendMessage("OnMouseUp");
				Engine.Frame();
				break;
			case "click":
				// DeclaredOnly limits the search to methods a script class declares itself, so
				// inherited ones such as StartCoroutine never match.
				MonoBehaviour owner = Engine.Behaviours().FirstOrDefault(b => Method(b, w[1]) != null);
				if (owner == null) {
					Console.WriteLine("no method " + w[1] + " in " + Engine.Scene);
					return;
				}
				Method(owner, w[1]).Invoke(owner, null);
				Engine.Frame();
				break;
			case "frames":
				Frames(int.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			case "swipe":
				Vector2 from = new Vector2(540, 960);
				// Example: "swipe 100 0" begins a touch at (540,960), runs a frame, and ends it at
				// (640,960) on the next. Both numbers parse before the touch is added, so a bad
				// one leaves no touch behind.
				Vector2 to = new Vector2(from.x + float.Parse(w[1], CultureInfo.InvariantCulture), from.y + float.Parse(w[2], CultureInfo.InvariantCulture));
				Input.touches.Add(new Touch { phase = TouchPhase.Began, position = from });
				Engine.Frame();
				Input.touches[0] = new Touch { phase = TouchPhase.Ended, position = to };
				Engine.Frame();
				Input.touches.Clear();
				break;
			case "key":
				KeyCode key = Enum.Parse<KeyCode>(w[1]);
				// Input clears its down set after each frame, so GetKeyDown holds on the first
				// frame only while GetKey holds on all of them.
				int frames = w.Length > 2 ? int.Parse(w[2], CultureInfo.InvariantCulture) : 1;
				Input.Press(key);
				Frames(frames);
				Input.Release(key);
				break;
			case "hold":
				// Parsed before the name goes into held, so a bad count leaves no button stuck
				// down.
				int held = int.Parse(w[2], CultureInfo.InvariantCulture);
				ETCInput.held.Add(w[1]);
				Frames(held);
				ETCInput.held.Remove(w[1]);
				break;
			case "touch":
				// For "Panda" this is the body's collider while it is enabled and the dive child's
				// while diving, since the parent comes first in All.
				Collider2D a = Collider(w[1]), b = Collider(w[2]);
				if (a == null || b == null) {
					Console.WriteLine("no " + (a == null ? w[1] : w[2]) + " with an enabled collider in " + Engine.Scene);
					return;
				}
				Engine.Meet(a, b);
				Engine.Frame();
				break;
			case "seed":
				UnityEngine.Random.InitState(int.Parse(w[1], CultureInfo.InvariantCulture));
				break;
			default:
				Console.WriteLine("unknown command: " + line);
				return;
			}
		} catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException) {
			Console.WriteLine("bad command: " + line);
			return;
		}
		Console.WriteLine(State());
	}

	static MethodInfo Method(MonoBehaviour b, string name) {
		return b.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, Type.EmptyTypes);
	}

	/// <summary>The first object tagged tag that has an enabled collider: for "Panda", its dive collider while diving.</summary>
	static Collider2D Collider(string tag) {
		return Engine.All().Where(g => g.tag == tag).Select(g => g.GetComponent<Collider2D>()).FirstOrDefault(c => c != null && c.enabled);
	}

	static void Frames(int n) {
		for (int i = 0; i < n; i++) {
			Engine.Frame();
		}
	}

	/// <summary>The scene, the time scale and the panels and buttons shown; in GamePlay also the labels,
	/// the panda, the music, the sounds started since the last line, the objects of each tag and the
	/// enemies' speeds.</summary>
	static string State() {
		string state = string.Format(CultureInfo.InvariantCulture, "[{0}] timeScale={1} shown={2}", Engine.Scene, Time.timeScale,
			string.Join(",", Scenes.shown.Where(p => p.Value.activeSelf).Select(p => p.Key)));
		Player player = Engine.Behaviours().OfType<Player>().FirstOrDefault();
		if (player != null) {
			Vector3 at = player.transform.position;
			state += string.Format(CultureInfo.InvariantCulture, " score={0} best={1} time={2}{3} panda=({4:0.##},{5:0.##}) facing={6:0.##} music={7} sounds={8}",
				player.lbScore.text, player.lbHightScore.text, player.lbTimerMinute.text, player.lbSecond.text, at.x, at.y, player.transform.eulerAngles.y,
				Engine.Behaviours().OfType<GameConTroler>().First().ad.isPlaying ? "on" : "off", string.Join(",", AudioSource.started.Distinct()));
			foreach (string tag in new[] { "enemies", "bot", "shit", "clock", "bomb", "add50", "add100" }) {
				state += " " + tag + "=" + GameObject.FindGameObjectsWithTag(tag).Length;
			}
			state += " speeds=" + string.Join(",", Engine.Behaviours().OfType<Enemies>().Select(e => e.speedE.ToString("0.##", CultureInfo.InvariantCulture)));
		}
		// Cleared only here, so sounds started during a line that prints no state appear on the
		// next state line.
		AudioSource.started.Clear();
		return state;
	}
}
