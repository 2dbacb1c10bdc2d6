// The start: what Unity does for the game's first scene, and no more. It loads the save of the nation
// given (a new game when there is none), starts the SDK bridge, creates the scene's objects (AdsManager,
// BaseLoader), runs frames until BaseLoader has loaded its next scene, prints that scene's name and saves
// PlayerPrefs, so that the next run continues the same save.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
	static void Main(string[] args)
	{
		Player.Load(args.Length > 0 ? args[0] : "EN");
		_ = Adunion4Unity.Instance;

		new GameObject("AdsManager").AddComponent<AdsManager>();
		new GameObject("BaseLoader").AddComponent<BaseLoader>();

		string scene = SceneManager.GetActiveScene().name;
		for (int frame = 0; frame < 600 && SceneManager.GetActiveScene().name == scene; frame++)
			Host.Frame();

		Console.WriteLine(SceneManager.GetActiveScene().name);
		Player.Save();
	}
}
