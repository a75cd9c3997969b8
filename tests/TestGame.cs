// Test helpers: each test starts the real scene from player/ on its own save file.
using System;
using System.IO;
using System.Linq;
using Player;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class TestGame
{
	// A fresh save file; `save` writes PlayerPrefs first, as a saved game would hold them.
	public static GameObject Start(Action save = null, int seed = 1)
	{
		string file = Path.Combine(Path.GetTempPath(), "birdgarden-test-" + Guid.NewGuid().ToString("N") + ".txt");
		Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", file);
		Host.Reset();
		if (save != null) { save(); PlayerPrefs.Save(); }
		return Program.Start(seed);
	}

	// A save whose tutorial is done (and whose update notice was seen): the game starts on the title.
	public static GameObject StartAfterTutorial(Action save = null, int seed = 1)
	{
		return Start(() => {
			PlayerPrefs.SetInt("tutorial", 1);
			PlayerPrefs.SetInt("updateExp", 120);
			PlayerPrefs.SetString("BundleVersion", "1.2.0");
			if (save != null) save();
		}, seed);
	}

	// A new run of the player on the same save file, as when the app is launched again.
	public static GameObject Restart(int seed = 1)
	{
		return Program.Start(seed);
	}

	// Bread on the first tray, a full gauge and the sparrow unlocked but not yet recorded.
	public static void Garden()
	{
		PlayerPrefs.SetFloat("feedGage", 100);
		PlayerPrefs.SetString("currentFeed_0", "BREAD_CRUMB");
		PlayerPrefs.SetInt("bird_Passer_montanus_C", 1);
	}

	// Runs player commands and returns the screen after them.
	public static string Run(params string[] commands)
	{
		foreach (string c in commands) Commands.Run(c);
		return ScreenText.Show();
	}

	// The names on the screen's "buttons:" line.
	public static string[] Buttons(string screen)
	{
		string line = screen.Split('\n').First(l => l.StartsWith("buttons: "));
		return line.Substring(9).Trim().Split(", ");
	}

	public static T Get<T>() where T : Component
	{
		return GameObject.FindGameObjectWithTag("GameController").GetComponent<T>();
	}

	public static GameObject Find(string path)
	{
		return Commands.FindActive(path).FirstOrDefault();
	}

	public static GameObject[] Birds()
	{
		return Get<BirdFactory>().getBirdsList().Where(b => b != null).ToArray();
	}
}
