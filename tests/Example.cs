using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests play one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// Plays commands through the example, as the README starts it, and reads the scene it leaves.
/// </summary>
public static class Example
{
	public const string close = "tap TutorialCloseButtonClicked";

	public static GameManager game { get { return GameManager.manager; } }
	public static AircraftControl harrier { get { return AircraftControl.aircraftControl; } }

	public static string Play (params string[] commands)
	{
		StringWriter log = new StringWriter ();
		TextWriter console = Console.Out;
		Console.SetOut (log);
		try {
			Program.Run (new StringReader (string.Join ("\n", commands)));
		} finally {
			Console.SetOut (console);
		}
		return log.ToString ();
	}

	// Loads a level, runs its first frame and closes its brief, then plays the commands.
	public static string Level (int level, params string[] commands)
	{
		string[] start = { "set LoadLevel " + level, "load", "run 0.1", close };
		string[] all = new string[start.Length + commands.Length];
		start.CopyTo (all, 0);
		commands.CopyTo (all, start.Length);
		return Play (all);
	}

	public static void AssertStarted (string log, int level, string brief)
	{
		Assert.Contains ("Analytics LevelStarted {Level Number: '" + level + "', Level_Num_int: " + level + "}", log);
		Assert.Contains ("GameManager.tutorialScreenText: \"" + brief, log);
	}

	public static void AssertAccomplished (string log, int level)
	{
		Assert.Contains ("Analytics LevelCompleted {Level Number: '" + level + "'", log);
		Assert.True (game.pauseScreen.activeInHierarchy);
		Assert.Equal ("{Mission} {Accomplished}", game.pauseScreenHeading.text);
		Assert.Equal (level + 1, PlayerPrefs.GetInt ("LevelProgress"));
	}

	// What a show printed: the n-th show's lines, counted from 1.
	public static string Shown (string log, int n)
	{
		string shown = log.Split ("> show\n") [n];
		return shown.IndexOf ("> ") < 0 ? shown : shown.Substring (0, shown.IndexOf ("> "));
	}

	// Waits for the lock on a ship, fires, and climbs away from its missiles while ours hits.
	public static string SinkShipAt (float x, float z)
	{
		return "fly " + x + " 300 " + (z - 1300f) + " 0 0 100\nrun 1.1\ntap FireMissile\nfly " + x + " 300 " + (z - 1300f) + " 0 300 0\nrun 10";
	}
}
