//A stand-in for the Unity engine's GUI, input, screen, application, PlayerPrefs and on-screen keyboard: only the
//members that the game's scripts call, and the fields through which the host plays the user's part.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class GUIStyle {
		public int fontSize;
	}

	//Records what is drawn in the frame; a button is pressed when the host's click of this frame falls inside it.
	public static class GUI {
		public static Vector2? click;
		public static readonly List<string> labels = new List<string>(), textures = new List<string>();
		public static readonly List<(string text, Rect rect)> buttons = new List<(string text, Rect rect)>();

		public static void Label(Rect rect, string text, GUIStyle style) => labels.Add(text);

		public static bool Button(Rect rect, string text, GUIStyle style){
			buttons.Add((text, rect));
			return click is Vector2 point && point.x >= rect.x && point.x < rect.x + rect.width && point.y >= rect.y && point.y < rect.y + rect.height;
		}

		public static void DrawTexture(Rect rect, Texture2D image) => textures.Add(image.name);
	}

	public enum TouchPhase { Began }

	//Its position is in screen pixels from the bottom-left corner.
	public struct Touch {
		public Vector2 position;
		public TouchPhase phase;
	}

	//Holds what the host set for this frame only: a button held is in buttons, with its axis value.
	public static class Input {
		public static readonly Dictionary<string, float> buttons = new Dictionary<string, float>();
		public static readonly List<Touch> touches = new List<Touch>();

		public static bool GetButton(string name) => buttons.ContainsKey(name);

		public static bool GetButtonDown(string name) => buttons.ContainsKey(name);

		public static float GetAxis(string name) => buttons.TryGetValue(name, out float value) ? value : 0;

		public static int touchCount => touches.Count;

		public static Touch GetTouch(int index) => touches[index];
	}

	public static class Screen {
		public static int width = 800, height = 480;
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public static class Application {
		public static RuntimePlatform platform;
		public static int targetFrameRate = -1;
		public static string loadedLevelName;
		public static bool quit;
		internal static string levelToLoad;

		//The scene is loaded at the end of the frame.
		public static void LoadLevel(string name) => levelToLoad = name;

		public static void Quit() => quit = true;
	}

	//Kept in a plain file of key-tab-value lines, so that it survives a restart.
	public static class PlayerPrefs {
		public static string path = "PlayerPrefs.txt";

		static Dictionary<string, string> Read() => File.Exists(path) ? File.ReadAllLines(path).Select(line => line.Split('\t', 2)).ToDictionary(pair => pair[0], pair => pair[1]) : new Dictionary<string, string>();

		public static bool HasKey(string key) => Read().ContainsKey(key);

		public static int GetInt(string key) => Read().TryGetValue(key, out string value) ? int.Parse(value) : 0;

		public static string GetString(string key) => Read().TryGetValue(key, out string value) ? value : "";

		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		public static void SetString(string key, string value){
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(path, prefs.Select(pair => pair.Key + "\t" + pair.Value));
		}

		public static void DeleteAll() => File.Delete(path);
	}

	public enum TouchScreenKeyboardType { Default }

	//The host types into the keyboard that is open and sets done.
	public class TouchScreenKeyboard {
		public static TouchScreenKeyboard open;
		public string text;
		public bool done;

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure){
			return open = new TouchScreenKeyboard { text = text };
		}
	}
}
