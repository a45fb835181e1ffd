// Stand-in for UnityEngine.PlayerPrefs (Unity engine): the members src/ uses, kept in a text file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// The file is UNITY_PLAYERPREFS, or "PlayerPrefs.txt" in the current directory; it is read on first use
	/// and written on every Set. One line a key: type (int, float or string), key and value separated by
	/// tabs, with backslash, tab, CR and LF escaped as \\, \t, \r, \n. A Get of a missing key or of a key
	/// held with another type gives the default.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly object gate = new object();
		static Dictionary<string, object> values;
		static string path;

		/// <summary>Drops the in-memory copy; the next call reads the file at the current path again.</summary>
		internal static void Reload()
		{
			lock (gate)
			{
				values = null;
				path = null;
			}
		}

		public static int GetInt(string key)
		{
			object v = Get(key);
			return v is int ? (int)v : 0;
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			object v = Get(key);
			return v is float ? (float)v : defaultValue;
		}

		public static string GetString(string key)
		{
			object v = Get(key);
			return v is string ? (string)v : string.Empty;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, value);
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, value);
		}

		public static void SetString(string key, string value)
		{
			Set(key, value ?? string.Empty);
		}

		static object Get(string key)
		{
			lock (gate)
			{
				Load();
				object v;
				return values.TryGetValue(key, out v) ? v : null;
			}
		}

		static void Set(string key, object value)
		{
			lock (gate)
			{
				Load();
				values[key] = value;
				StringBuilder sb = new StringBuilder();
				foreach (KeyValuePair<string, object> p in values)
				{
					string type = p.Value is int ? "int" : p.Value is float ? "float" : "string";
					string text = p.Value is float ? ((float)p.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(p.Value, CultureInfo.InvariantCulture);
					sb.Append(type).Append('\t').Append(Escape(p.Key)).Append('\t').Append(Escape(text)).Append('\n');
				}
				File.WriteAllText(path, sb.ToString(), new UTF8Encoding(false));
			}
		}

		static void Load()
		{
			if (values != null)
				return;
			path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS");
			if (string.IsNullOrEmpty(path))
				path = "PlayerPrefs.txt";
			path = Path.GetFullPath(path);
			values = new Dictionary<string, object>();
			if (!File.Exists(path))
				return;
			foreach (string line in File.ReadAllLines(path, Encoding.UTF8))
			{
				string[] f = line.Split('\t');
				if (f.Length != 3)
					continue;
				string key = Unescape(f[1]);
				string text = Unescape(f[2]);
				int i;
				float x;
				if (f[0] == "int" && int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					values[key] = i;
				else if (f[0] == "float" && float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out x))
					values[key] = x;
				else if (f[0] == "string")
					values[key] = text;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\r", "\\r").Replace("\n", "\\n");
		}

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c == '\\' && i + 1 < s.Length)
				{
					i++;
					char n = s[i];
					sb.Append(n == 't' ? '\t' : n == 'r' ? '\r' : n == 'n' ? '\n' : n);
				}
				else
				{
					sb.Append(c);
				}
			}
			return sb.ToString();
		}
	}
}
