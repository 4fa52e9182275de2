/*
 * Shows a row of per-day icons for the week's boost events, highlights today, and opens a detail
 * popup with the same list. Awake creates one WeekMissionInfoItem per anchor. SetList is received
 * by name from WeekMissionWindow; it stores the list and sends each slot a WeekMissionInfo.
 * OnClickInfoPopup passes the stored list to the popup, so it does nothing before SetList has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeekMissionRewardInfoList : MonoBehaviour 
{
	public Transform[]		_transformRewardArray;
	public GameObject		_objectRewardInfoPopup;
	
	private List<WeekBoostDataBasic>	_rewardInfoList;
	private List<GameObject>			_infoItemList = new List<GameObject>();

	//---------------------------------------------------
	private void Awake()
	{
		if(_transformRewardArray == null)	{ return; }
		for(int i = 0; i < _transformRewardArray.Length; ++i)
		{ 
			GameObject _object = Instantiate(Resources.Load("Prefabs/MissionGUI/WeekMissionInfoItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity);
			Transform _itemTransform = _object.transform;
			_itemTransform.parent = _transformRewardArray[i];
			_itemTransform.localScale = Vector3.one;
			_itemTransform.localPosition = Vector3.zero;
			_infoItemList.Add(_object);
		}
	}

	//---------------------------------------------------
	public void OnClickInfoPopup()
	{
		// Before any SetList call, _rewardInfoList is null and the click does nothing.
		if(_objectRewardInfoPopup == null || _rewardInfoList == null) { return; }

		_objectRewardInfoPopup.SetActive(true);
		_objectRewardInfoPopup.SendMessage("SetPopup", _rewardInfoList);
	}

	//---------------------------------------------------
	private void SetList(List<WeekBoostDataBasic> _weekBoostBasicList)
	{
		if(_weekBoostBasicList == null)		{ return; }

		_rewardInfoList = _weekBoostBasicList;
		// Days are compared with today's week value. If today is 3, the entry with _happenDay 3 is
		// focused, and the entries with 1 or 5 are disabled.
		int _todayHappenDay = GlobalDateManager.GetTodayWeek();
		for(int i = 0; i < _rewardInfoList.Count; ++i)
		{
			// Entries beyond the number of created items are not shown.
			if(i >= _infoItemList.Count) { return; }
			_infoItemList[i].SendMessage("SetItem", 
					new WeekMissionInfo( 
						_rewardInfoList[i]._happenDay, 
						_rewardInfoList[i]._happenDay == _todayHappenDay, 
						_rewardInfoList[i]._happenDay > _todayHappenDay ||_rewardInfoList[i]._happenDay < _todayHappenDay ,
						_rewardInfoList[i]._dailyIconPath));
		}
	}
}
