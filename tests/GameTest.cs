using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh scene, as the start builds it, and empty PlayerPrefs, and drives it
/// as a player does: clicks, touches and frames.
/// </summary>
public abstract class GameTest
{
	protected GameTest ()
	{
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "game-tests-playerprefs.txt");
		File.Delete(PlayerPrefs.path);
		StaticVariables.i_ScoreVal = 0;
		StaticVariables.f_MiniVariationVal = 0.2f;
		SystemInfo.graphicsMemorySize = 0;
		Billing.Store.AnswerPaid(false);
		UnityEngine.Random.InitState(1);
	}

	protected static PlayerController Player { get { return PlayerController.Instance; } }
	protected static UIHandler UI { get { return UIHandler.Instance; } }

	/// <summary>Builds the scene, lets the caller change it before the first frame, and runs until the menu is open.</summary>
	protected static void Launch (Action beforeFirstFrame = null)
	{
		Scene.Build();
		beforeFirstFrame?.Invoke();
		Engine.Run(1);
	}

	protected static void Click (string button) { UI.OnButtonClick(button); }
	protected static void Wait (float seconds) { Engine.Run(seconds); }

	protected static void Touch (bool down)
	{
		Input.Press(down);
		Engine.Frame();
	}

	protected static void Play ()
	{
		Click("Play");
		Wait(0.3f);
	}

	/// <summary>What the game prints (sounds, ads, stores, services) while the action runs.</summary>
	protected static string Printed (Action action)
	{
		TextWriter console = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try { action(); }
		finally { Console.SetOut(console); }
		return printed.ToString();
	}

	protected static GameObject[] Live (string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(g => g.name == name).ToArray();
	}

	/// <summary>Lets go of the rope and puts the player, at rest, at the point for one frame of physics.</summary>
	protected static void Fly (Vector3 to)
	{
		Touch(false);
		Rigidbody2D body = Player.GetComponent<Rigidbody2D>();
		body.gravityScale = 0;
		body.velocity = new Vector2();
		Player.transform.position = to;
		Engine.Frame();
	}

	protected static void Die ()
	{
		Fly(Live("Fire")[0].transform.position);
		Wait(0.5f);
	}

	protected static void GameOver ()
	{
		Die();
		Click("No");
		Wait(0.5f);
	}

	/// <summary>The player moves left as a new anchor would, and the path is extended and recycled.</summary>
	protected static void Advance (float x)
	{
		Player.transform.position = new Vector3(x, Player.transform.position.y, 0);
		PathManager.Instance.CheckForCreatingPath();
	}

	/// <summary>The nearest object of that name ahead of the player, moving on until there is one.</summary>
	protected static Transform Ahead (string name)
	{
		for (float x = Player.transform.position.x; ; x -= 1)
		{
			Transform ahead = Live(name).Select(g => g.transform).FirstOrDefault(t => t.position.x < Player.transform.position.x);
			if (ahead)
				return ahead;
			Advance(x);
		}
	}

	/// <summary>Flies into a ring of the next target and returns the points scored.</summary>
	protected static int Hit (string ring)
	{
		Transform target = Ahead("Target");
		int before = StaticVariables.i_ScoreVal;
		Fly(target.GetComponentsInChildren<BoxCollider2D>().First(b => b.gameObject.name == ring).transform.position);
		return StaticVariables.i_ScoreVal - before;
	}
}
