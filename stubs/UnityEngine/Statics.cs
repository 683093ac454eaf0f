// Stand-in for the Unity engine (not Unity itself): time, input, screen, prefs, application, scene
// loading, layers, 2D physics settings and the log, with the members the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { None, Escape }

	public enum RuntimePlatform { LinuxEditor, Android }

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		/// <summary>Scaled time since the start.</summary>
		public static float time;
	}

	/// <summary>The host sets the pointer and keys; the scripts read this frame's state.</summary>
	public static class Input
	{
		static Vector3 pointer;
		static bool held, wasHeld, down, up;
		static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
		static HashSet<KeyCode> pressed = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get { return pointer; } }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }

		/// <summary>Host side: where the finger is for the next frame, and whether it touches.</summary>
		public static void SetPointer(Vector2 screenPoint, bool touching)
		{
			pointer = screenPoint;
			held = touching;
		}

		/// <summary>Host side: a key pressed in the next frame.</summary>
		public static void PressKey(KeyCode key) { queued.Add(key); }

		internal static void NextFrame()
		{
			down = held && !wasHeld;
			up = !held && wasHeld;
			wasHeld = held;
			pressed = new HashSet<KeyCode>(queued);
			queued.Clear();
		}
	}

	public static class Screen
	{
		public static int width = 1080;
		public static int height = 1920;
	}

	/// <summary>Kept for the process.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxEditor; } }
		public static bool isEditor { get { return true; } }

		public static void LoadLevel(string name) { SceneManagement.SceneManager.LoadScene(name); }

		/// <summary>No device here: it says that it would quit.</summary>
		public static void Quit() { Console.WriteLine("[Application] Quit"); }

		/// <summary>No browser here: it prints the address.</summary>
		public static void OpenURL(string url) { Console.WriteLine("[Application] OpenURL " + url); }
	}

	public static class Resources
	{
		public static void UnloadUnusedAssets() { }
	}

	/// <summary>The project's layers.</summary>
	public static class LayerMask
	{
		static readonly string[] names = { "Default", "Player", "Background", "ObjectCleaner" };

		public static int NameToLayer(string layerName)
		{
			int i = Array.IndexOf(names, layerName);
			return i <= 0 ? i : i + 7;
		}
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<(int, int)> ignored = new HashSet<(int, int)>();

		/// <summary>The project's layer collision matrix.</summary>
		public static void IgnoreLayerCollision(int layer1, int layer2)
		{
			ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
		}

		internal static bool Ignored(int a, int b) { return ignored.Contains((Math.Min(a, b), Math.Max(a, b))); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine(message); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame; an unknown name logs an error and changes nothing.</summary>
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
	}
}
