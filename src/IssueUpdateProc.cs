using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects inventory changes and runs their issue updates (grow counts, new marks, the soul
/// item sort and the prefs save) together, IssueManager._issueConfirmedSec after the first one,
/// so a burst of changes costs one pass.
/// </summary>
public class IssueUpdateProc : MonoBehaviour
{
	private static IssueUpdateProc s_instance = null;

	public static IssueUpdateProc instance
	{
		get
		{
			if (null == s_instance)
			{
				s_instance = FindObjectOfType(typeof(IssueUpdateProc)) as IssueUpdateProc;
				if (null == s_instance)
					GameUtil.Log("IssueUpdateProc Fail to Get");
			}
			return s_instance;
		}
	}

	private List<UpdateAbleToGrowCountData> _updateDataList = new List<UpdateAbleToGrowCountData>();
	private bool _isCheckNewInven = false;
	private bool _isCheckNewSoulItemInven = false;
	private bool _isPlayerPrefsSave = false;
	private bool _isSortSoulItemInven = false;
	private bool _isProcess = false;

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

	public void IssueUpdate(UpdateAbleToGrowCountData _data)
	{
		_updateDataList.Add(_data);
		StartProcess();
	}

	public void ProcCheckNewInven()
	{
		_isCheckNewInven = true;
		StartProcess();
	}

	public void ProcCheckNewSoulItemInven()
	{
		_isCheckNewSoulItemInven = true;
		StartProcess();
	}

	public void ProcPlayerPrefsSave()
	{
		_isPlayerPrefsSave = true;
		StartProcess();
	}

	public void ProcSortSoulItemInven()
	{
		_isSortSoulItemInven = true;
		StartProcess();
	}

	private void StartProcess()
	{
		if (_isProcess)
			return;

		_isProcess = true;
		StartCoroutine(Process());
	}

	/// <summary>
	/// Updates raised while this runs wait for the next pass.
	/// </summary>
	IEnumerator Process()
	{
		yield return new WaitForSeconds(IssueManager._issueConfirmedSec);

		_isProcess = false;

		List<UpdateAbleToGrowCountData> _dataList = _updateDataList;
		_updateDataList = new List<UpdateAbleToGrowCountData>();
		for (int i = 0; i < _dataList.Count; ++i)
			IssueManager.UpdateAbleToGrowCount(_dataList[i]);

		if (_isCheckNewInven)
		{
			_isCheckNewInven = false;
			CharInvenManager.CheckNewInven();
		}

		if (_isCheckNewSoulItemInven)
		{
			_isCheckNewSoulItemInven = false;
			SoulItemInvenManager.CheckNewInven();
		}

		if (_isSortSoulItemInven)
		{
			_isSortSoulItemInven = false;
			SoulItemInvenManager.SortSoulItemInvenBasicList();
		}

		if (_isPlayerPrefsSave)
		{
			_isPlayerPrefsSave = false;
			PlayerPrefs.Save();
		}
	}
}
