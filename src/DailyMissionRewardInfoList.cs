/*
 * Builds the row of reward slots on the daily mission screen and feeds it data. Awake creates one
 * item prefab under each slot transform. SetList, reached by SendMessage, checks that the list
 * fits the slots, keeps the list, and sends each item a DailyMissionRewardInfo flagged against the
 * user's current reward order. OnClickInfoPopup passes the kept list on to the info popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class DailyMissionRewardInfoList : MonoBehaviour
{
	public Transform[] _transformRewardArray;

	public GameObject _objectRewardInfoPopup;

	private List<MissionMileageDataBasic> _rewardInfoList;
	/// <summary>
	/// Items are added in the same order as _transformRewardArray, so SetList's index i addresses
	/// slot i.
	/// </summary>
	private List<GameObject> _infoItemList = new List<GameObject>();

	private void Awake()
	{
		if (_transformRewardArray == null)
		{
			return;
		}

		for (int i = 0; i < _transformRewardArray.Length; i++)
		{
			GameObject obj = (GameObject)Instantiate(
				Resources.Load("Prefabs/MissionGUI/DailyMissionRewardInfoItem", typeof(GameObject)) as GameObject, Vector3.zero,
				Quaternion.identity);

			Transform tf = obj.transform;
			tf.parent = _transformRewardArray[i];
			tf.localScale = Vector3.one;
			tf.localPosition = Vector3.zero;

			_infoItemList.Add(obj);
		}
	}

	public void OnClickInfoPopup()
	{
		if (_objectRewardInfoPopup != null)
		{
			_objectRewardInfoPopup.SetActive(true);
			// _rewardInfoList stays null until a SetList call passes its checks; SetPopup returns
			// on null, so the popup keeps whatever it showed before.
			_objectRewardInfoPopup.SendMessage("SetPopup", _rewardInfoList);
		}
	}

	private void SetList(List<MissionMileageDataBasic> _missionMileageDataList)
	{
		if (_missionMileageDataList == null)
		{
			return;
		}

		// An exact match is required because entry i is sent to _infoItemList[i] with no bounds
		// check.
		if (_transformRewardArray.Length != _missionMileageDataList.Count)
		{
			GameUtil.Log("_transformRewardArray.Length != _missionMileageDataList.Count");
			return;
		}

		_rewardInfoList = _missionMileageDataList;

		// With a current order of 3, entry index 1 is marked collected, index 3 is focused and
		// index 5 is disabled.
		int current = UserDataManager.UserData.DailyMissionRewardOrder;
		for (int i = 0; i < _missionMileageDataList.Count; i++)
		{
			_infoItemList[i].SendMessage("SetItem",
				new DailyMissionRewardInfo(_missionMileageDataList[i]._index,
					_missionMileageDataList[i]._index == current,
					_missionMileageDataList[i]._index > current,
					_missionMileageDataList[i]._index < current,
					_missionMileageDataList[i]._rewardIconPath));
		}
	}
}
