using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the version check tells about maintenance: its kind, the announcement in each language,
/// the regions under maintenance, the store URL and the server version; and, on the scene
/// object, the seconds until an announced maintenance starts.
/// </summary>
public class MaintenanceManager : MonoBehaviour
{
	private static MaintenanceManager s_instance = null;

	public static MaintenanceManager instance
	{
		get
		{
			if (s_instance == null)
				s_instance = FindObjectOfType(typeof(MaintenanceManager)) as MaintenanceManager;
			return s_instance;
		}
	}

	public static MaintenanceElement Element = MaintenanceElement.ME_NONE;
	public static string DownloadURL = string.Empty;
	public static string ServerVersion = string.Empty;

	private static string[] _announceList = new string[0];
	private static List<int> _maintenanceRegionList = new List<int>();

	private long _maintenanceStartTicks = 0;

	void OnDestroy()
	{
		if (s_instance == this)
			s_instance = null;
	}

	/// <summary>
	/// One text a language, separated by '*', in LanguegeType order.
	/// </summary>
	public static void SetAnnounceList(string _announce)
	{
		_announceList = string.IsNullOrEmpty(_announce) ? new string[0] : _announce.Replace("<En>", "\n").Split('*');
	}

	/// <summary>
	/// The text for _languege, or the first one when that language has none.
	/// </summary>
	public static string GetAnnounce(int _languege)
	{
		if (_languege >= 0 && _languege < _announceList.Length && string.IsNullOrEmpty(_announceList[_languege]) == false)
			return _announceList[_languege];

		return _announceList.Length > 0 ? _announceList[0] : string.Empty;
	}

	/// <summary>
	/// Region group codes separated by '*'.
	/// </summary>
	public static void SetMaintenanceRegionState(string _regionList)
	{
		_maintenanceRegionList.Clear();
		string[] _split = _regionList.Split(new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < _split.Length; ++i)
			_maintenanceRegionList.Add(int.Parse(_split[i]));
	}

	public static List<int> GetMaintenanceRegionList()
	{
		return _maintenanceRegionList;
	}

	public void SetMaintenanceSeconds(int _seconds)
	{
		_maintenanceStartTicks = System.DateTime.Now.Ticks + _seconds * SystemDefine.SecondTicks;
	}
}
