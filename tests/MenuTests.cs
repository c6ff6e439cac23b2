/*
 * Drives the intro, the garage's main, settings and stats menus and the car shop, on Android and
 * on the desktop platform, checking which menus show, the prefs written and the scenes loaded.
 * Most menu buttons act over two taps: in the resume test the first tap writes CurrentLevel and
 * the second asks for LoadingScene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Intro_SeedsFirstLaunchAndLoadsGarageAfterAboutThreeSeconds()
	{
		Host.Start("Intro");
		GUITexture fade = Host.Tex("Intro");
		Host.Run(1);
		// One second into a first launch SavedLevel has been seeded as 1 and SettingsDone written
		// as 0, so HasKey tells it apart from a missing key.
		Assert.Equal(1, PlayerPrefs.GetInt("SavedLevel"));
		Assert.True(PlayerPrefs.HasKey("SettingsDone"));
		Assert.Equal(0, PlayerPrefs.GetInt("SettingsDone"));
		float alpha = fade.color.a;
		Host.Run(1.5f);
		// The intro's texture grows more opaque over time.
		Assert.True(fade.color.a > alpha);
		// Still the intro at 2.5 s, the garage by 3.1 s.
		Assert.Equal("Intro", Application.loadedLevelName);
		Host.Run(0.6f);
		Assert.Equal("Garage", Application.loadedLevelName);
	}

	[Fact]
	public void Intro_KeepsAStoredLevel()
	{
		Host.Start("Intro");
		// Written after Start but before the first frame, so the intro's seeding must keep an
		// existing value.
		PlayerPrefs.SetInt("SavedLevel", 4);
		Host.Frames(1);
		Assert.Equal(4, PlayerPrefs.GetInt("SavedLevel"));
	}

	static MenuHandler Garage(RuntimePlatform platform, int settingsDone, int savedLevel = 1)
	{
		Host.Start("Garage", platform);
		// Prefs are written before the scene's first frame, which is when the menus are expected
		// to read them.
		PlayerPrefs.SetInt("SettingsDone", settingsDone);
		PlayerPrefs.SetInt("SavedLevel", savedLevel);
		Host.Frames(1);
		return Host.Get<MenuHandler>();
	}

	[Fact]
	public void MainMenu_ShowsSettingsOnFirstLaunchAndStartsANewGame()
	{
		MenuHandler h = Garage(RuntimePlatform.Android, 0);
		// SettingsDone 0 opens the settings menu instead of the main menu.
		Assert.True(h.menus[1].activeSelf);
		Assert.False(h.menus[0].activeSelf);
		h = Garage(RuntimePlatform.Android, 1, 3);
		Assert.True(h.menus[0].activeSelf);
		// Steering reads 35 though the test never writes it.
		Assert.Equal(35, PlayerPrefs.GetInt("Steering"));
		MainMenu menu = h.menus[0].GetComponent<MainMenu>();
		// With SavedLevel 3 the new game button is hidden, and the tap below leaves SavedLevel at
		// 3.
		Assert.False(menu.newGame.gameObject.activeSelf);
		Host.Tap(menu.newGame);
		Assert.Equal(3, PlayerPrefs.GetInt("SavedLevel"));
		Host.Tap(menu.stats);
		Host.Tap(menu.stats);
		Assert.True(h.menus[2].activeSelf);
		Assert.False(h.menus[0].activeSelf);
		// Escape returns from stats to the main menu before settings is opened.
		Host.Key(KeyCode.Escape);
		Host.Tap(menu.settings);
		Host.Tap(menu.settings);
		Assert.True(h.menus[1].activeSelf);
		menu = Garage(RuntimePlatform.Android, 1).menus[0].GetComponent<MainMenu>();
		PlayerPrefs.SetInt("SavedLevel", 5);
		Host.Tap(menu.newGame);
		// The first tap resets SavedLevel 5 to 1; the second asks for LoadingScene.
		Assert.Equal(1, PlayerPrefs.GetInt("SavedLevel"));
		Host.Tap(menu.newGame);
		Assert.Equal("LoadingScene", Host.Loads.Last());
	}

	[Fact]
	public void MainMenu_ResumeCopiesTheSavedLevel()
	{
		MainMenu menu = Garage(RuntimePlatform.Android, 1, 3).menus[0].GetComponent<MainMenu>();
		Host.Tap(menu.resume);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Host.Tap(menu.resume);
		Assert.Equal("LoadingScene", Host.Loads.Last());
	}

	[Fact]
	public void MainMenu_OnTheDesktopTheMouseSelects()
	{
		MenuHandler h = Garage(RuntimePlatform.WindowsEditor, 1);
		MainMenu menu = h.menus[0].GetComponent<MainMenu>();
		// On WindowsEditor the mouse resting on a button picks it, where Android reads touches.
		Host.Mouse(menu.stats);
		Host.Frames(1);
		Assert.True(h.menus[2].activeSelf);
		Host.Key(KeyCode.Escape);
		Host.Mouse(menu.selectLevel);
		Host.Frames(1);
		Assert.Equal("LevelSelection", Host.Loads.Last());
	}

	[Fact]
	public void Settings_CycleLayoutsClampSteeringAndSetQualityAndSound()
	{
		MenuHandler h = Garage(RuntimePlatform.Android, 0);
		SettingsMenu s = h.menus[1].GetComponent<SettingsMenu>();
		Assert.Equal(1, PlayerPrefs.GetInt("Touch"));
		Host.Tap(s.arrowRight);
		// Each right arrow tap sets a different one of Touch, TouchLeft and Accelerate to 1 and
		// the others to 0, and the third tap comes back to Touch.
		Assert.Equal(new[] { 0, 1, 0 }, new[] { "Touch", "TouchLeft", "Accelerate" }.Select(PlayerPrefs.GetInt));
		Host.Tap(s.arrowRight);
		Assert.Equal(new[] { 0, 0, 1 }, new[] { "Touch", "TouchLeft", "Accelerate" }.Select(PlayerPrefs.GetInt));
		Host.Tap(s.arrowRight);
		Assert.Equal(1, PlayerPrefs.GetInt("Touch"));
		for (int i = 0; i < 25; i++)
			Host.Tap(s.plus);
		// From 35, 25 taps would reach 60 but steering stops at 45; 30 taps down would reach 15
		// and stop at 20, in the label and the pref alike.
		Assert.Equal(new[] { 45, 45 }, new[] { int.Parse(s.steerStrengthNrTxt.text), PlayerPrefs.GetInt("Steering") });
		for (int i = 0; i < 30; i++)
			Host.Tap(s.minus);
		Assert.Equal(new[] { 20, 20 }, new[] { int.Parse(s.steerStrengthNrTxt.text), PlayerPrefs.GetInt("Steering") });
		Host.Tap(s.header_graphics);
		// Host.Click presses the GUI control with this label.
		Host.Click("High Quality");
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Host.Tap(s.header_sound);
		Host.Click("Mute sound");
		Assert.Equal(1, PlayerPrefs.GetInt("Sound Mute"));
		// Muting both writes the pref and pauses all audio.
		Assert.True(AudioListener.pause);
		Host.Tap(s.back);
		// Leaving settings marks them done, so later launches open the main menu.
		Assert.Equal(1, PlayerPrefs.GetInt("SettingsDone"));
		Assert.True(h.menus[0].activeSelf);
		Assert.False(h.menus[1].activeSelf);
	}

	[Fact]
	public void Settings_OnTheDesktopEscapeReturnsToTheMainMenu()
	{
		MenuHandler h = Garage(RuntimePlatform.WindowsEditor, 0);
		// On the desktop, Escape leaves the first-launch settings just as the back button does.
		Host.Key(KeyCode.Escape);
		Assert.Equal(1, PlayerPrefs.GetInt("SettingsDone"));
		Assert.True(h.menus[0].activeSelf);
	}

	[Fact]
	public void Stats_ShowsTheRecordsAndGoesBack()
	{
		Host.Start("Garage");
		PlayerPrefs.SetInt("SettingsDone", 1);
		PlayerPrefs.SetInt("LongestJump", 12);
		PlayerPrefs.SetInt("HighestJump", 4);
		PlayerPrefs.SetInt("SavedCoins", 900);
		Host.Frames(1);
		MenuHandler h = Host.Get<MenuHandler>();
		MainMenu menu = h.menus[0].GetComponent<MainMenu>();
		Host.Tap(menu.stats);
		Host.Tap(menu.stats);
		MyStats stats = h.menus[2].GetComponent<MyStats>();
		Assert.Equal(new[] { "12 m", "4 m", "900" }, new[] { stats.longestJump.text, stats.highestJump.text, stats.coins.text });
		Host.Key(KeyCode.Escape);
		Assert.True(h.menus[0].activeSelf);
		Assert.False(h.menus[2].activeSelf);
		Host.Tap(menu.stats);
		Host.Tap(menu.stats);
		Host.Tap(stats.backBtn);
		// The back button reloads the Garage, so Loads holds it twice.
		Assert.Equal(new[] { "Garage", "Garage" }, Host.Loads);
	}

	[Fact]
	public void Garage_BrowsesBuysAndSelectsCars()
	{
		Garage(RuntimePlatform.WindowsEditor, 1);
		PlayerPrefs.SetInt("SavedCoins", 50000);
		SelectCar g = Host.Get<SelectCar>();
		Host.Key(KeyCode.LeftArrow);
		// Left from the first car wraps to the last, index 2; two rights then go 2, 0, 1.
		Assert.True(g.cars[2].activeSelf);
		Host.Key(KeyCode.RightArrow);
		Host.Key(KeyCode.RightArrow);
		Host.Frames(1);
		Assert.True(g.cars[1].activeSelf);
		Assert.False(g.cars[0].activeSelf);
		Assert.Equal(new[] { "Jamarrow", "30000", "260" }, new[] { g.carName_var.text, g.price_var.text, g.ps_var.text });
		// The select button is not drawn before the car is bought.
		Assert.DoesNotContain("Select Car", Engine.Drawn);
		Host.Click("Buy for 30000 Coins");
		Assert.Contains("Are you Sure?", Engine.Drawn);
		Host.Click("Yes");
		Host.Frames(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Buyed1"));
		// 50000 less the price of 30000 leaves 20000, and Buyed1 records car 1 as owned.
		Assert.Equal(20000, PlayerPrefs.GetInt("SavedCoins"));
		Host.Click("Select Car");
		Host.Click("Yes");
		Assert.Equal(1, PlayerPrefs.GetInt("SelectedCar"));
		Screen.width = 1600;
		Engine.Load("Garage");
		Host.Frames(1);
		// Reloaded at a width of 1600, the window moves to x = 265.
		Assert.Equal(265, Host.Get<SelectCar>().windowRects.x);
		// A single Jamarrow after the reload shows the first scene's cars were not kept.
		Assert.Single(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Jamarrow");
	}

	[Fact]
	public void Garage_TooFewCoinsShowTheShortfall()
	{
		Garage(RuntimePlatform.WindowsEditor, 1);
		PlayerPrefs.SetInt("SavedCoins", 12000);
		Host.Key(KeyCode.RightArrow);
		Host.Frames(1);
		Host.Click("Buy for 30000 Coins");
		Assert.Contains("Insufficient coins", Engine.Drawn);
		// The price of 30000 less the 12000 held gives the 18000 shown.
		Assert.Contains(Engine.Drawn, t => t.Contains("collect 18000 Coins"));
		Assert.Equal(0, PlayerPrefs.GetInt("Buyed1"));
		Assert.DoesNotContain("Select Car", Engine.Drawn);
	}

	[Fact]
	public void Garage_SwipesBrowseOnAndroid()
	{
		Garage(RuntimePlatform.Android, 1);
		SelectCar g = Host.Get<SelectCar>();
		Input.touches = new[] { new Touch(new Vector2(400, 200), TouchPhase.Began) };
		Host.Frames(1);
		// A swipe from x 400 to 300, leftward by 100 px, goes back from car 0 to car 2 despite the
		// 10 px change in y; the swipe from 300 to 400 then goes on to car 0.
		Input.touches = new[] { new Touch(new Vector2(300, 210), TouchPhase.Ended) };
		Host.Frames(1);
		Assert.True(g.cars[2].activeSelf);
		Input.touches = new[] { new Touch(new Vector2(300, 200), TouchPhase.Began) };
		Host.Frames(1);
		Input.touches = new[] { new Touch(new Vector2(400, 200), TouchPhase.Ended) };
		Host.Frames(1);
		Assert.True(g.cars[0].activeSelf);
	}
}
