/*
 * Drives the example menu program with text commands and checks what it prints to the console.
 * Play clears saved prefs and resets the time scale, captures the start-up output, then hands the
 * commands to Run. Run feeds each command to Example.Run inside one capture, and Lines splits the
 * combined text into non-empty lines. The tests index or skip past the first line, which holds the
 * start-up output.
 */
using System;
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using Xunit;

public class MenuTests {
	/// <summary>Starts the example program afresh and runs the commands; returns all it printed.</summary>
	internal static string Play(params string[] commands) {
		// The engine state is static and shared between tests, so saved prefs and a paused clock
		// from an earlier test are cleared here.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		// Start-up output comes first in the returned string, so the first command's output begins
		// at line index 1.
		return ShareTests.Capture(Example.Start) + Run(commands);
	}

	/// <summary>Runs the commands in the program as it stands; returns all it printed.</summary>
	internal static string Run(params string[] commands) {
		// All commands run in order inside a single capture, so their output is concatenated in
		// the order given.
		return ShareTests.Capture(() => {
			foreach (string c in commands) {
				Example.Run(c);
			}
		});
	}

	internal static string[] Lines(string output) {
		// Empty entries are dropped, so blank lines never shift the indexes the tests rely on.
		return output.Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
	}

	[Fact]
	public void HelpShowsTheTutorialAndCloseHidesItAndRestoresTime() {
		string[] lines = Lines(Play("tap btnHelp", "click NoSuchMethod", "tap btnClose"));
		Assert.Equal("[menu] timeScale=1 shown=tutorial", lines[1]);
		Assert.Equal("no method NoSuchMethod in menu", lines[2]);
		// Setting the time scale to 0 first means the expected timeScale=1 shows that close
		// restores the time scale, not merely that it was never changed.
		Time.timeScale = 0;
		Assert.Equal("[menu] timeScale=1 shown=", Lines(Run("tap btnClose"))[0]);
	}

	[Fact]
	public void PlayLoadsGamePlay() {
		Assert.StartsWith("[GamePlay] timeScale=1", Lines(Play("tap btnPlay")).Last());
	}

	[Fact]
	public void RateMoreAndQuit() {
		string[] lines = Lines(Play("tap btnRate", "tap btnMore", "tap btnQuit"));
		Assert.Equal("open URL market://details?id=uk.co.bribefen.pandahero", lines[1]);
		Assert.Equal("open URL market://search?q=pub: Bribefen Co.,Ltd", lines[3]);
		Assert.Equal("quit", lines[5]);
	}

	[Fact]
	public void SharesThroughFacebookGooglePlusAndTwitter() {
		string output = Play("tap btnShare", "tap btnShareG", "tap btnShareT");
		Assert.Contains("Facebook share https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero \"Panda Hero\" \"Funny with Panda Hero Game\"\n"
			+ "log: Share Success", output.Replace(Environment.NewLine, "\n"));
		Assert.Contains("open URL https://plus.google.com/share?url=%20Funny%20With%20Panda%20Hero%20https%3A%2F%2Fplay.google.com", output);
		Assert.Contains("open URL https://twitter.com/home?status=%20Funny%20With%20Panda%20Hero%20https%3A%2F%2F", output);
		// FB.result sets the outcome of the next Facebook share. A cancelled result and an error
		// both print Share Error, and a post id prints Post id. The finally block resets it so
		// later tests get the default result.
		try {
			FB.result = new ShareResult { Cancelled = true };
			Assert.Contains("log: Share Error", Run("tap btnShare"));
			FB.result = new ShareResult { Error = "offline" };
			Assert.Contains("log: Share Error", Run("tap btnShare"));
			FB.result = new ShareResult { PostId = "42" };
			Assert.Contains("log: Post id", Run("tap btnShare"));
		} finally {
			FB.result = new ShareResult();
		}
	}

	[Fact]
	public void MenuAdsFallBackFromVideoToInterstitialToARequestAndRequestTheVideoAgain() {
		// Only lines starting with "ad shown" are kept, so request messages and other output do
		// not affect the comparison.
		string[] shown = Lines(Play("click Showvideoads", "click Showvideoads", "click Showvideoads", "click Showvideoads",
			"click Showvideoads", "click ShowAdsBigFull", "click ShowAdsBigFull", "click ShowAdsBigFull")).Where(l => l.StartsWith("ad shown")).ToArray();
		string video = "ad shown: rewarded video YOUR_REWARDED_VIDEO_AD_UNIT_ID", interstitial = "ad shown: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID";
		// Eight clicks show only six ads, so this exact sequence fixes which clicks fall back and
		// which show nothing.
		Assert.Equal(new[] { video, interstitial, video, video, interstitial, interstitial }, shown);
	}

	[Fact]
	public void UnknownCommandsAndNamesAreSaidAndSkipped() {
		// Skip(1) drops the start-up line. The valid "frames 2" still runs after the three
		// rejected commands and prints the menu status.
		Assert.Equal(new[] { "unknown command: jump", "no object btnNope in menu", "bad command: frames x", "[menu] timeScale=1 shown=" },
			Lines(Play("jump", "tap btnNope", "frames x", "frames 2")).Skip(1));
	}
}
