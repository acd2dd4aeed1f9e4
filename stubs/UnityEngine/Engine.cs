// Stand-in for Unity's engine (UnityEngine): time, device, prefs, resources and GUI.
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static int loadedLevel { get; private set; }

		public static void LoadLevel(int level)
		{
			// This stub only records the index and empties the object list; Unity would load that
			// level's objects, which Scene.Load builds by hand here.
			loadedLevel = level;
			GameObject.scene.Clear();
		}
	}

	public static class Time
	{
		public static float realtimeSinceStartup;
		public static int frameCount;
	}

	public static class Screen
	{
		public static int width, height;
	}

	public static class SystemInfo
	{
		public static string operatingSystem = "";
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	public static class Debug
	{
		public static void Log(object message) { System.Console.WriteLine(message); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		/// <summary>
		/// Values live in memory only here; Unity's PlayerPrefs persist between runs.
		/// </summary>
		public static int GetInt(string key, int defaultValue) { int v; return ints.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	// Text assets in the Resources folder beside the build.
	public static class Resources
	{
		public static Object Load(string path)
		{
			foreach (string file in Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Resources"), path + ".*"))
				return new TextAsset { text = File.ReadAllText(file) };
			return null;
		}
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public class GUIStyle { public int fontSize; }

	public class GUISkin { public GUIStyle button = new GUIStyle(); }

	public static class GUI
	{
		public static GUISkin skin = new GUISkin();
		// Where the host's finger is during its next OnGUI, in screen pixels from the top left.
		public static Vector2 touch = new Vector2(-1, -1);
		public static bool Button(Rect position, string text) { return position.Contains(touch); }
	}

	public class RequireComponent : System.Attribute { public RequireComponent(System.Type type) { } }

	public class ExecuteInEditMode : System.Attribute { }

	public class AddComponentMenu : System.Attribute { public AddComponentMenu(string menuName) { } }
}
