/*
 * Coordinates the character level-up screen by passing messages between the character inventory,
 * the target/stuff list, a character select window, the main modal window and the gold-cost
 * button. SelectWindow opens the inventory in target-select mode sorted by level. Picking a target
 * switches the inventory to stuff selection, and picked stuff is added to the target item list.
 * ReserveSelectTargetIndex sets one chosen character as the target in both the inventory and the
 * target list. SetLevelupButton shows the cost and colours it by whether the player's gold covers
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUpContain : MonoBehaviour
{
	GrowInvenState _growInvenState;

	public GameObject _objectInventory;
	public GameObject _objectMainModalWindow;
	public GameObject _objectCharGrowEffectWindow;
	public GameObject _objectTargetItemList;
	public GameObject _objectLevelupCharSelectWindow;
	public GameObject _objectLevelupGold;
	public GameObject _objectLevelupButton;

	public Color _buttonGoldNormalTop;
	public Color _buttonGoldNormalBot;
	public Color _buttonGoldEmptyTop;
	public Color _buttonGoldEmptyBot;

	/// <summary>
	/// Holds a target index only while ReserveSelectTargetIndex runs. It is reset to 0 afterwards.
	/// </summary>
	uint _reserveSelectTargetIndex;

	/// <summary>
	/// Holds at most one character index. ReserveSelectTargetIndex clears it before adding.
	/// </summary>
	List<uint>	_targetCharList = new List<uint>();

	public void OnClickLevelup()
	{
		_objectTargetItemList.SendMessage("OnRequestLevelup");
	}

	public void OnClickLevelupCharSelect()
	{
		// The window is activated before messaging it. RequestStuffList hands this window to the
		// target list, and then it receives the current target list.
		_objectLevelupCharSelectWindow.SetActive(true);
		RequestStuffList();
		_objectLevelupCharSelectWindow.SendMessage("SetSelectList",_targetCharList);
	}

	void RequestStuffList()
	{
		_objectTargetItemList.SendMessage("RequestStuffList", _objectLevelupCharSelectWindow);
	}

	void ReserveSelectTargetIndex( uint _index )
	{
		_reserveSelectTargetIndex = _index;

		// Zero means no target, so nothing changes. A nonzero index becomes both the main and the
		// grow target and re-initializes the target list with that single entry.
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
		_objectTargetItemList.SendMessage("Initialize", _targetCharList);
	}

	void SetLevelupButton( int _gold )
	{
		// 텍스트 설정
		_objectLevelupGold.SendMessage("SetText", _gold.ToString());
		// 돈에 따른 그라데이션 컬러 설정
		if(UserDataManager.UserData.GetGold() >= _gold )
		{
			_objectLevelupGold.SendMessage("SetTextTopGradation", _buttonGoldNormalTop);
			_objectLevelupGold.SendMessage("SetTextBottomGradation", _buttonGoldNormalBot);
		}
		else
		{
			_objectLevelupGold.SendMessage("SetTextTopGradation", _buttonGoldEmptyTop);
			_objectLevelupGold.SendMessage("SetTextBottomGradation", _buttonGoldEmptyBot);
		}
		// 버튼 재정렬
		_objectLevelupButton.SendMessage("Sort");
	}

	void SelectWindow()
	{
		_objectInventory.SetActive(true);
		_objectInventory.SendMessage("SetEventTrigger", gameObject);
		_objectInventory.SendMessage("InitializeInventory", GameUtil.ParseInt(0));
		_objectInventory.SendMessage("SetSortType", new SortInfoData(CharInvenData.SortType.ST_LEVEL, true, false, SortInfoData.SortSbuType.SST_COLORGRADE));
		// The state is set after the sort type, so the inventory enters target selection already
		// sorted by level.
		SetState(GrowInvenState.GIS_TARGET_SELECT);
		SetLevelupButton(0);
	}

	void UnSelectWindow()
	{
		_objectInventory.SetActive(false);
	}
	
	void SetState( GrowInvenState _state )
	{
		_growInvenState = _state;
		_objectInventory.SendMessage("SetGrowInvenState", _growInvenState);		
	}

	void OnSelectTarget( uint _uniqueIndex )
	{
		// 인벤토리에 주체 선택을 요청
		_objectInventory.SendMessage("SetGrowInvenState", GrowInvenState.GIS_STUFF_SELECT);
		// The stuff-select state goes straight to the inventory. _growInvenState keeps its
		// previous value because SetState is not used here.
		_objectInventory.SendMessage("UpdateEvolutionGridItem", _uniqueIndex);		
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

    void OnMoveScreenIn()
    {
        // Only an active target list is told to refresh its currency button when the screen comes
        // back in.
        if (_objectTargetItemList.activeInHierarchy)
        {
            _objectTargetItemList.SendMessage("SetCurrencyButton");
        }
    }

	void OnUnSelectTarget( uint _uniqueIndex )
	{
	}

    public void OnSelectCurCharaterInfoView()
    {
    }

    void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
    {
        _objectMainModalWindow.SendMessage("ShowCharViewer", _uIndex);
    }

    public void OnClickAllAutoSelect()
    {
        _objectTargetItemList.SendMessage("AllAutoSelect");
    }
}
