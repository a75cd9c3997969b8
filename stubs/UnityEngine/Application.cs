// Stand-in for UnityEngine (Unity 4), written for this project: Application, RuntimePlatform,
// Debug and Caching.
using System;
using System.IO;

namespace UnityEngine {

public enum RuntimePlatform { IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

public sealed class Application {
	/// <summary>
	/// Always LinuxPlayer here, while Unity reports the platform that is actually running.
	/// </summary>
	public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
	public static string dataPath { get { return AppContext.BaseDirectory.TrimEnd('/', '\\'); } }
	public static string persistentDataPath {
		get {
			var d = Environment.GetEnvironmentVariable("UNITY_DATA_DIR");
			if (string.IsNullOrEmpty(d)) d = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local", "share", "birdgarden");
			Directory.CreateDirectory(d);
			return d;
		}
	}
	public static void Quit() { Host.QuitRequested = true; }
	public static void OpenURL(string url) { Host.Events.Add("open URL: " + url); }
}

public sealed class Debug {
	public static void Log(object message) { Console.WriteLine(message == null ? "Null" : Convert.ToString(message, System.Globalization.CultureInfo.InvariantCulture)); }
}

public sealed class Caching {
	/// <summary>
	/// Clears nothing and always returns true, unlike Unity, which empties the cache.
	/// </summary>
	public static bool CleanCache() { return true; }
}
}
