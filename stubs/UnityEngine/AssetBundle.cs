// Part of the stand-in for Unity's engine API (UnityEngine.AssetBundle): plain, no bundle format. A
// bundle can be opened from a file that exists, but its contents cannot be read: LoadAsset answers
// null, except for "AssetBundleManifest", the name Unity gives the manifest in a build's manifest
// bundle, which is an empty manifest (no bundles).
using System.IO;

namespace UnityEngine
{
	public class AssetBundle : Object
	{
		private const string ManifestAssetName = "AssetBundleManifest";

		public static AssetBundle LoadFromFile(string _path)
		{
			if (!File.Exists(_path))
			{
				Debug.LogError("Unable to open archive file: " + _path);
				return null;
			}
			AssetBundle bundle = new AssetBundle();
			bundle.name = Path.GetFileName(_path);
			return bundle;
		}

		public Object LoadAsset(string _name)
		{
			if (_name == ManifestAssetName)
			{
				AssetBundleManifest manifest = new AssetBundleManifest();
				manifest.name = ManifestAssetName;
				return manifest;
			}
			return null;
		}

		/// <summary>Plain: nothing was read, so there is nothing to free.</summary>
		public void Unload(bool _unloadAllLoadedObjects)
		{
		}
	}
}
