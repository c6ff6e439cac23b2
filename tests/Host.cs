/*
 * Sets up every test: Start clears the engine, fixes the culture and the chosen car, installs the
 * build list and Build as the scene builder, then loads the first scene. Build notes each scene
 * name in Loads, restarts the button grid and creates that scene's objects, with Make and Wire
 * filling a script's unset GUI, text and camera fields through reflection. The input helpers hold
 * a touch, mouse position, key or GUI click for one frame of 1/30 s. Tests share the engine's
 * static state, so they run one at a time and each begins with Start.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The host's part for the tests: the build list, each scene as the game's scene holds it,
/// input and frames at 30 a second.</summary>
public static class Host
{
	/// <summary>
	/// Each scene name Build was called with, in order and cleared by Start; tests read its last
	/// entry or the whole list to tell which scene was asked for.
	/// </summary>
	public static readonly List<string> Loads = new List<string>();
	/// <summary>
	/// Index of the next Button's place on the grid; Build sets it back to 0 for every scene.
	/// </summary>
	static int cell;

	public static void Start(string scene, RuntimePlatform platform = RuntimePlatform.Android)
	{
		Engine.Reset();
		// Fixed so that numbers the game formats, such as a best time of "12.34", use a dot on any
		// machine.
		System.Globalization.CultureInfo.CurrentCulture = System.Globalization.CultureInfo.InvariantCulture;
		// A static of the game's, set back so a car picked in one test does not carry into the
		// next.
		SelectCar.CurrentCar.currCar = 0;
		Application.platform = platform;
		// Intro is index 0 and Level_1 to Level_20 take 1 to 20, so a level's number equals its
		// build index; Garage, LevelSelection, LoadingScene, Level_Completed and Credits follow at
		// 21 to 25.
		Engine.BuildList = new[] { "Intro" }.Concat(Enumerable.Range(1, 20).Select(n => "Level_" + n))
			.Concat(new[] { "Garage", "LevelSelection", "LoadingScene", "Level_Completed", "Credits" }).ToArray();
		Engine.BuildScene = Build;
		// Cleared before Load so the starting scene is the first entry.
		Loads.Clear();
		Engine.Load(scene);
	}

	public static void Frames(int n)
	{
		for (int i = 0; i < n; i++)
			Engine.Step(1f / 30);
	}

	/// <summary>
	/// Rounded to whole frames: 1.6 s is 48 frames, 0.5 s is 15.
	/// </summary>
	public static void Run(float seconds) { Frames((int)System.Math.Round(seconds * 30)); }
	/// <summary>
	/// First throws when no such component exists, so a missing script fails the test at this call.
	/// </summary>
	public static T Get<T>() where T : Component { return (T)UnityEngine.Object.FindObjectsOfType(typeof(T)).First(); }
	public static GUITexture Tex(string name) { return GameObject.Find(name).guiTexture; }
	/// <summary>
	/// The 20 px added is half the 40 px inset that Button gives, reaching a button's middle: cell
	/// 0 on the default 800 x 480 screen lands at (100, 68).
	/// </summary>
	public static Vector2 At(GUITexture t) { return new Vector2(t.transform.position.x * Screen.width + 20, t.transform.position.y * Screen.height + 20); }

	public static void Tap(GUITexture t, TouchPhase phase = TouchPhase.Began)
	{
		// The touch lasts exactly one frame and is then removed, so later frames see no touch.
		Input.touches = new[] { new Touch(At(t), phase) };
		Frames(1);
		Input.touches = new Touch[0];
	}

	public static void Mouse(GUITexture t)
	{
		Input.mousePosition = At(t);
		Frames(1);
		Input.mousePosition = Vector3.zero;
	}

	public static void Key(KeyCode key)
	{
		Engine.KeysDown.Add(key);
		Frames(1);
	}

	public static void Click(string label)
	{
		Engine.Clicks.Add(label);
		Frames(1);
	}

	/// <summary>Something the car or a prop meets: a collider and a body without gravity.</summary>
	public static GameObject Thing(string tag, string name = "Thing")
	{
		GameObject go = new GameObject(name) { tag = tag };
		go.AddComponent<Collider>();
		// Gravity is off so the thing does not fall until code turns gravity on, which the drop
		// trigger test checks for.
		go.AddComponent<Rigidbody>().useGravity = false;
		return go;
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	/// <summary>A GUITexture of 40 x 40 pixels in a cell of its own.</summary>
	public static GUITexture Button(string name, GameObject parent = null)
	{
		GameObject go = Child(parent, name);
		// Seven cells to a row, 0.12 apart across and 0.13 apart up: cell 9 sits in row 1, column
		// 2, at (0.34, 0.23).
		go.transform.position = new Vector3(0.1f + cell % 7 * 0.12f, 0.1f + cell / 7 * 0.13f, 0);
		cell++;
		GUITexture t = go.AddComponent<GUITexture>();
		t.pixelInset = new Rect(0, 0, 40, 40);
		return t;
	}

	/// <summary>An object with the script and an AudioSource, its GUI elements, texts, cameras,
	/// text meshes, skin and clips made as children where the scene leaves them unset.</summary>
	public static T Make<T>(string name, GameObject parent = null) where T : Component { return Wire<T>(Child(parent, name)); }

	public static T Wire<T>(GameObject go) where T : Component
	{
		// An existing AudioSource is kept, so Wire can run several times on one object, as Race
		// does for three scripts on GameMaster.
		if (go.audio == null)
			go.AddComponent<AudioSource>();
		T c = go.AddComponent<T>();
		foreach (FieldInfo f in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			// Checked right after AddComponent, so only fields still null then are filled;
			// value-type fields box to non-null and are never touched, and fields Build sets
			// afterwards replace what Wire made.
			if (f.GetValue(c) != null)
				continue;
			if (f.FieldType == typeof(GUITexture))
				f.SetValue(c, Button(f.Name, go));
			else if (f.FieldType == typeof(GUIText) || f.FieldType == typeof(TextMesh) || f.FieldType == typeof(Camera))
			{
				// Each text, text mesh or camera gets a child named after the field, with an
				// Animation and a Renderer whose one material bears the field's name too.
				GameObject o = Child(go, f.Name);
				f.SetValue(c, o.AddComponent(f.FieldType));
				o.AddComponent<Animation>();
				o.AddComponent<Renderer>().sharedMaterials = new[] { new Material((Shader)null) { name = f.Name } };
			}
			else if (f.FieldType == typeof(GUISkin))
				f.SetValue(c, new GUISkin());
		}
		return c;
	}

	public static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip { name = n }).ToArray(); }
	static Texture2D[] Textures(int n) { return Enumerable.Range(0, n).Select(i => new Texture2D(1, 1) { name = "t" + i }).ToArray(); }

	static void Build(string scene)
	{
		Loads.Add(scene);
		// Restarting at cell 0 keeps one scene's button places from depending on how many the
		// previous scene made.
		cell = 0;
		switch (scene)
		{
			case "Intro":
				// GUITexture and Intro on one object named Intro, which the intro test finds with
				// Host.Tex.
				new GameObject("Intro").AddComponent<GUITexture>().gameObject.AddComponent<Intro>();
				break;
			case "Garage":
				Garage();
				break;
			case "LevelSelection":
				LevelSelection ls = Make<LevelSelection>("LevelSelection");
				ls.gameObject.AddComponent<CAudioManager>().clips = Clips("click");
				new GameObject("Car").tag = "Car";
				GameObject cam = Make<Camera>("Camera").gameObject;
				// Two up and ten back from the origin, a distance of sqrt(4 + 100) = 10.198 that
				// the orbit test expects to stay the same.
				cam.transform.position = new Vector3(0, 2, -10);
				cam.AddComponent<CameraRotation>();
				break;
			case "LoadingScene":
				Make<LoadingScreen>("LoadingScreen");
				break;
			case "Level_Completed":
				Make<LevelComplete>("LevelComplete").gameObject.AddComponent<CAudioManager>().clips = Clips("click");
				break;
			case "Credits":
				Credits credits = Make<Credits>("Credits");
				credits.nameString = new[] { "Ann", "Ben", "Cid", "Dan" };
				credits.positionString = new[] { "Code", "Art", "Sound", "Levels" };
				// Both meshes start at x = 100, so the credits test can watch them slide in.
				credits.nameMesh.transform.position = new Vector3(100, 2, -1.5f);
				credits.positionMesh.transform.position = new Vector3(100, 4.5f, -1.5f);
				break;
			default:
				// Level_Completed matches its own case, so only the twenty level scenes reach
				// Race; any other name, such as the tests' Props, builds nothing.
				if (scene.StartsWith("Level_"))
					Race();
				break;
		}
	}

	static void Garage()
	{
		GameObject master = new GameObject("GameMaster");
		MainMenu menu = Make<MainMenu>("MainMenu");
		SettingsMenu settings = Make<SettingsMenu>("SettingsMenu");
		settings.textures = Textures(16);
		settings.ctrlTextures = Textures(3);
		MyStats stats = Make<MyStats>("MyStats");
		// This order of main, settings and stats is what the tests mean by menus[0], menus[1] and
		// menus[2].
		master.AddComponent<MenuHandler>().menus = new[] { menu.gameObject, settings.gameObject, stats.gameObject };
		SelectCar garage = Make<SelectCar>("SelectCar");
		// Cars are browsed in index order; Jamarrow, index 1, is the car the shop tests buy.
		garage.cars = new[] { Child(null, "Duplex"), Child(null, "Jamarrow"), Child(null, "Repto") };
	}

	static readonly string[] raceTextures = { "brakePedal", "brakePedal_on", "camCorder", "continue", "continue_on", "gameOver", "gasPedal",
		"gasPedal_on", "left", "left_on", "menu", "menu_on", "no", "no_on", "pause", "pause_on", "repeat", "repeat_on", "right", "right_on",
		"timerBackground", "yes", "yes_on" };

	static void Race()
	{
		GameObject master = new GameObject("GameMaster") { tag = "GameMaster" };
		// Each name becomes a root-level 40 x 40 GUITexture on the grid, made before any race
		// script is added.
		foreach (string name in raceTextures)
			Button(name);
		CarLoad load = master.AddComponent<CarLoad>();
		// One prefab for each car index, 0 to 2.
		load.cars = new[] { Car(0), Car(1), Car(2) };
		load.carLoadPos = new GameObject("LoadPoint").transform;
		load.carLoadPos.position = new Vector3(10, 0, 5);
		master.AddComponent<GUI_Elements>();
		master.AddComponent<MobileControl>();
		Wire<PauseMenu>(master);
		Wire<Timer>(master);
		// Car_Camera goes on the child object that Wire made for camera1.
		Wire<CameraSwitch>(master).camera1.gameObject.AddComponent<Car_Camera>();
		master.AddComponent<FeedbackScript>();
		master.AddComponent<CAudioManager>().clips = Clips("click");
		new GameObject("CubeValue") { tag = "Value" }.AddComponent<GUIText>();
		// Two objects tagged Looping, at x = 100 and x = 200, each with a collider and a renderer.
		for (int i = 1; i <= 2; i++)
		{
			GameObject looping = Child(null, "Looping" + i);
			looping.tag = "Looping";
			looping.transform.position = new Vector3(100 * i, 0, 0);
			looping.AddComponent<Collider>();
			looping.AddComponent<Renderer>().sharedMaterials = new[] { new Material((Shader)null) { name = "Looping" } };
		}
		new GameObject("LoopingCam").AddComponent<LoopingCam>();
	}

	static GameObject Car(int i)
	{
		GameObject car = new GameObject("Car" + i) { tag = "Car" };
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		car.AddComponent<Collider>();
		// The order FL, FR, BL, BR fixes indices 0 to 3 used below; the back-left wheel also goes
		// to PlayerStats.
		WheelCollider[] wheels = new[] { "FL", "FR", "BL", "BR" }.Select(n => Child(car, n).AddComponent<WheelCollider>()).ToArray();
		PlayerCar_Script p = car.AddComponent<PlayerCar_Script>();
		p.frontLeftWheel = wheels[0];
		p.frontRightWheel = wheels[1];
		p.backLeftWheel = wheels[2];
		p.backRightWheel = wheels[3];
		p.gearRatio = new float[] { 3, 2, 1 };
		p.engineTorque = 600;
		p.maxEngineRPM = 3000;
		p.minEngineRPM = 1000;
		p.maxBreakeTorque = 100;
		p.carSteerSpecification = 1;
		Child(car, "NitroFires");
		car.AddComponent<CollisionScript>().carNitroSpeed = 2;
		car.AddComponent<PlayerStats>().backLeftWheelCollider = wheels[2];
		GameObject light = Child(car, "BrakeLight");
		light.AddComponent<Renderer>().sharedMaterials = new[] { new Material((Shader)null) { name = "Bremslicht" } };
		light.AddComponent<BrakeLight>();
		return Engine.Prefab(car);
	}
}
