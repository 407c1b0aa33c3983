using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays typed lines through the example's levels and reads what the game prints.
public class JobTests {

	StringWriter output = new StringWriter();

	public JobTests () {
		Console.SetOut(output);
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "PiojoGoool.prefs");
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
	public void NetStopsAScoredBall () {
		Assert.Contains("porteriaaaaaaa", Play("wait 2.1", "click 640 400", "swipe 640 100 340 100", "wait 0.3"));
		Rigidbody ball = UnityEngine.Object.FindObjectOfType<Player>().rigidbody;
		Assert.True(ball.isKinematic);
		Assert.False(ball.useGravity);
	}
}
