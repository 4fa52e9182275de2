/*
 * Fills a recycled wrap list with battle reward entries using nine cells from a simpler prefab.
 * Awake creates the hidden cells and hooks OnInitializeItem into the wrap content. SortList copies
 * the dictionary's values in enumeration order and resets the scroll to position 0. The index
 * range runs upward from zero, so each real index selects a list entry directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundBattleRewardSimpleGrid : MonoBehaviour
{
	public GameObject			_objectPanel;
	
	private UIWrapContent		_uiWrapContent;
	private int					_maxGridItem			= 9;
	private List<BattleRewardBasic>	_itemList			= new List<BattleRewardBasic>();
	
	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		
		Transform cellTransform = gameObject.transform;
		for( int i=0; i<_maxGridItem; ++i )
		{
            GameObject cell = Instantiate(Resources.Load("Prefabs/BattleRepeatGUI/BattleRepeatSimpleGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
			Transform cellItemTransform	= cell.transform;
			cellItemTransform.parent	= cellTransform;
			cellItemTransform.localScale= Vector3.one;
            cellItemTransform.localPosition = Vector3.zero;
			cell.SetActive(false);
		}
	}

	private void SortList( Dictionary<long, BattleRewardBasic> _repeatResultList )
	{
		_itemList.Clear();
		foreach( KeyValuePair<long, BattleRewardBasic> pair in _repeatResultList )
		{
			_itemList.Add( pair.Value );
		}
		
		// With 3 items the range is 0 to 2. With an empty list, maxIndex becomes -1.
		_uiWrapContent.minIndex = 0;
		_uiWrapContent.maxIndex = _itemList.Count-1;
		StartPosition(0);
	}
	
	private void StartPosition( int _position )
	{
		gameObject.SendMessage( "ResetChildPositions" );
		if( (bool)_objectPanel )
		{
			_objectPanel.SendMessage( "Init" );
			// SetMovePanel receives position × itemSize, which is 0 when called from SortList.
			_objectPanel.SendMessage( "SetMovePanel", (float)(_position*_uiWrapContent.itemSize) );
		}
	}
	
	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( gameObject.activeInHierarchy == false )
		{
			return;
		}
		
		// Mathf.Abs leaves these non-negative indices unchanged. Any index at or past the item
		// count hides the cell.
		int index = Mathf.Abs(_realIndex);
		if( index < _itemList.Count )
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage( "SetRepeatRewardItem", _itemList[ index ] );
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}
}
