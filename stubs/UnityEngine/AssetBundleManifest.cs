// Part of the stand-in for Unity's engine API (UnityEngine.AssetBundleManifest): the bundles of a
// build and their hashes, read from the manifest bundle's text ("name hash", one a line).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AssetBundleManifest : Object
	{
		readonly List<string> _bundles = new List<string>();
		readonly Dictionary<string, Hash128> _hashes = new Dictionary<string, Hash128>();

		internal AssetBundleManifest()
		{
		}

		internal static AssetBundleManifest Parse(string _text)
		{
			AssetBundleManifest _manifest = new AssetBundleManifest();
			foreach (string _line in _text.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
			{
				string[] _parts = _line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				if (_parts.Length == 0 || _manifest._hashes.ContainsKey(_parts[0]))
				{
					continue;
				}
				_manifest._bundles.Add(_parts[0]);
				_manifest._hashes[_parts[0]] = Hash128.Parse(_parts.Length > 1 ? _parts[1] : null);
			}
			return _manifest;
		}

		public string[] GetAllAssetBundles() { return _bundles.ToArray(); }

		/// <summary>The zero hash for a bundle the manifest does not list, as in Unity.</summary>
		public Hash128 GetAssetBundleHash(string _assetBundleName)
		{
			Hash128 _hash;
			return _hashes.TryGetValue(_assetBundleName, out _hash) ? _hash : new Hash128();
		}
	}
}
