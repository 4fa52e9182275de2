/*
 * Shows one row of the reward info popup: the order number, reward icon and name, mileage count,
 * and an icon for the mileage resource. SetItem writes the labels and then calls SetMileageIcon.
 * SetMileageIcon creates the ItemIcon prefab on first use and updates that same instance on later
 * calls.
 */
using UnityEngine;
using System;

public class DailyMissionRewardInfoPopupItem : MonoBehaviour
{
	public Transform _transformMileageIcon;
	public GameObject _objectOrder;
	public GameObject _objectRewardIcon;
	public GameObject _objectRewardName;
	public GameObject _objectMileageCount;

	/// <summary>
	/// This is created lazily by SetMileageIcon and then kept, so repeated SetItem calls update one
	/// icon rather than stacking new ones.
	/// </summary>
	private GameObject _objectMileageIcon;

	private void SetItem(MissionMileageDataBasic _missionMileageDataBasic)
	{
		if (_missionMileageDataBasic == null)
		{
			GameUtil.Log("_missionMileageDataBasic is null");
			return;
		}

		//String_Table.xlsx 2520. x 회차
		int rotationStart = MissionMileageData.GetRotationStart();
		// This uses the same rule as DailyMissionRewardInfoItem. With a rotation start of 4, index
		// 4 shows 1 and index 0 also shows 1.
		int order = rotationStart <= _missionMileageDataBasic._index ? _missionMileageDataBasic._index - rotationStart + 1 : _missionMileageDataBasic._index + 1;
		_objectOrder.SendMessage("SetText", LocalTextData.GetLocalText(2520).Replace("@", order.ToString()));
		_objectRewardIcon.SendMessage("ChangeSpriteByPath", _missionMileageDataBasic._rewardIconPath);
		_objectRewardName.SendMessage("SetText", _missionMileageDataBasic._rewardName);
		_objectMileageCount.SendMessage("SetText", _missionMileageDataBasic._mileageCount.ToString());

		SetMileageIcon(_missionMileageDataBasic._mileageCode);
	}

	private void SetMileageIcon(int _resourceCode)
	{
		ResourcesBasic basic = ResourcesData.GetResourcesBasicByCode(_resourceCode);

		// An unknown resource code creates and updates nothing, so an icon that already exists
		// keeps showing the previous resource.
		if (basic != null)
		{
			if (_objectMileageIcon == null)
			{
				_objectMileageIcon = (GameObject)Instantiate(
						Resources.Load("Prefabs/Icon/ItemIcon", typeof(GameObject)) as GameObject, Vector3.zero,
						Quaternion.identity);
				_objectMileageIcon.transform.parent = _transformMileageIcon;
				_objectMileageIcon.transform.localScale = Vector3.one;
				_objectMileageIcon.transform.localPosition = Vector3.zero;
				_objectMileageIcon.transform.SendMessage("OnColliderEnabled", false);
			}

			_objectMileageIcon.SendMessage("SetResourcesInvenBasic", basic);
		}
	}
}
