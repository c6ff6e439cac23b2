// Engine stand-in (see Engine.cs): input, time, the application and the device, and the player's
// preferences. What the host sets is a plain static field, at Unity's defaults after Engine.Reset.
using System;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum RuntimePlatform { WindowsPlayer, OSXWebPlayer, WindowsWebPlayer, WindowsEditor, Android, IPhonePlayer }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { C, K, R, W, Return, Escape, RightArrow, LeftArrow }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
	}

	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 mousePosition, acceleration;
		public static int touchCount { get { return touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return Engine.KeysDown.Contains(key); }
		public static bool GetKey(KeyCode key) { return Engine.KeysHeld.Contains(key) || GetKeyDown(key); }

		public static float GetAxis(string axisName)
		{
			float value;
			return Engine.Axes.TryGetValue(axisName, out value) ? value : 0;
		}
	}

	public static class Time
	{
		public static float deltaTime, time, timeSinceLevelLoad;
		public static float fixedDeltaTime = 0.02f, timeScale = 1;
	}

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName { get; internal set; }

		/// <summary>The scene changes at the end of the frame; a scene that is not in the build list is not loaded.</summary>
		public static void LoadLevel(string name)
		{
			if (Engine.BuildList.Contains(name))
				Engine.pendingLoad = name;
			else
				Debug.Log("Application.LoadLevel: " + name + " is not in the build list");
		}
		public static void LoadLevel(int index) { LoadLevel(Engine.BuildList[index]); }

		/// <summary>Nothing streams in a local build: a scene in the build list is all there.</summary>
		public static float GetStreamProgressForLevel(string levelName) { return Engine.BuildList.Contains(levelName) ? 1 : 0; }
		public static float GetStreamProgressForLevel(int levelIndex) { return levelIndex >= 0 && levelIndex < Engine.BuildList.Length ? 1 : 0; }

		public static void Quit() { Debug.Log("Application.Quit"); }
		public static void OpenURL(string url) { Debug.Log("Application.OpenURL " + url); }
	}

	public static class Screen
	{
		public static int width = 800, height = 480;
	}

	public static class SystemInfo
	{
		public static int graphicsShaderLevel = 30, graphicsPixelFillrate = -1, graphicsMemorySize = 512, processorCount = 4;
	}

	public static class QualitySettings
	{
		public static void SetQualityLevel(int index) { Engine.quality = index; }
		public static int GetQualityLevel() { return Engine.quality; }
	}

	public static class Handheld
	{
		public static void Vibrate() { Engine.Vibrations++; }
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	/// <summary>Kept in memory for the run; a missing key reads as 0.</summary>
	public static class PlayerPrefs
	{
		public static bool HasKey(string key) { return Engine.prefs.ContainsKey(key); }
		public static void SetInt(string key, int value) { Engine.prefs[key] = value; }
		public static void SetFloat(string key, float value) { Engine.prefs[key] = value; }
		public static int GetInt(string key) { object v; return Engine.prefs.TryGetValue(key, out v) && v is int ? (int)v : 0; }
		public static float GetFloat(string key) { object v; return Engine.prefs.TryGetValue(key, out v) && v is float ? (float)v : 0; }
	}

	/// <summary>Reads the project's Assets/Resources folder, copied beside the build output: a font
	/// file gives a Font, any other file a Texture2D, each named after its file.</summary>
	public static class Resources
	{
		static readonly string root = Path.Combine(AppContext.BaseDirectory, "Assets", "Resources");

		public static Object Load(string path)
		{
			string dir = Path.Combine(root, Path.GetDirectoryName(path));
			return Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").Select(Asset).FirstOrDefault() : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			string dir = Path.Combine(root, path);
			return Directory.Exists(dir) ? Directory.GetFiles(dir).Select(Asset).OfType<T>().ToArray() : new T[0];
		}

		static Object Asset(string file)
		{
			string ext = Path.GetExtension(file).ToLowerInvariant();
			Object asset = ext == ".ttf" || ext == ".otf" ? (Object)new Font() : new Texture2D(1, 1);
			asset.name = Path.GetFileNameWithoutExtension(file);
			return asset;
		}
	}
}
