/*
 * Popup for choosing soul item targets that passes setup calls to the list object in
 * _objectSelectItemList and stays registered with BackButtonManager while enabled. Confirm sends
 * UpdateTargetList before closing, and both buttons send UpdateConation and then deactivate, which
 * unregisters the window in OnDisable.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoulItemLevelupTargetSelectWindow : MonoBehaviour
{
	public GameObject _objectSelectItemList;	

	void OnEnable()
	{
		BackButtonManager.OpenWindow(gameObject);	
	}
	
	void OnDisable()
	{
		BackButtonManager.CloseWindow(gameObject);
	}

	public void OnClickCancel()
	{
		OnClose();
	}

	public void OnClickConfirm()
	{
		_objectSelectItemList.SendMessage("UpdateTargetList");
		OnClose();
	}

	void SetSelectList(List<uint>	_targetCharList)
	{
		_objectSelectItemList.SendMessage("SetSortType", new SoulItemSortInfoData((int)GameDefine._SoulItemSortInfoPriority.SISIP_SELECT_WINDOW, true));
		_objectSelectItemList.SendMessage("Initialize", _targetCharList);
	}

	void SetStuffList(List<SoulItemGrowthUpRequestData>	_growthUpDataList)
	{
		_objectSelectItemList.SendMessage("SetStuffList", _growthUpDataList);
	}

	void OnClose()
	{
		_objectSelectItemList.SendMessage("UpdateConation");
		gameObject.SetActive(false);
	}
}
