// The host's part, as Unity's player would do it: builds the levels Splash and Penalty
// (scenes are not written as files) and plays the lines typed on standard input.
using System;
using System.Linq;
using UnityEngine;

public class Program {

	/// <summary>
	/// x of the penalty line: the centre target and the keeper, goal and net boxes sit at this x,
	/// and the side targets 3 units either way (-4.38 and 1.62).
	/// </summary>
	const float Spot = -1.38f;

	public static void Main () {
		// Open builds level 0 and runs one frame before any input is read, so the first typed line
		// already meets the Splash scene.
		Open();
		string line;
		while ((line = Console.ReadLine()) != null) {
			Play(line);
		}
	}

	/// <summary>
	/// Clearing the list first lets Open be called again, as each test does, without appending
	/// duplicate levels; LoadLevel only records the index, and the frame that follows builds the
	/// scene at its end and sends Awake.
	/// </summary>
	public static void Open () {
		Engine.levels.Clear();
		Engine.levels.Add(("Splash", () => new[] { new GameObject("Splash").AddComponent<Splash>().gameObject }));
		Engine.levels.Add(("Penalty", Penalty));
		Application.LoadLevel(0);
		Engine.Frame();
	}

	public static void Play (string line) {
		string[] w = line.Split(' ');
		switch (w[0]) {
		case "wait":
			// Seconds become whole frames of 1/30 s: wait 2.1 runs Math.Round(63.0) = 63 frames,
			// and wait 0.2 runs 6.
			for (int i = 0; i < Math.Round(float.Parse(w[1]) / Time.deltaTime); i++) Engine.Frame();
			break;
		case "click":
			// Input set here lasts one frame only, since Frame resets click, key and touches at
			// its end.
			Engine.click = new Vector2(float.Parse(w[1]), float.Parse(w[2]));
			Engine.Frame();
			break;
		case "swipe":
			// A swipe takes two frames, touch down at the first point and release at the second,
			// with no Moved phase between.
			Press(TouchPhase.Began, w[1], w[2]);
			Press(TouchPhase.Ended, w[3], w[4]);
			break;
		case "key":
			Engine.key = (KeyCode)Enum.Parse(typeof(KeyCode), w[1]);
			Engine.Frame();
			break;
		}
	}

	static void Press (TouchPhase phase, string x, string y) {
		Engine.touches = new[] { new Touch { phase = phase, position = new Vector2(float.Parse(x), float.Parse(y)) } };
		Engine.Frame();
	}

	/// <summary>
	/// Piojo is parented to GUI, so GetComponentInChildren&lt;Animator&gt; called from the GUI
	/// object finds Piojo's Animator; the clip names given here are what the stub prints when a
	/// sound plays.
	/// </summary>
	static GameObject[] Penalty () {
		GameObject gui = new GameObject("GUI"), piojo = new GameObject("Piojo");
		piojo.transform.parent = gui.transform;
		piojo.AddComponent<Animator>();
		GUIController controller = gui.AddComponent<GUIController>();
		controller.mygS = new GUISkin { customStyles = new[] { new GUIStyle(), new GUIStyle(), new GUIStyle() } };
		controller.goalSound = new AudioClip { name = "goal" };
		controller.failSound = new AudioClip { name = "fail" };
		controller.initSound = new AudioClip { name = "init" };
		GameObject[] balls = new[] { "Life1", "Life2", "Life3", "ScoreBall" }.Select(n => new GameObject(n).AddComponent<GUITexture>().gameObject).ToArray();

		GameObject ball = new GameObject("Ball");
		ball.AddComponent<Rigidbody>();
		ball.AddComponent<Player>();
		ball.AddComponent<BallaController>();
		GameObject[] targets = { Place("Center", Spot, 4), Place("Left", Spot - 3, 4), Place("Right", Spot + 3, 4) };
		SwipeDetector swipe = new GameObject("Swipe").AddComponent<SwipeDetector>();
		swipe.minSwipeDistX = swipe.minSwipeDistY = 50;
		swipe.balon = ball;
		swipe.posiciones = targets.Select(t => t.transform).ToArray();

		// The keeper's box stands on the shot line; the goal's trigger and its net, around the targets.
		GameObject keeper = Box("Keeper", "Portero", 2, 2, 1, true);
		keeper.AddComponent<Animator>();
		keeper.AddComponent<GoalkeeperController>();
		GameObject goal = Box("Goal", "Porteria", 4, 10, 2, true), net = Box("Net", "Untagged", 4, 10, 2, false);
		net.AddComponent<PorteriaController>();
		return new[] { gui, piojo }.Concat(balls).Concat(targets).Concat(new[] { swipe.gameObject, keeper, goal, net }).ToArray();
	}

	static GameObject Place (string name, float x, float z) {
		GameObject g = new GameObject(name);
		g.transform.position = new Vector3(x, 0, z);
		return g;
	}

	/// <summary>
	/// Each box is centred at (Spot, 0, z) and is 4 high; the stub counts a rigidbody inside when
	/// twice each offset fits the size, so a ball at x Spot-3 gives 6: outside the keeper's width
	/// 2, inside the goal's 10.
	/// </summary>
	static GameObject Box (string name, string tag, float z, float width, float depth, bool isTrigger) {
		GameObject g = Place(name, Spot, z);
		g.tag = tag;
		Collider box = g.AddComponent<Collider>();
		box.size = new Vector3(width, 4, depth);
		box.isTrigger = isTrigger;
		return g;
	}
}
