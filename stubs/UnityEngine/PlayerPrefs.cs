// Stand-in of the Unity engine: PlayerPrefs kept in a text file, one "kind<TAB>key<TAB>value" line
// each, written by Save and read when the host opens the file.
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static Dictionary<string, object> values = new Dictionary<string, object>();
		static string path = "PlayerPrefs.txt";

		/// <summary>Host: the file to keep the prefs in; what it holds is read now.</summary>
		public static void Open(string file)
		{
			path = file;
			values.Clear();
			if (!File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				string[] parts = line.Split('\t', 3);
				if (parts.Length < 3) continue;
				values[parts[1]] = parts[0] == "f" ? float.Parse(parts[2], CultureInfo.InvariantCulture) : parts[2];
			}
		}

		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static float GetFloat(string key, float defaultValue) { return values.TryGetValue(key, out object v) && v is float f ? f : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetFloat(string key, float value) { values[key] = value; }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, object> kv in values)
			{
				string value = kv.Value is float f ? f.ToString("R", CultureInfo.InvariantCulture) : (string)kv.Value;
				lines.Add((kv.Value is float ? "f" : "s") + "\t" + kv.Key + "\t" + value);
			}
			File.WriteAllLines(path, lines);
		}
	}
}
