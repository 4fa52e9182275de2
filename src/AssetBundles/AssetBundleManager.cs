using System.Collections.Generic;
using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Loads the asset bundles of a patch from the source folder (a local path, a file:// URL, or
	/// an http(s) URL, downloaded through the bundle cache), keeps each loaded bundle once by name,
	/// and records the bundles that failed.
	/// </summary>
	public class AssetBundleManager
	{
		private static Dictionary<string, LoadedAssetBundle> m_LoadedAssetBundles = new Dictionary<string, LoadedAssetBundle>();
		private static Dictionary<string, string> m_DownloadingErrors = new Dictionary<string, string>();
		private static Dictionary<string, WWW> m_DownloadingWWWs = new Dictionary<string, WWW>();

		/// <summary>
		/// The source folder of the platform's bundles, ending in '/'.
		/// </summary>
		public static string BaseDownloadingURL { get; set; }

		public static AssetBundleManifest AssetBundleManifestObject { get; set; }

		public static void SetSourceAssetBundleURL(string _url)
		{
			if (_url.EndsWith("/") == false)
				_url += "/";

			BaseDownloadingURL = _url + Utility.GetPlatformName() + "/";
		}

		/// <summary>
		/// Starts loading the manifest, kept in the bundle named after the platform.
		/// </summary>
		public static AssetBundleLoadManifestOperation Initialize()
		{
			return new AssetBundleLoadManifestOperation(Utility.GetPlatformName(), "AssetBundleManifest", typeof(AssetBundleManifest));
		}

		public static AssetBundleLoadAssetOperation LoadAssetAsync(string _bundleName, string _assetName, bool _isLoadingManifest, System.Type _type)
		{
			return new AssetBundleLoadAssetOperationFull(_bundleName, _assetName, _type);
		}

		/// <summary>
		/// The bundle, loading it on first use; null with the reason in _error when it cannot be,
		/// and null with no error while it is still downloading.
		/// </summary>
		public static LoadedAssetBundle GetLoadedAssetBundle(string _bundleName, out string _error)
		{
			if (m_DownloadingErrors.TryGetValue(_bundleName, out _error))
				return null;

			LoadedAssetBundle _bundle;
			if (m_LoadedAssetBundles.TryGetValue(_bundleName, out _bundle))
				return _bundle;

			string _path = (BaseDownloadingURL ?? string.Empty) + _bundleName;
			if (_path.StartsWith("file://"))
				_path = _path.Substring("file://".Length);

			AssetBundle _assetBundle;
			if (_path.StartsWith("http://") || _path.StartsWith("https://"))
			{
				// The manifest is always asked anew; a bundle comes from the cache when its version is there.
				WWW _download;
				if (m_DownloadingWWWs.TryGetValue(_bundleName, out _download) == false)
				{
					_download = AssetBundleManifestObject == null ? new WWW(_path) : WWW.LoadFromCacheOrDownload(_path, AssetBundleManifestObject.GetAssetBundleHash(_bundleName), 0);
					m_DownloadingWWWs.Add(_bundleName, _download);
				}

				if (_download.isDone == false)
					return null;

				m_DownloadingWWWs.Remove(_bundleName);
				_assetBundle = _download.assetBundle;
				if (_download.error != null)
					_path += " : " + _download.error;
			}
			else
				_assetBundle = AssetBundle.LoadFromFile(_path);
			if (_assetBundle == null)
			{
				_error = "Failed to load " + _path;
				m_DownloadingErrors.Add(_bundleName, _error);
				return null;
			}

			_bundle = new LoadedAssetBundle(_assetBundle);
			m_LoadedAssetBundles.Add(_bundleName, _bundle);
			return _bundle;
		}

		public static bool IsDownLoadError()
		{
			return m_DownloadingErrors.Count > 0;
		}

		/// <summary>
		/// Unloads every bundle and forgets the errors, so a restart loads them again.
		/// </summary>
		public static void ReGameInit()
		{
			foreach (LoadedAssetBundle _bundle in m_LoadedAssetBundles.Values)
				_bundle.m_AssetBundle.Unload(false);

			m_LoadedAssetBundles.Clear();
			m_DownloadingErrors.Clear();
			m_DownloadingWWWs.Clear();
			AssetBundleManifestObject = null;
		}
	}
}
