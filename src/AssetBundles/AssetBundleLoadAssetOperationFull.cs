using UnityEngine;

namespace AssetBundles
{
	/// <summary>
	/// Loads one asset out of a bundle. It moves on each time it is asked whether it is done, and
	/// is done when the asset was read or the bundle failed.
	/// </summary>
	public class AssetBundleLoadAssetOperationFull : AssetBundleLoadAssetOperation
	{
		/// <summary>
		/// The finished read of the asset.
		/// </summary>
		public class LoadRequest
		{
			public bool isDone;
			public Object asset;
		}

		protected string m_AssetBundleName;
		protected string m_AssetName;
		protected string m_DownloadingError;
		protected LoadRequest m_Request = null;

		public AssetBundleLoadAssetOperationFull(string bundleName, string assetName, System.Type type)
		{
			m_AssetBundleName = bundleName;
			m_AssetName = assetName;
		}

		public override T GetAsset<T>()
		{
			if (m_Request != null && m_Request.isDone)
				return m_Request.asset as T;

			return null;
		}

		/// <summary>
		/// Returns false once there is nothing left to do.
		/// </summary>
		public override bool Update()
		{
			if (m_Request != null || m_DownloadingError != null)
				return false;

			LoadedAssetBundle _bundle = AssetBundleManager.GetLoadedAssetBundle(m_AssetBundleName, out m_DownloadingError);
			if (_bundle != null)
				m_Request = new LoadRequest { isDone = true, asset = _bundle.m_AssetBundle.LoadAsset(m_AssetName) };

			return false;
		}

		public override bool IsDone()
		{
			Update();
			return m_Request != null || m_DownloadingError != null;
		}
	}
}
