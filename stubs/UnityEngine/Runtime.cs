// Stand-in for the Unity engine (4.x API): application, settings, preferences, resources, log,
// time, screen and input. Player.cs alone advances time and feeds the input.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>
	/// There are no scene files: LoadLevel records and logs the level's name.
	/// </summary>
	public static class Application
	{
		public static int targetFrameRate { get; set; } = -1;

		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name)
		{
			loadedLevelName = name;
			Debug.Log("Application.LoadLevel: " + name);
		}
	}

	public static class QualitySettings
	{
		internal static int _level;

		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			_level = index;
		}

		public static int GetQualityLevel()
		{
			return _level;
		}
	}

	/// <summary>
	/// Kept in memory for the run.
	/// </summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, string> _strings = new Dictionary<string, string>();

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			string value;
			return _strings.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetString(string key, string value)
		{
			_strings[key] = value;
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text)
		{
			this.text = text;
		}

		public string text { get; private set; }
	}

	public static class Resources
	{
		/// <summary>
		/// Reads Resources/PATH.txt beside the program as a TextAsset; null when there is none.
		/// </summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
			return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) : null;
		}

		/// <summary>
		/// Components of the given type or a subclass, on inactive objects too.
		/// </summary>
		public static Object[] FindObjectsOfTypeAll(Type type)
		{
			return Player.Components(type, true);
		}
	}

	/// <summary>
	/// A line each on standard output.
	/// </summary>
	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine(message); }
	}

	public static class Time
	{
		public static float time { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; private set; } = 450;
		public static int height { get; private set; } = 800;

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public struct Touch
	{
		internal Touch(int fingerId, TouchPhase phase, Vector2 position)
		{
			this.fingerId = fingerId;
			this.phase = phase;
			this.position = position;
		}

		public int fingerId { get; private set; }
		public TouchPhase phase { get; private set; }
		public Vector2 position { get; private set; }
	}

	public enum KeyCode
	{
		Escape
	}

	/// <summary>
	/// Only named by the toolkit's KEYBOARD_INFO.
	/// </summary>
	public enum TouchScreenKeyboardType
	{
		Default
	}

	/// <summary>
	/// The state of the frame that Player.Frame runs: presses, releases, keys and touches last one
	/// frame; the mouse stays where it was put.
	/// </summary>
	public static class Input
	{
		internal static bool _mouseDown;
		internal static bool _mouseUp;
		internal static readonly List<KeyCode> _keys = new List<KeyCode>();
		internal static readonly List<Touch> _touches = new List<Touch>();

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && _mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && _mouseUp; }
		public static bool GetKeyDown(KeyCode key) { return _keys.Contains(key); }

		public static int touchCount { get { return _touches.Count; } }
		public static Touch[] touches { get { return _touches.ToArray(); } }
	}
}
