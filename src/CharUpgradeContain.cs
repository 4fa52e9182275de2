/*
 * Runs a character upgrade screen by passing messages between an inventory grid, a target item
 * list, a character select window and the gold and ready-count labels. SelectWindow opens the
 * inventory to pick a target. OnSelectTarget switches the inventory to picking materials, and
 * OnSelectStuff forwards each picked material to the target item list. ReserveSelectTargetIndex
 * loads one character into _targetCharList and reinitialises the target item list with it. The
 * select window and the ready-count text also read that list, and the upgrade request goes through
 * the target item list.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharUpgradeContain : MonoBehaviour
{
	public GameObject _objectMainModalWindow = null;
	public GameObject _objectInventory = null;
	public GameObject _objectTargetItemList = null;
	public GameObject _objectUpgradeCharSelectWindow = null;
	public GameObject _objectReadyCount = null;
	public GameObject _objectUpgradeGold = null;
	public GameObject _objectUpgradeButton = null;

	public Color _buttonGoldNormalTop;
	public Color _buttonGoldNormalBot;
	public Color _buttonGoldEmptyTop;
	public Color _buttonGoldEmptyBot;
	
	/// <summary>
	/// The same list instance is handed to the target item list and the select window;
	/// ReserveSelectTargetIndex replaces its contents with a single index.
	/// </summary>
	List<uint> _targetCharList = new List<uint>();

	/// <summary>
	/// Zero means nothing is reserved; after a non-zero index is applied the field is set back to
	/// zero.
	/// </summary>
	uint _reserveSelectTargetIndex = 0;
	public void OnClickUpgrade()
	{
		_objectTargetItemList.SendMessage("OnRequestUpgrade");
	}
	
	public void OnClickUpgradeCharSelect()
	{
		_objectUpgradeCharSelectWindow.SetActive(true);

		// The target item list is given the select window object before the window receives the
		// current target list.
		RequestStuffList();

		_objectUpgradeCharSelectWindow.SendMessage("SetSelectList",_targetCharList);
	}

	void OnMoveScreenIn()
	{
		if(_objectTargetItemList.activeInHierarchy)
		{
			_objectTargetItemList.SendMessage("SetCurrencyButton");
		}
	}

	void RequestStuffList()
	{
		_objectTargetItemList.SendMessage("RequestStuffList", _objectUpgradeCharSelectWindow);
	}

	void UpdateTargetList()
	{
		_objectTargetItemList.SendMessage("Initialize", _targetCharList);
	}

	void SelectWindow()
	{		
		_objectInventory.SetActive(true);
		_objectInventory.SendMessage("SetEventTrigger",gameObject);
		_objectInventory.SendMessage("InitializeInventory", 2);
		_objectInventory.SendMessage("SetSortType",new SortInfoData(10,true,false,5));
		_objectInventory.SendMessage("SetGrowInvenState",GrowInvenState.GIS_TARGET_SELECT);
		
		// A cost of zero shows the normal gold colours whenever the player's gold is not negative.
		SetUpgradeButton(0);
	}
	
	/// <summary>
	/// Writes the cost into the gold label, then picks its gradient by comparing it with the
	/// player's gold: a cost of 500 against 300 gold uses the empty colours, and 300 against 500
	/// uses the normal ones. The button is then asked to re-sort its layout.
	/// </summary>
	void SetUpgradeButton(int _gold)
	{
		_objectUpgradeGold.SendMessage("SetText", _gold.ToString());
	
		if(UserDataManager.UserData.GetGold() >= _gold)
		{
			_objectUpgradeGold.SendMessage("SetTextTopGradation", _buttonGoldNormalTop);
			_objectUpgradeGold.SendMessage("SetTextBottomGradation", _buttonGoldNormalBot);		
		}
		else
		{
			_objectUpgradeGold.SendMessage("SetTextTopGradation", _buttonGoldEmptyTop);
			_objectUpgradeGold.SendMessage("SetTextBottomGradation", _buttonGoldEmptyBot);
		}
		
		_objectUpgradeButton.SendMessage("Sort");
	}

	void ReserveSelectTargetIndex(uint _index)
	{
		_reserveSelectTargetIndex = _index;

		// An index of zero is ignored, so the inventory and target list keep their current state.
		if(_reserveSelectTargetIndex != 0)
		{
			_objectInventory.SendMessage("SetMainTargetCharIndex", _reserveSelectTargetIndex);
			_objectInventory.SendMessage("SetGrowTargetCharIndex", _reserveSelectTargetIndex);

			_targetCharList.Clear();
			_targetCharList.Add(_reserveSelectTargetIndex);

			_objectTargetItemList.SendMessage("Initialize", _targetCharList);
			
			_reserveSelectTargetIndex = 0;
		}

	}

	void OnSelectTarget(uint _uniqueIndex)
	{
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_STUFF_SELECT);
		_objectInventory.SendMessage("UpdateEvolutionGridItem", _uniqueIndex);
	}

	void OnSelectStuff(uint _uniqueIndex)
	{
		_objectTargetItemList.SendMessage("AddStuff", _uniqueIndex);
	}

	void SetReadyText(int _readyCount)
	{
		// Shows local text 2681 followed by ready/total, where the total is _targetCharList.Count;
		// after a single reserved target with one ready entry this reads "(1/1)".
		_objectReadyCount.SendMessage("SetText",string.Format("{0} ({1}/{2})",LocalTextData.GetLocalText(2681),_readyCount,_targetCharList.Count));
	}

	public void OnClickAllAutoSelect()
	{
		_objectTargetItemList.SendMessage("AllAutoSelect");
	}
}
