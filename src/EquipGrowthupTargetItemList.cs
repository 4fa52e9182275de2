/*
 * Owns one EquipGrowRequestData per chosen growth target and shows them as a recycled scroll list
 * of target rows. Initialize takes the target unique indexes, and SetDataList syncs the request
 * entries with them, telling the grow inventory which targets and stuff were added or dropped.
 * SetItemList then picks the current target and sizes the list. The current target,
 * _curSelectInvenIndex, decides where AddStuff puts new stuff and which inventory grid is shown.
 * OnRequestGrowthup checks readiness and gold and asks for confirmation, and OnMsgOk sends the
 * entries to the server. Its completion opens the effect window, which in turn leads to closing
 * the main window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipGrowthupTargetItemList : MonoBehaviour 
{
	public GameObject			            _objectPanel;
	public GameObject			            _objectParent;
	public GameObject			            _objectContain;
	public GameObject			            _objectMainWindow;
	public GameObject			            _objectGrowInventory;
	public GameObject			            _objectGrowEffectWindow;

    private UIWrapContent			        _uiWrapContent = null;

    private List<uint>			            _targetEquipList = null;
    /// <summary>
    /// Entries are reused: GetGrowthData hands out entries whose TargetIndex is 0, and the counts,
    /// the gold sum and the target searches skip such entries.
    /// </summary>
    private List<EquipGrowRequestData>      _growDataList = new List<EquipGrowRequestData>();

    /// <summary>
    /// The pooled row objects, which the auto-select coroutine also walks.
    /// </summary>
    private List<GameObject>	            _itemList = new List<GameObject>();
    /// <summary>
    /// Unique index of the target row that receives new stuff; 0 means none has been chosen yet.
    /// </summary>
    private uint				            _curSelectInvenIndex = 0;

    private int					            _maxGridItem = 4;


    void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>( gameObject );
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform		transformSelf = transform;
		for( int i = 0; i < _maxGridItem; ++i )
		{
			GameObject		objectGrowthupGridItem = (GameObject)Instantiate( Resources.Load("Prefabs/CharEquipmentWindow/EquipGrowthupTargetGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity );
			Transform		transformGrowthupGridItem = objectGrowthupGridItem.transform;
			transformGrowthupGridItem.parent = transformSelf;
			transformGrowthupGridItem.localScale = Vector3.one;
			transformGrowthupGridItem.localPosition = Vector3.zero;
			objectGrowthupGridItem.SetActive( false );
			_itemList.Add( objectGrowthupGridItem );
		}
		// This call returns at once while no request entries exist; the list is built later by
		// Initialize.
		SetItemList();

	}
	/// <summary>
	/// Clears each request entry whenever the window is disabled.
	/// </summary>
	void OnDisable()
	{
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
			_growDataList[i].ClearData();
	}
    
	/// <summary>
	/// At least one target whose stuff is ready is needed; otherwise a message is shown.
	/// </summary>
	void OnRequestGrowthup()
	{
		int		equipTargetCount = GetEquipTargetCount();
		if( equipTargetCount <= 0 )
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6789),
                    null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
		}
		
		int		growthupCurrency = GetGrowthupCurrency();
		// The gold needed is the sum over all targets; if the player has less, a shop prompt is
		// shown instead.
		if( growthupCurrency > UserDataManager.UserData.GetGold() )
		{
			if (FindObjectManager.instance)
                FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
            return;
		}

        // The confirmation text is built from parts: a warning when special stuff is used, a
        // summary when several targets are ready, and a closing line. In the summary, # becomes
        // the name of the first target that has stuff, @ the count of other ready targets, and $ a
        // local text: 3 ready targets give @ = 2.
        System.Text.StringBuilder		stringBuilder = new System.Text.StringBuilder();
		if( IsSpecialStuff() )
			stringBuilder.Append( LocalTextData.GetLocalText(6791) );

		if( equipTargetCount > 1 )
		{
			EquipGrowRequestData		growData = GetFirstTargetGrowthData();
			if( growData == null )
			{
                GameUtil.Log("OnRequestUpgrade GetFirstMaxStuffGrowthData() is null");
                return;
            }

			stringBuilder.Append( LocalTextData.GetLocalText(6792).Replace( "#", growData.GetTargetEquipName() ).Replace( "@", (equipTargetCount-1).ToString() ).Replace( "$", LocalTextData.GetLocalText(6785) ) );
		}

		stringBuilder.Append( LocalTextData.GetLocalText(6793).Replace( "$", LocalTextData.GetLocalText(6785) ) );
	
		// The message box is tied to this object with the growth button and request commands.
		if( FindObjectManager.instance )
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(stringBuilder.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0, (int)ButtonCommandType.BCT_GROWTHUP, (int)WebServerModule.CommandType.REQ_USE_GROWTH_ITEM));
    }

    /// <summary>
    /// Sends the whole entry list, free entries included, with OnCompleteGrowthupRequest as the
    /// completion callback.
    /// </summary>
    void OnMsgOk()
    {
		WebServerModule.instance.Request( new EquipGrowthupRequest( _growDataList, gameObject, OnCompleteGrowthupRequest ) );
    }
    void OnMsgX()
    {
    }
    /// <summary>
    /// Maps a request result code to a local text; codes not listed leave the message empty.
    /// </summary>
    void ErrorMsgBox(int _resultError)
    {
        string          resultMsg = string.Empty;
        switch( (EquipGrowthupRequestResult)_resultError )
        {
			case EquipGrowthupRequestResult.NOT_ENOUGH_GOLD:	resultMsg = LocalTextData.GetLocalText(21);		break;
        	case EquipGrowthupRequestResult.MAX_GROWTHUP:		resultMsg = LocalTextData.GetLocalText(6784);	break;
			case EquipGrowthupRequestResult.ERROR_RUNE_TARGET:	resultMsg = LocalTextData.GetLocalText(6783);	break;
			case EquipGrowthupRequestResult.ERROR_RUNE_STUFF:	resultMsg = LocalTextData.GetLocalText(6789);	break;
        }

        if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(resultMsg,
                null, MsgBoxType.MSG_SHADOW_OK, 1, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
    }

    /// <summary>
    /// Hands the same entry list to the effect window, with this object as its event target.
    /// </summary>
    void OnCompleteGrowthupRequest()
    {
        _objectGrowEffectWindow.SetActive( true );
        _objectGrowEffectWindow.SendMessage("SetEventTrigger", gameObject);
        _objectGrowEffectWindow.SendMessage( "SetGrowthupEffectWindow", _growDataList );

    }

    /// <summary>
    /// Clears the entries only here, after the effect window has had them, then closes the main
    /// window.
    /// </summary>
    void OnCompleteGrowEffect()
    {
        for( int i = 0, count = _growDataList.Count; i < count; ++i )
            _growDataList[i].ClearData();
        
        _objectMainWindow.SendMessage( "OnClickClose" );
    }

    /// <summary>
    /// Keeps the caller's list by reference and resyncs the entries; rows are rebuilt only once
    /// Awake has set up the wrap content.
    /// </summary>
    void Initialize(List<uint> _targetList)
	{
        _targetEquipList = _targetList;
        SetDataList(_targetEquipList);

        if (_uiWrapContent != null)
		    SetItemList();
	}

	/// <summary>
	/// Selecting the current target again does nothing, and a zero index is logged and ignored.
	/// Otherwise all rows redraw so only the new target shows as selected, and the inventory shows
	/// that target's grid.
	/// </summary>
	void OnSelectItem(uint _invenIndex)
	{
		if( _curSelectInvenIndex == _invenIndex )												return;
		if( _invenIndex != 0 )
		{
			_curSelectInvenIndex = _invenIndex;
			_uiWrapContent.UpdateAllItem();
            _objectGrowInventory.SendMessage("UpdateGrowthupGridItem", _curSelectInvenIndex);
        }
		else
			GameUtil.Log( "EquipGrwothupTargetItemList - OnSelectItem InvenIndex is Zero" );
	}

    /// <summary>
    /// Keeps existing entries for targets still listed, so their stuff survives, and releases the
    /// rest.
    /// </summary>
    void SetDataList(List<uint> _targetList)
	{
		//remove Data
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			// For a dropped target, its stuff and the target itself are unselected in the
			// inventory before the entry is cleared.
			if( _growDataList[i].TargetIndex == 0 )					continue;
			if (_targetList.Contains(_growDataList[i].TargetIndex))			continue;

            for (int j = 0, count2 = _growDataList[i]._stuffList.Count; j < count2; ++j)
                _objectGrowInventory.SendMessage("OnUnSelect", _growDataList[i]._stuffList[j]);

            _objectGrowInventory.SendMessage("OnUnSelect", _growDataList[i].TargetIndex);
            _growDataList[i].ClearData();
		}
		
		//insert Data
		for( int i = 0, count = _targetList.Count; i < count; ++i )
		{
			// A new target takes a free entry from GetGrowthData, gets its unique index and is
			// announced to the inventory. Targets already present are left alone, so a duplicate
			// index in the list makes no second entry.
			bool		isInsert = false;
			uint		invenIndex = _targetList[i];
			for( int j = 0, count2 = _growDataList.Count; j < count2; ++j )
			{
				if( _growDataList[j].TargetIndex != invenIndex )		continue;

				isInsert = true;
				break;
			}
			if( isInsert == false )
			{
                EquipGrowRequestData		growData = GetGrowthData();
                growData.ClearData();
                growData.TargetIndex = invenIndex;
				_objectGrowInventory.SendMessage( "OnAddGrowTarget", growData.TargetIndex );
			}
		}

        // Sorted by GetListSortValue, highest first; this sets the row order and the fallback
        // target in SetSelectInvenIndex.
        _growDataList.Sort(delegate (EquipGrowRequestData x, EquipGrowRequestData y)
        {
            return y.GetListSortValue().CompareTo(x.GetListSortValue());
        });
        
        SetCurrencyButton();

    }


    /// <summary>
    /// Returns the first entry whose TargetIndex matches, or appends and returns a new entry, so it
    /// never returns null; with the default 0, it hands out a free entry.
    /// </summary>
    EquipGrowRequestData GetGrowthData(uint _targetIndex = 0)
	{
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			if( _growDataList[i].TargetIndex == _targetIndex )
				return _growDataList[i];
		}

		_growDataList.Add( new EquipGrowRequestData() );
		return _growDataList[_growDataList.Count-1];
	}

	/// <summary>
	/// First target that already has stuff; its name goes into the confirmation text.
	/// </summary>
	EquipGrowRequestData GetFirstTargetGrowthData()
	{
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			if( _growDataList[i].TargetIndex == 0 )					continue;
			if( _growDataList[i]._stuffList.Count > 0 )
				return _growDataList[i];
		}
		return null;
	}

	bool IsSpecialStuff()
	{
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			if( _growDataList[i].TargetIndex == 0 )					continue;
			if( _growDataList[i].IsSpecialStuff() )
				return true;
		}
		return false;
	}

	/// <summary>
	/// Gives the select window this same entry list so it can hide equipment already used as stuff;
	/// nothing is sent while there are no entries.
	/// </summary>
	void RequestStuffList(GameObject _objectTargetSelectWindow)
	{
		if( _growDataList == null || _growDataList.Count == 0 )
			return;

		_objectTargetSelectWindow.SendMessage( "SetStuffList", _growDataList );
	}

	/// <summary>
	/// Picks the current target, resets the scroll and the panel, and sizes the list to at least
	/// _maxGridItem rows: 2 targets give minIndex -4, and 6 give -6. Rows past the target count are
	/// hidden in OnInitializeItem.
	/// </summary>
	void SetItemList()
	{
		if( _growDataList == null || _growDataList.Count == 0 )
			return;
		
		SetSelectInvenIndex();

		gameObject.SendMessage( "ResetChildPositions" );
		_objectPanel.SendMessage( "Init" );

		_uiWrapContent.minIndex = -Mathf.Max( GetGrowthDataCount(), _maxGridItem );
		_uiWrapContent.maxIndex = 0;
		_objectGrowInventory.SendMessage( "UpdateGrowthupGridItem", _curSelectInvenIndex );
	}

	/// <summary>
	/// Keeps the current target if an entry still has it; otherwise falls back to the first entry
	/// after sorting. The caller guarantees the list is not empty.
	/// </summary>
	void SetSelectInvenIndex()
	{
		if( _curSelectInvenIndex != 0 )
		{
			for( int i = 0, count = _growDataList.Count; i < count; ++i )
			{
				if( _growDataList[i].TargetIndex == _curSelectInvenIndex )
					return;
			}
		}
		_curSelectInvenIndex = _growDataList[0].TargetIndex;
	}

	void SetCurrencyButton()
    {
        _objectContain.SendMessage("SetGrowthupButton", GetGrowthupCurrency());
    }

	int GetGrowthDataCount()
	{
		int 	dataCount = 0;
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			if( _growDataList[i].TargetIndex != 0 )
				dataCount += 1;
		}
		return dataCount;
	}

	int GetEquipTargetCount()
	{
		int		activeDataCount = 0;
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			if( _growDataList[i].TargetIndex == 0 )					continue;
			// Only targets whose stuff is ready are counted.
			if( _growDataList[i].IsStuffReady() == false )			continue;

			activeDataCount += 1;
		}
		return activeDataCount;
	}

	/// <summary>
	/// Sum of GrowthupGold over targeted entries: 1200 and 800 give 2000, and free entries add
	/// nothing.
	/// </summary>
	int GetGrowthupCurrency()
	{
		int		currencyCount = 0;
		for( int i = 0, count = _growDataList.Count; i < count; ++i )
		{
			if( _growDataList[i].TargetIndex == 0 )					continue;

			currencyCount += _growDataList[i].GrowthupGold;
		}
		return currencyCount;
	}

    /// <summary>
    /// The row number is the absolute real index; rows below the target count are bound, and the
    /// rest are hidden.
    /// </summary>
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex , int _realIndex)
	{
		if (!gameObject.activeInHierarchy)
			return;

		int		index = Mathf.Abs(_realIndex);
		if( index < GetGrowthDataCount() )
		{
			_objectGrid.SetActive(true);
			// Order matters: the row needs the owning list and the inventory before SetData, and
			// SetData before SelectItem, which compares against the bound equipment.
			_objectGrid.SendMessage("SetItemList", _objectParent );
			_objectGrid.SendMessage("SetGrowInventory", _objectGrowInventory);
			_objectGrid.SendMessage("SetData", _growDataList[index]);
            _objectGrid.SendMessage("SelectItem", _curSelectInvenIndex);
		}
		else
		{
			_objectGrid.SetActive(false);
        }
    }

    /// <summary>
    /// New stuff goes to the current target's entry; when the entry refuses it, the inventory is
    /// told to unselect it so both sides agree.
    /// </summary>
    void AddStuff(uint _invenIndex)
    {
		EquipGrowRequestData		growData = GetGrowthData( _curSelectInvenIndex );
        if( growData.AddGrowthupStuff( _invenIndex ) )	
		{
            _uiWrapContent.UpdateAllItem();
            _objectGrowInventory.SendMessage("UpdateGrowthupGridItem", growData.TargetIndex);
            SetCurrencyButton();
        }
		else
			_objectGrowInventory.SendMessage( "OnUnSelect", _invenIndex );
    }

	/// <summary>
	/// Resets the scroll, shows the loading circle and restarts the coroutine by name;
	/// StopCoroutine with a string only stops coroutines started the same way.
	/// </summary>
	void AllAutoSelect()
	{
		gameObject.SendMessage( "ResetChildPositions" );
		_objectPanel.SendMessage( "Init" );
		GameUtil.ActiveLoadingCircle( true );
		StopCoroutine( "StartAutoSelect" );
		StartCoroutine( "StartAutoSelect" );
	}

	/// <summary>
	/// Walks the targeted entries one by one with a 0.3 second pause, giving rows time to rebind
	/// after scrolling. For each entry still lacking stuff, each active row gets SetAllAutoSelect
	/// with that target, and only the row bound to it acts. An entry past the pooled row count
	/// first scrolls the panel to i times itemSize.
	/// </summary>
	IEnumerator StartAutoSelect()
	{
		int		_tagertItemCount = 0;
		for( int i = 0, max = _growDataList.Count; i < max; ++i)
		{
			if( _growDataList[i].TargetIndex == 0 )						continue;

			for( int k = 0, count = _itemList.Count; k < count; ++k )
			{
				if( _itemList[k].activeInHierarchy && _growDataList[i].IsStuffReady() == false )
				{
					if( i >= _itemList.Count )
						_objectPanel.SendMessage( "SetMovePanelLastPosition", (float)(i * _uiWrapContent.itemSize) );
					_itemList[k].SendMessage( "SetAllAutoSelect", _growDataList[i].TargetIndex );
				}
			}
			++_tagertItemCount;
			yield return new WaitForSeconds(0.3f);
		}
		// Once at least _itemList.Count - 1 targets have been handled, 3 for 4 pooled rows, the
		// panel ends at the last position.
		if( _tagertItemCount >= _itemList.Count-1 )
			_objectPanel.SendMessage( "SetMovePanelLastPosition", (float)(_tagertItemCount * _uiWrapContent.itemSize) );

		GameUtil.ActiveLoadingCircle(false);
		yield break;
	}
}
