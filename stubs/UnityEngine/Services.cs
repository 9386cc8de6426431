// Stand-in for the Unity engine's static services: time, input, GUI, application, screen, saves,
// logging, URL escaping and the Social API (the Game Center stand-in: it signs no one in anywhere,
// answers signed in, and records the scores reported).
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1;
		public static float deltaTime { get { return timeScale / 60f; } }
		public static float time { get { return (float)Engine.now; } }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Space, I }

	public struct Touch
	{
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	// The host feeds this frame's touches, buttons, keys and axes; they are cleared after the frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static readonly HashSet<string> buttonsDown = new HashSet<string>();
		public static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

		public static bool GetButtonDown(string name) { return buttonsDown.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

		internal static void Clear()
		{
			touches = new Touch[0];
			buttonsDown.Clear();
			keysDown.Clear();
			axes.Clear();
		}
	}

	public class GUIContent
	{
		public string text;
		public GUIContent(string text) { this.text = text; }
	}

	public class GUIStyle
	{
		public int fontSize = 20;
		public Vector2 CalcSize(GUIContent content) { return new Vector2((content.text ?? "").Length * fontSize * 0.6f, fontSize * 1.2f); }
	}

	// Buttons and labels are kept, frame by frame, for the host to read; a button is pressed by the
	// host's click inside its rectangle after GUI.matrix.
	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static readonly List<string> drawn = new List<string>();

		public static void Label(Rect position, string text) { drawn.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { drawn.Add(text); }
		public static bool Button(Rect position, string text) { return Button(position, text, null); }

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			drawn.Add(text);
			if (!Engine.click.HasValue) return false;
			Vector3 min = matrix.MultiplyPoint(new Vector3(position.x, position.y, 0));
			Vector3 max = matrix.MultiplyPoint(new Vector3(position.x + position.width, position.y + position.height, 0));
			Vector2 c = Engine.click.Value;
			return new Rect(min.x, min.y, max.x - min.x, max.y - min.y).Contains(new Vector2(c.x, Screen.height - c.y));
		}
	}

	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }

	public static class Application
	{
		public static RuntimePlatform platform = OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer;
		public static int targetFrameRate = -1;
		public static int requestedLevel = -1;
		public static readonly List<string> openedURLs = new List<string>();

		// Scenes are not written: the level asked for is recorded and logged, the host loads it.
		public static void LoadLevel(int index)
		{
			requestedLevel = index;
			Console.WriteLine("LoadLevel " + index);
		}

		public static void OpenURL(string url)
		{
			openedURLs.Add(url);
			Console.WriteLine("OpenURL " + url);
		}
	}

	public static class QualitySettings
	{
		public static int vSyncCount = 1;
	}

	public static class Screen
	{
		public static int width = 1136;
		public static int height = 640;
	}

	// Kept in memory for the process.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> strings = new Dictionary<string, string>();
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

		public static string GetString(string key) { return strings.TryGetValue(key, out string v) ? v : ""; }
		public static void SetString(string key, string value) { strings[key] = value; }
		public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { strings.Clear(); ints.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
	}

	public class WWW
	{
		// Form URL encoding: a space becomes +.
		public static string EscapeURL(string s, Encoding e) { return HttpUtility.UrlEncode(s, e); }
	}

	public class LocalUser
	{
		public bool authenticated;
		public void Authenticate(Action<bool> callback) { authenticated = true; callback(true); }
	}

	public static class Social
	{
		public static readonly LocalUser localUser = new LocalUser();
		public static readonly List<KeyValuePair<string, long>> reported = new List<KeyValuePair<string, long>>();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			reported.Add(new KeyValuePair<string, long>(board, score));
			Console.WriteLine("ReportScore " + board + " " + score);
			callback(true);
		}
	}
}
