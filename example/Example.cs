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
		Engine.Load("menu");
		Console.WriteLine(State());
	}

	public static void Run(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return;
		}
		try {
			switch (w[0]) {
			case "tap":
				GameObject target = Engine.All().FirstOrDefault(g => g.name == w[1]);
				if (target == null) {
					Console.WriteLine("no object " + w[1] + " in " + Engine.Scene);
					return;
				}
				target.SendMessage("OnMouseUp");
				Engine.Frame();
				break;
			case "click":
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

	static void Frames(int n) {
		for (int i = 0; i < n; i++) {
			Engine.Frame();
		}
	}

	/// <summary>The scene, the time scale and the panels and buttons shown.</summary>
	static string State() {
		string state = string.Format(CultureInfo.InvariantCulture, "[{0}] timeScale={1} shown={2}", Engine.Scene, Time.timeScale,
			string.Join(",", Scenes.shown.Where(p => p.Value.activeSelf).Select(p => p.Key)));
		AudioSource.started.Clear();
		return state;
	}
}
