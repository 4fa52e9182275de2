/*
 * Fills a wrapped, scrolling list with the rewards collected so far in repeat battles. Awake
 * creates seven pooled row objects under this object, and the NGUI UIWrapContent recycles them as
 * the list scrolls. Each time the object is enabled, the reward dictionary is copied into a list,
 * the scroll range is set, and the view is reset to the top. OnInitializeItem then passes each
 * visible row its reward by SendMessage, or hides the row when it is past the end of the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleRepeatGrid : MonoBehaviour
{
	#region EDITOR_VARIABLE
	public GameObject	_objectPanel;
	public GameObject	_objectEmpty;
	#endregion

	#region VARIABLE
	private UIWrapContent					_uiWrapContent;
	/// <summary>
	/// Size of the row pool; the wrap content reuses these rows, so this count does not limit how
	/// many rewards the list can hold.
	/// </summary>
	private int								_maxGridItem	= 7;
	private List< BattleRewardBasic >		_itemList		= new List< BattleRewardBasic >();
	#endregion

	#region UNITY_DEFAULT_FUNCTION
	private void Awake()
	{
		_uiWrapContent				= gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem	= OnInitializeItem;

		Transform			_parent	= gameObject.transform;
		for( int index = 0 ; index < _maxGridItem ; ++index )
		{
			GameObject		_tempObject		= UnityEngine.Object.Instantiate( Resources.Load( "Prefabs/BattleRepeatGUI/BattleRepeatGridItem" , typeof( GameObject ) ) as GameObject , Vector3.zero , Quaternion.identity );
			Transform		_tempTransform	= _tempObject.transform;
			// The parent is set before the local scale and position so that both are relative to
			// the grid.
			_tempTransform.parent			= _parent;
			_tempTransform.localScale		= Vector3.one;
			_tempTransform.localPosition	= Vector3.zero;

			_tempObject.SetActive( false );
		}
	}
	private void OnEnable()
	{
		SortList();
	}
	#endregion

	#region CUSTOM_FUNCTION
	private void SortList()
	{
		// Init
		Dictionary< long , BattleRewardBasic >		_rewardList	= BattleRepeatManager.GetRepeatResultList();

		// SetList
		_itemList.Clear();
		// Values are copied in the dictionary's enumeration order, with no reordering.
		foreach( var item in _rewardList )
		{
			_itemList.Add( item.Value );
		}

		// Position
		_objectEmpty.SetActive( _itemList.Count == 0 );
		// Indices run from 0 down to -count, so Mathf.Abs in OnInitializeItem turns them into list
		// positions; with 3 items, -3 maps to index 3 and that row is hidden.
		_uiWrapContent.minIndex	= -_itemList.Count;
		_uiWrapContent.maxIndex	= 0;
		StartPosition( 0 );
	}
	private void StartPosition( int _position )
	{
		gameObject.SendMessage( "ResetChildPositions" );

		if( _objectPanel )
		{
			_objectPanel.SendMessage( "Init" );
			_objectPanel.SendMessage( "SetMovePanel" , ( float )( _position * _uiWrapContent.itemSize )  );
		}
	}
	#endregion

	#region UIWRAPCONTENT_FUNCTION
	private void OnInitializeItem( GameObject _objectGrid , int _wrapIndex , int _realIndex )
	{
		// Skips row updates that the wrap content fires while the grid is inactive.
		if( gameObject.activeInHierarchy == false )
		{
			return;
		}

		int		_itemIndex	= Mathf.Abs( _realIndex );
		if( _itemIndex < _itemList.Count )
		{
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetRepeatRewardItem" , _itemList[_itemIndex] );
		}
		else
		{
			_objectGrid.SetActive( false );
		}
	}
	#endregion
}
