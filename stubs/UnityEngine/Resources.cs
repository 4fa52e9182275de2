// Part of the stand-in for Unity's engine API (UnityEngine.Resources): assets from a folder on disk set by the host
// (a path without extension matches a file of any extension; a file loads as a TextAsset), and the prefabs and
// other objects the host registered with EngineHost.RegisterPrefab. Nothing else is made up: other loads give null.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Resources
	{
		static string s_folder;
		static readonly Dictionary<string, TextAsset> s_textAssets = new Dictionary<string, TextAsset>(StringComparer.OrdinalIgnoreCase);

		internal static void Setup(string _folder)
		{
			s_folder = _folder;
			s_textAssets.Clear();
		}

		public static Object Load(string _path)
		{
			return Load(_path, typeof(Object));
		}

		public static T Load<T>(string _path) where T : Object
		{
			return (T)Load(_path, typeof(T));
		}

		/// <summary>A registered asset of the type, else a TextAsset from the file, else null.</summary>
		public static Object Load(string _path, Type _type)
		{
			Object _asset;
			if (EngineHost.s_prefabs.TryGetValue(_path, out _asset) && _type.IsInstanceOfType(_asset))
			{
				return _asset;
			}
			if (!_type.IsAssignableFrom(typeof(TextAsset)))
			{
				return null;
			}
			string _file = FindFile(_path);
			if (_file == null)
			{
				return null;
			}
			TextAsset _textAsset;
			if (!s_textAssets.TryGetValue(_file, out _textAsset))
			{
				_textAsset = new TextAsset(File.ReadAllBytes(_file));
				_textAsset.name = Path.GetFileNameWithoutExtension(_file);
				s_textAssets[_file] = _textAsset;
			}
			return _textAsset;
		}

		/// <summary>The file under the folder whose path without extension is _path, ignoring case.</summary>
		static string FindFile(string _path)
		{
			if (s_folder == null || string.IsNullOrEmpty(_path))
			{
				return null;
			}
			string _directory = s_folder;
			string[] _parts = _path.Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
			for (int i = 0; i < _parts.Length - 1; ++i)
			{
				_directory = FindEntry(Directory.Exists(_directory) ? Directory.GetDirectories(_directory) : new string[0], _parts[i], false);
				if (_directory == null)
				{
					return null;
				}
			}
			if (_parts.Length == 0 || !Directory.Exists(_directory))
			{
				return null;
			}
			return FindEntry(Directory.GetFiles(_directory), _parts[_parts.Length - 1], true);
		}

		static string FindEntry(string[] _entries, string _name, bool _withoutExtension)
		{
			Array.Sort(_entries, StringComparer.Ordinal);
			string _found = null;
			foreach (string _entry in _entries)
			{
				if (_entry.EndsWith(".meta", StringComparison.OrdinalIgnoreCase))
				{
					continue;
				}
				string _entryName = _withoutExtension ? Path.GetFileNameWithoutExtension(_entry) : Path.GetFileName(_entry);
				if (_entryName == _name)
				{
					return _entry;
				}
				if (_found == null && string.Equals(_entryName, _name, StringComparison.OrdinalIgnoreCase))
				{
					_found = _entry;
				}
			}
			return _found;
		}

		/// <summary>Forgets the loaded text assets; done at once.</summary>
		public static AsyncOperation UnloadUnusedAssets()
		{
			s_textAssets.Clear();
			AsyncOperation _operation = new AsyncOperation();
			_operation.SetDone();
			return _operation;
		}
	}
}
