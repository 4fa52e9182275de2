using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Equipment grade-up screen of "EquipmentGrowWindow - Modal" (contain EGWT_GROW). It moves the
/// equipment grow inventory from choosing the target to choosing its materials, and passes the
/// target and materials to the target item list, which sends the request.
/// </summary>
public class EquipGrowthupContain : MonoBehaviour
{
	public GameObject _objectInventory;
	public GameObject _objectTargetItemList;
	public GameObject _objectGrowthupGold;
	public GameObject _objectGrowthupButton;

	List<uint> _targetEquipList = new List<uint>();

	public void OnClickGrowthup()
	{
		_objectTargetItemList.SendMessage("OnRequestGrowthup");
	}

	public void OnClickAllAutoSelect()
	{
		_objectTargetItemList.SendMessage("AllAutoSelect");
	}

	void SelectWindow()
	{
		_objectInventory.SetActive(true);
		_objectInventory.SendMessage("SetEventTrigger", gameObject);
		_objectInventory.SendMessage("InitializeInventory", (int)EquipmentGrowWindowType.EGWT_GROW);
		_objectInventory.SendMessage("SetSortType", new EquipSortInfoData(UserDataManager.EquipInventorySortType, UserDataManager.EquipInventorySortDescending));
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_TARGET_SELECT);
		SetGrowthupButton(0);
	}

	void UnSelectWindow()
	{
		_objectInventory.SetActive(false);
	}

	/// <summary>
	/// The equipment the window was opened on becomes the only target.
	/// </summary>
	void ReserveSelectTargetIndex(uint _index)
	{
		_objectInventory.SendMessage("SetMainTargetEquipIndex", _index);
		_objectInventory.SendMessage("SetGrowTargetEquipIndex", _index);

		_targetEquipList.Clear();
		_targetEquipList.Add(_index);
		UpdateTargetList();
	}

	void UpdateTargetList()
	{
		_objectTargetItemList.SendMessage("Initialize", _targetEquipList);
	}

	void OnSelectTarget(uint _uniqueIndex)
	{
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_STUFF_SELECT);
		_objectInventory.SendMessage("UpdateGrowthupGridItem", _uniqueIndex);
	}

	void OnSelectStuff(uint _uniqueIndex)
	{
		_objectTargetItemList.SendMessage("AddStuff", _uniqueIndex);
	}

	void SetGrowthupButton(int _gold)
	{
		_objectGrowthupGold.SendMessage("SetText", _gold.ToString());
		_objectGrowthupButton.SendMessage("Sort");
	}
}
