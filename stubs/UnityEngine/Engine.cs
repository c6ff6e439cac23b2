// Stand-in of the Unity 4 engine: not Unity, no renderer and no physics engine. It holds the types
// and members that the game's scripts call and runs them in a plain frame loop, as Unity would, for
// a host program (the tests and the example), which builds the scenes, sets the input, runs frames
// and reads what the game showed. It knows nothing of the game.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the stand-in: frames, scenes, input and what the game drew.</summary>
	public static class Engine
	{
		/// <summary>Scene names in build order, so that index and name map both ways.</summary>
		public static string[] BuildList = new string[0];
		/// <summary>Builds the objects of the scene with that name when it loads.</summary>
		public static Action<string> BuildScene;
		/// <summary>Exceptions thrown by the game's messages and coroutines.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		/// <summary>Keys pressed this frame (cleared after each frame) and keys held.</summary>
		public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>(), KeysHeld = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>();
		/// <summary>Labels of the buttons and toggles the host clicks in the next frame's OnGUI.</summary>
		public static readonly List<string> Clicks = new List<string>();
		/// <summary>Window titles, labels, buttons and toggles drawn in the last OnGUI.</summary>
		public static readonly List<string> Drawn = new List<string>();
		/// <summary>The value a slider answers, where the host set one.</summary>
		public static float? Slider;
		public static int Vibrations;

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();
		internal static string pendingLoad;
		internal static int quality;
		static bool inFrame;
		static int frame;
		static float fixedTime;
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		/// <summary>Clears the scene and sets all host-settable state back to Unity's defaults.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray())
				Kill(go);
			scene.Clear(); coroutines.Clear(); destroys.Clear(); prefs.Clear(); Errors.Clear();
			KeysDown.Clear(); KeysHeld.Clear(); Axes.Clear(); Clicks.Clear(); Drawn.Clear();
			Slider = null; Vibrations = 0; quality = 0; pendingLoad = null; fixedTime = 0;
			BuildList = new string[0]; BuildScene = null;
			Application.platform = RuntimePlatform.Android;
			Application.loadedLevel = 0; Application.loadedLevelName = "";
			Screen.width = 800; Screen.height = 480;
			Input.touches = new Touch[0]; Input.mousePosition = Input.acceleration = Vector3.zero;
			SystemInfo.graphicsShaderLevel = 30; SystemInfo.graphicsPixelFillrate = -1;
			SystemInfo.graphicsMemorySize = 512; SystemInfo.processorCount = 4;
			Time.time = Time.deltaTime = Time.timeSinceLevelLoad = 0;
			Time.timeScale = 1; Time.fixedDeltaTime = 0.02f;
			AudioListener.pause = false;
			GUI.skin = new GUISkin();
		}

		/// <summary>Runs one frame of the given length in seconds.</summary>
		public static void Step(float seconds)
		{
			inFrame = true;
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.timeSinceLevelLoad += Time.deltaTime;
			foreach (GameObject go in scene.ToArray())
				Wake(go);
			foreach (MonoBehaviour b in Behaviours())
				if (b.awoken && !b.started && b.enabled)
				{
					b.started = true;
					Call(b, "Start");
				}
			float delta = Time.deltaTime;
			for (fixedTime += delta; fixedTime >= Time.fixedDeltaTime; fixedTime -= Time.fixedDeltaTime)
			{
				Time.deltaTime = Time.fixedDeltaTime;
				Send("FixedUpdate");
			}
			Time.deltaTime = delta;
			Send("Update");
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
					c.done = true;
				else if (!c.done && c.frame != frame && Time.time >= c.until)
					Advance(c);
			}
			coroutines.RemoveAll(c => c.done);
			Send("LateUpdate");
			Drawn.Clear();
			Send("OnGUI");
			Clicks.Clear();
			foreach (KeyValuePair<Object, float> d in destroys.ToArray())
				if (d.Value <= Time.time)
				{
					destroys.Remove(d);
					Kill(d.Key);
				}
			inFrame = false;
			KeysDown.Clear();
			if (pendingLoad != null)
				Load(pendingLoad);
		}

		/// <summary>Opens a scene now, as a load at the end of a frame does.</summary>
		public static void Load(string name)
		{
			pendingLoad = null;
			foreach (GameObject go in scene.ToArray())
				if (!go.transform.root.gameObject.kept)
					Kill(go);
			Application.loadedLevelName = name;
			Application.loadedLevel = Array.IndexOf(BuildList, name);
			Time.timeSinceLevelLoad = 0;
			if (BuildScene != null)
				BuildScene(name);
		}

		/// <summary>Takes an object and its children out of the scene, to be used as a prefab.</summary>
		public static GameObject Prefab(GameObject go)
		{
			foreach (GameObject o in Tree(go))
			{
				o.inScene = false;
				scene.Remove(o);
			}
			return go;
		}

		internal static IEnumerable<GameObject> Tree(GameObject go)
		{
			return new[] { go }.Concat(go.transform.children.SelectMany(t => Tree(t.gameObject)));
		}

		internal static void Enter(GameObject go)
		{
			foreach (GameObject o in Tree(go))
			{
				o.inScene = true;
				scene.Add(o);
			}
			Activated(go);
		}

		/// <summary>During a frame, what becomes active wakes at once; otherwise at the next frame.</summary>
		internal static void Activated(GameObject go)
		{
			if (inFrame)
				foreach (GameObject o in Tree(go))
					Wake(o);
		}

		static void Wake(GameObject go)
		{
			if (!go.inScene || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
				if (!b.awoken && go.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake");
				}
		}

		static MonoBehaviour[] Behaviours()
		{
			return scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray();
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy)
					Call(b, message);
		}

		internal static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name);
			return methods[key] = m;
		}

		internal static object Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new[] { arg });
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		internal static void Fail(Exception e)
		{
			Errors.Add(e);
			Console.WriteLine(e);
		}

		internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			if (routine == null)
				return c;
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void Stop(MonoBehaviour owner, string name)
		{
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, owner) && c.name == name)
					c.done = true;
		}

		static void Advance(Coroutine c)
		{
			c.frame = frame;
			try
			{
				c.done = !c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Fail(e);
				c.done = true;
			}
			WaitForSeconds wait = c.done ? null : c.routine.Current as WaitForSeconds;
			c.until = wait == null ? 0 : Time.time + wait.seconds;
		}

		internal static void Destroy(Object o, float delay)
		{
			if (!(o is null))
				destroys.Add(new KeyValuePair<Object, float>(o, Time.time + delay));
		}

		static void Kill(Object o)
		{
			if (o.destroyed)
				return;
			o.destroyed = true;
			GameObject go = o as GameObject;
			if (go is null)
			{
				((Component)o).gameObject.components.Remove((Component)o);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				Kill(child.gameObject);
			foreach (Component c in go.components)
				c.destroyed = true;
			if (go.transform.parent != null)
				go.transform.parent.children.Remove(go.transform);
			scene.Remove(go);
		}
	}
}
