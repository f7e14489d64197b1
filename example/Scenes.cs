using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Builds the game's scenes as the Unity editor's scene files would: the objects, their components
/// and the fields that join them.
/// </summary>
public static class Scenes {
	/// <summary>The panels and buttons whose visibility the state line reports.</summary>
	public static readonly Dictionary<string, GameObject> shown = new Dictionary<string, GameObject>();

	static GameObject Shown(string name) {
		return shown[name] = new GameObject(name);
	}

	public static void Menu() {
		shown.Clear();
		GameObject tutorial = Shown("tutorial");
		foreach (ButtonClose.ButtonType bt in Enum.GetValues<ButtonClose.ButtonType>()) {
			ButtonClose button = new GameObject(bt.ToString()).AddComponent<ButtonClose>();
			button.bt = bt;
			button.panelTutorial = tutorial;
		}
		new GameObject("ads").AddComponent<LoadBigAds>();
	}
}
