/*
 * Plays the GamePlay scene through the example's command lines, using Play and Run imported from
 * MenuTests, and checks the printed output, the state line and the scene's objects, components and
 * PlayerPrefs. Fixed seeds make spawn timing repeat, and frame counts stand for time: 60 frames
 * are one second at a time scale of 1. Helpers read the last output line and find the panda, live
 * enemies and tagged objects through Engine.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using static MenuTests;

public class GamePlayTests {
	static readonly string NL = Environment.NewLine;

	/// <summary>
	/// After a successful command the last line is the state line Example.Run prints.
	/// </summary>
	static string Last(string output) {
		return Lines(output).Last();
	}

	static Player Panda() {
		return Engine.Behaviours().OfType<Player>().First();
	}

	/// <summary>
	/// Only enemies on active objects in the scene count; prefabs and destroyed copies are left
	/// out.
	/// </summary>
	static List<Enemies> Alive() {
		return Engine.Behaviours().OfType<Enemies>().ToList();
	}

	static GameObject[] Tagged(string tag) {
		return GameObject.FindGameObjectsWithTag(tag);
	}

	[Fact]
	public void StartShowsTheButtonsTheSavedBestAndVolumeAndRequestsTheAds() {
		Play("click Showvideoads");
		// Set after the menu loads but before GamePlay starts, so best=7 and unvolume show in its
		// first state line.
		PlayerPrefs.SetInt("hc", 7);
		PlayerPrefs.SetInt("volume", 1);
		string output = Run("tap btnPlay");
		Assert.Contains("analytics: session started" + NL + "analytics: screen Game Play", output);
		Assert.Contains("timeScale=1 shown=HIT,shit,unvolume score=0 best=7 time=00 : panda=(-1,0) facing=0 music=off", Last(output));
		Assert.Equal(new[] { "ad shown: rewarded video YOUR_REWARDED_VIDEO_AD_UNIT_ID", "ad shown: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID" },
			Lines(Run("click btnOk", "click btnOk")).Where(l => l.StartsWith("ad shown")));
	}

	[Fact]
	public void EnemiesAndItemsSpawnAtTheirPointsOnlyWhileTimeRuns() {
		// 1800 frames at 1/60 s each make 30 s of game time.
		Play("seed 2", "tap btnPlay", "frames 1800");
		List<Enemies> spawned = Alive();
		// 30 s: one at Start, then one every 0.5 to 3 s.
		Assert.InRange(spawned.Count, 11, 61);
		foreach (Enemies e in spawned) {
			// Left lanes (-5, -1, 3) face 0 and right lanes (-3, 1, 5) face 180.
			Assert.Contains(e.transform.position.x, e.Angle.y == 0 ? new[] { -5f, -1f, 3f } : new[] { -3f, 1f, 5f });
			Assert.Contains(e.Angle.y, new[] { 0f, 180f });
		}
		Dictionary<string, float> itemX = new Dictionary<string, float> { ["clock"] = -4, ["bomb"] = -2, ["add50"] = 2, ["add100"] = 4 };
		GameObject[] items = itemX.Keys.SelectMany(Tagged).ToArray();
		Assert.InRange(items.Length, 1, 2);
		Assert.All(items, i => Assert.Equal(itemX[i.tag], i.transform.position.x));
		// With timeScale 0 each frame adds nothing to Engine.now, so no WaitForSeconds ends and
		// the counts hold.
		Run("click btnPause", "frames 1800");
		Assert.Equal(spawned.Count, Alive().Count);
		Assert.Equal(items.Length, itemX.Keys.SelectMany(Tagged).Count());
	}

	[Fact]
	public void SwipesAndKeysStepAlongTheLanesAndMoveWithinBounds() {
		Play("tap btnPlay");
		string[] commands = { "swipe 100 0", "swipe 100 0", "swipe 100 0", "swipe 100 0", "swipe 10 0", "swipe 60 60",
			"swipe -100 0", "swipe -100 0", "swipe -100 0", "swipe -100 0", "swipe -100 0", "swipe -100 0",
			"key D", "key A", "swipe 0 100", "swipe 0 100", "swipe 0 100", "swipe 0 100", "key W 100", "key S 300" };
		// Each entry is the panda fragment of the state line after the matching command; at an
		// outer lane, further swipes that way leave it in place.
		Assert.Equal(new[] { "(1,0) facing=180", "(3,0) facing=0", "(5,0) facing=180", "(5,0) facing=180", "(5,0) facing=180", "(5,0) facing=180",
			"(3,0) facing=0", "(1,0) facing=180", "(-1,0) facing=0", "(-3,0) facing=180", "(-5,0) facing=0", "(-5,0) facing=0",
			"(-3,0) facing=180", "(-5,0) facing=0", "(-5,1.17) facing=0", "(-5,2.33) facing=0", "(-5,3.5) facing=0", "(-5,3.5) facing=0",
			"(-5,3.67) facing=0", "(-5,-3.75) facing=0" },
			Lines(Run(commands)).Select(l => Regex.Match(l, @"panda=(\S+ facing=\S+)").Groups[1].Value));
	}

	[Fact]
	public void HitDivesOnTheDiveColliderAndShitThrowsEveryHalfSecond() {
		Play("tap btnPlay");
		// Child 0 is the dive object, the first child Scenes adds to the panda.
		Collider2D body = Panda().GetComponent<Collider2D>(), dive = Panda().transform.GetChild(0).GetComponent<Collider2D>();
		string line = Last(Run("hold HIT 40"));
		Assert.Contains("panda=(-1,-3.62) facing=0 music=on sounds=hit ", line);
		Assert.False(body.enabled);
		Assert.True(dive.enabled);
		Run("frames 1");
		Assert.True(body.enabled);
		Assert.False(dive.enabled);
		// 40 frames are about 0.67 s, in which two thrown objects are expected.
		Assert.Contains(" shit=2 ", Last(Run("hold shit 40")));
	}

	[Fact]
	public void EnemiesFallKnockedByThePandaOrAThrowAndLeaveAtTheCheckpoint() {
		Play("seed 3", "tap btnPlay", "frames 300");
		// Compared to three decimal places, after 300 frames or 5 s.
		Assert.Equal(3.5f, Alive()[0].transform.position.y, 3);
		GameObject enemy = Tagged("enemies")[0];
		Assert.Contains(" score=10 ", Last(Run("touch Panda enemies")));
		Assert.Equal(10, PlayerPrefs.GetInt("sc"));
		Assert.False(enemy.GetComponent<Collider2D>().enabled);
		Assert.Equal(1.2f, enemy.GetComponent<Rigidbody2D>().gravityScale);
		// The knocked enemy outlasts the touch's frame and 178 more and is gone two frames later,
		// about 3 s after the touch.
		Run("frames 178");
		Assert.True(enemy.activeInHierarchy);
		Run("frames 2");
		Assert.False(enemy.activeInHierarchy);

		string thrown = Last(Run("hold shit 1", "touch shit bot"));
		// The thrown object that hit the bot is gone, and the hit adds 12 to the 10 already
		// scored.
		Assert.Matches(" score=22 .*sounds=knock .* shit=0 ", thrown);
		Assert.Equal(22, PlayerPrefs.GetInt("sc"));

		// Picks an enemy whose collider is still enabled, so not the one knocked earlier.
		GameObject next = Tagged("enemies").First(g => g.GetComponent<Collider2D>().enabled);
		Run("touch enemies checkpoint");
		Assert.False(next.activeInHierarchy);
	}

	[Fact]
	public void PickupsSlowClearAndScore() {
		Play("seed 1", "tap btnPlay", "frames 4800");
		Enemies first = Alive()[0];
		// The slowdown still holds 181 frames after the touch and has ended by frame 183, about 3
		// s.
		Run("touch Panda clock", "frames 1");
		Assert.Equal(0.2f, first.speedE);
		Run("frames 179");
		Assert.Equal(0.2f, first.speedE);
		Run("frames 2");
		Assert.Equal(1f, first.speedE);

		int enemies = Tagged("enemies").Length, bots = Tagged("bot").Length;
		string output = Run("touch Panda bomb");
		Assert.Contains("log: count item = " + enemies, output);
		Assert.Matches("sounds=bomb enemies=0 bot=0 .* bomb=0 ", Last(output));
		// Each cleared enemy or bot leaves one effect copy behind.
		Assert.Equal(enemies + bots, Engine.All().Count(g => g.name == "effect(Clone)"));
		Assert.Contains(" score=50 ", Last(Run("touch Panda add50")));
		// The bomb added nothing: 0 + 50 = 50, then 50 + 100 = 150.
		Assert.Contains(" score=150 ", Last(Run("touch Panda add100")));
	}

	[Fact]
	public void TimerCountsAndEnemiesSpeedUpWithTheMinutes() {
		Play("tap btnPlay", "frames 61");
		Assert.Contains(" time=00 :01 ", Last(Run("frames 1")));
		// Each later check adds whole minutes at 3600 frames apiece; the first enemy's speed is 1
		// at minute 1, 1.5 at 3, 2 at 5 and 3 at 9, while the second stays 0.5.
		Assert.Matches(" time=01 :01 .* speeds=1,0.5,", Last(Run("frames 3600")));
		Assert.Matches(" time=03 :.* speeds=1.5,0.5,", Last(Run("frames 7200")));
		Assert.Matches(" time=05 :.* speeds=2,0.5,", Last(Run("frames 7200")));
		Assert.Matches(" time=09 :.* speeds=3,0.5,", Last(Run("frames 14400")));
	}

	[Fact]
	public void BestScoreFollowsTheScoreWhenItTiesOrBeatsItAndLasts() {
		Play("seed 3");
		PlayerPrefs.SetInt("hc", 15);
		// 10 is below the saved 15, so best keeps 15; 22 passes it and is saved under "hc".
		Assert.Contains(" score=10 best=15 ", Last(Run("tap btnPlay", "frames 300", "touch Panda enemies")));
		Assert.Contains(" score=22 best=22 ", Last(Run("hold shit 1", "touch shit bot")));
		Assert.Equal(22, PlayerPrefs.GetInt("hc"));
		Assert.Contains(" score=0 best=22 ", Last(Run("click btnTry")));
	}

	[Fact]
	public void ABotKillsThePandaAndEverySecondBotContactShowsAnAd() {
		Play("seed 3", "tap btnPlay", "frames 300");
		Player panda = Panda();
		GameObject bot = Tagged("bot")[0];
		// The bot contact logs the death screen on its own frame, but the die flag is set only on
		// the frame after.
		Run("touch Panda enemies", "frames 1");
		Assert.False(panda.anim.GetBool("die"));
		string output = Run("touch Panda bot");
		Assert.Contains("analytics: screen Die Player", output);
		Assert.DoesNotContain("ad shown", output);
		Assert.Contains(" score=10 ", Last(output));
		Assert.True(bot.GetComponent<Collider2D>().enabled);
		Assert.False(panda.anim.GetBool("die"));
		Run("frames 1");
		Assert.True(panda.anim.GetBool("die"));
		Assert.Equal(1f, panda.GetComponent<Rigidbody2D>().gravityScale);
		// Still playing 82 frames after the bot contact; 10 frames later timeScale is 0 and the
		// gameover panel shows.
		Assert.StartsWith("[GamePlay] timeScale=1 shown=HIT,shit,volume ", Last(Run("frames 80")));
		Assert.Matches(@"^\[GamePlay\] timeScale=0 shown=gameover,volume .*sounds=over ", Last(Run("frames 10")));
		// This second bot contact is the one that shows an interstitial; the touch still runs a
		// frame though time is stopped.
		Assert.Contains("ad shown: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID", Run("touch Panda bot"));
	}

	[Fact]
	public void PauseContinueRateHomeAndTry() {
		Play("tap btnPlay", "frames 60");
		// With the game paused, 120 frames leave the timer at the 00 :01 reached after 60.
		Assert.StartsWith("[GamePlay] timeScale=0 shown=pause,volume score=0 best=0 time=00 :01 ", Last(Run("click btnPause", "frames 120")));
		Assert.StartsWith("[GamePlay] timeScale=1 shown=HIT,shit,volume ", Last(Run("click btnContinue")));
		string rate = Run("click btnPause", "click btnRate");
		Assert.Contains("open URL market://details?id=uk.co.bribefen.pandahero", rate);
		Assert.StartsWith("[GamePlay] timeScale=1 ", Last(rate));
		// Home asks for the menu, which Engine loads at the end of the click's frame.
		Assert.StartsWith("[menu] timeScale=1 ", Last(Run("click btnPause", "click btnHome")));
		Assert.StartsWith("[GamePlay] timeScale=1 shown=HIT,shit,volume score=0 ", Last(Run("tap btnPlay", "click btnPause", "click btnTry")));
	}

	[Fact]
	public void VolumeButtonsStopAndPlayTheMusicAndAreSaved() {
		Play("tap btnPlay");
		Assert.Contains("shown=HIT,shit,unvolume ", Last(Run("click btnVolume")));
		Assert.Equal(1, PlayerPrefs.GetInt("volume"));
		Assert.Contains(" music=off ", Last(Run("click btnTry")));
		Assert.Matches("shown=HIT,shit,volume .* music=on sounds=music ", Last(Run("click btnUnVolume")));
		Assert.Equal(0, PlayerPrefs.GetInt("volume"));
	}

	[Fact]
	public void GameSharesThroughFacebookGooglePlusAndTwitter() {
		Play("tap btnPlay");
		string output = Run("click buttonShare", "click buttonShareG", "click buttonShareT");
		// FB.result is left at its default, neither cancelled nor failed, and the share is logged
		// as a success.
		Assert.Contains("Facebook share https://play.google.com/store/apps/details?id=uk.co.bribefen.pandahero \"Panda Hero\" \"Funny with Panda Hero Game\"" + NL
			+ "log: Share Success", output);
		Assert.Contains("open URL https://plus.google.com/share?url=%20Funny%20With%20Panda%20Hero%20https%3A%2F%2F", output);
		Assert.Contains("open URL https://twitter.com/home?status=%20Funny%20With%20Panda%20Hero%20https%3A%2F%2F", output);
	}

	[Fact]
	public void GameAdsFallBackToTheNotePanelAndEscapeShowsOneOnTheWayToTheMenu() {
		Play("tap btnPlay");
		Assert.Contains("ad shown: rewarded video", Run("click btnOk"));
		string second = Run("click btnOk", "click ShowAdsBigFull");
		Assert.Equal(2, Regex.Matches(second, "ad shown: interstitial").Count);
		Assert.Contains("log: show ads", second);
		Assert.StartsWith("[GamePlay] timeScale=0 shown=note,volume ", Last(Run("click btnOk")));
		Assert.StartsWith("[GamePlay] timeScale=1 shown=HIT,shit,volume ", Last(Run("click btnClose")));
		Assert.Contains("ad shown: rewarded video", Run("click btnOk"));
		// Time.timeScale is static and lasts until something sets it, so btnNo must bring it back
		// to 1.
		Time.timeScale = 0;
		Assert.StartsWith("[GamePlay] timeScale=1 shown=HIT,shit,volume ", Last(Run("click btnNo")));
		// The key command's one frame shows the interstitial and then loads the menu that was
		// asked for.
		string escape = Run("key Escape");
		Assert.Contains("ad shown: interstitial" , escape);
		Assert.StartsWith("[menu] timeScale=1 ", Last(escape));
	}
}
