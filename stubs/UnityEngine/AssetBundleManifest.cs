// Part of the stand-in for Unity's engine API (UnityEngine.AssetBundleManifest): plain, no bundles. An
// empty manifest: it lists no bundle.
namespace UnityEngine
{
	public class AssetBundleManifest : Object
	{
		internal AssetBundleManifest()
		{
		}

		public string[] GetAllAssetBundles() { return new string[0]; }
		public Hash128 GetAssetBundleHash(string _assetBundleName) { return new Hash128(); }
	}
}
