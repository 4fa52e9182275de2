/*
 * Fills the reward info popup that DailyMissionRewardInfoList opens. Awake creates one popup item
 * under each slot transform. SetPopup checks the list against the slots, picks the header text
 * from where the first entry falls relative to the rotation start, then sends each item its
 * MissionMileageDataBasic. Closing is forwarded as OnClose to components on the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class DailyMissionRewardInfoPopup : MonoBehaviour
{
	public GameObject			_objectInfoText;
	public Transform[] 			_transformRewardArray;

	private List<GameObject>	_infoItemList			= new List<GameObject>();

	private void Awake()
	{
		if (_transformRewardArray == null)
		{
			return;
		}

		for (int i = 0; i < _transformRewardArray.Length; i++)
		{
			GameObject obj = (GameObject)Instantiate(
				Resources.Load("Prefabs/MissionGUI/DailyMissionRewardInfoPopupItem", typeof(GameObject)) as GameObject, Vector3.zero,
				Quaternion.identity);

			Transform tf = obj.transform;
			tf.parent = _transformRewardArray[i];
			tf.localScale = Vector3.one;
			tf.localPosition = Vector3.zero;

			_infoItemList.Add(obj);
		}
	}

	private void SetPopup(List<MissionMileageDataBasic> _missionMileageDataList)
	{
		if (_missionMileageDataList == null)
		{
			return;
		}

		if (_missionMileageDataList.Count != _transformRewardArray.Length)
		{
			GameUtil.Log("_missionMileageDataList.Count != _transformRewardArray.Length");
			return;
		}

		// This is reached only when the slot array is also empty, because the count check above
		// has already passed.
		if (_missionMileageDataList.Count == 0)
		{
			return;
		}

		// When the list starts before the rotation start, the header uses text 2521 as is.
		// Otherwise it uses text 2522 with '@' replaced by the rotation max order.
		if (_missionMileageDataList[0]._index < MissionMileageData.GetRotationStart())
		{
			_objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(2521));
		}
		else
		{
			int maxOrder = MissionMileageData.GetRotationMaxOrder();
			//String_Table.xlsx 2522. ?일차부터 시작합니다.
			_objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(2522).Replace("@", maxOrder.ToString()));
		}

		for (int i = 0; i < _missionMileageDataList.Count; i++)
		{
			// Item i receives entry i because Awake added the items in slot order.
			_infoItemList[i].SendMessage("SetItem", _missionMileageDataList[i]);
		}
	}

	public void OnClickClose()
	{
		gameObject.SendMessage("OnClose");
	}
}
