/*
 * Feeds a wrapped, scrolling list of team deck sets. Awake builds a fixed pool of item objects
 * under a UIWrapContent and hooks its initialize callback. SetSortType filters every deck set by
 * the chosen type, sets the wrap index range and scrolls back to the start. OnInitializeItem then
 * maps each recycled row to a filtered set. Tooltip messages are broadcast only to pooled items
 * that are currently active.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamSetGridList : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _objectContain;
	public GameObject _objectEmptyMessage;

	/// <summary>
	/// Size of the pool. Rows beyond it reuse these objects through the wrap content.
	/// </summary>
	int _maxGridItem = 5;
	UIWrapContent _uiWrapContent;
	List<GameObject> _itemList = new List<GameObject>();
	List<CharDeckSetBasic> _itemSortList = new List<CharDeckSetBasic>();


	SortInfoData _sortInfoData;
	 
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform t = transform;

		for ( int i = 0 ; i < _maxGridItem ; ++i )
		{
			GameObject item = Instantiate( Resources.Load( "Prefabs/ManagerGUI/TeamSetItem" , typeof( GameObject ) ) as GameObject ,
						     Vector3.zero , Quaternion.identity ) as GameObject ;
	
			Transform itemT = item.transform;
			itemT.parent = t;
			itemT.localScale = Vector3.one;
			itemT.localPosition = Vector3.zero;
			
			// Each pooled item reports its events to the container object rather than to this
			// list.
			item.SendMessage( "SetEventTrigger" , _objectContain );
			item.SetActive( false );
			
			_itemList.Add( item );
		}
	}

	void SetSortType( SortInfoData _data )
	{
		_sortInfoData = _data;

		SortList();

		StartPosition( 0 );
	}

	void SortList()
	{
		_itemSortList.Clear();

		int maxDataCount = CharDeckSetData.GetMaxSetList();
		for ( int i = 0 ; i < maxDataCount ; ++i )
		{
			CharDeckSetBasic deckSetBasic = CharDeckSetData.GetDeckSetBasicByArray( i );
			if ( deckSetBasic == null) continue;

			// Sort types not listed below keep every non-null set.
			if ( _sortInfoData.GetSortType() == (int)DeckSetSortType.DSST_CHAR_BONUS )
			{
				// The char-bonus filter keeps sets without a union attack value and the union-bonus
				// filter keeps those with one.
				if ( deckSetBasic._unionAttackBubble != 0 ) continue;
			}
			else if ( _sortInfoData.GetSortType() == (int)DeckSetSortType.DSST_UNION_BONUS )
			{
				if ( deckSetBasic._unionAttackBubble == 0 ) continue;
			}
			else if ( _sortInfoData.GetSortType() == (int)DeckSetSortType.DSST_CHAR_COUNT3 )
			{
				int charCount = GetInvenCharCount( deckSetBasic );
				if ( charCount != 3 ) continue;
				 
			}
			else if ( _sortInfoData.GetSortType() == (int)DeckSetSortType.DSST_CHAR_COUNT2 )
			{
				int charCount = GetInvenCharCount( deckSetBasic );
				 
				if ( charCount != 2 ) continue;
			}
			else if ( _sortInfoData.GetSortType() == (int)DeckSetSortType.DSST_CHAR_COUNT1 )
			{
				int charCount = GetInvenCharCount( deckSetBasic );
				// This filter drops only counts above 1, so sets with no owned characters are kept
				// too.
				if ( charCount > 1 ) continue;
			}

			_itemSortList.Add( deckSetBasic );
		}

		// Rows run from 0 down to -(count-1). With 4 sets the range is -3..0, and OnInitializeItem
		// takes the absolute value as the list index.
		_uiWrapContent.minIndex = -( _itemSortList.Count - 1 );
		_uiWrapContent.maxIndex = 0;

		_objectEmptyMessage.SetActive( _itemSortList.Count == 0 );
	
	}



	int GetInvenCharCount( CharDeckSetBasic _charDeckSetBasic )
	{
		int r = 0;
		
		for ( int i = 0 , count = _charDeckSetBasic._charCodeList.Count ; i < count ; ++i )
		{
			// Each entry divided by 10 gives the unique code to look up. For example, 1052 becomes
			// 105, and a result of 0 is skipped as an empty slot.
			int uniqueCode = _charDeckSetBasic._charCodeList[i] / 10;
			
			if ( uniqueCode == 0 ) continue;
			
			CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByUniqueCode( uniqueCode );
			if ( charInvenBasic != null ) { ++r;}
		}
		return r;
	}

	/// <summary>
	/// The position is in rows and is multiplied by the item size to get the panel offset.
	/// </summary>
	void StartPosition( int _position )
	{
		gameObject.SendMessage( "ResetChildPositions" );
		
		if ( _objectPanel ) 
		{
			_objectPanel.SendMessage( "Init" );
			_objectPanel.SendMessage( "SetMovePanel" , ( float )( _position * _uiWrapContent.itemSize ) );

		}
	}

	//--------------
	void OnInitializeItem( GameObject _objectGrid , int _wrapIndex , int _realIndex )
	{
		// Ignored while inactive, so rows that wrap while the list is hidden are not filled.
		if ( gameObject.activeInHierarchy == false ) return;

		int size = _itemSortList.Count;
		int calcIndex = Mathf.Abs( _realIndex );
		
		// Indexes past the filtered list hide the row.
		if ( calcIndex < size  )
		{		
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetCharDeckSetBasic" , _itemSortList[calcIndex] );

		}
		else
		{
			_objectGrid.SetActive( false );
		}
	}

	void OnTooltipPress( int _setCode )
	{
		foreach ( GameObject obj in _itemList )
		{
			if ( obj.activeInHierarchy == false ) continue;
			
			obj.SendMessage( "ShowTooltip" , _setCode );
		}
	}
	
	void OnTooltipRelease()
	{
		// Sends 0 in place of a set code to every active item.
		int setCode = 0;

		foreach ( GameObject obj in _itemList )
		{
			if ( obj.activeInHierarchy == false ) continue;
			
			obj.SendMessage( "ShowTooltip" , setCode );
		}
	}
}
