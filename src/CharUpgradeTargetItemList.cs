/*
 * Keeps the list of characters picked as upgrade targets, each held as a CharGrowthUpRequestData
 * with its own stuff list, and shows them in a UIWrapContent grid that reuses a small pool of
 * prefab items. Initialize brings the data list in line with the incoming target indices and tells
 * the grow inventory which targets were added or dropped. OnSelectItem and AddStuff send stuff
 * picks to the currently selected target. OnRequestUpgrade checks the data and opens a
 * confirmation box, OnMsgOk sends the server request, and OnCompleteUpgradeRequest passes the
 * targets whose stuff list is full to the effect window.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CharUpgradeTargetItemList : MonoBehaviour {

	public GameObject		_objectPanel = null;
	public GameObject		_objectParent = null;
	public GameObject		_objectUpgradeContain = null;
	public GameObject		_objectMainWindow = null;
	public GameObject		_objectGrowInventory = null;
	public GameObject		_objectGrowEffectWindow = null;

	private UIWrapContent	_uiWrapContent = null;
	/// <summary>
	/// Size of the pooled grid item set and the lowest number of rows the wrap content scrolls
	/// over.
	/// </summary>
	private int				_maxGridItem = 5;
	/// <summary>
	/// Inventory index of the target whose stuff list receives AddStuff calls; compared against
	/// SCI.DEFAULT to mean "nothing selected".
	/// </summary>
	private uint			_curSelectInvenIndex = 0;

	/// <summary>
	/// Entries are never removed: a free entry has TargetIndex equal to SCI.DEFAULT and is handed
	/// back by GetGrowthData() before a new one is appended, which is why most loops below skip
	/// DEFAULT entries.
	/// </summary>
	private List<CharGrowthUpRequestData>	_growthUpDataList = new List<CharGrowthUpRequestData>();
	private List<GameObject>				_itemList = new List<GameObject>();

	/// <summary>
	/// Builds the five hidden grid items and hooks the wrap callback; SetItemList returns at once
	/// while no target data exists yet.
	/// </summary>
	private void Awake() {
		_uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>( gameObject );
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		Transform tfParent = transform;

		for (int i = 0; i < _maxGridItem; i++) {
			GameObject goClone = Instantiate( Resources.Load( "Prefabs/CharUpgrade/CharUpgradeTargetGridItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform tf = goClone.transform;
			tf.parent = tfParent;
			tf.localScale = Vector3.one;
			tf.localPosition = Vector3.zero;
			goClone.SetActive( false );
			_itemList.Add( goClone );
		}

		SetItemList();
	}

	/// <summary>
	/// Clears every entry's data but keeps the entries in the list so they can be reused.
	/// </summary>
	private void OnDisable() {
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			_growthUpDataList[ i ].ClearData();
		}
	}

	/// <summary>
	/// Gives up with a message when no target has a full stuff list, and with a shop prompt when
	/// gold falls short. Otherwise it builds the confirmation text. With 3 full targets, the extra
	/// line names the first full one and puts 2 in place of "@".
	/// </summary>
	private void OnRequestUpgrade() {
		int maxStuffCount = GetGrowthDataMaxStuffCount();
		if( maxStuffCount <= 0 ) {
			if( FindObjectManager.instance ) {
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 42 ), null, MsgBoxType.MSG_SHADOW_OK ) );
			}
			return;
		}

		int currency = GetUpgradeCurrency();
		if( currency > UserDataManager.UserData.GetGold() ) {
			if( FindObjectManager.instance != null ) {
				FindObjectManager.instance.SetShopMoveMessageBox( new ShopMoveMessageBoxData( ShopTabType.STY_GOLD ) );
			}
			return;
		}

		System.Text.StringBuilder sb = new System.Text.StringBuilder();

		if( IsSpecialTargetAndStuff() ) {
			sb.Append( LocalTextData.GetLocalText( 2263 ) ).Append( "\n" );
		}

		if ( maxStuffCount > 1 ) {
			CharGrowthUpRequestData resultTargetData = GetFirstMaxStuffGrowthData();
			if( resultTargetData == null ) {
				GameUtil.Log( "OnRequestUpgrade GetFirstMaxStuffGrowthData() is null" );
				return;
			}
			sb.Append( LocalTextData.GetLocalText( 2688 ).Replace( "#", resultTargetData.GetTargetCharName() ).Replace( "@", ( maxStuffCount - 1 ).ToString() ) );
		}
		sb.Append( LocalTextData.GetLocalText( 229 ).Replace( "@", LocalTextData.GetLocalText( 215 ) ) );

		if( FindObjectManager.instance ) {
			// This gameObject is passed as the message box target.
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( sb.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0f, 2179, 1693 ) );
		}
	}

	private void OnMsgOk() {
		// The whole list goes to the server, free entries included, with the cost summed only over
		// full targets.
		WebServerModule.instance.Request( new CharGrowthUpRequest( (int)CharGrowthUpRequestData.UpgradeType.ULT_UNIT, _growthUpDataList, GetUpgradeCurrency(), gameObject, OnCompleteUpgradeRequest ) );
	}

	public void CostMaximumOutMsgBox() {
		if( FindObjectManager.instance ) {
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2066 ), null, MsgBoxType.MSG_SHADOW_OK ) );
		}
	}

	private void OnMsgX() {
	}

	/// <summary>
	/// Runs after the server answers. The result list and the mission count both read the full
	/// targets still held in _growthUpDataList.
	/// </summary>
	private void OnCompleteUpgradeRequest() {
		_objectGrowEffectWindow.SetActive( true );
		_objectGrowEffectWindow.SendMessage( "SetEventTrigger", gameObject );

		List<uint> resultList = new List<uint>();
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			if( _growthUpDataList[ i ].IsMaxUpgradeStuff() ) {
				resultList.Add( _growthUpDataList[ i ].TargetIndex );
			}
		}

		_objectGrowEffectWindow.SendMessage( "SetGrowEffectWindow", new GrowEffectWindowData( GrowEffectWindowData.GrowUpType.GUT_UNIT, resultList ) );

		MissionManager.CompleteMission( MissionType.MT_GROWTH, 0, GetGrowthDataMaxStuffCount() );
	}

	private void OnCompleteGrowEffect() {
		_objectMainWindow.SendMessage( "OnClose" );
	}

	// 외부 호출
	private void Initialize( List<uint> _targetList ) {
		// The grid is rebuilt only once Awake has set _uiWrapContent; if Initialize comes first,
		// Awake's own SetItemList call draws the data.
		SetDataList( _targetList );
		if( _uiWrapContent != null ) {
			SetItemList();
		}
	}

	/// <summary>
	/// Pass one frees entries whose target is not in the new list, unselecting their stuff and
	/// target in the inventory. Pass two gives each new index an entry. Example: held {5,7} and new
	/// {7,9}: 5 is freed, 7 keeps its stuff, and 9 takes a free or new entry.
	/// </summary>
	private void SetDataList( List<uint> _targetList ) {
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			if( _targetList.Contains( _growthUpDataList[ i ].TargetIndex ) ) continue;
			for( int j = 0, J_max = _growthUpDataList[ i ]._stuffList.Count; j < J_max; j++ ) {
				_objectGrowInventory.SendMessage("OnUnSelect", _growthUpDataList[ i ]._stuffList[ j ]);
			}
			_objectGrowInventory.SendMessage("OnUnSelect", _growthUpDataList[ i ].TargetIndex);
			_growthUpDataList[ i ].ClearData();
		}
		for( int i = 0, max = _targetList.Count; i < max; i++ ) {
			bool isExist = false;
			uint invenIndex = _targetList[ i ];
			for( int j = 0, J_max = _growthUpDataList.Count; j < J_max; j++ ) {
				if( _growthUpDataList[ j ].TargetIndex == invenIndex ) {
					isExist = true;
					break;
				}
			}
			if( isExist == false ) {
				CharGrowthUpRequestData growthData = GetGrowthData();
				growthData.ClearData();
				growthData.TargetIndex = invenIndex;
				_objectGrowInventory.SendMessage("OnAddGrowTarget", growthData.TargetIndex );
			}
		}

		// Sorts by GetListSortValue from high to low, because y is compared to x.
		_growthUpDataList.Sort((x, y) => y.GetListSortValue().CompareTo( x.GetListSortValue() ));

		SetReadyCount();
		SetCurrencyButton();
	}

	/// <summary>
	/// With no argument it finds a free entry. If nothing matches, a fresh entry is appended and
	/// returned, whatever index was asked for.
	/// </summary>
	private CharGrowthUpRequestData GetGrowthData( uint _targetIndex = (uint)CharGrowthUpRequestData.SCI.DEFAULT ) {
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == _targetIndex ) {
				return _growthUpDataList[ i ];
			}
		}
		_growthUpDataList.Add( new CharGrowthUpRequestData() );
		return _growthUpDataList[ _growthUpDataList.Count - 1 ];
	}

	/// <summary>
	/// Returns the first full target in the current sort order, or null if there is none.
	/// </summary>
	private CharGrowthUpRequestData GetFirstMaxStuffGrowthData() {
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			if( _growthUpDataList[ i ].IsMaxUpgradeStuff() ) {
				return _growthUpDataList[ i ];
			}
		}
		return null;
	}

	/// <summary>
	/// True as soon as any real target is special itself or has special stuff.
	/// </summary>
	private bool IsSpecialTargetAndStuff() {
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			if( _growthUpDataList[ i ].IsSpecialTarget() ) {
				return true;
			}
			if( _growthUpDataList[ i ].IsSpecialStuff() ) {
				return true;
			}
		}
		return false;
	}

	private void RequestStuffList( GameObject _objectTargetSelectWindow ) {
		_objectTargetSelectWindow.SendMessage( "SetStuffList", _growthUpDataList );
	}

	/// <summary>
	/// minIndex is negative and maxIndex is 0, so _realIndex runs 0, -1, -2 and so on, and Abs
	/// turns -2 into row 2. Rows past the number of real targets are hidden.
	/// </summary>
	private void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex ) {
		if( !gameObject.activeInHierarchy )	return;
		int index = Mathf.Abs( _realIndex );
		if( index < GetGrowthDataCount() ) {
			_objectGrid.SetActive( true );
			_objectGrid.SendMessage( "SetItemList", _objectParent );
			_objectGrid.SendMessage( "SetGrowInventory", _objectGrowInventory );
			_objectGrid.SendMessage( "SetData", _growthUpDataList[ index ] );
			_objectGrid.SendMessage( "SelectItem", _curSelectInvenIndex );
		}
		else {
			_objectGrid.SetActive( false );
		}
	}

	private void SetItemList() {
		// Nothing to show before any target exists; SetSelectInvenIndex would also fail on an
		// empty list.
		if( _growthUpDataList == null || _growthUpDataList.Count == 0 ) return;
		SetSelectInvenIndex();

		gameObject.SendMessage( "ResetChildPositions" );
		_objectPanel.SendMessage( "Init" );

		// The scroll range covers at least the pool size: 3 targets give -5, and 8 targets give
		// -8.
		_uiWrapContent.minIndex = -Mathf.Max( GetGrowthDataCount(), _maxGridItem );
		_uiWrapContent.maxIndex = 0;

		_objectGrowInventory.SendMessage( "UpdateEvolutionGridItem", _curSelectInvenIndex );
	}

	/// <summary>
	/// Keeps the current selection while it is still in the list; otherwise it falls back to the
	/// first entry after sorting.
	/// </summary>
	private void SetSelectInvenIndex() {
		if( _curSelectInvenIndex != (uint)CharGrowthUpRequestData.SCI.DEFAULT ) {
			for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
				if( _growthUpDataList[ i ].TargetIndex == _curSelectInvenIndex ) {
					return;
				}
			}
		}
		_curSelectInvenIndex = _growthUpDataList[ 0 ].TargetIndex;
	}

	/// <summary>
	/// Switching away from a target whose stuff list is not full gives that partial stuff back to
	/// the inventory and clears it. Only full lists stay when the selection moves.
	/// </summary>
	private void OnSelectItem( uint _invenIndex ) {
		if( _curSelectInvenIndex == _invenIndex ) {
			return;
		}
		if( _invenIndex != (uint)CharGrowthUpRequestData.SCI.DEFAULT ) {
			CharGrowthUpRequestData growthData = GetGrowthData( _curSelectInvenIndex );
			if( growthData.IsMaxUpgradeStuff() == false ) {
				for( int i = 0, max = growthData._stuffList.Count; i < max; i++ ) {
					_objectGrowInventory.SendMessage( "OnUnSelect", growthData._stuffList[ i ] );
				}
				growthData._stuffList.Clear();
				_objectUpgradeContain.SendMessage( "SetReadyText", GetUpgradeReadyCount() );
			}

			_curSelectInvenIndex = _invenIndex;

			_objectGrowInventory.SendMessage( "UpdateEvolutionGridItem", _curSelectInvenIndex );
			_uiWrapContent.UpdateAllItem();
		}
		else {
			// The DEFAULT index cannot be selected; the selection stays as it was.
			GameUtil.Log( "CharUpgradeTargetItemList - OnSelectItem InvenIndex is Zero" );
		}
	}

	/// <summary>
	/// On success the grid refreshes at once, but the ready count and the cost are only updated
	/// when this stuff fills the list. A refused stuff is unselected in the inventory.
	/// </summary>
	private void AddStuff( uint _invenIndex ) {
		CharGrowthUpRequestData growthData = GetGrowthData( _curSelectInvenIndex );
		if( growthData.AddUpgradeStuff( _invenIndex ) ) { // 다른 스터프를 등록함.
			_uiWrapContent.UpdateAllItem();
			_objectGrowInventory.SendMessage( "UpdateEvolutionGridItem", _curSelectInvenIndex );
			if( growthData.IsMaxUpgradeStuff() ) {
				SetReadyCount();
				SetCurrencyButton();
			}
			return;
		}
		_objectGrowInventory.SendMessage( "OnUnSelect", _invenIndex );  // 수동 선택에서 발생하는 SendMessage 역할
	}

	private void OnSelectStuffCharInfoByInvenIndex(uint _uIndex) {
		_objectMainWindow.SendMessage( "ShowCharViewer", _uIndex );
	}

	// 슬롯 다 찼는지 텍스트에 표시
	private void SetReadyCount() {
		_objectUpgradeContain.SendMessage( "SetReadyText", GetUpgradeReadyCount() );
	}

	// 강화하기 버튼 옆에 비용 표시
	private void SetCurrencyButton() {
		_objectUpgradeContain.SendMessage( "SetUpgradeButton", GetUpgradeCurrency() );
	}

	/// <summary>
	/// Counts real targets, which is the number of rows the grid shows.
	/// </summary>
	private int GetGrowthDataCount() {
		int count = 0;
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex != (uint)CharGrowthUpRequestData.SCI.DEFAULT ) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Counts real targets whose stuff list is full; OnRequestUpgrade and the mission progress use
	/// this number.
	/// </summary>
	private int GetGrowthDataMaxStuffCount() {
		int count = 0;
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			if( _growthUpDataList[ i ].IsMaxUpgradeStuff() == false ) continue;
			count++;
		}
		return count;
	}

	/// <summary>
	/// Unlike the other counters, this one does not skip free entries.
	/// </summary>
	private int GetUpgradeReadyCount() {
		int count = 0;
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].IsMaxUpgradeStuff() ) {
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Sums the cost of full real targets only, so partly filled targets add nothing.
	/// </summary>
	private int GetUpgradeCurrency() {
		int currency = 0;
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			if( _growthUpDataList[ i ].IsMaxUpgradeStuff() == false ) continue;
			currency += _growthUpDataList[ i ].GetUpgradeCurrency();
		}
		return currency;
	}

	/// <summary>
	/// Resets the scroll, shows the loading circle and restarts the coroutine by name, so a running
	/// auto-select is stopped before a new one begins.
	/// </summary>
	private void AllAutoSelect() {
		gameObject.SendMessage( "ResetChildPositions" );
		_objectPanel.SendMessage( "Init" );
		GameUtil.ActiveLoadingCircle( true );
		StopCoroutine( "StartAutoSelect" );
		StartCoroutine( "StartAutoSelect" );
	}

	/// <summary>
	/// For each real target, asks every active grid item to auto-select for that target, then waits
	/// 0.3 seconds so the grid can catch up.
	/// </summary>
	private IEnumerator StartAutoSelect() {
		int tagertItemCount = 0;
		for( int i = 0, max = _growthUpDataList.Count; i < max; i++ ) {
			if( _growthUpDataList[ i ].TargetIndex == (uint)CharGrowthUpRequestData.SCI.DEFAULT ) continue;
			for( int j = 0, J_max = _itemList.Count; j < J_max; j++ ) {
				// Once the target position passes the pool size, the panel scrolls to i times the
				// item size so the row in use comes into view.
				if( i >= _itemList.Count ) {
					_objectPanel.SendMessage( "SetMovePanelLastPosition", (float)( i * _uiWrapContent.itemSize ) );
				}
				if( !_itemList[ j ].activeInHierarchy ) continue;
				_itemList[ j ].SendMessage( "SetAllAutoSelect", _growthUpDataList[ i ].TargetIndex );
			}
			tagertItemCount++;
			yield return new WaitForSeconds( 0.3f );
		}
		// After the loop the panel scrolls to the end when the target count reaches the pool size
		// minus one, and the loading circle is then hidden.
		if( tagertItemCount >= _itemList.Count - 1 ) {
			_objectPanel.SendMessage( "SetMovePanelLastPosition", (float)( tagertItemCount * _uiWrapContent.itemSize ) );
		}
		GameUtil.ActiveLoadingCircle( false );
	}
}
