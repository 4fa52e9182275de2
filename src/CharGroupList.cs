/*
 * Builds the scrolling list of group titles. Awake creates one title item per group and registers
 * OnInitializeItem with UIWrapContent, which fills each item from _createList using the absolute
 * value of its real index. InitializeGroupList sets the selected group and the scroll range. A
 * click on an item comes back as SelectGroupItem, which repaints every item and forwards the group
 * to _ownerWindow.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharGroupList : MonoBehaviour
{
	public GameObject _objectPanel;
	public GameObject _ownerWindow;

	private UIWrapContent _uiWrapContent;

	/// <summary>
	/// Awake replaces this default of 11 with the group count.
	/// </summary>
	private int _maxGridItem = 11;
	private int _currentSelect = 1;

	private List<CharGroupBasic> _createList;

	void Awake()
	{
		_uiWrapContent = this.gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		if( _createList == null )
		{
			_createList = CharGroupData.GetCharGroupbasicList();
		}
		// This reads _createList[0], so Awake needs at least one group.
		if( _createList[0] != null )
		{
			_currentSelect = _createList[0]._groupIndex;
		}

		_maxGridItem = _createList.Count;

		Transform _trans = this.transform;
		for( int i = 0 ; i < _maxGridItem ; ++i )
		{
			GameObject _object = Instantiate( Resources.Load( "Prefabs/CharGroup/CharGroupGridItem" , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity )as GameObject;
			Transform _newTrans = _object.transform;
			_newTrans.parent = _trans;
			_newTrans.localScale = Vector3.one;
			_newTrans.localPosition = Vector3.zero;
			// Makes this object the item's click target, so the item's OnClickGroup reaches
			// SelectGroupItem.
			_object.SendMessage( "SetEventTrigger" , this.gameObject );
		}

	}

	private void InitializeGroupList ( int _groupType )
	{
		_currentSelect = _groupType;

		if( _createList == null )
		{
			_createList = CharGroupData.GetCharGroupbasicList();
		}

		
		// A group type of 0 falls back to the first group.
		if( _currentSelect == 0 )
		{
			_currentSelect = _createList[0]._groupIndex;
		}

		
		// Real indices run from 0 down to -(Count-1). With 4 groups that is -3..0, which
		// OnInitializeItem maps to list positions 0..3.
		_uiWrapContent.minIndex = -( _createList.Count - 1); 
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

	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( !this.gameObject.activeInHierarchy )
		{
			return;
		}

		// A real index outside the list hides the item instead of reading past the end.
		int _AbsIndex = Mathf.Abs( _realIndex );
		int _Max = _createList.Count;
		
		if( _AbsIndex < _Max )
		{
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetGroupBasic" , _createList[ _AbsIndex ] );
			_objectGrid.SendMessage( "OnSelectGroupIndex" , _currentSelect );
		}
		else
		{
			_objectGrid.SetActive( false );
		}
	}

	private void SelectGroupItem ( int _selectGroupCode )
	{
		_currentSelect = _selectGroupCode;
		
		_uiWrapContent.UpdateAllItem();
		
		_ownerWindow.SendMessage( "SelectGroupType" , _currentSelect );
	}


}
