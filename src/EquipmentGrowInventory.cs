/*
 * Feeds the equipment growth inventory list, shown through a UIWrapContent whose rows hold three
 * items each. SetSortItemContainList rebuilds _itemSortList from EquipInvenManager: it drops
 * indexes already selected, sorts by descending score and moves the main target to the end.
 * UpdateWrapContent then sizes the scroll range, and OnInitializeItem fills each row. Clicks
 * arrive as OnSelectTrigger and are checked by IsUseAbleItem. OnSelectGrowthup then records the
 * index and tells the event trigger whether a target or a material was picked, depending on the
 * current GrowInvenState.
 */
using UnityEngine;
using System.Collections.Generic;

public class EquipmentGrowInventory : MonoBehaviour 
{
	public GameObject _objectPanel;

	private UIWrapContent _uiWrapContent = null;
	private List<EquipInvenBasic> _equipInvenList = new List<EquipInvenBasic>();
    private List<EquipInvenBasic> _itemSortList = new List<EquipInvenBasic>();
	/// <summary>
	/// Unique indexes already picked; these are left out of the sorted list.
	/// </summary>
	private List<uint> _selectedItemList = new List<uint>();
	private GameObject _eventTriggerObject = null;
	/// <summary>
	/// Index of the equipment being grown. While it is 0, IsUseAbleItem rejects every item.
	/// </summary>
	private uint _selectedIndex = 0;
	private int _curGrowthWindowType = 0;
	private uint _mainTargetEquipIndex = 0u;
	private int _maxSortItem = 0;
	
	/// <summary>
	/// Number of rows created in Awake and recycled by the wrap content; each row shows
	/// _itemInMaxItem items.
	/// </summary>
	private int _maxGridItem = 5;
	private int _itemInMaxItem = 3;
	private GrowInvenState _growInvenState = GrowInvenState.GIS_TARGET_SELECT;
	private EquipSortInfoData _sortInfoData = null;
	private List<uint> _autoSelectList = new List<uint>();

	private EquipInvenBasic _selectEquipInvenBasic = null;

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform _thisTrans = gameObject.transform;
		
		GameObject _templete = null;
		
		for(int i=0 ; i<_maxGridItem ; ++i )
		{
			_templete = Instantiate( Resources.Load("Prefabs/CharEquipmentWindow/EquipGridItem_x3", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity );
			Transform _transform = _templete.transform;
			_transform.parent = _thisTrans;
			_transform.localScale = Vector3.one;
			_transform.localPosition = Vector3.zero;
		}
	}

	private void InitializeInventory( int _type )
	{
		_maxSortItem = 0;
		_curGrowthWindowType = _type;
		_selectedItemList.Clear();
		_itemSortList.Clear();
	}

    /// <summary>
    /// In EGWT_GROW mode the argument replaces the selected target. The 0 passed by UpdateGridItem
    /// therefore sets _selectedIndex to 0 until UpdateGrowthupGridItem passes a real index.
    /// </summary>
    private void SetSortItemContainList( uint _targetIndex = 0u)
	{
		_itemSortList.Clear();

		EquipmentGrowWindowType _type = ( EquipmentGrowWindowType )_curGrowthWindowType;

		if( _type == EquipmentGrowWindowType.EGWT_GROW )
		{
			_selectedIndex = _targetIndex;
			_selectEquipInvenBasic = EquipInvenManager.GetEquipInvenByIndex( _selectedIndex );
		}
		
		EquipmentBasic _targetBasic = null;
		
		if( _selectEquipInvenBasic != null )
		{
			_targetBasic = _selectEquipInvenBasic.GetBasic();
		}

		_equipInvenList = EquipInvenManager.EquipItemListSortByType( _sortInfoData, _targetBasic );
		EquipInvenBasic 	_basic = null;

		int		_equipInvenListCount = _equipInvenList.Count;

		for( int i = 0; i < _equipInvenListCount; ++i )
		{
			_basic = _equipInvenList[ i ];
			
			if( _basic == null )
			{
				continue;
			}
			
			if( IsContainItem( _basic ) == false )
			{
				continue;
			}
			
			_itemSortList.Add( _equipInvenList[ i ] );
		}

		// Higher total score comes first. Equal scores fall back to ascending unique index, so the
		// order stays the same between rebuilds.
		_itemSortList.Sort( delegate( EquipInvenBasic x, EquipInvenBasic y ) 
		                   {
			long	_scoreX = x.GetSortTotalScore();
			long	_scoreY	= y.GetSortTotalScore();
			
			if( _scoreX < _scoreY )
			{
				return 1;
			}
			else
			if( _scoreX == _scoreY )
			{
				return x.GetIndex().CompareTo( y.GetIndex() );
			}
			return -1;
		} );

        EquipInvenBasic _targetEquipbasic = EquipInvenManager.GetEquipInvenByIndex(_mainTargetEquipIndex);

		// 타겟은 맨 뒤로.
        if ( _targetEquipbasic != null && _curGrowthWindowType == ( int )EquipmentGrowWindowType.EGWT_GROW && IsContainItem( _targetEquipbasic ) )
        {  
            _itemSortList.RemoveAll( delegate( EquipInvenBasic x ) { return x.GetIndex() == _targetEquipbasic.GetIndex(); } );
            _itemSortList.Add( _targetEquipbasic );
        }

		if( _maxSortItem == 0 )
		{
            // Computed once per initialization. The expression works out to the current sorted
            // count, because the minimum is taken against that same count.
            _maxSortItem = Mathf.Min(Mathf.Max(UserDataManager.UserData.GetMaxEquipInventory(), _itemSortList.Count), _itemSortList.Count);
		}
	}
	
	private void SetEventTrigger( GameObject _go )
	{
		_eventTriggerObject = _go;
	}
	
	private bool IsSelectIndex( uint _uniqueIndex )
	{
		int len = _selectedItemList.Count;
		
		for( int i=0 ; i<len ; ++i )
		{
			if( _selectedItemList[ i ] == _uniqueIndex )
			{
				return true;
			}
		}
		
		return false;
	}

	private void Initialize( List<uint> _targetList )
	{
		_maxSortItem = 0;
		// Uses the caller's list object itself, so later Add and Remove calls here also change the
		// caller's list.
		_selectedItemList = _targetList;
		_itemSortList.Clear();
	}
	
	private void SetSortType(EquipSortInfoData _data)
	{
		_sortInfoData = _data;
	}

	private void StartPosition(int _position)
	{
		gameObject.SendMessage( "ResetChildPositions" );
		
		if (_objectPanel)
		{
			_objectPanel.SendMessage("Init");
			// Scrolls the panel by whole rows: the position times the wrap item size.
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));		
		}
	}

	private bool IsContainItem( EquipInvenBasic _invenBasic  )
	{
		if( IsSelectIndex( _invenBasic.GetIndex() ) )
		{
			return false;
		}
		
		return true;
	}
	
	private bool IsUseAbleItem( EquipInvenBasic _invenBasic, bool _msg )
	{
		if( _selectedIndex == 0u )
		{
			return false;
		}
		
		if( _selectEquipInvenBasic == null )
		{
			return false;
		}
			
		EquipmentBasic  _basic = _invenBasic.GetBasic();
		
		if( _curGrowthWindowType == ( int )EquipmentGrowWindowType.EGWT_GROW )
		{
			// In grow mode the picked item must match the target's star count, grade, and whether
			// _mainType2 is zero. Each failed check shows its own message when _msg is true. Other
			// modes only need a selected target.
			if( _selectEquipInvenBasic.GetStar() != _invenBasic.GetStar() )
			{
				if ( _msg )
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(6798), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
				}

				return false;
			}
			
			if( _selectEquipInvenBasic.GetBasic()._mainBasic._basicGrade != _basic._mainBasic._basicGrade )
			{
				if ( _msg )
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(6799), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
				}
				
				return false;
			}
			
			if( ( _selectEquipInvenBasic.GetBasic()._mainType2 == 0 ) != ( _basic._mainType2 == 0 ) )
			{
				if ( _msg )
				{
					FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(6800), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
				}
				
				return false;
			}
		}
		
		return true;
	}

	private void UpdateGridItem()
	{
        SetSortItemContainList( 0u );
		UpdateWrapContent();
	}

	private void UpdateGrowthupGridItem( uint _targetIndex )
	{
        SetSortItemContainList(_targetIndex);
		UpdateWrapContent();
	}

	private void UpdateWrapContent()
	{
		// Computes the number of rows minus one, rounding up. For example, 7 items with 3 per row
		// gives (7 + 2) / 3 - 1 = 2, so rows 0, -1 and -2 exist. Rows run toward negative indexes,
		// which is why minIndex is negated.
		int _absMaxIndex = ( _maxSortItem + ( _itemInMaxItem - 1 ) ) / _itemInMaxItem - 1;
		
		_uiWrapContent.minIndex = -( _absMaxIndex );
		_uiWrapContent.maxIndex = 0;

		_uiWrapContent.UpdateAllItem();
	}
	
	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( gameObject.activeInHierarchy == false )
		{
			return;
		}
		
		if( _selectEquipInvenBasic == null )
		{
			return ;
		}
		
		_objectGrid.SetActive( true );

		int _maxItem = _itemSortList.Count;
		// Row indexes are zero or negative, so the absolute value gives the row number. For
		// example, row -2 starts at item 6 and covers items 6 to 8.
		int _gridItemIndex = Mathf.Abs( _realIndex ) * _itemInMaxItem;

		GridItemListOut gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>( _objectGrid );

		for( int i = 0; i < gridItemListOut.GetCount(); ++i )
		{
			GameObject item = gridItemListOut.GetItem( i );

			if ( item == null )
			{
				continue;
			}

			// Slots past the end of the list are hidden.
			if ( _gridItemIndex < _maxItem )
			{
				item.SetActive( true );
				item.SendMessage( "SetEventTrigger", gameObject );
				
				if ( _gridItemIndex < _itemSortList.Count )
				{
					item.SendMessage( "SetTargetEquipBasic", _selectEquipInvenBasic.GetBasic() );
					item.SendMessage( "SetEquipInvenBasic", _itemSortList[ _gridItemIndex ] );
				}
				else
				{
					item.SendMessage( "SetEmpty" );
				}
			}
			else
			{
				item.SetActive( false );
			}
			
			_gridItemIndex++;
		}
	}

	private void SetGrowInvenState( GrowInvenState _state )
	{
		if( _growInvenState != _state )
		{
            StartPosition(0);
		}
		
		_growInvenState = _state;
	
		UpdateGridItem();
	}

	private void SetMainTargetEquipIndex( uint _uniqueIndex )
	{
		_mainTargetEquipIndex = _uniqueIndex;
	}

	private void SetGrowTargetEquipIndex( uint _uniqueIndex )
	{
		OnSelectGrowthup( _uniqueIndex );
	}

	/// <summary>
	/// Only grow mode acts on clicks; in any other window type the item is checked but not
	/// selected.
	/// </summary>
	private void OnSelectTrigger( uint _uniqueIndex )
	{
		if( IsUseAbleItem( EquipInvenManager.GetEquipInvenByIndex( _uniqueIndex ), true ) == false )
		{
			return;
		}

		EquipmentGrowWindowType _type = ( EquipmentGrowWindowType )_curGrowthWindowType;
		
		if( _type == EquipmentGrowWindowType.EGWT_GROW )
		{
            OnSelectGrowthup(_uniqueIndex);
		}
	}

	private void OnSelectGrowthup( uint _uniqueIndex )
	{
		// Selections are ignored in the change-event state, and an index is never added twice.
		if( _growInvenState == GrowInvenState.GIS_CHANGE_EVENT )
		{
			return;
		}

		if( _selectedItemList.Contains( _uniqueIndex ) )
		{
			return;
		}

		_selectedItemList.Add( _uniqueIndex );

		if( _growInvenState == GrowInvenState.GIS_TARGET_SELECT )
		{
			_eventTriggerObject.SendMessage( "OnSelectTarget", _uniqueIndex );
		}
		else if( _growInvenState == GrowInvenState.GIS_STUFF_SELECT )
		{
			_eventTriggerObject.SendMessage( "OnSelectStuff", _uniqueIndex );
		}
	}
	
	private void OnUnSelect( uint _uniqueIndex )
	{
		// Removing an index lets the item appear in the sorted list again on the next rebuild.
		if( _selectedItemList.Contains( _uniqueIndex ) )
		{
			_selectedItemList.Remove( _uniqueIndex );
		}
	}
	
	private void OnAddGrowTarget( uint _uniqueIndex )
	{
		if( _selectedItemList.Contains( _uniqueIndex ) )
		{
			return;
		}
		
		_selectedItemList.Add( _uniqueIndex );
	}

	/// <summary>
	/// Picks items from the front of the sorted list, where the highest scores are, and stops at
	/// the first unusable item. For example, with a count of 3 where the first two items are usable
	/// and the third is not, only two are selected. The main target sits at the end of the list, so
	/// it is reached last.
	/// </summary>
	private void OnStuffAutoSelect( int _autoSelectCount )
	{
		_autoSelectList.Clear();
		
		int _nCount = 0;
		int _maxSelectCount = _itemSortList.Count;

		for( int i = 0; i < _autoSelectCount; ++i )
		{
			if( _nCount >= _maxSelectCount )
			{
				break;
			}

			if( IsUseAbleItem( _itemSortList[ _nCount ], false ) == false )
			{
				break;
			}

			_autoSelectList.Add( _itemSortList[ _nCount ].GetIndex() );
			++_nCount;
		}
		
		int _selectListSize = _autoSelectList.Count;
		
		// Each collected index goes through the same path as a manual pick, so the trigger is
		// notified once per item.
		for( int i = 0; i < _selectListSize; ++i )
		{
			OnSelectGrowthup( _autoSelectList[ i ] );
		}
	}
}
