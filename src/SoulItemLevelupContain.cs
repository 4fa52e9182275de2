using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Soul item level-up screen of the soul item grow window. It moves the grow inventory from
/// choosing a target to choosing material and passes the selection on to the target item list,
/// which sends the request.
/// </summary>
public class SoulItemLevelupContain : MonoBehaviour
{
	public GameObject _objectInventory;
	public GameObject _objectTargetItemList;
	public GameObject _objectLevelupSelectWindow;
	public GameObject _objectLevelupGold;
	public GameObject _objectLevelupButton;

	public Color _buttonGoldNormalTop;
	public Color _buttonGoldNormalBot;
	public Color _buttonGoldEmptyTop;
	public Color _buttonGoldEmptyBot;

	List<uint> _targetSoulItemList = new List<uint>();

	public void OnClickLevelup()
	{
		_objectTargetItemList.SendMessage("OnRequestLevelup");
	}

	public void OnClickLevelupSelect()
	{
		_objectLevelupSelectWindow.SetActive(true);
		// The material list goes first, so the select window leaves those items out.
		_objectTargetItemList.SendMessage("RequestStuffList", _objectLevelupSelectWindow);
		_objectLevelupSelectWindow.SendMessage("SetSelectList", _targetSoulItemList);
	}

	public void OnClickAllAutoSelect()
	{
		_objectTargetItemList.SendMessage("AllAutoSelect");
	}

	void SelectWindow()
	{
		_objectInventory.SetActive(true);
		_objectInventory.SendMessage("SetEventTrigger", gameObject);
		_objectInventory.SendMessage("InitializeInventory", 0);
		_objectInventory.SendMessage("SetSortType", new SoulItemSortInfoData((int)SoulItemSortType.SIST_LEVELUP, true));
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_TARGET_SELECT);
		SetLevelupButton(0);
	}

	/// <summary>
	/// The item the window was opened on becomes the target, through the inventory's selection.
	/// </summary>
	void ReserveSelectTargetIndex(uint _index)
	{
		if (_index != 0)
		{
			_objectInventory.SendMessage("SetGrowTargetSoulItemIndex", _index);
		}
	}

	void OnSelectTarget(uint _index)
	{
		_targetSoulItemList.Clear();
		_targetSoulItemList.Add(_index);
		_objectTargetItemList.SendMessage("Initialize", _targetSoulItemList);
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_STUFF_SELECT);
	}

	void OnSelectStuff(uint _index)
	{
		_objectTargetItemList.SendMessage("AddStuff", _index);
	}

	/// <summary>
	/// The select window's confirm: the target list is rebuilt on the targets it left.
	/// </summary>
	void UpdateTargetList()
	{
		_objectTargetItemList.SendMessage("Initialize", _targetSoulItemList);
	}

	void SetLevelupButton(int _gold)
	{
		_objectLevelupGold.SendMessage("SetText", _gold.ToString());
		if (UserDataManager.UserData.GetGold() >= _gold)
		{
			_objectLevelupGold.SendMessage("SetTextTopGradation", _buttonGoldNormalTop);
			_objectLevelupGold.SendMessage("SetTextBottomGradation", _buttonGoldNormalBot);
		}
		else
		{
			_objectLevelupGold.SendMessage("SetTextTopGradation", _buttonGoldEmptyTop);
			_objectLevelupGold.SendMessage("SetTextBottomGradation", _buttonGoldEmptyBot);
		}
		_objectLevelupButton.SendMessage("Sort");
	}

	void OnMoveScreenIn()
	{
		if (_objectTargetItemList.activeInHierarchy)
		{
			_objectTargetItemList.SendMessage("SetCurrencyButton");
		}
	}
}
