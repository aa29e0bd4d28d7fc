// Stand-in for the Unity engine's services: Application (scene loads, Quit, OpenURL), Screen,
// SystemInfo, Handheld, Debug, PlayerPrefs (one file), Resources (the host's prefabs, else a blank
// placeholder), Input (what the host set for the frame), GUI, Gizmos, the inspector attributes and
// SceneManager (only its namespace, which the game imports).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Application
	{
		public static void LoadLevel (string name) { Engine.RequestScene (name, null); }
		public static AsyncOperation LoadLevelAsync (string name)
		{
			var op = new AsyncOperation ();
			Engine.RequestScene (name, op);
			return op;
		}
		public static int loadedLevel { get { return Engine.activeSceneIndex; } }
		/// <summary>
		/// Only prints here, while Unity's Quit closes the player.
		/// </summary>
		public static void Quit () { Console.WriteLine ("[app] Quit"); }
		/// <summary>
		/// Only prints the address, while Unity opens it in the browser.
		/// </summary>
		public static void OpenURL (string url) { Console.WriteLine ("[app] OpenURL " + url); }
		/// <summary>
		/// The working folder, not the game's data folder as in Unity.
		/// </summary>
		public static string dataPath { get { return Directory.GetCurrentDirectory (); } }
	}

	public static class Screen
	{
		/// <summary>
		/// Settable here with fixed defaults, while in Unity the size is read-only and follows the
		/// real screen.
		/// </summary>
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
	}

	/// <summary>The device's figures; the host may set them to play another device.</summary>
	public static class SystemInfo
	{
		public static int systemMemorySize { get; set; } = 2048;
		public static int graphicsMemorySize { get; set; } = 512;
		public static bool supportsShadows { get; set; } = true;
	}

	public enum FullScreenMovieControlMode { Full, Minimal, CancelOnInput, Hidden }
	public enum FullScreenMovieScalingMode { None, AspectFit, AspectFill, Fill }
	public static class Handheld
	{
		/// <summary>
		/// Plays nothing and returns true, while Unity plays the movie.
		/// </summary>
		public static bool PlayFullScreenMovie (string path, Color bgColor, FullScreenMovieControlMode controlMode, FullScreenMovieScalingMode scalingMode)
		{
			Console.WriteLine ("[app] PlayFullScreenMovie " + path + " " + controlMode + " " + scalingMode);
			return true;
		}
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogError (object message) { Console.WriteLine ("Error: " + message); }
		/// <summary>
		/// Draws nothing, unlike Unity's Scene-view line.
		/// </summary>
		public static void DrawRay (Vector3 start, Vector3 dir, Color color) { }
	}

	/// <summary>Saved values, kept in one file: $PLAYERPREFS_PATH, else playerprefs.txt in the working folder.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		public static string path { get { return Environment.GetEnvironmentVariable ("PLAYERPREFS_PATH") ?? "playerprefs.txt"; } }

		static Dictionary<string, string> Values ()
		{
			if (values != null) return values;
			values = new Dictionary<string, string> ();
			if (File.Exists (path))
				foreach (var line in File.ReadAllLines (path)) {
					int tab = line.IndexOf ('\t');
					if (tab > 0) values [line.Substring (0, tab)] = line.Substring (tab + 1);
				}
			return values;
		}
		public static IEnumerable<KeyValuePair<string, string>> All () { return Values ().OrderBy (p => p.Key); }

		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { return Values ().TryGetValue (key, out var v) && int.TryParse (v, out int i) ? i : defaultValue; }
		public static void SetInt (string key, int value) { Values () [key] = value.ToString (CultureInfo.InvariantCulture); }
		public static void Save ()
		{
			File.WriteAllLines (path, Values ().OrderBy (p => p.Key).Select (p => p.Key + "\t" + p.Value.Replace ("\n", " ")));
		}
	}

	public static class Resources
	{
		public static Object Load (string path) { return Engine.Prefab (path); }
		/// <summary>
		/// Any asset that is not a GameObject comes back as a new blank object named after the
		/// path's last part, while Unity gives null for a path with no asset.
		/// </summary>
		public static Object Load (string path, Type type) { return typeof (GameObject).IsAssignableFrom (type) ? Load (path) : Blank (path, type); }
		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof (T)); }
		public static AsyncOperation UnloadUnusedAssets () { var op = new AsyncOperation (); op.Finish (); return op; }
		static Object Blank (string path, Type type)
		{
			var o = (Object)Activator.CreateInstance (type, true);
			o.name = path.Substring (path.LastIndexOf ('/') + 1);
			return o;
		}
	}

	public enum KeyCode { None = 0, Escape = 27, Space = 32, K = 107 }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>The input device: what the host set for the current frame. Axes hold until changed; keys, buttons and touches last one frame.</summary>
	public static class Input
	{
		static readonly Dictionary<string, float> axes = new Dictionary<string, float> ();
		static readonly HashSet<string> buttons = new HashSet<string> ();
		static readonly HashSet<string> keys = new HashSet<string> ();
		static readonly List<Touch> frameTouches = new List<Touch> ();
		static Touch? lastTouch;

		public static void SetAxis (string name, float value) { axes [name] = value; }
		public static void PressButton (string name) { buttons.Add (name); }
		public static void PressKey (string name) { keys.Add (name.ToLowerInvariant ()); }
		/// <summary>A finger touches the screen at (x, y) this frame and lifts in the next.</summary>
		public static void AddTouch (float x, float y)
		{
			var t = new Touch { position = new Vector2 (x, y), phase = TouchPhase.Began };
			frameTouches.Add (t);
			lastTouch = t;
		}
		internal static void EndFrame ()
		{
			buttons.Clear ();
			keys.Clear ();
			bool lifted = frameTouches.Count == 0 && lastTouch.HasValue;
			frameTouches.Clear ();
			if (lastTouch.HasValue && !lifted) {
				var t = lastTouch.Value;
				t.phase = TouchPhase.Ended;
				frameTouches.Add (t);
			} else lastTouch = null;
		}
		internal static void ClearAxes () { axes.Clear (); lastTouch = null; frameTouches.Clear (); }

		public static float GetAxis (string name) { return axes.TryGetValue (name, out float v) ? v : 0; }
		public static bool GetButtonDown (string name) { return buttons.Contains (name); }
		public static bool GetKeyDown (KeyCode key) { return keys.Contains (key.ToString ().ToLowerInvariant ()); }
		public static bool GetKeyDown (string name) { return keys.Contains (name.ToLowerInvariant ()); }
		public static int touchCount { get { return frameTouches.Count; } }
		public static Touch GetTouch (int index) { return frameTouches [index]; }
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}
	public class GUIStyle
	{
		public int fontSize { get; set; }
		public GUIStyleState normal { get; } = new GUIStyleState ();
	}
	public static class GUI
	{
		/// <summary>The last text each label drew.</summary>
		public static string lastLabel { get; private set; }
		/// <summary>
		/// Draws nothing and only records the text in lastLabel.
		/// </summary>
		public static void Label (Rect position, string text) { lastLabel = text; }
		public static void Label (Rect position, string text, GUIStyle style) { lastLabel = text; }
	}

	public static class Gizmos
	{
		public static Color color { get; set; }
		public static void DrawWireSphere (Vector3 center, float radius) { }
		public static void DrawSphere (Vector3 center, float radius) { }
	}

	[AttributeUsage (AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage (AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public HeaderAttribute (string header) { } }
	[AttributeUsage (AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { public SpaceAttribute () { } public SpaceAttribute (float height) { } }
	[AttributeUsage (AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute (float min, float max) { } }
	[AttributeUsage (AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute (string tooltip) { } }
	[AttributeUsage (AttributeTargets.Method, AllowMultiple = true)] public sealed class ContextMenu : Attribute { public ContextMenu (string itemName) { } }
	[AttributeUsage (AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent (Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager { }
}
