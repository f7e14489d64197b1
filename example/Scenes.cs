/*
 * Builds each scene's objects in the loaded scene and sets the fields the scripts read. Menu makes
 * the tutorial panel, one ButtonClose object per ButtonType value named after it, and an ads
 * object; GamePlay makes the panda with its dive child, the lane and spawn points, labels, panels,
 * the controller with its enemy and item prefabs, and the checkpoint. Both first empty shown, the
 * dictionary the example's state line reads, because a scene load does not clear it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Builds the game's scenes as the Unity editor's scene files would: the objects, their components
/// and the fields that join them.
/// </summary>
public static class Scenes {
	/// <summary>The panels and buttons whose visibility the state line reports.</summary>
	public static readonly Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();

	static GameObject Shown(string name) {
		// A second call with the same name replaces the entry, so the state line reports only the
		// newest object.
		return shown[name] = new GameObject(name);
	}

	public static void Menu() {
		shown.Clear();
		GameObject tutorial = Shown("tutorial");
		foreach (ButtonClose.ButtonType bt in Enum.GetValues<ButtonClose.ButtonType>()) {
			// The example's tap finds objects by name, so each button is reached through its
			// ButtonType's name.
			ButtonClose button = new GameObject(bt.ToString()).AddComponent<ButtonClose>();
			button.bt = bt;
			button.panelTutorial = tutorial;
		}
		new GameObject("ads").AddComponent<LoadBigAds>();
	}

	static Transform Point(float x, float y) {
		GameObject g = new GameObject("point");
		g.transform.position = new Vector3(x, y, 0);
		return g.transform;
	}

	static Text Label() {
		return new GameObject("label").AddComponent<Text>();
	}

	static AudioClip Clip(string name) {
		// Only the name is kept; AudioSource reports it in the state line's sounds.
		return new AudioClip { name = name };
	}

	/// <summary>A prefab with a collider, kept out of the scene.</summary>
	static GameObject Prefab(string tag) {
		// Engine.Prefab takes the new object out of the scene's roots again, so only Instantiate's
		// copies, named with "(Clone)", are found or updated.
		GameObject g = Engine.Prefab(new GameObject(tag) { tag = tag });
		g.AddComponent<Collider2D>();
		return g;
	}

	static GameObject Enemy(string tag, int id) {
		GameObject g = Prefab(tag);
		g.AddComponent<Enemies>().id = id;
		g.AddComponent<Rigidbody2D>().gravityScale = 0;
		g.AddComponent<AudioSource>().clip = Clip("knock");
		return g;
	}

	/// <summary>Lanes Left1, Right1, Left2, Right2, Left3, Right3 lie two units apart at y 0; enemies and
	/// items come in at y 6, and the checkpoint lies below at y -6.</summary>
	public static void GamePlay() {
		shown.Clear();
		GameObject panda = new GameObject("panda") { tag = "Panda" };
		Player player = panda.AddComponent<Player>();
		panda.AddComponent<Collider2D>();
		panda.AddComponent<Rigidbody2D>().gravityScale = 0;
		panda.AddComponent<Animator>();
		panda.AddComponent<AudioSource>().clip = Clip("hit");
		// The dive child is added before posShit so that it is child 0, which the tests read
		// through GetChild(0); its collider starts disabled, so the body's is found first.
		GameObject dive = new GameObject("dive") { tag = "Panda" };
		dive.transform.parent = panda.transform;
		dive.AddComponent<Collider2D>().enabled = false;
		player.posShit = new GameObject("posShit");
		// As a child, posShit moves with the panda through Transform's position setter.
		player.posShit.transform.parent = panda.transform;
		player.posLeft1 = Point(-5, 0);
		player.posRight1 = Point(-3, 0);
		player.posLeft2 = Point(-1, 0);
		player.posRight2 = Point(1, 0);
		player.posLeft3 = Point(3, 0);
		player.posRight3 = Point(5, 0);
		player.minSwipeDist = 50;
		player.lbScore = Label();
		player.lbHightScore = Label();
		player.lbShowScore = Label();
		player.lbTimerMinute = Label();
		player.lbSecond = Label();
		player.pannelGameOver = Shown("gameover");
		player.panelShit = Shown("offer");
		player.panelNote = Shown("note");
		// The hit and throw buttons are the same objects as buttonHit and buttonShit below, so
		// each shows once in the state line.
		player.btHit = new[] { Shown("HIT"), Shown("shit") };
		player.shit = Prefab("shit");
		player.bombeffect = Engine.Prefab(new GameObject("effect"));
		player.clipOver = Clip("over");
		player.clipBom = Clip("bomb");
		player.clipHit = Clip("hit");
		player.clipTing = Clip("ting");
		player.google = new GameObject("analytics").AddComponent<GoogleAnalyticsV3>();

		GameObject controller = new GameObject("controller");
		GameConTroler game = controller.AddComponent<GameConTroler>();
		controller.AddComponent<AudioSource>().clip = Clip("music");
		game.IbotLeft1 = Point(-5, 6);
		game.IbotRight1 = Point(-3, 6);
		game.IbotLeft2 = Point(-1, 6);
		game.IbotRight2 = Point(1, 6);
		game.IbotLeft3 = Point(3, 6);
		game.IbotRight3 = Point(5, 6);
		game.EnemiesLeft = new[] { Enemy("enemies", 0), Enemy("bot", 1) };
		game.item = new[] { Prefab("clock"), Prefab("bomb"), Prefab("add50"), Prefab("add100"), Prefab("clock"), Prefab("bomb") };
		game.posItem = new[] { Point(-4, 6).gameObject, Point(-2, 6).gameObject, Point(2, 6).gameObject, Point(4, 6).gameObject };
		game.panelPause = Shown("pause");
		game.buttonHit = player.btHit[0];
		game.buttonShit = player.btHit[1];
		game.buttonVolume = Shown("volume").AddComponent<Button>();
		game.buttonUnVolume = Shown("unvolume").AddComponent<Button>();

		// Tagged so the example's touch command can meet an enemy with it; the EventSystem here
		// wakes with the scene.
		GameObject checkpoint = new GameObject("checkpoint") { tag = "checkpoint" };
		checkpoint.transform.position = new Vector3(0, -6, 0);
		checkpoint.AddComponent<Collider2D>();
		checkpoint.AddComponent<EventSystem>();
	}
}
