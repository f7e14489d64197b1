// Stand-in for the touch-button asset's input class. No screen here: the example program and the
// tests put a button's name in held while a player would hold it.
using System.Collections.Generic;

public static class ETCInput {
	public static readonly HashSet<string> held = new HashSet<string>();

	public static bool GetButton(string buttonName) {
		return held.Contains(buttonName);
	}
}
