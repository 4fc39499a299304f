// Engine stand-in: the clock, input, screen, application, saved preferences, log, resources and scene loading.
// The Host sets the values a device would give (screen, platform, keys, touches, tilt).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, fixedTime, deltaTime, unscaledDeltaTime, smoothDeltaTime, realtimeSinceStartup, timeSinceLevelLoad;
		public static float fixedDeltaTime = 0.02f, maximumDeltaTime = 0.3333333f, timeScale = 1f;
		public static int frameCount;
		internal static void Reset() { time = fixedTime = deltaTime = unscaledDeltaTime = smoothDeltaTime = realtimeSinceStartup = timeSinceLevelLoad = 0f; timeScale = 1f; frameCount = 0; }
		internal static void Advance(float dt)
		{
			unscaledDeltaTime = dt;
			// deltaTime is not capped at maximumDeltaTime here, unlike Unity, and smoothDeltaTime
			// copies it instead of averaging over frames; Advance leaves fixedTime untouched.
			deltaTime = smoothDeltaTime = dt * timeScale;
			time += deltaTime; timeSinceLevelLoad += deltaTime;
			realtimeSinceStartup += dt;
			frameCount++;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public int fingerId;
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}
	public enum KeyCode { None, Escape, LeftShift, F9, Space, Return, UpArrow, DownArrow, LeftArrow, RightArrow, Mouse0 }

	public static class Input
	{
		// Held by the Host: keys and buttons by name, axes, the mouse, touches and tilt.
		public static readonly HashSet<string> Held = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public static readonly Dictionary<string, float> Axes = new Dictionary<string, float>(StringComparer.OrdinalIgnoreCase);
		public static readonly List<Touch> Touches = new List<Touch>();
		static readonly HashSet<string> down = new HashSet<string>(StringComparer.OrdinalIgnoreCase), prev = new HashSet<string>(StringComparer.OrdinalIgnoreCase), up = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
		public static Vector3 mousePosition, acceleration;

		internal static void Reset() { Held.Clear(); Axes.Clear(); Touches.Clear(); down.Clear(); prev.Clear(); up.Clear(); mousePosition = acceleration = Vector3.zero; }
		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (var k in Held) if (!prev.Contains(k)) down.Add(k);
			foreach (var k in prev) if (!Held.Contains(k)) up.Add(k);
			prev.Clear(); prev.UnionWith(Held);
		}

		public static bool GetKey(KeyCode key) { return Held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return up.Contains(key.ToString()); }
		public static bool GetButton(string name) { return Held.Contains(name); }
		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static float GetAxis(string name) { return Axes.TryGetValue(name, out var v) ? v : 0f; }
		public static bool GetMouseButton(int b) { return Held.Contains("Mouse" + b); }
		public static bool GetMouseButtonDown(int b) { return down.Contains("Mouse" + b); }
		public static bool GetMouseButtonUp(int b) { return up.Contains("Mouse" + b); }
		public static int touchCount { get { return Touches.Count; } }
		public static Touch GetTouch(int index) { return Touches[index]; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }
	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static float dpi = 160f;
		public static int sleepTimeout;
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, WindowsPlayer, Android, IPhonePlayer, LinuxPlayer }
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate;
		public static string dataPath = ".";
		public static bool quitRequested;
		public static string lastOpenedURL;

		public static void LoadLevel(string name) { Engine.LoadScene(name); }
		public static AsyncOperation LoadLevelAsync(string name) { return Engine.LoadSceneAsync(name); }
		/// <summary>
		/// OpenURL only records the link and logs it, and Quit only sets quitRequested and logs;
		/// unlike Unity, neither leaves the program.
		/// </summary>
		public static void OpenURL(string url) { lastOpenedURL = url; Debug.Log("OpenURL " + url); }
		public static void Quit() { quitRequested = true; Debug.Log("Application.Quit"); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.LoadResource(path); }
		public static Object Load(string path, Type type) { var o = Engine.LoadResource(path); return type.IsInstanceOfType(o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Engine.LoadResource(path) as T; }
	}

	// Saved settings: a real store that Save writes to the file at Path.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> store;
		static string path = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "offroad-prefs.txt");
		/// <summary>
		/// Setting Path drops the loaded values, so changes not yet saved are lost and the new file
		/// is read on next use.
		/// </summary>
		public static string Path { get { return path; } set { path = value; store = null; } }

		static Dictionary<string, object> Store
		{
			get
			{
				if (store != null) return store;
				store = new Dictionary<string, object>();
				if (File.Exists(path))
					foreach (var line in File.ReadAllLines(path))
					{
						// Each line holds a type letter (i, f, else string), the escaped key and
						// the value, split on the first two tabs; shorter lines are skipped, and a
						// number that does not parse throws.
						var p = line.Split(new[] { '\t' }, 3);
						if (p.Length < 3) continue;
						var key = Uri.UnescapeDataString(p[1]);
						store[key] = p[0] == "i" ? int.Parse(p[2], CultureInfo.InvariantCulture) : p[0] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)Uri.UnescapeDataString(p[2]);
					}
				return store;
			}
		}
		/// <summary>
		/// In this class only Save writes prefs to the file, where Unity also writes them when the
		/// application quits.
		/// </summary>
		public static void Save()
		{
			var lines = new List<string>();
			foreach (var kv in Store)
			{
				string t = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : kv.Value is int i ? i.ToString(CultureInfo.InvariantCulture) : Uri.EscapeDataString((string)kv.Value);
				lines.Add(t + "\t" + Uri.EscapeDataString(kv.Key) + "\t" + v);
			}
			var dir = System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(path));
			Directory.CreateDirectory(dir);
			File.WriteAllLines(path, lines);
		}
		public static void SetInt(string key, int value) { Store[key] = value; }
		public static void SetFloat(string key, float value) { Store[key] = value; }
		public static void SetString(string key, string value) { Store[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return Store.TryGetValue(key, out var v) && v is int i ? i : defaultValue; }
		public static float GetFloat(string key, float defaultValue = 0f) { return Store.TryGetValue(key, out var v) && v is float f ? f : defaultValue; }
		public static string GetString(string key, string defaultValue = "") { return Store.TryGetValue(key, out var v) && v is string s ? s : defaultValue; }
		public static bool HasKey(string key) { return Store.ContainsKey(key); }
		public static void DeleteKey(string key) { Store.Remove(key); }
		public static void DeleteAll() { Store.Clear(); }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene { public string name; }
	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.LoadScene(sceneName); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.CurrentScene }; }
	}
}
