/*
 * Plays the level selection, loading, level completed and credits scenes through Host, checking
 * the texts shown, the prefs written and the scenes asked for in Host.Loads.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void LevelSelection_StepsThroughLevelsAndStartsOnlyUnlockedOnes()
	{
		Host.Start("LevelSelection");
		PlayerPrefs.SetInt("SavedLevel", 2);
		// Shown as "12.34", so the best time is cut to two decimals rather than rounded to 12.35.
		PlayerPrefs.SetFloat("BestTime_2", 12.3456f);
		Host.Run(0.5f);
		LevelSelection ls = Host.Get<LevelSelection>();
		Assert.Equal("You didn't play this level", ls.time.text);
		Host.Tap(ls.right);
		Host.Frames(1);
		Assert.Equal("Level 2", ls.levelName.text);
		Assert.Equal("LevelPic_02", ls.level.texture.name);
		Assert.Equal("Best Time : 12.34", ls.time.text);
		Host.Tap(ls.right);
		Host.Frames(1);
		Assert.Equal("Level 3 not activated yet", ls.levelName.text);
		Assert.Equal("LevelPic_03", ls.level.texture.name);
		Host.Tap(ls.start);
		// Level 3 lies past SavedLevel 2, so starting it asks for no scene and Loads still holds
		// only LevelSelection.
		Assert.Single(Host.Loads);
		Host.Tap(ls.left);
		Host.Tap(ls.start);
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevel"));
		// Starting an unlocked level goes through LoadingScene, not straight to the level.
		Assert.Equal("LoadingScene", Host.Loads.Last());
		Host.Start("LevelSelection");
		Host.Key(KeyCode.Escape);
		Assert.Equal("Garage", Host.Loads.Last());
	}

	[Fact]
	public void LevelSelection_CameraOrbitsTheCar()
	{
		Host.Start("LevelSelection");
		Transform cam = GameObject.Find("Camera").transform;
		Host.Run(1);
		Assert.NotEqual(-10, cam.position.z, 1);
		// The camera starts 10.198 from the origin; after a second its z has left -10 but its
		// distance has not, so it circles the car's spot.
		Assert.Equal(10.198f, cam.position.magnitude, 2);
		// Forward plus the unit position summing to about zero means the camera faces back toward
		// the origin.
		Assert.InRange((cam.TransformDirection(Vector3.forward) + cam.position.normalized).magnitude, 0, 0.001f);
	}

	[Fact]
	public void Loading_LoadsTheNextOrTheSavedLevel()
	{
		Host.Start("LoadingScene");
		PlayerPrefs.SetInt("CurrentLevel", 1);
		PlayerPrefs.SetInt("SavedLevel", 3);
		LoadingScreen screen = Host.Get<LoadingScreen>();
		Host.Frames(1);
		// CurrentLevel 1, below SavedLevel 3, loads Level_2; with both at 3 the second run loads
		// Level_3.
		Assert.Equal("Level_2", Application.loadedLevelName);
		// "100 %" because a scene in the build list reads as fully streamed.
		Assert.Equal(new[] { "Level 2", "100 %" }, new[] { screen.level.text, screen.percantage.text });
		Host.Start("LoadingScene");
		PlayerPrefs.SetInt("CurrentLevel", 3);
		PlayerPrefs.SetInt("SavedLevel", 3);
		Host.Frames(1);
		Assert.Equal("Level_3", Application.loadedLevelName);
	}

	static LevelComplete Complete(int savedLevel)
	{
		Host.Start("Level_Completed");
		foreach (var pref in new[] { ("CurrentLevel", 2), ("SavedLevel", savedLevel), ("LevelCoins", 1800), ("TimeBonus", 300), ("CubeBonus", 100),
			("LongestInLevel", 7), ("HighestInLevel", 2), ("LongestJump", 20), ("HighestJump", 5) })
			PlayerPrefs.SetInt(pref.Item1, pref.Item2);
		Host.Frames(1);
		return Host.Get<LevelComplete>();
	}

	[Fact]
	public void LevelComplete_ShowsTheResultsAndUnlocksTheNextLevel()
	{
		LevelComplete c = Complete(2);
		Assert.Equal(new[] { "1800", "1400", "300", "100", "7 m", "2 m", "20 m", "5 m" }, new[] { c.coins.text, c.levelBonus.text,
			c.timeBonus.text, c.cubeBonus.text, c.longestJump.text, c.highestJump.text, c.longestJumpRecord.text, c.highestJumpRecord.text });
		Assert.True(c.bestTime.enabled);
		// CurrentLevel 2 equal to SavedLevel 2 raises it to 3; a SavedLevel of 5, already ahead,
		// stays 5.
		Assert.Equal(3, PlayerPrefs.GetInt("SavedLevel"));
		Host.Tap(c.next);
		Assert.Equal("LoadingScene", Host.Loads.Last());
		Complete(5);
		Assert.Equal(5, PlayerPrefs.GetInt("SavedLevel"));
		Host.Key(KeyCode.Return);
		Assert.Equal("LoadingScene", Host.Loads.Last());
		c = Complete(2);
		Host.Tap(c.retry);
		// Retry reloads build index 2, which is Level_2.
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Credits_SlideInHoldPassAndReturnToTheGarage()
	{
		Host.Start("Credits");
		Credits credits = Host.Get<Credits>();
		Transform name = credits.nameMesh.transform;
		Host.Run(1.6f);
		Assert.Equal("Ann", credits.nameMesh.text);
		Assert.Equal("Code", credits.positionMesh.text);
		// After 48 frames the first name has slid from x = 100 into -1 to 0.7, and it then holds
		// still for the next 1.5 s.
		Assert.InRange(name.position.x, -1, 0.7f);
		float x = name.position.x;
		Host.Run(1.5f);
		Assert.Equal(x, name.position.x);
		Host.Run(4.5f);
		Assert.Equal("Ben", credits.nameMesh.text);
		Assert.Equal("Art", credits.positionMesh.text);
		Assert.InRange(name.position.x, 0.7f, 100);
		Host.Run(25);
		// After 32.6 s in all every credit has run, the game went back to the Garage and no errors
		// were logged.
		Assert.Equal(new[] { "Credits", "Garage" }, Host.Loads);
		Assert.Empty(Engine.Errors);
		Host.Start("Credits");
		Host.Key(KeyCode.Escape);
		Assert.Equal("Garage", Host.Loads.Last());
	}
}
