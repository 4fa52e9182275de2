/*
 * Connects the shared inventory to the material list of the synthesis screen. SelectWindow sets up
 * the inventory (this object as event target, sort by first grade, owned heroes only), resets the
 * list and shows a gold cost of 0. Picks from the inventory, as target or as stuff, are both
 * forwarded as AddStuff to the list, which also receives the request when the button is pressed.
 * Releases go back to the inventory and refresh its grid.
 */
using UnityEngine;

public class CharSynthesisContain : MonoBehaviour {
	
	//---------------------------------------------------------
	// 인스펙터 연결 변수
	//---------------------------------------------------------
	private GrowInvenState	_growInvenState	    = GrowInvenState.GIS_TARGET_SELECT;		// 인벤 모드
	
    public UnityEngine.GameObject	_objectInventory		= null;						// 인벤토리
	public UnityEngine.GameObject	_objectMainModalWindow	= null;                     // 메인 모달 윈도우
	public UnityEngine.GameObject	_objectTargetItemList	= null;						// 투입된 재료 리스트, CharSynthsisTargetItemList가 연결됨
	public UnityEngine.GameObject	_objectSynthesisGold		= null;						// 슬롯 강화 금액
	public UnityEngine.GameObject	_objectSynthesisButton	= null;						// 강화 버튼
	public Color	_buttonGoldNormalTop;
	public Color	_buttonGoldNormalBot;
	public Color	_buttonGoldEmptyTop;
	public Color	_buttonGoldEmptyBot;
	//-------------------------------------------
	// 변수선언
    private uint			_reserveSelectTargetIndex   = 0;	// 메인 캐릭터로 선택할 캐릭터 인벤 인덱스

	/// <summary>
	/// The list object handles the request; this class keeps no selection of its own.
	/// </summary>
	public void OnClickSynthesis()
	{
		_objectTargetItemList.SendMessage("OnRequestSynthesis");
	}
	/// <summary>
	/// 강화 버튼 표시를 변경해준다.
	/// </summary>
	private void SetSynthesisButton(int _gold)
	{
        _objectSynthesisGold.SendMessage("SetText", _gold.ToString());

		if (UserDataManager.UserData.GetGold() >= _gold)
		{
            _objectSynthesisGold.SendMessage("SetTextTopGradation", _buttonGoldNormalTop);
            _objectSynthesisGold.SendMessage("SetTextBottomGradation", _buttonGoldNormalBot);
		}
		else
		{
            _objectSynthesisGold.SendMessage("SetTextTopGradation", _buttonGoldEmptyTop);
            _objectSynthesisGold.SendMessage("SetTextBottomGradation", _buttonGoldEmptyBot);
		}
		_objectSynthesisButton.SendMessage("Sort");
	}
	/// <summary>
	/// 화면을 켠다
	/// </summary>
    private void SelectWindow()
    {
		_objectInventory.SetActive(true);
        _objectInventory.SendMessage("SetEventTrigger", this.gameObject);
        _objectInventory.SendMessage("InitializeInventory", GameUtil.ParseInt((int)InvenContentsMode.ICM_CHAR_SYNTHESIS));
        _objectInventory.SendMessage("SetSortType",  new SortInfoData((int)CharSortType.CST_FIRSTGRADE, true, false, (int)CharHaveFilter.CHF_HAVE_ONLY));
        // Stays 0 here and is sent as both the main and the grow target index.
        _reserveSelectTargetIndex  = 0;
        _objectInventory.SendMessage("SetMainTargetCharIndex", _reserveSelectTargetIndex);
        _objectInventory.SendMessage("SetGrowTargetCharIndex", _reserveSelectTargetIndex);
		_objectInventory.SendMessage("StartPosition", GameUtil.ParseInt(0));
		_objectTargetItemList.SendMessage("Initialize");
		SetState(GrowInvenState.GIS_TARGET_SELECT);
		SetSynthesisButton(0);
    }

	/// <summary>
	/// 화면을 끈다
	/// </summary>
    private void UnSelectWindow(){
		_objectInventory.SetActive(false);
    }

	/// <summary>
	/// 현재 인벤 모드
	/// </summary>
    void SetState(GrowInvenState _state)
    {
        _growInvenState = _state;
        _objectInventory.SendMessage("SetGrowInvenState", _growInvenState);
    }

    /// <summary>
    /// Target and stuff picks both pass the index unchanged to AddStuff.
    /// </summary>
    void OnSelectTarget(uint _uniqueIndex)
    {
    	_objectTargetItemList.SendMessage("AddStuff", _uniqueIndex);
    }
    void OnSelectStuff(uint _uniqueIndex)
    {
		_objectTargetItemList.SendMessage("AddStuff", _uniqueIndex);
    }
    /// <summary>
    /// The inventory releases the entry first and then redraws its grid.
    /// </summary>
    void OnUnSelectStuff(uint _uniqueIndex)
    {
			_objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
			// refresh
			_objectInventory.SendMessage("UpdateGridItem");
    }

    /// <summary>
    /// The list refreshes its currency button only while it is active in the hierarchy.
    /// </summary>
    void OnMoveScreenIn()
    {
        if( _objectTargetItemList.activeInHierarchy ) 
        {
            _objectTargetItemList.SendMessage("SetCurrencyButton");
        }
    }
    
    void OnUnSelectTarget(uint _uniqueIndex)
    {
    }
	
	public void OnSelectCurCharaterInfoView()
	{
	}
	//---------------------------------------------------------
	// 재료 눌렀을 때
	void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
	{
        _objectMainModalWindow.SendMessage("ShowCharViewer", _uIndex);
	}

}
