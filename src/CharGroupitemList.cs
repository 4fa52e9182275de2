/*
 * Fills the selected group's character grid with five characters per row widget.
 * InitializeGroupList takes the group's _charGroupList and sets the UIWrapContent range by row
 * count. OnInitializeItem fills the five slots of each recycled row, starting at the row index
 * times five, and gives each filled slot _ownerWindow as its click target.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharGroupitemList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

	private UIWrapContent _uiWrapContent;

	/// <summary>
	/// Only three row widgets exist, and UIWrapContent recycles them as the list scrolls.
	/// </summary>
	private int _maxGridItem = 3;
	private int _currentSelect;

	private int _itemInMaxItem = 5; // item x5 ( item per x )
	private int _viewMaxGridItem = 10; // fixPosition End

	private List<CharGroup> _createList;

	void Awake()
	{
		_uiWrapContent = this.gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform _trans = this.transform;
		for( int i = 0 ; i < _maxGridItem ; ++i )
		{
			GameObject _object = Instantiate( Resources.Load( "Prefabs/CharGroup/CharGroupItemx5" , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity )as GameObject;
			// The _i suffix tells the three instances apart by name.
			_object.name = _object.name +  "_" + i.ToString();
			Transform _newTrans = _object.transform;
			_newTrans.parent = _trans;
			_newTrans.localScale = Vector3.one;
			_newTrans.localPosition = Vector3.zero;
		}

	}

	private void InitializeGroupList ( int _groupType )
	{
		_currentSelect = _groupType;

		CharGroupBasic _match = CharGroupData.GetCharGroupbasicList().Find( delegate(CharGroupBasic r){ return r._groupIndex == _currentSelect; } );
		if( _match != null )
		{
			_createList = _match._charGroupList;
		}
		else
		{
			if( FindObjectManager.instance != null )
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( "CharGroupitemList _groupType is none" , this.gameObject , MsgBoxType.MSG_TIMECLOSE , 1.0f , MsgCommandType.MCT_NONE , string.Empty , string.Empty , "GUI1*textbar_char1" ) );
			}
			GameUtil.LogWarning( "_groupType is none" );
			// An unknown group becomes an empty list, so every slot shows as empty.
			_createList = new List<CharGroup>();
		}

		// The row count is rounded up. For example, 12 characters give (12+4)/5 = 3, so real
		// indices run 0 to -3; row -3 starts at slot 15, past the end, and shows only empty slots.
		int _widgetLimit = ( _createList.Count + ( _itemInMaxItem -1 ) ) / _itemInMaxItem;

		_uiWrapContent.minIndex = - (_widgetLimit);
		_uiWrapContent.maxIndex = 0; 

		StartPosition( 0 );
	}

	private void StartPosition( int _position )
	{
		this.gameObject.SendMessage( "ResetChildPositions" );

		if( _objectPanel )
		{
			_objectPanel.SendMessage( "Init" );
			_objectPanel.SendMessage( "SetMovePanel" , (float)( _position * _uiWrapContent.itemSize ) );
		}
	}

	private void OnInitializeItem( GameObject _objectGrid , int _wrapIndex , int _realIndex )
	{
		if( !this.gameObject.activeInHierarchy )
		{
			return;
		}
		
		// For example, a row with real index -2 starts at entry 10 and covers entries 10 to 14.
		int _AbsIndex = Mathf.Abs( _realIndex ) * _itemInMaxItem;
		int _Max = _createList.Count;

		GridItemListOut _gridItemList = GameUtil.GetSafeComponent<GridItemListOut>( _objectGrid );
		for( int i = 0 ; i < _gridItemList.GetCount() ; ++i )
		{
			GameObject _object = _gridItemList.GetItem( i );
			if( _object == null )
			{
				// A missing slot does not advance _AbsIndex, so the next slot takes its entry.
				continue;
			}
			
			_object.SetActive( true );
			if( _AbsIndex < _Max )
			{
				_object.SendMessage( "SetCharGroupItem" , _createList[ _AbsIndex ] );
				_object.SendMessage( "SetEventTrigger" , _ownerWindow );
			}
			else
			{
				_object.SendMessage( "EmptyCharGroupItem" );
			}
			
			// With five or fewer characters, slots from index 10 on are hidden. For 3 characters,
			// row 0 shows 3 filled and 2 empty slots, row 1 shows 5 empty slots, and row 2 is
			// hidden.
			if( _Max <= _itemInMaxItem && ( _AbsIndex >= _viewMaxGridItem ) )
			{
				_object.SetActive( false );
			}
			_AbsIndex++;
		}
	}
}
