// Stand-in for Unity 4's player services: Time, Screen, Input, Application, Debug, PlayerPrefs and the immediate
// GUI. Unity itself cannot be had here: the host (Engine) feeds the input, the GUI is recorded as text per frame.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode { A, D, S, W, Escape, LeftArrow, RightArrow }
	public enum TouchPhase { Began, Moved, Ended, Canceled }
	public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, Android }
	public enum TextAnchor { UpperLeft, UpperCenter, MiddleLeft, MiddleCenter, MiddleRight }

	public static class Time
	{
		public static float deltaTime => Live.deltaTime;
		public static float time => Live.time;
		public static float timeSinceLevelLoad => Live.time - Live.levelLoadTime;
		/// <summary>
		/// Counts frames at 30 per second in this stub, where Unity reads the real clock.
		/// </summary>
		public static float realtimeSinceStartup => (float)(Live.realFrames / 30.0);
		public static float timeScale { get => Live.timeScale; set => Live.timeScale = value; }
	}

	// A portrait phone.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 in this stub, where Unity reports the real screen size;
		/// SetResolution does nothing here.
		/// </summary>
		public static int width => 480;
		public static int height => 800;
		public static void SetResolution(int width, int height, bool fullscreen) { }
	}

	public struct Touch
	{
		internal Touch(Vector2 position, TouchPhase phase) { this.position = position; this.phase = phase; }
		public Vector2 position { get; }
		public TouchPhase phase { get; }
	}

	public static class Input
	{
		static Touch[] current = new Touch[0];
		static Vector3 mouse;
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		internal static float scroll;
		internal static Vector2? press, release;
		internal static bool tap;

		internal static void Set(Touch[] touches)
		{
			current = touches;
			if (touches.Length > 0) mouse = touches[0].position;
		}

		// After each frame: touches, key presses and the wheel last one frame; a held key stays until it is let go.
		internal static void Clear()
		{
			current = new Touch[0];
			foreach (KeyCode k in up) held.Remove(k);
			down.Clear();
			up.Clear();
			scroll = 0;
			press = release = null;
			tap = false;
		}

		internal static KeyCode KeyByName(string name)
		{
			switch (name.ToLowerInvariant())
			{
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
			}
			return Enum.Parse<KeyCode>(name, true);
		}

		public static Touch[] touches => current;
		public static Vector3 mousePosition => mouse;
		/// <summary>
		/// Any axis other than the scroll wheel reads 0 here, where Unity reads the axis set up in
		/// the input manager.
		/// </summary>
		public static float GetAxis(string axisName) => axisName == "Mouse ScrollWheel" ? scroll : 0;
		public static bool GetKey(KeyCode key) => held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetKeyUp(KeyCode key) => up.Contains(key);
		public static bool GetKeyUp(string name) => up.Contains(KeyByName(name));
	}

	public static class Application
	{
		public static string loadedLevelName => Live.levelName;
		/// <summary>
		/// Always Android in this stub, whatever the real platform.
		/// </summary>
		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static int targetFrameRate { get; set; } = 30;
		public static void LoadLevel(string name) => Live.pendingLoad = name;
		/// <summary>
		/// Prints the link instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) => Engine.Print("OpenURL " + url);
		public static void Quit() => Engine.QuitRequested = true;
	}

	public static class Debug
	{
		public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration, bool depthTest) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
	}

	// Kept in memory; the host loads and saves them in a file.
	public static class PlayerPrefs
	{
		internal static readonly SortedDictionary<string, object> data = new SortedDictionary<string, object>(StringComparer.Ordinal);

		public static int GetInt(string key) => data.TryGetValue(key, out object v) && v is int i ? i : 0;
		public static float GetFloat(string key) => GetFloat(key, 0);
		public static float GetFloat(string key, float defaultValue) => data.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
		public static string GetString(string key) => data.TryGetValue(key, out object v) && v is string s ? s : "";
		public static void SetInt(string key, int value) => data[key] = value;
		public static void SetFloat(string key, float value) => data[key] = value;
		public static void SetString(string key, string value) => data[key] = value ?? "";
		public static bool HasKey(string key) => data.ContainsKey(key);
		public static void DeleteAll() => data.Clear();
	}

	public class GUIStyle
	{
		public TextAnchor alignment { get; set; }
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		/// <summary>
		/// Any style name gives a fresh default style here, where Unity looks the name up in the
		/// current skin.
		/// </summary>
		public static implicit operator GUIStyle(string styleName) => new GUIStyle();
	}

	// Immediate GUI: each call records what it draws this frame. A button is pressed by a tap or click that went
	// down and came up inside it (the first button drawn there takes it); a repeat button is on while held inside.
	public static class GUI
	{
		internal static bool taken;

		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }

		static void Draw(string kind, Rect r, string text) => Live.gui.Add(new GuiItem { Kind = kind, Rect = r, Text = text ?? "" });

		public static void DrawTexture(Rect position, Texture image) => Draw("texture", position, image?.name);
		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", position, text);
		public static bool Button(Rect position, Texture image, GUIStyle style) => Button(position, image?.name, style);

		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", position, text);
			if (taken || Input.release is not Vector2 up || Input.press is not Vector2 down) return false;
			if (!position.Contains(up.x, up.y) || !position.Contains(down.x, down.y)) return false;
			return taken = true;
		}

		public static bool RepeatButton(Rect position, string text, GUIStyle style)
		{
			Draw("repeat", position, text);
			if (!taken && Input.release is Vector2 up && position.Contains(up.x, up.y)) taken = true;
			foreach (Touch t in Input.touches)
				if (t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled && position.Contains(t.position.x, Screen.height - t.position.y)) return true;
			return false;
		}
	}
}
