// Part of the stand-in for Unity's engine API (UnityEngine.AssetBundle). Unity's bundle format is not
// read: here a bundle is a zip archive whose entries are its assets, found by file name without
// extension (a text or any other file gives a TextAsset; a ".prefab" entry gives the GameObject the host
// created for that name with EngineHost.CreateBundlePrefab). The entry "AssetBundleManifest" of a
// build's manifest bundle lists the bundles, one "name hash" a line (AssetBundleManifest).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		private const string ManifestAssetName = "AssetBundleManifest";

		readonly Dictionary<string, byte[]> _assets = new Dictionary<string, byte[]>(StringComparer.OrdinalIgnoreCase);
		readonly HashSet<string> _prefabNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

		public static AssetBundle LoadFromFile(string _path)
		{
			if (!File.Exists(_path))
			{
				Debug.LogError("Unable to open archive file: " + _path);
				return null;
			}
			AssetBundle bundle = LoadFromMemory(File.ReadAllBytes(_path));
			if (bundle != null)
			{
				bundle.name = Path.GetFileName(_path);
			}
			return bundle;
		}

		/// <summary>Null (and an error logged) when the bytes are not a bundle (a zip archive).</summary>
		public static AssetBundle LoadFromMemory(byte[] _binary)
		{
			AssetBundle bundle = new AssetBundle();
			try
			{
				using (ZipArchive _archive = new ZipArchive(new MemoryStream(_binary), ZipArchiveMode.Read))
				{
					foreach (ZipArchiveEntry _entry in _archive.Entries)
					{
						if (_entry.Name.Length == 0)
						{
							continue;
						}
						using (Stream _stream = _entry.Open())
						using (MemoryStream _copy = new MemoryStream())
						{
							_stream.CopyTo(_copy);
							bundle._assets[Path.GetFileNameWithoutExtension(_entry.Name)] = _copy.ToArray();
							if (Path.GetExtension(_entry.Name) == ".prefab")
							{
								bundle._prefabNames.Add(Path.GetFileNameWithoutExtension(_entry.Name));
							}
						}
					}
				}
			}
			catch (InvalidDataException)
			{
				Debug.LogError("Failed to decompress data for the AssetBundle 'Memory'.");
				return null;
			}
			return bundle;
		}

		/// <summary>The asset of that name, or null when the bundle has none.</summary>
		public Object LoadAsset(string _name)
		{
			byte[] _bytes;
			if (_name == null || !_assets.TryGetValue(_name, out _bytes))
			{
				return null;
			}
			Object _prefab;
			if (_prefabNames.Contains(_name))
			{
				return EngineHost.s_bundlePrefabs.TryGetValue(_name, out _prefab) ? _prefab : null;
			}
			Object _asset = _name == ManifestAssetName ? (Object)AssetBundleManifest.Parse(new TextAsset(_bytes).text) : new TextAsset(_bytes);
			_asset.name = _name;
			return _asset;
		}

		/// <summary>Plain: the assets handed out stay valid.</summary>
		public void Unload(bool _unloadAllLoadedObjects)
		{
			_assets.Clear();
		}
	}
}
