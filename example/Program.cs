// Starts the game as the engine would: the host's part, done through the engine stand-in. It sets
// the build list, builds the Intro scene as the game's scene holds it, runs frames at 30 a second
// until the game loads its next scene, and prints what the game stored and the scene it loaded.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Engine.Reset();
		string[] scenes = new string[26];
		scenes[0] = "Intro";
		for (int n = 1; n <= 20; n++)
			scenes[n] = "Level_" + n;
		new[] { "Garage", "LevelSelection", "LoadingScene", "Level_Completed", "Credits" }.CopyTo(scenes, 21);
		Engine.BuildList = scenes;
		Engine.BuildScene = name =>
		{
			if (name == "Intro")
				new GameObject("Intro").AddComponent<GUITexture>().gameObject.AddComponent<Intro>();
		};
		Engine.Load("Intro");
		while (Application.loadedLevelName == "Intro" && Time.time < 10)
			Engine.Step(1f / 30);
		Console.WriteLine("SavedLevel = " + PlayerPrefs.GetInt("SavedLevel"));
		Console.WriteLine("SettingsDone = " + PlayerPrefs.GetInt("SettingsDone"));
		Console.WriteLine("Loaded scene: " + Application.loadedLevelName + " after " + Time.time.ToString("0.00") + " s");
	}
}
