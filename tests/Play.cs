// Test set-up: a fresh run of the game with its own saved settings, quiet unless asked.
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
	// A new run: the engine and the game's statics reset, an empty preferences file, a 1280x720 screen.
	public static void Fresh(bool print = false)
	{
		Game.Reset();
		Game.Print = print;
		PlayerPrefs.Path = Path.Combine(Path.GetTempPath(), "offroad-test-" + System.Guid.NewGuid().ToString("N") + ".txt");
		PlayerPrefs.DeleteAll();
		Screen.width = 1280; Screen.height = 720; Screen.dpi = 160f;
	}

	public static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
}
