/*
 * Fills a wrapped scroll list of battle history rows from BattleHistoryManager. Awake pools
 * _maxGridItem row objects and registers OnInitializeItem with UIWrapContent, which assigns rows
 * as the list scrolls. Initialize is sent by a container with the chosen filter, loads and sorts
 * the records and resets the scroll range. The list also relays row events: opening the detail
 * window and showing a player's info card.
 */
using UnityEngine;
using System.Collections.Generic;

public class ArenaBattleHistoryItemList : MonoBehaviour 
{
	public ArenaBattleHistoryType	_battleHistoryType = ArenaBattleHistoryType.ABHT_ARENA;
	public GameObject				_objectPanel;
	public GameObject				_objectEmptyMessage;
	public GameObject				_objectHistoryDetailInfoWindow;
	public UILabel					_labelComent;


	private int				_selectTabType;
	private int 			_maxGridItem = 5;
	private UIPanel			_uiPanel;
	private UIWrapContent	_uiWrapContent;
	private List<ArenaBattleHistoryBasic>	_historyList;
	private List<GameObject>				_itemList = new List<GameObject>();

	private void OnHistoryInfo( ArenaBattleHistoryBasic _historyBasic )
	{
		_objectHistoryDetailInfoWindow.SetActive( true );
		// The tab type is sent before the data because the detail window builds its title from it.
		_objectHistoryDetailInfoWindow.SendMessage( "SetTabType", _selectTabType );
		_objectHistoryDetailInfoWindow.SendMessage( "SetData", _historyBasic );
	}

	private void OnUserInfo( uint _ownerIndex )
	{
		// The info-card request is sent to this same object and is handled by another component on
		// it.
		gameObject.SendMessage( "ShowPlayerInfoCard", _ownerIndex );
	}

#region [ Unity Override ]

	void Awake()
	{
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>( gameObject );
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform transformItmeParent = transform;

		for( int i = 0; i < _maxGridItem; ++i )
		{
			GameObject arenaBattleHistoryItem = Instantiate( Resources.Load( "Prefabs/BattleHistory/ArenaBattleHistoryGridItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform transformItem = arenaBattleHistoryItem.transform;

			transformItem.parent = transformItmeParent;
			transformItem.localScale = Vector3.one;
			transformItem.localPosition = Vector3.zero;
			// Each pooled row reports its clicks back to this object.
			arenaBattleHistoryItem.SendMessage( "SetEventTrigger", gameObject );
			arenaBattleHistoryItem.SetActive( false );
			_itemList.Add( arenaBattleHistoryItem );
		}
	}

	/// <summary>
	/// Hides the empty-list message if it is showing; containers send this before a new request,
	/// and OnDisable calls it.
	/// </summary>
	void SetEmpty()
	{
		if( true == _objectEmptyMessage.activeInHierarchy )
		{
			_objectEmptyMessage.SetActive( false );
		}
	}

	void OnDisable()
	{
		SetEmpty();
	}
	#endregion

#region [ EventMessage ]

	private void Initialize( int _tabType )
	{
		_selectTabType = _tabType;
		
		_historyList = BattleHistoryManager.GetArenaHistoryBasicList( (int)_battleHistoryType, _tabType );
		// A tab of -1 is read as 0 only when choosing the comment text, local text 498 + tab.
		// _selectTabType keeps the -1 for the rows' titles.
		_tabType = _tabType != -1 ? _tabType : 0;
		_labelComent.text = LocalTextData.GetLocalText( 498 + _tabType );

		// With no list loaded, the empty message shows and every pooled row is hidden.
		if( null == _historyList )
		{
			_objectEmptyMessage.SetActive( true );

			for( int i = 0, count = _itemList.Count; i < count; ++i )
			{
				_itemList[i].SetActive( false );
			}

			return;
		}

		if( ArenaBattleHistoryType.ABHT_ARENA == _battleHistoryType )
		{
			// Arena records are ordered by blue rating, highest first.
			_historyList.Sort
			(
				delegate( ArenaBattleHistoryBasic x, ArenaBattleHistoryBasic y )
				{
					return y.BlueRating.CompareTo( x.BlueRating );
				}
			);
		}
	
		if( null != _uiWrapContent )
		{
			// The scroll range runs from -Count up to 0, so real indices are zero or negative and
			// OnInitializeItem takes their absolute value. With 3 records, indices 0, -1 and -2
			// map to records 0, 1 and 2, while -3 gives 3, which is out of range, so that row is
			// hidden.
			_uiWrapContent.minIndex = -_historyList.Count;
			_uiWrapContent.maxIndex = 0;		

			gameObject.SendMessage( "ResetChildPositions" );
			
			if( true == _objectPanel )
			{
				if( null == _uiPanel )
				{
					_uiPanel = GameUtil.GetSafeComponent<UIPanel>( _objectPanel );	
				}

				_objectPanel.SendMessage( "Init" );
				_uiWrapContent.UpdateAllItem();
			}
		}

		_objectEmptyMessage.SetActive( _historyList.Count == 0 );
	}
	
	void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		// Rows are not filled while the list is inactive or before any list has been loaded.
		if( false == gameObject.activeInHierarchy )
		{
			return;
		}

		if( null == _historyList )
		{
			return;	
		}

		int realIndex = Mathf.Abs( _realIndex );
		int max = _historyList.Count;
		
		if( realIndex < max )
		{
			_objectGrid.SetActive( true );
			// The display index is one-based: record 0 shows as 1.
			_historyList[ realIndex ].UIDisplayIndex = realIndex + 1;
			_objectGrid.SendMessage( "SetTabType", _selectTabType );
			_objectGrid.SendMessage( "SetData", _historyList[ realIndex ] );
		}
		else
		{
			_objectGrid.SetActive( false );
		}
	}

#endregion
}
