/*
 * Fills a recycled wrap list with battle reward entries. Awake builds seven hidden cells from a
 * prefab and hooks OnInitializeItem into the wrap content. SortList copies a dictionary's values
 * into a list, sets a negative index range and resets the scroll. The wrap content then calls
 * OnInitializeItem to bind each visible cell.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackgroundBattleRewardGrid : MonoBehaviour
{
	public GameObject			_objectPanel;

	private UIWrapContent		_uiWrapContent;
	private int					_maxGridItem			= 7;
	private List<BattleRewardBasic>	_itemList			= new List<BattleRewardBasic>();

	private void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform cellTransform = gameObject.transform;
		for( int i=0; i<_maxGridItem; ++i )
		{
			GameObject cell = Instantiate( Resources.Load("Prefabs/BattleRepeatGUI/BattleRepeatGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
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
		// The order follows the dictionary's enumeration, and nothing here sorts by key.
		foreach( KeyValuePair<long, BattleRewardBasic> pair in _repeatResultList )
		{
			_itemList.Add( pair.Value );
		}
		
		// With 3 items the range is -3 to 0. In OnInitializeItem, Mathf.Abs maps realIndex 0, -1
		// and -2 to items 0 to 2, and -3 hides its cell.
		_uiWrapContent.minIndex = -_itemList.Count;
		_uiWrapContent.maxIndex = 0;
		StartPosition(0);
	}

	private void StartPosition( int _position )
	{
		// The wrap content on this object re-lays its cells before the panel is re-initialised and
		// moved by position × itemSize, which is 0 when called from SortList.
		gameObject.SendMessage( "ResetChildPositions" );
		if( (bool)_objectPanel )
		{
			_objectPanel.SendMessage( "Init" );
			_objectPanel.SendMessage( "SetMovePanel", (float)(_position*_uiWrapContent.itemSize) );
		}
	}

	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		// While inactive, cells keep whatever they showed last.
		if( gameObject.activeInHierarchy == false )
		{
			return;
		}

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
