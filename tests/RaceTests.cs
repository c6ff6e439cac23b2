/*
 * Exercises a racing level end to end through a scripted host: each test starts a scene, sets
 * player preferences and input, advances frames or simulated seconds, then checks the car, wheels,
 * GUI textures, cameras and stored preferences. Most tests go through Race, which loads Level_3 on
 * a chosen platform and returns the spawned car. Host drives scene loading, frames, taps and keys.
 * Engine holds shared input state and counters that the assertions read back, such as axes,
 * errors, vibrations and drawn labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// Starts Level_3, sets the preferences, then runs two frames before looking up the car, so the
	/// spawned car and its scripts run with these values already stored. Steering is always set to
	/// 30 first. The pref and value pair then goes in last, so it wins whenever it names Steering
	/// too.
	/// </summary>
	static PlayerCar_Script Race(RuntimePlatform platform, string pref = "Steering", int value = 30)
	{
		Host.Start("Level_3", platform);
		PlayerPrefs.SetInt("SelectedCar", 1);
		PlayerPrefs.SetInt("Steering", 30);
		PlayerPrefs.SetInt(pref, value);
		Host.Frames(2);
		return GameObject.FindGameObjectWithTag("Car").GetComponent<PlayerCar_Script>();
	}

	[Fact]
	public void Drive_SpawnsTheSelectedCarAndTheKeyboardDrivesIt()
	{
		// The car starts at (10, 0, 5) and level 3 is recorded as CurrentLevel. Full throttle
		// gives 200 torque on both front wheels, and full right steering gives the 30 degrees from
		// Steering while standing still. At a forward speed of 30 the same input yields only 15
		// degrees.
		PlayerCar_Script p = Race(RuntimePlatform.WindowsEditor);
		Assert.Equal("Car1(Clone)", p.name);
		Assert.Equal(new Vector3(10, 0, 5), p.transform.position);
		Assert.Equal(3, PlayerPrefs.GetInt("CurrentLevel"));
		Engine.Axes["Vertical"] = 1;
		Engine.Axes["Horizontal"] = 1;
		Host.Frames(1);
		Assert.Equal(200, p.frontLeftWheel.motorTorque);
		Assert.Equal(200, p.frontRightWheel.motorTorque);
		Assert.Equal(30, p.frontLeftWheel.steerAngle, 3);
		p.rigidbody.velocity = new Vector3(0, 0, 30);
		Host.Frames(1);
		Assert.Equal(15, p.frontRightWheel.steerAngle, 3);
	}

	[Fact]
	public void Drive_EachTouchLayoutDrivesTheCar()
	{
		// The Touch layout is tested first. A stationary finger on the gas pedal gives 200 torque
		// and shows the pressed texture; lifting it drops the touch input to zero and hides that
		// texture again.
		PlayerCar_Script p = Race(RuntimePlatform.Android, "Touch", 1);
		GUITexture gas = Host.Tex("gasPedal"), gasOn = Host.Tex("gasPedal_on");
		Input.touches = new[] { new Touch(Host.At(gas), TouchPhase.Stationary) };
		Host.Frames(1);
		Assert.Equal(200, p.frontLeftWheel.motorTorque);
		Assert.True(gasOn.enabled);
		Host.Tap(gas, TouchPhase.Ended);
		Assert.Equal(0, p.motorInputTouch);
		Assert.False(gasOn.enabled);
		// The left-hand layout is expected to move the gas pedal to x 0.9 and the left button to x
		// 0.1, both at height 0.755.
		PlayerPrefs.SetInt("Touch", 0);
		PlayerPrefs.SetInt("TouchLeft", 1);
		Host.Frames(1);
		Assert.Equal(new Vector3(0.9f, 0.755f, 0), gas.transform.localPosition);
		Assert.Equal(new Vector3(0.1f, 0.755f, 0), Host.Tex("left").transform.localPosition);
		PlayerPrefs.SetInt("TouchLeft", 0);
		// With tilt steering, an acceleration of 0.2 on x gives 15 degrees, half of the 30-degree
		// Steering limit.
		PlayerPrefs.SetInt("Accelerate", 1);
		Input.acceleration = new Vector3(0.2f, 0, 0);
		Host.Frames(1);
		Assert.Equal(15, p.frontLeftWheel.steerAngle, 3);
		PlayerPrefs.SetInt("Accelerate", 0);
		// With the joystick layout, a slider at -0.5 gives -15 degrees. A tap must set canTouch
		// back to true after it was cleared by hand.
		PlayerPrefs.SetInt("JoyStick", 1);
		Engine.Slider = -0.5f;
		MobileControl.CanTouch.canTouch = false;
		Host.Tap(gas, TouchPhase.Stationary);
		Host.Frames(1);
		Assert.Equal(-15, p.frontLeftWheel.steerAngle, 3);
		Assert.True(MobileControl.CanTouch.canTouch);
		// Race is run again on iPhone with tilt steering, and the run must log no engine errors.
		p = Race(RuntimePlatform.IPhonePlayer, "Accelerate", 1);
		Host.Frames(1);
		Host.Tap(Host.Tex("gasPedal"), TouchPhase.Stationary);
		Assert.Equal(200, p.frontLeftWheel.motorTorque);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void Drive_BrakingWhileRollingForwardLightsTheBrakeLight()
	{
		// Both front wheels turn at a positive rpm of 100 while the driver pulls the vertical axis
		// back. The car should count as braking, apply 100 brake torque and no motor torque, and
		// set the brake light's _Intensity to 1. Releasing the axis clears both values.
		PlayerCar_Script p = Race(RuntimePlatform.WindowsEditor);
		Material light = p.transform.Cast<Transform>().First(t => t.name == "BrakeLight").renderer.materials[0];
		p.frontLeftWheel.rpm = p.frontRightWheel.rpm = 100;
		Engine.Axes["Vertical"] = -1;
		Host.Frames(1);
		Assert.True(p.isBreaking);
		Assert.Equal(100, p.frontLeftWheel.brakeTorque);
		Assert.Equal(0, p.frontLeftWheel.motorTorque);
		Assert.Equal(1, light.GetFloat("_Intensity"));
		Engine.Axes["Vertical"] = 0;
		Host.Frames(1);
		Assert.Equal(0, p.frontLeftWheel.brakeTorque);
		Assert.Equal(0, light.GetFloat("_Intensity"));
	}

	[Fact]
	public void Drive_GearsPitchAndCentreOfMassFollowTheEngine()
	{
		PlayerCar_Script p = Race(RuntimePlatform.WindowsEditor);
		// All four wheels at 1200 rpm should give gear 1 and pitch 1.95. At 400 rpm the expected
		// values are gear 0 and pitch 1.15, checked after two frames.
		foreach (WheelCollider w in new[] { p.frontLeftWheel, p.frontRightWheel, p.backLeftWheel, p.backRightWheel })
			w.rpm = 1200;
		Host.Frames(1);
		Assert.Equal(1, p.currentGear);
		Assert.Equal(1.95f, p.audio.pitch, 3);
		foreach (WheelCollider w in new[] { p.frontLeftWheel, p.frontRightWheel, p.backLeftWheel, p.backRightWheel })
			w.rpm = 400;
		Host.Frames(2);
		Assert.Equal(0, p.currentGear);
		Assert.Equal(1.15f, p.audio.pitch, 3);
		// Only the front wheels are raised to 2000 rpm here, and the pitch is expected to be
		// exactly 2.
		p.frontLeftWheel.rpm = p.frontRightWheel.rpm = 2000;
		Host.Frames(1);
		Assert.Equal(2, p.audio.pitch);
		// With a sideways velocity of 7, the centre of mass is expected to sit at y -0.5.
		p.rigidbody.velocity = new Vector3(7, 0, 0);
		Host.Frames(1);
		Assert.Equal(-0.5f, p.rigidbody.centerOfMass.y, 3);
	}

	[Fact]
	public void Wheels_FollowTheirCollidersAndTheAntiRollBarPushes()
	{
		Host.Start("Props");
		// The wheel collider sits at y 1 with 30 degrees of steering and 0.3 of suspension travel.
		// On the ground, the wheel's forward x should be 0.5, the sine of 30 degrees, and its
		// height 0.8. Once the ground is gone the wheel should hang at 1 - 0.3 = 0.7.
		WheelCollider coll = Host.Child(null, "Collider").AddComponent<WheelCollider>();
		coll.transform.position = new Vector3(0, 1, 0);
		coll.steerAngle = 30;
		coll.suspensionDistance = 0.3f;
		WheelAlignment_Script align = Host.Child(null, "Wheel").AddComponent<WheelAlignment_Script>();
		align.wheelColl = coll;
		WheelPosition position = align.gameObject.AddComponent<WheelPosition>();
		position.wheelCol = coll;
		GameObject ground = Host.Thing("Untagged", "Ground");
		ground.transform.position = new Vector3(0, -0.2f, 0);
		Host.Frames(1);
		Assert.Equal(0.5f, (align.transform.rotation * Vector3.forward).x, 3);
		Assert.Equal(0.8f, align.transform.position.y, 3);
		// At 15 rpm for one second the wheel turns a quarter revolution, 90 degrees, so its
		// forward vector should point almost straight down.
		coll.rpm = 15;
		ground.SetActive(false);
		Host.Run(1);
		Assert.True((align.transform.rotation * Vector3.forward).y < -0.9f);
		Assert.Equal(0.7f, align.transform.position.y, 3);

		// Only the right wheel touches the ground, at y -1.1 with a suspension distance of 1. One
		// 0.02 step is expected to give the body an upward velocity of 40.
		AntiRollBar bar = Host.Child(null, "Body").AddComponent<AntiRollBar>();
		bar.gameObject.AddComponent<Rigidbody>();
		bar.WheelL = Host.Child(bar.gameObject, "L").AddComponent<WheelCollider>();
		bar.WheelR = Host.Child(bar.gameObject, "R").AddComponent<WheelCollider>();
		bar.WheelR.suspensionDistance = 1;
		bar.WheelR.groundHit = new WheelHit { point = new Vector3(0, -1.1f, 0), collider = ground.GetComponent<Collider>() };
		Engine.Step(0.02f);
		Assert.Equal(40, bar.rigidbody.velocity.y, 2);
	}

	[Fact]
	public void Clock_CountsDownFromTheGasAndRestartsAtZero()
	{
		Host.Start("Level_3", RuntimePlatform.WindowsEditor);
		// German culture is set so the digit checks also hold where the decimal separator is a
		// comma.
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
		Timer timer = Host.Get<Timer>();
		// The clock starts at 12 and holds still until W is pressed. The seconds are then shown as
		// two digits ("08"), and by then the text has turned red.
		timer.startTime = 12;
		Host.Run(1);
		Assert.Equal("12", timer.secondsText.text);
		Host.Key(KeyCode.W);
		Host.Run(1);
		Assert.Equal("10", timer.secondsText.text);
		Assert.Equal(2, timer.mSecondsText.text.Length);
		Host.Run(2);
		Assert.Equal("08", timer.secondsText.text);
		Assert.Equal(new[] { 1f, 0f }, new[] { timer.secondsText.color.r, timer.secondsText.color.g });
		// After 9.1 more seconds the time has run out: game over is shown and one load has
		// happened. Two seconds later Level_3 is loaded a second time.
		Host.Run(9.1f);
		Assert.True(Host.Tex("gameOver").enabled);
		Assert.Single(Host.Loads);
		Host.Run(2);
		Assert.Equal(new[] { "Level_3", "Level_3" }, Host.Loads);
	}

	[Fact]
	public void Pickups_NitroCubesCoinsCrashesAndTheFinish()
	{
		// SavedCoins starts at 1000 so the final sums can be checked. The nitro trigger lights the
		// fires for its 0.5 s active time and pushes the forward speed to about 100.1. That speed
		// is then kept unchanged for another half second.
		PlayerCar_Script p = Race(RuntimePlatform.WindowsEditor, "SavedCoins", 1000);
		GameObject fires = p.transform.Cast<Transform>().First(t => t.name == "NitroFires").gameObject;
		Nitro nitro = Host.Thing("Nitro").AddComponent<Nitro>();
		nitro.nitroActiveTime = 0.5f;
		nitro.nitroSpeed = 100;
		p.gameObject.SendMessage("OnTriggerEnter", nitro.GetComponent<Collider>());
		Host.Frames(1);
		Assert.True(fires.activeSelf);
		Host.Run(0.6f);
		Assert.False(fires.activeSelf);
		float speed = p.rigidbody.velocity.z;
		Assert.Equal(100.1f, speed, 1);
		Host.Run(0.5f);
		Assert.Equal(speed, p.rigidbody.velocity.z);

		// Each of the two Atomcube hits must start the cube's Fire emitter. The bonus text reads
		// 50, and the level coins add up to 75.
		for (int i = 0; i < 2; i++)
		{
			GameObject cube = Host.Thing("Atomcube");
			ParticleEmitter fire = Host.Child(cube, "Fire").AddComponent<ParticleEmitter>();
			Host.Child(cube, "Smoke").AddComponent<ParticleEmitter>();
			p.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = cube });
			Assert.True(fire.emit);
		}
		Assert.Equal("Cube Bonus: 50", GameObject.FindGameObjectWithTag("Value").GetComponent<GUIText>().text);
		Assert.Equal(75, PlayerStats.GiveCoin.lvlCoins);
		// Coin pickups worth 500 + 300 + 150 + 50 = 1000 raise the level coins from 75 to 1075.
		foreach (string coins in new[] { "500", "300", "150", "50" })
			p.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = Host.Thing(coins) });
		Assert.Equal(1075, PlayerStats.GiveCoin.lvlCoins);

		// Two identical crashes are sent, but only the first has Vibration on, so exactly one
		// vibration is counted.
		Collision crash = new Collision { gameObject = Host.Thing("Untagged"), contacts = new[] { new ContactPoint { thisCollider = p.GetComponent<Collider>() } } };
		PlayerPrefs.SetInt("Vibration", 1);
		p.gameObject.SendMessage("OnCollisionEnter", crash);
		PlayerPrefs.SetInt("Vibration", 0);
		p.gameObject.SendMessage("OnCollisionEnter", crash);
		Assert.Equal(1, Engine.Vibrations);

		// Finishing after 2.1 s of driving stores a 570 time bonus and a best time near 2.13. The
		// later call with 50 does not replace that best time. SavedCoins ends at 1000 + 1895 =
		// 2895, and the next frame loads Level_Completed.
		Host.Key(KeyCode.W);
		Host.Run(2.1f);
		p.gameObject.SendMessage("OnTriggerEnter", Host.Thing("Finish").GetComponent<Collider>());
		Assert.Equal(570, PlayerPrefs.GetInt("TimeBonus"));
		Assert.Equal(2.13f, PlayerPrefs.GetFloat("BestTime_3"), 1);
		Host.Get<Timer>().BestTime(50);
		Assert.Equal(2.13f, PlayerPrefs.GetFloat("BestTime_3"), 1);
		Assert.Equal(1895, PlayerPrefs.GetInt("LevelCoins"));
		Assert.Equal(2895, PlayerPrefs.GetInt("SavedCoins"));
		Host.Frames(1);
		Assert.Equal("Level_Completed", Application.loadedLevelName);
	}

	[Fact]
	public void Jump_HeightAndLengthAreStoredOnLanding()
	{
		PlayerCar_Script p = Race(RuntimePlatform.WindowsEditor);
		Collider ground = Host.Thing("Untagged").GetComponent<Collider>();
		// Each jump starts with one grounded step on the back left wheel. It then rises 0.375 per
		// 0.25 s step and ends with a grounded landing step. The first jump climbs 8 × 0.375 = 3,
		// which matches the stored height 3. The second climbs only 4 × 0.375 = 1.5, so all four
		// records must still read 3 and 10.
		p.frontLeftWheel.rpm = 954.93f;
		foreach (int steps in new[] { 8, 4 })
		{
			p.backLeftWheel.groundHit = new WheelHit { collider = ground };
			Engine.Step(0.25f);
			p.backLeftWheel.groundHit = new WheelHit();
			for (int i = 0; i < steps; i++)
			{
				p.transform.position += Vector3.up * 0.375f;
				Engine.Step(0.25f);
			}
			p.backLeftWheel.groundHit = new WheelHit { collider = ground };
			Engine.Step(0.25f);
			Assert.Equal(new[] { 3, 10, 3, 10 }, new[] { "HighestJump", "LongestJump", "HighestInLevel", "LongestInLevel" }.Select(PlayerPrefs.GetInt));
		}
	}

	[Fact]
	public void Caption_ShowsTheLevelForTwoSeconds()
	{
		// The caption reads "Level 3" at the start and must be hidden after 2.1 seconds.
		Race(RuntimePlatform.Android);
		GUIText caption = GameObject.Find("Level Information").GetComponent<GUIText>();
		Assert.Equal("Level 3", caption.text);
		Assert.True(caption.enabled);
		Host.Run(2.1f);
		Assert.False(caption.enabled);
	}

	[Fact]
	public void Sparks_FlyOnAHitAndStopOnLeaving()
	{
		Host.Start("Props");
		SparksCollider bumper = Host.Make<SparksCollider>("Bumper");
		bumper.sparks = new[] { "a", "b", "c" }.Select(n => Host.Child(null, n).AddComponent<ParticleEmitter>()).ToArray();
		Host.Frames(1);
		// A Nitro-tagged trigger starts no sparks. Any other trigger starts exactly one of the
		// first two emitters and never the third. Leaving the trigger stops them all.
		bumper.gameObject.SendMessage("OnTriggerEnter", Host.Thing("Nitro").GetComponent<Collider>());
		Assert.DoesNotContain(bumper.sparks, s => s.emit);
		bumper.gameObject.SendMessage("OnTriggerEnter", Host.Thing("Untagged").GetComponent<Collider>());
		Assert.Single(bumper.sparks.Take(2), s => s.emit);
		Assert.False(bumper.sparks[2].emit);
		bumper.gameObject.SendMessage("OnTriggerExit", null);
		Assert.DoesNotContain(bumper.sparks, s => s.emit);
	}

	[Fact]
	public void Pause_FreezesTimeAndOffersContinueAndTheMenu()
	{
		Race(RuntimePlatform.Android);
		GUI_Elements gui = Host.Get<GUI_Elements>();
		// Pause sets the time scale to 0 and shows continue and menu. Tapping continue and then
		// the timer background brings the time scale back to 1. Choosing no in the menu dialog
		// keeps the game paused and removes the "Back to Main Menu" label. Choosing yes loads
		// Garage, clears coins and restores the time scale.
		Host.Tap(gui.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.True(gui.continuen.enabled && gui.menu.enabled);
		Host.Tap(gui.continuen);
		Host.Tap(gui.timerBackground);
		Assert.Equal(1, Time.timeScale);
		Assert.True(gui.pause.enabled);
		Host.Tap(gui.pause);
		Host.Tap(gui.menu);
		Assert.True(gui.yes.enabled && gui.no.enabled);
		Assert.Contains("Back to Main Menu", Engine.Drawn);
		Host.Tap(gui.no);
		Assert.DoesNotContain("Back to Main Menu", Engine.Drawn);
		Assert.Equal(0, Time.timeScale);
		Host.Tap(gui.menu);
		Host.Tap(gui.yes);
		Assert.Equal("Garage", Application.loadedLevelName);
		Assert.Equal(0, PlayerStats.GiveCoin.coins);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void Pause_RepeatRestartsTheLevelAfterThreeSeconds()
	{
		Race(RuntimePlatform.Android);
		GUITexture repeat = Host.Tex("repeat");
		// The first repeat tap loads the level once, and a tap after three more seconds loads it
		// again. On the desktop, pressing R right after the race starts must not add a load, while
		// Escape pauses.
		Host.Tap(repeat);
		Assert.Single(Host.Loads);
		Host.Run(3);
		Host.Tap(repeat);
		Assert.Equal(2, Host.Loads.Count);
		Race(RuntimePlatform.WindowsEditor);
		Host.Key(KeyCode.R);
		Assert.Equal(2, Host.Loads.Count);
		Host.Frames(2);
		Host.Key(KeyCode.Escape);
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void Cameras_SwitchAndPlayTheCinemaView()
	{
		Race(RuntimePlatform.WindowsEditor);
		CameraSwitch cs = Host.Get<CameraSwitch>();
		Camera[] cams = { cs.camera1, cs.camera2, cs.camera3, cs.camera4 };
		// Starting from camera 1, each press of C shows only the next camera in the cycle 2, 3, 4,
		// 1.
		foreach (int shown in new[] { 1, 2, 3, 0 })
		{
			Host.Key(KeyCode.C);
			Assert.Equal(cams.Select((c, i) => i == shown), cams.Select(c => c.enabled));
		}
		Host.Tap(Host.Tex("camCorder"));
		Assert.True(cs.camera2.enabled);
		// While inside the CinemaViewTrigger, K turns all four cameras off and plays the
		// cinemaView animation on the cinema camera.
		cs.gameObject.SendMessage("OnTriggerStay", Host.Thing("Untagged", "CinemaViewTrigger").GetComponent<Collider>());
		Host.Key(KeyCode.K);
		Assert.DoesNotContain(cams, c => c.enabled);
		Assert.True(cs.cinemaViewCam.enabled);
		Assert.True(cs.cinemaViewCam.animation.IsPlaying("cinemaView"));
	}

	[Fact]
	public void Cameras_TheFollowCameraTracksTheCarAndKeepsOffTheGround()
	{
		PlayerCar_Script p = Race(RuntimePlatform.WindowsEditor);
		Car_Camera follow = Host.Get<Car_Camera>();
		// After 30 frames at a forward speed of 35, the field of view should be 63.5. The camera
		// should settle within 0.01 of (10, 2, -3.5).
		p.rigidbody.velocity = new Vector3(0, 0, 35);
		Host.Frames(30);
		Assert.Equal(63.5f, follow.camera.fieldOfView, 3);
		Assert.InRange((follow.transform.position - new Vector3(10, 2, -3.5f)).magnitude, 0, 0.01f);
		Nitro nitro = Host.Thing("Nitro").AddComponent<Nitro>();
		nitro.nitroActiveTime = 1;
		p.gameObject.SendMessage("OnTriggerEnter", nitro.GetComponent<Collider>());
		// During nitro, the largest offset from the rest point 8.5 behind the car must lie between
		// 0.01 and 0.7.
		float shake = 0;
		for (int i = 0; i < 5; i++)
		{
			Host.Frames(1);
			shake = System.Math.Max(shake, (follow.transform.position - new Vector3(10, 2, p.transform.position.z - 8.5f)).magnitude);
		}
		Assert.InRange(shake, 0.01f, 0.7f);
		Host.Run(1);
		// Ground placed 0.8 under the camera must keep the camera's y above 1.1.
		GameObject ground = Host.Thing("Untagged", "Ground");
		ground.GetComponent<Collider>().size = new Vector3(4, 1, 4);
		ground.transform.position = follow.transform.position - new Vector3(0, 0.8f, 0);
		Host.Frames(5);
		Assert.True(follow.y > 1.1f);
	}

	[Fact]
	public void Cameras_LoopingTurnsHalfTransparentUnderTheWheel()
	{
		PlayerCar_Script p = Race(RuntimePlatform.Android);
		GameObject[] loopings = GameObject.FindGameObjectsWithTag("Looping");
		// A wheel on the first Looping makes only that one half transparent. Touching other ground
		// restores full alpha on both.
		p.frontLeftWheel.groundHit = new WheelHit { collider = loopings[0].GetComponent<Collider>() };
		Host.Frames(1);
		Assert.Equal(new[] { 0.5f, 1f }, loopings.Select(l => l.renderer.material.color.a));
		p.frontLeftWheel.groundHit = new WheelHit { collider = Host.Thing("Untagged").GetComponent<Collider>() };
		Host.Frames(1);
		Assert.Equal(new[] { 1f, 1f }, loopings.Select(l => l.renderer.material.color.a));
		// After one second the flag must sit exactly at the car's position.
		GameObjectFollow flag = Host.Child(null, "Flag").AddComponent<GameObjectFollow>();
		flag.target = p.transform;
		Host.Run(1);
		Assert.Equal(p.transform.position, flag.transform.position);
	}
}
