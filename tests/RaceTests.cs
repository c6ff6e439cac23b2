using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	static PlayerCar_Script Race(RuntimePlatform platform, string layout = null)
	{
		Host.Start("Level_3", platform);
		PlayerPrefs.SetInt("SelectedCar", 1);
		PlayerPrefs.SetInt("Steering", 30);
		if (layout != null)
			PlayerPrefs.SetInt(layout, 1);
		Host.Frames(2);
		return GameObject.FindGameObjectWithTag("Car").GetComponent<PlayerCar_Script>();
	}

	static GameObject Thing(string tag, string name = "Thing")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.AddComponent<Collider>();
		return go;
	}

	[Fact]
	public void Drive_SpawnsTheSelectedCarAndTheKeyboardDrivesIt()
	{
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
		PlayerCar_Script p = Race(RuntimePlatform.Android, "Touch");
		GUITexture gas = Host.Tex("gasPedal"), gasOn = Host.Tex("gasPedal_on");
		Input.touches = new[] { new Touch(Host.At(gas), TouchPhase.Stationary) };
		Host.Frames(1);
		Assert.Equal(200, p.frontLeftWheel.motorTorque);
		Assert.True(gasOn.enabled);
		Host.Tap(gas, TouchPhase.Ended);
		Assert.Equal(0, p.motorInputTouch);
		Assert.False(gasOn.enabled);
		PlayerPrefs.SetInt("Touch", 0);
		PlayerPrefs.SetInt("TouchLeft", 1);
		Host.Frames(1);
		Assert.Equal(new Vector3(0.9f, 0.755f, 0), gas.transform.localPosition);
		Assert.Equal(new Vector3(0.1f, 0.755f, 0), Host.Tex("left").transform.localPosition);
		PlayerPrefs.SetInt("TouchLeft", 0);
		PlayerPrefs.SetInt("Accelerate", 1);
		Input.acceleration = new Vector3(0.2f, 0, 0);
		Host.Frames(1);
		Assert.Equal(15, p.frontLeftWheel.steerAngle, 3);
		PlayerPrefs.SetInt("Accelerate", 0);
		PlayerPrefs.SetInt("JoyStick", 1);
		Engine.Slider = -0.5f;
		Host.Tap(gas, TouchPhase.Stationary);
		Host.Frames(1);
		Assert.Equal(-15, p.frontLeftWheel.steerAngle, 3);
	}

	[Fact]
	public void Drive_BrakingWhileRollingForwardLightsTheBrakeLight()
	{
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
		p.frontLeftWheel.rpm = p.frontRightWheel.rpm = 2000;
		Host.Frames(1);
		Assert.Equal(2, p.audio.pitch);
		p.rigidbody.velocity = new Vector3(7, 0, 0);
		Host.Frames(1);
		Assert.Equal(-0.5f, p.rigidbody.centerOfMass.y, 3);
	}

	[Fact]
	public void Wheels_FollowTheirCollidersAndTheAntiRollBarPushes()
	{
		Host.Start("Props");
		WheelCollider coll = Host.Child(null, "Collider").AddComponent<WheelCollider>();
		coll.transform.position = new Vector3(0, 1, 0);
		coll.steerAngle = 30;
		coll.suspensionDistance = 0.3f;
		WheelAlignment_Script align = Host.Child(null, "Wheel").AddComponent<WheelAlignment_Script>();
		align.wheelColl = coll;
		WheelPosition position = align.gameObject.AddComponent<WheelPosition>();
		position.wheelCol = coll;
		GameObject ground = Thing("Untagged", "Ground");
		ground.transform.position = new Vector3(0, -0.2f, 0);
		Host.Frames(1);
		Assert.Equal(0.5f, (align.transform.rotation * Vector3.forward).x, 3);
		Assert.Equal(0.8f, align.transform.position.y, 3);
		coll.rpm = 15;
		ground.SetActive(false);
		Host.Run(1);
		Assert.True((align.transform.rotation * Vector3.forward).y < -0.9f);
		Assert.Equal(0.7f, align.transform.position.y, 3);

		AntiRollBar bar = Host.Child(null, "Body").AddComponent<AntiRollBar>();
		bar.gameObject.AddComponent<Rigidbody>();
		bar.WheelL = Host.Child(bar.gameObject, "L").AddComponent<WheelCollider>();
		bar.WheelR = Host.Child(bar.gameObject, "R").AddComponent<WheelCollider>();
		bar.WheelR.suspensionDistance = 1;
		bar.WheelR.groundHit = new WheelHit { point = new Vector3(0, -1.1f, 0), collider = ground.GetComponent<Collider>() };
		Engine.Step(0.02f);
		Assert.Equal(40, bar.rigidbody.velocity.y, 2);
	}
}
