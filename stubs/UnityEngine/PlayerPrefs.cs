// Part of the stand-in for Unity's engine API (UnityEngine.PlayerPrefs): keys and values kept in a file,
// PlayerPrefs.txt in Application.persistentDataPath, written by Save (and by EngineHost.Quit).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> s_values = new Dictionary<string, object>();

		static string FilePath
		{
			get { return Path.Combine(Application.persistentDataPath ?? ".", "PlayerPrefs.txt"); }
		}

		/// <summary>Reads the file (one "type TAB key TAB value" line each, key and value escaped).</summary>
		internal static void Load()
		{
			s_values.Clear();
			if (!File.Exists(FilePath))
			{
				return;
			}
			foreach (string _line in File.ReadAllLines(FilePath))
			{
				string[] _parts = _line.Split('\t');
				if (_parts.Length != 3)
				{
					continue;
				}
				string _key = Uri.UnescapeDataString(_parts[1]);
				string _value = Uri.UnescapeDataString(_parts[2]);
				switch (_parts[0])
				{
					case "i": s_values[_key] = int.Parse(_value, CultureInfo.InvariantCulture); break;
					case "f": s_values[_key] = float.Parse(_value, CultureInfo.InvariantCulture); break;
					default: s_values[_key] = _value; break;
				}
			}
		}

		public static void Save()
		{
			StringBuilder _text = new StringBuilder();
			foreach (KeyValuePair<string, object> _pair in s_values)
			{
				string _type = _pair.Value is int ? "i" : _pair.Value is float ? "f" : "s";
				string _value = _pair.Value is float ? ((float)_pair.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(_pair.Value, CultureInfo.InvariantCulture);
				_text.Append(_type).Append('\t').Append(Uri.EscapeDataString(_pair.Key)).Append('\t').Append(Uri.EscapeDataString(_value)).Append('\n');
			}
			File.WriteAllText(FilePath, _text.ToString());
		}

		static T Get<T>(string _key, T _defaultValue)
		{
			object _value;
			return s_values.TryGetValue(_key, out _value) && _value is T ? (T)_value : _defaultValue;
		}

		public static int GetInt(string _key) { return Get(_key, 0); }
		public static int GetInt(string _key, int _defaultValue) { return Get(_key, _defaultValue); }
		public static float GetFloat(string _key) { return Get(_key, 0f); }
		public static float GetFloat(string _key, float _defaultValue) { return Get(_key, _defaultValue); }
		public static string GetString(string _key) { return Get(_key, string.Empty); }
		public static string GetString(string _key, string _defaultValue) { return Get(_key, _defaultValue); }

		public static void SetInt(string _key, int _value) { s_values[_key] = _value; }
		public static void SetFloat(string _key, float _value) { s_values[_key] = _value; }
		public static void SetString(string _key, string _value) { s_values[_key] = _value ?? string.Empty; }

		public static bool HasKey(string _key) { return s_values.ContainsKey(_key); }
		public static void DeleteKey(string _key) { s_values.Remove(_key); }
		public static void DeleteAll() { s_values.Clear(); }
	}
}
