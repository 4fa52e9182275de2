// Part of the stand-in for Unity's engine API (UnityEngine.LayerMask): layer names and masks. Unity's
// built-in layers are named; the project's own layer names (set in the editor's tag manager, which is
// not here) get the free user slots 8..31 in the order they are first asked for, so a name and its
// number stay matched for the run.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		private static readonly string[] _names = { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };
		private static readonly List<string> _userNames = new List<string>();

		public static int NameToLayer(string _layerName)
		{
			if (string.IsNullOrEmpty(_layerName))
			{
				return -1;
			}
			for (int i = 0; i < _names.Length; i++)
			{
				if (_names[i] == _layerName)
				{
					return i;
				}
			}
			lock (_userNames)
			{
				int index = _userNames.IndexOf(_layerName);
				if (index < 0)
				{
					if (_userNames.Count >= 32 - _names.Length)
					{
						return -1;
					}
					_userNames.Add(_layerName);
					index = _userNames.Count - 1;
				}
				return _names.Length + index;
			}
		}

		public static string LayerToName(int _layer)
		{
			if (_layer >= 0 && _layer < _names.Length)
			{
				return _names[_layer] ?? string.Empty;
			}
			lock (_userNames)
			{
				int index = _layer - _names.Length;
				return index >= 0 && index < _userNames.Count ? _userNames[index] : string.Empty;
			}
		}
	}
}
