// Stand-in for UnityEngine (Unity 4), written for this project: PlayerPrefs kept in a text file,
// one key a line: "<i|f|s>\t<key>\t<value>", with \\ \t \n \r escaped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine {

public sealed class PlayerPrefs {
	static Dictionary<string, object> prefs;

	/// <summary>
	/// Prefs live in this text file, named by PLAYERPREFS_FILE or else under persistentDataPath;
	/// Unity keeps them in a platform store such as the Windows registry.
	/// </summary>
	static string FilePath {
		get {
			var f = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
			return string.IsNullOrEmpty(f) ? Path.Combine(Application.persistentDataPath, "playerprefs.txt") : f;
		}
	}

	internal static void Load() {
		prefs = new Dictionary<string, object>();
		var path = FilePath;
		if (!File.Exists(path)) return;
		foreach (var line in File.ReadAllLines(path, Encoding.UTF8)) {
			var p = line.Split('\t');
			if (p.Length != 3) continue;
			string k = Unescape(p[1]), v = Unescape(p[2]);
			if (p[0] == "i" && int.TryParse(v, NumberStyles.Integer, CultureInfo.InvariantCulture, out var i)) prefs[k] = i;
			else if (p[0] == "f" && float.TryParse(v, NumberStyles.Float, CultureInfo.InvariantCulture, out var f)) prefs[k] = f;
			else if (p[0] == "s") prefs[k] = v;
		}
	}

	static T Get<T>(string key, T defaultValue) {
		if (prefs == null) Load();
		return prefs.TryGetValue(key, out var v) && v is T t ? t : defaultValue;
	}
	static void Set(string key, object value) { if (prefs == null) Load(); prefs[key] = value; }

	public static int GetInt(string key) { return Get(key, 0); }
	public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
	public static void SetInt(string key, int value) { Set(key, value); }
	public static float GetFloat(string key) { return Get(key, 0f); }
	public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
	public static void SetFloat(string key, float value) { Set(key, value); }
	public static string GetString(string key) { return Get(key, ""); }
	public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
	public static void SetString(string key, string value) { Set(key, value ?? ""); }
	public static void DeleteAll() { prefs = new Dictionary<string, object>(); }

	public static void Save() {
		if (prefs == null) Load();
		var sb = new StringBuilder();
		foreach (var kv in prefs) {
			string tag = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
			string v = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
			sb.Append(tag).Append('\t').Append(Escape(kv.Key)).Append('\t').Append(Escape(v)).Append('\n');
		}
		var path = FilePath;
		var dir = Path.GetDirectoryName(Path.GetFullPath(path));
		Directory.CreateDirectory(dir);
		File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
	}

	static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }
	static string Unescape(string s) {
		var sb = new StringBuilder();
		for (int i = 0; i < s.Length; i++) {
			char c = s[i];
			if (c == '\\' && i + 1 < s.Length) { c = s[++i]; c = c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c; }
			sb.Append(c);
		}
		return sb.ToString();
	}
}
}
