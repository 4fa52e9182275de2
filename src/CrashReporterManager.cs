using UnityEngine;

/// <summary>
/// Keeps what a crash report would carry, the bundle hashes of the last patch, and hears of
/// server changes. Reports go nowhere here.
/// </summary>
public class CrashReporterManager : MonoBehaviour
{
	private static CrashReporterManager s_instance = null;

	public static CrashReporterManager instance
	{
		get
		{
			if (s_instance == null)
				s_instance = FindObjectOfType(typeof(CrashReporterManager)) as CrashReporterManager;
			return s_instance;
		}
	}

	private string _bundleHashList = string.Empty;

	void Awake()
	{
		DontDestroyOnLoad(gameObject);
		GameUtil.AddDontDestroyObject(gameObject);
	}

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	/// <summary>
	/// Called when the chosen region's server is about to change.
	/// </summary>
	public void ChangeServiceServer()
	{
		GameUtil.Log("CrashReporterManager ChangeServiceServer");
	}

	public void SetBundleHashList(string _hashList)
	{
		_bundleHashList = _hashList;
	}
}
