/*
 * In Awake, creates one popup item per anchor in _transformRewardArray. SetPopup then fills those
 * items in order from a week-boost list. List entries beyond the number of anchors are dropped,
 * and anchors beyond the list length keep whatever they showed last.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeekMissionInfoPopup : MonoBehaviour
{
	public Transform[]		_transformRewardArray;

	private List<GameObject> _infoItemList = new List<GameObject>();

	//---------------------------------------------------
	private void Awake()
	{
		if(_transformRewardArray == null)	{ return; }
		for(int i = 0; i < _transformRewardArray.Length; ++i)
		{ 
			// The prefab is loaded on each pass. Each instance is parented to its anchor, then
			// reset to the anchor's origin at unit scale.
			GameObject _object = Instantiate(Resources.Load("Prefabs/MissionGUI/WeekMissionInfoPopupItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity);
			Transform _itemTransform = _object.transform;
			_itemTransform.parent = _transformRewardArray[i];
			_itemTransform.localScale = Vector3.one;
			_itemTransform.localPosition = Vector3.zero;
			_infoItemList.Add(_object);
		}
	}

	//---------------------------------------------------
	private void SetPopup(List<WeekBoostDataBasic> _weekBoostDataBasicList)
	{
		if(_weekBoostDataBasicList == null || _weekBoostDataBasicList.Count == 0) { return; }
		
		for(int i = 0; i < _weekBoostDataBasicList.Count; ++i)
		{
			// For example, with 7 entries and 5 items, entries 5 and 6 are not shown.
			if(i >= _infoItemList.Count) { return; }
			_infoItemList[i].SendMessage("SetItem", _weekBoostDataBasicList[i]);
		}
	}

	//---------------------------------------------------
	public void OnClickClose()
	{
		// OnClose is delivered to this GameObject's own components, such as a ModalWindow, whose
		// OnClose then closes the popup.
		gameObject.SendMessage("OnClose");
	}
}
