// Stand-in for the Unity engine's services (UnityEngine): Time, Screen, Input, Application and
// scene loading, Debug, PlayerPrefs (kept in memory, and in a file when the host names one), the
// Android bridge classes (never reached here: this is not Android) and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Plain fields with fixed values here; in Unity, width and height are read-only and report
		/// the real window size.
		/// </summary>
		public static int width = 1280, height = 720;
		public static bool showCursor = true;
	}

	public enum KeyCode { Escape, K, L, O, P }

	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) { return Host.keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return Host.keysUp.Contains(key); }
	}

	public enum RuntimePlatform { LinuxPlayer, Android }

	public class AsyncOperation
	{
		public float progress;
		public bool isDone;
	}

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
		public static bool isPlaying { get { return true; } }
		public static void Quit() { Host.quit = true; }
		// The scene loads over a few frames.
		public static AsyncOperation LoadLevelAsync(int index) { return Host.LoadAsync(index); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message)
		{
			// Unlike Unity, each error is also counted in Host.errors, which the tests expect to
			// stay at 0.
			Host.errors++;
			Console.Error.WriteLine("error: " + message);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		// The host names the file that the values are loaded from and that Save writes.
		internal static void Use(string path)
		{
			values.Clear();
			file = path;
			if (path != null && File.Exists(path))
				foreach (string line in File.ReadAllLines(path))
				{
					int i = line.IndexOf('=');
					values[line.Substring(0, i)] = line.Substring(i + 1);
				}
		}
		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
		public static void SetFloat(string key, float value) { values[key] = value.ToString("R", System.Globalization.CultureInfo.InvariantCulture); }
		public static void SetString(string key, string value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0)
		{
			int v;
			return values.ContainsKey(key) && int.TryParse(values[key], out v) ? v : defaultValue;
		}
		public static float GetFloat(string key, float defaultValue = 0)
		{
			float v;
			return values.ContainsKey(key) && float.TryParse(values[key], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out v) ? v : defaultValue;
		}
		public static string GetString(string key, string defaultValue = "") { return values.ContainsKey(key) ? values[key] : defaultValue; }
		public static void Save()
		{
			if (file == null) return;
			var lines = new List<string>();
			// Line breaks in a value become spaces in the file, so such a value reads back changed
			// after a reload; Unity keeps the string as it was set.
			foreach (var pair in values) lines.Add(pair.Key + "=" + pair.Value.Replace("\n", " "));
			File.WriteAllLines(file, lines);
		}
	}

	// The Android side is not here; the scripts reach these only when the platform is Android.
	public class AndroidJavaObject
	{
		public AndroidJavaObject(string className, params object[] args) { throw new PlatformNotSupportedException(className); }
		internal AndroidJavaObject() { }
		public void Call(string methodName, params object[] args) { throw new PlatformNotSupportedException(methodName); }
		public void CallStatic(string methodName, params object[] args) { throw new PlatformNotSupportedException(methodName); }
		public T CallStatic<T>(string methodName, params object[] args) { throw new PlatformNotSupportedException(methodName); }
		public T GetStatic<T>(string fieldName) { throw new PlatformNotSupportedException(fieldName); }
	}
	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { throw new PlatformNotSupportedException(className); }
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
