/*
 * Coordinates the skill level-up screen with the same message flow as the character level-up
 * screen. SelectWindow opens the inventory in target-select mode sorted by maximum skill and
 * resets the cost button. Picking a target switches the inventory to stuff selection, and picked
 * stuff goes to the target item list. ReserveSelectTargetIndex sets one chosen character as the
 * target in the inventory and the target list.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkillLevelUpContain : MonoBehaviour
{
	public GameObject _objectSkillupCharSelectWindow;
	public GameObject _objectGrowEffectWindow;
	public GameObject _objectMainModalWindow;

	public GameObject _objectInventory;
	public GameObject _objectTargetItemList;
    public GameObject _objectSkillupGold;
    public GameObject _objectSkilupButton;

    public Color _buttonGoldNormalTop;
    public Color _buttonGoldNormalBot;
    public Color _buttonGoldEmptyTop;
    public Color _buttonGoldEmptyBot;

	uint _reserveSelectTargetIndex;
	GrowInvenState _growInvenState;

	/// <summary>
	/// Holds at most one character index. ReserveSelectTargetIndex clears it before adding.
	/// </summary>
	List<uint>	_targetCharList = new List<uint>();

	void SelectWindow()
	{
		_objectInventory.SetActive(true);
		_objectInventory.SendMessage("SetEventTrigger", gameObject);
		_objectInventory.SendMessage("InitializeInventory", GameUtil.ParseInt(1));
		_objectInventory.SendMessage("SetSortType", new SortInfoData(CharInvenData.SortType.ST_MAX_SKILL, true, false, SortInfoData.SortSbuType.SST_COLORGRADE));
		// The sort is sent first and the state after, so target selection starts on a list sorted
		// by maximum skill.
		SetState(GrowInvenState.GIS_TARGET_SELECT);
        SetSkillUpButton(0);
    }

    /// <summary>
    /// Example: with 500 gold and a cost of 1200, the empty colours are used. The cost of 0 from
    /// SelectWindow uses the normal colours for any gold amount that is zero or more.
    /// </summary>
    void SetSkillUpButton(int _gold)
    {
        // 텍스트 설정
        _objectSkillupGold.SendMessage("SetText", _gold.ToString());
        // 돈에 따른 그라데이션 컬러 설정
        if (UserDataManager.UserData.GetGold() >= _gold)
        {
            _objectSkillupGold.SendMessage("SetTextTopGradation", _buttonGoldNormalTop);
            _objectSkillupGold.SendMessage("SetTextBottomGradation", _buttonGoldNormalBot);
        }
        else
        {
            _objectSkillupGold.SendMessage("SetTextTopGradation", _buttonGoldEmptyTop);
            _objectSkillupGold.SendMessage("SetTextBottomGradation", _buttonGoldEmptyBot);
        }
        // 버튼 재정렬
        _objectSkilupButton.SendMessage("Sort");
    }

	void UnSelectWindow()
	{
		_objectInventory.SetActive(false);
	}

    void OnMoveScreenIn()
    {
        if (_objectTargetItemList.activeInHierarchy)
        {
            _objectTargetItemList.SendMessage("SetCurrencyButton");
        }
    }

    void SetState( GrowInvenState _state )
	{
		_growInvenState = _state;
		_objectInventory.SendMessage("SetGrowInvenState", _growInvenState);		
	}

	void OnSelectTarget( uint _uniqueIndex )
	{
		// 인벤토리에 재료 선택을 요청
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_STUFF_SELECT);
		// Asks the inventory to refresh its skill grid for the chosen target. _growInvenState is
		// not updated here.
		_objectInventory.SendMessage("UpdateSkillGridItem", _uniqueIndex);
	}

	void OnSelectStuff( uint _uniqueIndex )
	{
		_objectTargetItemList.SendMessage("AddStuff", _uniqueIndex);
	}

	void OnUnSelectStuff( uint _uniqueIndex )
	{
		_objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
		// After an item is unselected in the inventory, its grid is redrawn to show the change.
		_objectInventory.SendMessage("UpdateGridItem");
	}
	public void OnSkillLevelUpClick()
	{
        _objectTargetItemList.SendMessage("OnRequestSkillup");
	}

    void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
    {
        _objectMainModalWindow.SendMessage("ShowCharViewer", _uIndex);
    }

	public void OnClickSkillupCharSelect()
	{
		// The window is activated before messaging it. RequestStuffList hands it to the target
		// list, and then it receives the current target list.
		_objectSkillupCharSelectWindow.SetActive(true);
		RequestStuffList();
		_objectSkillupCharSelectWindow.SendMessage("SetSelectList",_targetCharList);
	}
	
	void RequestStuffList()
	{
		_objectTargetItemList.SendMessage("RequestStuffList", _objectSkillupCharSelectWindow);
	}

	void ReserveSelectTargetIndex( uint _index )
	{
		_reserveSelectTargetIndex = _index;
		
		// Zero means no target, so nothing changes. A nonzero index becomes both the main and the
		// grow target, and the target list is rebuilt around that single entry. The field then
		// goes back to 0.
		if (0 != _reserveSelectTargetIndex)
		{
			_objectInventory.SendMessage("SetMainTargetCharIndex", _reserveSelectTargetIndex);
			_objectInventory.SendMessage("SetGrowTargetCharIndex", _reserveSelectTargetIndex);

			_targetCharList.Clear();
			_targetCharList.Add(_reserveSelectTargetIndex);

			_objectTargetItemList.SendMessage("Initialize", _targetCharList);

			_reserveSelectTargetIndex = 0;
		}
	}

	void UpdateTargetList()
	{
		// Re-sends the current single-target list so the target item list rebuilds its contents.
		_objectTargetItemList.SendMessage("Initialize", _targetCharList);
	}

    public void OnClickAllAutoSelect()
    {
        _objectTargetItemList.SendMessage("AllAutoSelect");
    }
}
