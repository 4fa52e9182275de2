/*
 * Runs the skill-up target panel. Each chosen character has a CharGrowthUpRequestData entry in
 * _growthUpDataList, and a pool of four recycled grid items shows those entries through
 * UIWrapContent and OnInitializeItem. Initialize passes in the target indices, SetDataList matches
 * the entries to them, and SetItemList resets the scroll view around the selected target. AddStuff
 * adds material to the selected target, and OnRequestSkillup checks targets and gold before it
 * asks for confirmation. OnMsgOk sends the request, and the completion path shows the effect
 * window, then clears the entries and closes the main window.
 */
using System;
using System.Collections;
using System.Text;
using System.Collections.Generic;
using UnityEngine;

public class CharSkillupTargetItemList : MonoBehaviour
{

	public GameObject _objectPanel;
	public GameObject _objectParent;
	public GameObject _objectSkillupContain;
	public GameObject _objectMainWindow;
	public GameObject _objectGrowInventory;
	public GameObject _objectGrowEffectWindow;
	
	private UIWrapContent _uiWrapContent;
	/// <summary>
	/// TargetIndex of the selected entry; zero means nothing is selected.
	/// </summary>
	private uint _curSelectInvenIndex = 0;
	/// <summary>
	/// Size of the grid item pool built in Awake, and the smallest wrap range SetItemList allows.
	/// </summary>
	private int _maxGridItem = 4;
	
	/// <summary>
	/// Entries are cleared but never removed, and GetGrowthData reuses entries whose TargetIndex is
	/// zero; most methods skip those entries.
	/// </summary>
	private List<CharGrowthUpRequestData> _growthUpDataList = new List<CharGrowthUpRequestData>();
	private List<uint> _targetCharList;
	private List<GameObject> _itemList = new List<GameObject>();
	
	void Awake( )
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
		// The callback is hooked before the pool exists, so every later wrap update reaches
		// OnInitializeItem.
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform trans = this.transform;
		for(int i=0;i<_maxGridItem;++i)
		{
			GameObject gridItem = Instantiate(Resources.Load("Prefabs/CharUpgrade/CharSkillupTargetGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform gridTrans = gridItem.transform;
			gridTrans.parent = trans;
			gridTrans.localScale = Vector3.one;
			gridTrans.localPosition = Vector3.zero;
			// Items start hidden; OnInitializeItem shows only those that map to an entry.
			gridItem.SetActive(false);
			_itemList.Add(gridItem);
		}
		
		// Initialize skips SetItemList while _uiWrapContent is still null, so this call builds the
		// view if data arrived before Awake ran.
		SetItemList( );
	}
	
	void OnDisable( )
	{
		for(int i=0,max = _growthUpDataList.Count;i<max;++i)
		{
			_growthUpDataList[i].ClearData( );
		}
	}
	
	private void OnRequestSkillup(  )
	{
		// The checks run in order: at least one target with material, then enough gold, then
		// confirmation.
		int skillupTargetCount = GetSkillupTargetCount( );
		if(  skillupTargetCount <= 0 )
		{
			if( FindObjectManager.instance )
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(42), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			return;
		}
		
		int skillupCurrency = GetSkillupCurrency( );
		if( skillupCurrency > UserDataManager.UserData.GetGold( ) )
		{
			if( FindObjectManager.instance != null )
				FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData( ShopTabType.STY_GOLD ) );
			return;
		}
		
		StringBuilder messageBuilder = new StringBuilder( );
		if( IsSpecialStuff( ) )
		{
			messageBuilder.Append( LocalTextData.GetLocalText(2263) ).Append( "\n" );
		}
		// Example: three targets have material, so the text names the first one and replaces "@"
		// with 2 (skillupTargetCount - 1).
		if( skillupTargetCount > 1 )
		{
			CharGrowthUpRequestData growthData = GetFirstTargetGrowthData( );
			if( growthData == null )
			{
				GameUtil.Log( "OnRequestUpgrade GetFirstMaxStuffGrowthData() is null" );
				return;
			}
			messageBuilder.Append( LocalTextData.GetLocalText(2743).Replace( "#", growthData.GetTargetCharName( ) ).Replace( "@", (skillupTargetCount - 1).ToString( ) ) );
		}
		messageBuilder.Append( LocalTextData.GetLocalText(229).Replace( "@", LocalTextData.GetLocalText(2744) ) );
		if( FindObjectManager.instance )
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( messageBuilder.ToString( ), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2179, 1693  ) );
		
	}
	
	private void OnMsgOk( )
	{
		// The whole list goes into the request, including cleared entries;
		// OnCompleteSkillupRequest runs when it completes.
		WebServerModule.instance.Request( new SkillLevelGrowthRequest( _growthUpDataList, gameObject, OnCompleteSkillupRequest ) );
	}
	
	private void OnMsgX( )
	{
	}
	
	private void ErrorMsgBox( int _resultError )
	{
		string resultText = string.Empty;
		// Any other result code leaves resultText empty, so the box shows no text.
		switch( (SkillGrowthResult)_resultError )
		{
		case SkillGrowthResult.SGR_RESOURCES_ERROR: resultText = LocalTextData.GetLocalText(218); break;
		case SkillGrowthResult.SGR_SKILL_MAX_LEVEL: resultText = LocalTextData.GetLocalText(1272); break;
		case SkillGrowthResult.SGR_NOT_CURRECT_STUFF: resultText = LocalTextData.GetLocalText(1532); break;
		}
		
		if( FindObjectManager.instance )
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( resultText, null, MsgBoxType.MSG_SHADOW_OK, 1.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
	}
	
	private void OnCompleteSkillupRequest( )
	{
		// The window is activated and given this object as its event target before it receives the
		// data list.
		_objectGrowEffectWindow.SetActive( true );
		_objectGrowEffectWindow.SendMessage( "SetEventTrigger", gameObject );
		_objectGrowEffectWindow.SendMessage( "SetGrowSkillupEffectWindow", _growthUpDataList );
	}
	
	private void OnCompleteGrowEffect( )
	{
		for(int i=0,max=_growthUpDataList.Count;i<max;++i)
		{
			_growthUpDataList[i].ClearData( );
		}
		_objectMainWindow.SendMessage( "OnClose" );
	}
	
	private void Initialize( List<uint> _targetList )
	{
		_targetCharList = _targetList;
		SetDataList( _targetCharList );
		// _uiWrapContent is only set in Awake, so before that only the data is updated.
		if( _uiWrapContent != null )
		{
			SetItemList( );
		}
	}
	
	private void SetDataList( List<uint> _targetList )
	{
		// First pass: for each entry whose target left the list, its material and target are
		// released in the inventory through OnUnSelect and the entry is cleared. Example: entries
		// 5 and 7 with new list {7,9} release 5 and keep 7 with its material.
		for(int growthUpDataIndex=0,growthUpDataMax=_growthUpDataList.Count;growthUpDataIndex<growthUpDataMax;++growthUpDataIndex )
		{
			if( _growthUpDataList[growthUpDataIndex].TargetIndex == 0 )
				continue;
			
			if( _targetList.Contains( _growthUpDataList[growthUpDataIndex].TargetIndex ) )
				continue;
			
			for(int stuffListIndex=0,stuffListMax=_growthUpDataList[growthUpDataIndex]._stuffList.Count;stuffListIndex<stuffListMax;++stuffListIndex)
			{
				_objectGrowInventory.SendMessage( "OnUnSelect", _growthUpDataList[growthUpDataIndex]._stuffList[stuffListIndex] );
			}
			_objectGrowInventory.SendMessage( "OnUnSelect", _growthUpDataList[growthUpDataIndex].TargetIndex );
			_growthUpDataList[growthUpDataIndex].ClearData( );
		}
		
		for(int i=0,max=_targetList.Count;i<max;++i )
		{
			bool isExist = false;
			uint targetIndex = _targetList[i];
			// Duplicates in _targetList get one entry, because an earlier pass of this loop has
			// already set TargetIndex on it.
			for(int j=0,maxj=_growthUpDataList.Count;j<maxj;++j )
			{
				if( _growthUpDataList[j].TargetIndex == targetIndex )
				{
					isExist = true;
					break;
				}
			}
			
			if( isExist == false )
			{
				// The default argument of zero picks a free entry or appends a new one; ClearData
				// then removes any material left in a reused entry.
				CharGrowthUpRequestData curUpgradeData = GetGrowthData( );
				curUpgradeData.ClearData( );
				curUpgradeData.TargetIndex = targetIndex;
				_objectGrowInventory.SendMessage( "OnAddGrowTarget", curUpgradeData.TargetIndex );
			}
		}
		// Sorts the list by GetListSortValue, highest first. Display order and "first target"
		// lookups follow this order.
		_growthUpDataList.Sort( (CharGrowthUpRequestData x, CharGrowthUpRequestData y) => { return y.GetListSortValue().CompareTo( x.GetListSortValue( ) ); } );
		
		SetCurrencyButton( );
	}
	
	private CharGrowthUpRequestData GetGrowthData( uint _targetIndex = 0 )
	{
		for(int i=0,max=_growthUpDataList.Count;i<max;++i )
		{
			// Returns the first match. If none matches, a new entry is appended and returned
			// without a TargetIndex set.
			if( _growthUpDataList[i].TargetIndex == _targetIndex )
			{
				return _growthUpDataList[i];
			}
		}
		
		_growthUpDataList.Add( new CharGrowthUpRequestData( ) );
		return _growthUpDataList[_growthUpDataList.Count - 1];
	}
	
	private CharGrowthUpRequestData GetFirstTargetGrowthData( )
	{
		// Uses the sorted order, so this is the highest-sorted target that has material.
		for(int i=0,max=_growthUpDataList.Count;i<max;++i )
		{
			if( _growthUpDataList[i].TargetIndex == 0 )
				continue;
			
			if( _growthUpDataList[i]._stuffList.Count > 0 )
			{
				return _growthUpDataList[i];
			}
		}
		return null;
	}
	
	private bool IsSpecialStuff( )
	{
		for(int i=0,max=_growthUpDataList.Count;i<max;++i )
		{
			if( _growthUpDataList[i].TargetIndex == 0 )
				continue;
			
			if( _growthUpDataList[i].IsSpecialStuff( ) )
			{
				return true;
			}
		}
		return false;
	}
	
	private void RequestStuffList( GameObject _objectTargetSelectWindow )
	{
		_objectTargetSelectWindow.SendMessage( "SetStuffList", _growthUpDataList );
	}
	
	void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( !gameObject.activeInHierarchy )
			return;
		
		// minIndex is negative and maxIndex is zero, so real indices are zero or below; Abs turns
		// -2 into entry 2.
		int realIndex = Mathf.Abs( _realIndex );
		// The comparison counts only entries with a target, so rows past that count are hidden.
		if( realIndex < GetGrowthDataCount( ) )
		{
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetItemList", _objectParent );
			_objectGrid.SendMessage( "SetGrowInventory", _objectGrowInventory );
			_objectGrid.SendMessage( "SetData", _growthUpDataList[realIndex] );
			_objectGrid.SendMessage( "SelectItem", _curSelectInvenIndex );
		}
		else
		{
			_objectGrid.SetActive( false );
		}
	}
	
	private void SetItemList( )
	{
		// Also guards SetSelectInvenIndex, which reads element 0.
		if( _growthUpDataList == null || _growthUpDataList.Count == 0 )
			return;
		
		SetSelectInvenIndex( );
		
		gameObject.SendMessage( "ResetChildPositions" );
		_objectPanel.SendMessage( "Init" );
		
		// Example: 2 targets gives max(2,4)=4, so the range is -4..0 and extra pool items fall
		// outside the data and are hidden.
		_uiWrapContent.minIndex = -Mathf.Max( GetGrowthDataCount(), _maxGridItem );
		_uiWrapContent.maxIndex = 0;
		_objectGrowInventory.SendMessage( "UpdateSkillGridItem", _curSelectInvenIndex );
	}
	
	private void SetSelectInvenIndex( )
	{
		// A selection that still exists is kept. Otherwise the first entry's TargetIndex is taken,
		// which is zero if that entry is cleared.
		if( _curSelectInvenIndex != 0 )
		{
			for(int i=0,max=_growthUpDataList.Count;i<max;++i )
			{
				if( _growthUpDataList[i].TargetIndex == _curSelectInvenIndex )
				{
					return;
				}
			}
		}
		
		_curSelectInvenIndex = _growthUpDataList[0].TargetIndex;
	}
	
	private void OnSelectItem( uint _invenIndex )
	{
		// Reselecting the same target, or selecting zero, changes nothing.
		if( _curSelectInvenIndex == _invenIndex )
			return;
		
		if( _invenIndex > 0 )
		{
			_curSelectInvenIndex = _invenIndex;
			_uiWrapContent.UpdateAllItem( );
			
			_objectGrowInventory.SendMessage( "UpdateSkillGridItem", _curSelectInvenIndex );
		}
		else
		{
			GameUtil.Log( "CharUpgradeTargetItemList - OnSelectItem InvenIndex is Zero" );
		}
	}
	
	private void AddStuff( uint _invenIndex )
	{
		// Material always goes to the selected target.
		CharGrowthUpRequestData curGrowthData = GetGrowthData( _curSelectInvenIndex );
		if( curGrowthData.AddSkillupStuff( _invenIndex ) == false )
		{
			// A rejected item is unselected in the inventory so it is not left marked.
			_objectGrowInventory.SendMessage( "OnUnSelect", _invenIndex );
			return;
		}
		
		_uiWrapContent.UpdateAllItem( );
		_objectGrowInventory.SendMessage( "UpdateSkillGridItem", curGrowthData.TargetIndex );
		
		SetCurrencyButton( );
	}
	
	private void OnSelectStuffCharInfoByInvenIndex( uint _uIndex )
	{
		_objectMainWindow.SendMessage( "ShowCharViewer", _uIndex );
	}
	
	private void SetCurrencyButton( )
	{
		_objectSkillupContain.SendMessage( "SetSkillUpButton", GetSkillupCurrency( ) );
	}
	
	private int GetGrowthDataCount( )
	{
		int count = 0;
		for(int i=0,max=_growthUpDataList.Count;i<max;++i )
		{
			if( _growthUpDataList[i].TargetIndex != 0 )
				++count;
		}
		return count;
	}
	
	private int GetSkillupTargetCount( )
	{
		int count = 0;
		for(int i=0,max=_growthUpDataList.Count;i<max;++i )
		{
			if( _growthUpDataList[i].TargetIndex == 0 )
				continue;
			
			if( _growthUpDataList[i]._stuffList.Count == 0 )
				continue;
			
			++count;
		}
		return count;
	}
	
	private int GetSkillupCurrency( )
	{
		int countGold = 0;
		for(int i=0,max=_growthUpDataList.Count;i<max;++i )
		{
			if( _growthUpDataList[i].TargetIndex == 0 )
				continue;
			
			// Adds the gold of every target, including targets with no material yet.
			countGold += _growthUpDataList[i].LevelupGold;
		}
		return countGold;
	}
	
	private void AllAutoSelect( )
	{
		gameObject.SendMessage( "ResetChildPositions" );
		
		_objectPanel.SendMessage( "Init" );
		
		GameUtil.ActiveLoadingCircle( true );
		
		// Stopping by name first keeps two runs from overlapping; the coroutine switches the
		// loading circle off at its end.
		StopCoroutine( "StartAutoSelect" );
		StartCoroutine( "StartAutoSelect" );
	}
	
	private IEnumerator StartAutoSelect( )
	{
		int _tagertItemCount = 0;
		// Every 0.3 s one target is handled: each active grid item gets SetAllAutoSelect for it,
		// unless the target is at its maximum skill level.
		for(int i=0,max = _growthUpDataList.Count;i<max;++i)
		{
			if( _growthUpDataList[i].TargetIndex == 0 )
				continue;
			
			for(int j=0,maxj=_itemList.Count;j<maxj;++j)
			{
				if( _itemList[j].activeInHierarchy == false || _growthUpDataList[i].IsMaxSkillLevel( ) == true )
					continue;
				
				// An entry past the pool size may be off screen, so the panel moves to i *
				// itemSize, for example 5 * 100 = 500.
				if( i >= _itemList .Count) {
					_objectPanel.SendMessage( "SetMovePanelLastPosition", (float)( i * _uiWrapContent.itemSize ) );
				}
				_itemList[j].SendMessage( "SetAllAutoSelect", _growthUpDataList[i].TargetIndex );
			}
			
			// Max-level targets are counted too.
			_tagertItemCount++;
			
			yield return new WaitForSeconds(0.3f);
		}

		// With a pool of four, three or more targets move the panel to the last row.
		if(_tagertItemCount >= _itemList.Count - 1)
		{
			_objectPanel.SendMessage( "SetMovePanelLastPosition", (float)(_tagertItemCount * _uiWrapContent.itemSize) );
		}
		
		GameUtil.ActiveLoadingCircle( false );
	}
}
