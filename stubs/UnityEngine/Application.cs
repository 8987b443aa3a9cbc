// A stand-in for the Unity engine: the application, the camera, the saved prefs and input.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static int targetFrameRate;

		public static void OpenURL(string url) => Console.WriteLine("open URL: " + url);

		// The host stops running frames.
		public static void Quit()
		{
			Console.WriteLine("quit");
			EngineHost.quit = true;
		}
	}

	// Orthographic: half-height orthographicSize, aspect from the pixel size.
	public sealed class Camera : Component
	{
		public float orthographicSize = 5;
		public int pixelWidth = 540;
		public int pixelHeight = 960;

		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

		public float aspect => (float)pixelWidth / pixelHeight;

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			var p = transform.position;
			return new Vector3(p.x + (v.x * 2 - 1) * orthographicSize * aspect, p.y + (v.y * 2 - 1) * orthographicSize, p.z + v.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 s) => ViewportToWorldPoint(new Vector3(s.x / pixelWidth, s.y / pixelHeight, s.z));

		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			var p = transform.position;
			return new Vector3(((w.x - p.x) / (orthographicSize * aspect) + 1) / 2 * pixelWidth,
				((w.y - p.y) / orthographicSize + 1) / 2 * pixelHeight, w.z - p.z);
		}
	}

	// Kept in a plain text file, one key=value a line; PLAYERPREFS_FILE names it (by default
	// playerprefs.txt in the current folder).
	public static class PlayerPrefs
	{
		static Dictionary<string, int> prefs;
		static string file;

		static Dictionary<string, int> Prefs
		{
			get
			{
				var path = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "playerprefs.txt";
				if (prefs == null || file != path)
				{
					file = path;
					prefs = new Dictionary<string, int>();
					if (File.Exists(path))
						foreach (var line in File.ReadAllLines(path).Where(l => l.Contains('=')))
							prefs[line[..line.LastIndexOf('=')]] = int.Parse(line[(line.LastIndexOf('=') + 1)..]);
				}
				return prefs;
			}
		}

		// The next call reads the file afresh, as a new launch does.
		internal static void Forget() => prefs = null;

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) ? v : defaultValue;
		public static void SetInt(string key, int value) => Prefs[key] = value;
		public static void Save()
		{
			var saved = Prefs;
			File.WriteAllLines(file, saved.Select(p => p.Key + "=" + p.Value));
		}
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 position;
	}

	// The host sets the mouse, keys and touches before a frame; down and up last one frame.
	public static class Input
	{
		internal static bool held, down, up;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Vector3 mousePosition { get; internal set; }
		public static Touch[] touches { get; internal set; } = new Touch[0];

		public static bool GetMouseButton(int button) => button == 0 && held;
		public static bool GetMouseButtonDown(int button) => button == 0 && down;
		public static bool GetMouseButtonUp(int button) => button == 0 && up;
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
	}
}
