// Stand-in for the Google Analytics plug-in's behaviour. No analytics service here: the session and
// each screen are printed.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession() {
		Engine.Say("analytics: session started");
	}
	public void LogScreen(string title) {
		Engine.Say("analytics: screen " + title);
	}
}
