/*
 * Plays typed command lines through Program.Play against the example's Splash and Penalty levels
 * and asserts on the console text. The constructor sends Console output to a StringWriter, deletes
 * the prefs file and points PlayerPrefs at it, resets GUIController's static in-game flag, reseeds
 * the stub's random source and calls Program.Open, so each test starts from a fresh Splash.
 * Because Engine, PlayerPrefs and Console are static, the assembly attribute turns off parallel
 * runs. Play clears the captured text before running its lines, so each call returns only what
 * those lines printed, and an empty result means nothing was printed at all.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays typed lines through the example's levels and reads what the game prints.
public class JobTests {

	StringWriter output = new StringWriter();
	string prefs = Path.Combine(Path.GetTempPath(), "PiojoGoool.prefs");

	public JobTests () {
		Console.SetOut(output);
		File.Delete(prefs);
		PlayerPrefs.path = prefs;
		GUIController.isInGame = false;
		UnityEngine.Random.random = new System.Random(232); // the keeper dives centre four times
		Program.Open();
	}

	string Play (params string[] lines) {
		output.GetStringBuilder().Clear();
		foreach (string line in lines) Program.Play(line);
		return output.ToString();
	}

	[Fact]
	public void SplashLoadsPenaltyAfterTwoSeconds () {
		Assert.DoesNotContain("level: Penalty", Play("wait 1.9"));
		Assert.Contains("level: Penalty", Play("wait 0.2"));
	}

	[Fact]
	public void MenuShowsScoresTitleAndStartButtonAndIgnoresTouches () {
		// The screen line joins the OnGUI texts, with buttons in brackets, then the names of
		// enabled GUITextures in scene order.
		Assert.Contains("screen: x 0 | PiojoGoool | [] | High Score | 0 | Life1 | Life2 | Life3 | ScoreBall", Play("wait 2.1"));
		GUISkin skin = Object.FindObjectOfType<GUIController>().mygS;
		Assert.Equal(106, skin.label.fontSize);
		Assert.Equal(192, skin.customStyles[2].fontSize);
		// The order follows Penalty's balls array, since FindObjectsOfType walks the scene list in
		// order.
		Assert.Equal(new[] { 225f, 150, 75, 905 }, Object.FindObjectsOfType(typeof(GUITexture)).Select(t => ((GUITexture)t).pixelInset.x));
		Assert.Equal("", Play("swipe 640 100 640 400", "wait 1"));
	}

	[Fact]
	public void StartButtonStartsAFreshGame () {
		Play("wait 2.1");
		Assert.Equal("", Play("click 100 100"));
		Assert.Contains("sound: init", Play("click 640 400", "key S", "key A", "key A", "key A"));
		Assert.Contains("screen: x 0 | Life1 | Life2 | Life3 | ScoreBall", Play("click 640 400", "wait 0.1"));
		Assert.True(GUIController.isInGame);
	}

	[Theory]
	[InlineData(0, "swipe 640 100 640 400")]
	[InlineData(1, "swipe 640 100 340 100")]
	[InlineData(2, "swipe 640 100 940 100")]
	[InlineData(1, "swipe 640 100 340 400")]
	[InlineData(1, "swipe 640 100 340 100", "swipe 640 100 640 400")]
	public void SwipeShootsTheSpinningBallButAShortOneDoesNot (int target, params string[] swipes) {
		// This swipe moves 30 pixels on each axis, under the 50-pixel minimum Program sets, so the
		// ball stays on its spot.
		Play("wait 2.1", "click 640 400", "swipe 640 100 670 130", "wait 0.2");
		Transform ball = Object.FindObjectOfType<Player>().transform;
		Assert.Equal(-6.469553f, ball.position.z);
		Play(swipes.Append("wait 0.2").ToArray());
		// Target indices follow posiciones: 0 Center, 1 Left, 2 Right. In the last case the second
		// swipe does not redirect a ball that has already been shot.
		Assert.Equal(Object.FindObjectOfType<SwipeDetector>().posiciones[target].position.x, ball.position.x, 0.5f);
		Assert.True(ball.eulerAngles.magnitude > 0);
	}

	[Fact]
	public void KeeperDivesAtEveryTouchAndComesBack () {
		UnityEngine.Random.random = new System.Random(1); // it dives left
		Play("wait 2.1", "click 640 400");
		Transform keeper = Object.FindObjectOfType<GoalkeeperController>().transform;
		Assert.Contains("Keeper animation: save", Play("swipe 640 100 640 100", "wait 0.6"));
		// Spot minus 2, reached after 0.6 s (18 frames).
		Assert.Equal(-3.38f, keeper.position.x, 0.001f);
		Play("wait 0.2");
		Assert.Equal(-1.38f, keeper.position.x);
	}

	[Fact]
	public void GoalScoresAndANewBallTakesTheSpot () {
		Play("wait 2.1", "click 640 400");
		GameObject ball = Object.FindObjectOfType<Player>().gameObject;
		// The left target at Spot-3 lies inside the goal trigger (3 times 2 = 6, within 10) but
		// outside the 2-wide keeper box.
		string shown = Play("swipe 640 100 340 100", "wait 0.3");
		foreach (string s in new[] { "porteriaaaaaaa", "Piojo animation: stateGol", "sound: goal", "screen: x 1 | Life1 | Life2 | Life3" }) Assert.Contains(s, shown);
		Assert.False(SwipeDetector.actLeft);
		// These checks use the stub's ==, which treats a destroyed object as null, so the ball
		// counts as gone once its Destroy timer runs during the next 0.5 s.
		Assert.True(ball != null);
		Play("wait 0.5");
		Assert.True(ball == null);
		Assert.Equal(-6.469553f, Object.FindObjectOfType<Player>().transform.position.z);
	}

	[Fact]
	public void ThirdSaveEndsTheGameAndOnlyAHigherScoreIsKept () {
		// One left goal, then centre shots that the seeded keeper saves; the first save removes
		// Life3 from the screen.
		string shown = Play("wait 2.1", "click 640 400", "swipe 640 100 340 100", "wait 1", "swipe 640 100 640 400", "wait 1");
		foreach (string s in new[] { "porterooo", "Piojo animation: stateFalla", "sound: fail", "screen: x 1 | Life1 | Life2 | ScoreBall" }) Assert.Contains(s, shown);
		Assert.Contains("screen: x 1 | PiojoGoool | [] | High Score | 1 | ScoreBall", Play("swipe 640 100 640 400", "wait 1", "swipe 640 100 640 400", "wait 1"));
		// Trim drops the line break that WriteAllLines adds.
		Assert.Equal("HighScore=1", File.ReadAllText(prefs).Trim());
		// A second game that loses all lives without scoring leaves the stored 1 in place.
		Play("click 640 400", "key A", "key A", "key A");
		Assert.Equal("HighScore=1", File.ReadAllText(prefs).Trim());
	}

	[Fact]
	public void HighScoreIsReadAgainInALaterRun () {
		Play("wait 2.1", "click 640 400", "key S", "key Escape");
		// Setting path drops the cached dictionary, so the next GetInt reads the file.
		PlayerPrefs.path = prefs; // a later run reads the file again
		Program.Open();
		Assert.Contains("High Score | 1", Play("wait 2.1"));
	}

	[Fact]
	public void EscapeLeavesTheGameThroughSplash () {
		Play("wait 2.1", "click 640 400", "swipe 640 100 340 100");
		Assert.Contains("level: Splash", Play("key Escape"));
		Assert.False(GUIController.isInGame);
		Assert.Contains("screen: x 0 | PiojoGoool", Play("wait 2.1"));
		Assert.Contains("porteriaaaaaaa", Play("click 640 400", "swipe 640 100 340 100", "wait 0.3")); // the shot left in flight does not hold the next one
	}

	[Fact]
	public void KeysLoseALifeAndScoreInGameOnly () {
		Play("wait 2.1");
		// Outside a game, A and S change nothing on screen; in a game, A takes Life3 and S adds a
		// point.
		Assert.Equal("", Play("key A", "key S"));
		Assert.Contains("screen: x 1 | Life1 | Life2 | ScoreBall", Play("click 640 400", "key A", "key S"));
	}

	[Fact]
	public void NetStopsAScoredBall () {
		Assert.Contains("porteriaaaaaaa", Play("wait 2.1", "click 640 400", "swipe 640 100 340 100", "wait 0.3"));
		Rigidbody ball = Object.FindObjectOfType<Player>().rigidbody;
		Assert.True(ball.isKinematic);
		Assert.False(ball.useGravity);
	}
}
