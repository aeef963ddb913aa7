using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>Drives the game through the host, as the typed commands do.</summary>
static class Play
{
	/// <summary>Loads a scene of the host with its own PlayerPrefs file and runs its first frame.</summary>
	public static void Start (string scene, string prefsFile = null)
	{
		Program.Setup (prefsFile ?? Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json"));
		Input.Release ();
		AudioSource.Played.Clear ();
		Analytics.Sent.Clear ();
		SceneManager.LoadScene (scene);
		Engine.Frame ();
	}

	/// <summary>Level n of a new game state, as GameControl makes it on the Map.</summary>
	public static void Level (int n, int seed = 1)
	{
		UnityEngine.Random.InitState (seed);
		Program.Setup (Path.Combine (Path.GetTempPath (), Guid.NewGuid () + ".json"));
		GameControl.CreateLevels ();
		GameControl.LoadOfflineData ();
		GameControl.UpdateLevelScores ();
		GameControl.CurrentLevel = n;
		Start ("GameScene", PlayerPrefs.FilePath);
	}

	public static void Do (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	public static GameObject Find (string name)
	{
		return Engine.SceneObjects.First (o => o.name == name);
	}

	public static T Find<T> (string name)
	{
		return Find (name).GetComponent<T> ();
	}

	public static string Scene { get { return SceneManager.GetActiveScene ().name; } }

	public static bool Played (string clip)
	{
		return AudioSource.Played.Any (p => p.clip?.name == clip);
	}

	/// <summary>What the game printed while the action ran.</summary>
	public static string Output (Action action)
	{
		TextWriter console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			action ();
		} finally {
			Console.SetOut (console);
		}
		return output.ToString ();
	}
}
