// Stand-in for the Unity engine's time, input, screen, resources, application, log and saved
// preferences. The host sets the input for the frames it chooses.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class Time
	{
		static float m_timeScale = 1f, m_fixedDeltaTime = 0.02f;
		internal static float realtime;
		public static float deltaTime { get; internal set; }
		public static float fixedDeltaTime { get { return m_fixedDeltaTime; } set { m_fixedDeltaTime = value; } }
		public static float realtimeSinceStartup { get { return realtime; } }
		public static float timeScale { get { return m_timeScale; } set { m_timeScale = value; } }
	}

	public enum TouchPhase { Began = 0, Moved = 1, Ended = 3, Canceled = 4 }
	public enum KeyCode { Escape = 27 }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public class Input
	{
		static List<Touch> touches = new List<Touch>();
		static HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static HashSet<string> buttonsUp = new HashSet<string>();
		static bool mouseDown, mouseHeld, mouseUp;
		static Vector3 m_mousePosition;

		public static int touchCount { get { return touches.Count; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get { return m_mousePosition; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetButtonUp(string buttonName) { return buttonsUp.Contains(buttonName); }
		/// <summary>
		/// This stub only ever reports the left button (0), unlike Unity, which also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		// What the host sets for the next frame.
		public static void SetTouch(Touch t) { touches.Clear(); touches.Add(t); }
		public static void PressKey(KeyCode key) { keysDown.Add(key); }
		public static void ReleaseButton(string buttonName) { buttonsUp.Add(buttonName); }

		// Keys, buttons and finished touches last one frame.
		internal static void NextFrame()
		{
			keysDown.Clear();
			buttonsUp.Clear();
			mouseDown = mouseUp = false;
			touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
		}
	}

	public class Screen
	{
		/// <summary>
		/// Fixed at 800 by 480 pixels in this stub, unlike Unity, which gives the size of the
		/// actual screen or window.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static float dpi { get { return 0; } }
	}

	public class AsyncOperation { }

	public class Resources
	{
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		// What the host declares for the path, else a blank asset (missing art).
		public static Object Load(string path)
		{
			Object o;
			if (loaded.TryGetValue(path, out o) && o) return o;
			o = Engine.resourceProvider != null ? Engine.resourceProvider(path) : null;
			// A path that nothing provides gives a blank Texture2D in this stub, unlike Unity,
			// which returns null for an asset it cannot find.
			if (ReferenceEquals(o, null)) o = new Texture2D();
			o.name = path.Substring(path.LastIndexOf('/') + 1);
			loaded[path] = o;
			return o;
		}
		/// <summary>
		/// Does nothing in this stub, unlike Unity, which frees the asset's memory.
		/// </summary>
		public static void UnloadAsset(Object assetToUnload) { }
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public class Application
	{
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }
		public static void Quit()
		{
			PlayerPrefs.Save();
			if (Engine.quitHandler != null) Engine.quitHandler();
		}
	}

	public class Debug
	{
		public static void Log(object message) { if (verbose) Console.WriteLine(message); }
		public static void LogWarning(object message) { if (verbose) Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		/// <summary>Whether Log and LogWarning print (the host sets it).</summary>
		public static bool verbose = true;
	}

	/// <summary>Saved preferences (numbers, under plain keys), kept in one file, a key and its value a line: PLAYERPREFS_FILE, else playerprefs.txt in the working folder.</summary>
	public class PlayerPrefs
	{
		static Dictionary<string, string> values;
		public static string path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";

		static Dictionary<string, string> Values
		{
			get
			{
				if (values == null)
				{
					values = new Dictionary<string, string>();
					if (File.Exists(path))
						foreach (string line in File.ReadAllLines(path))
						{
							int tab = line.IndexOf('\t');
							if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
						}
				}
				return values;
			}
		}
		/// <summary>Forgets what is held in memory, so the next read comes from the file (a restart).</summary>
		public static void Reload() { values = null; }

		public static int GetInt(string key, int defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? int.Parse(v) : defaultValue; }
		public static void SetInt(string key, int value) { Values[key] = value.ToString(); }
		public static float GetFloat(string key, float defaultValue = 0) { string v; return Values.TryGetValue(key, out v) ? float.Parse(v, System.Globalization.CultureInfo.InvariantCulture) : defaultValue; }
		public static void SetFloat(string key, float value) { Values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> p in Values) lines.Add(p.Key + "\t" + p.Value);
			string dir = Path.GetDirectoryName(Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, lines.ToArray());
		}
	}
}
