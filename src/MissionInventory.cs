/*
 * Runs a recycled scrolling list of missions for one category through UIWrapContent. Awake creates
 * a fixed set of grid rows and makes this object their event target. InitializeInventory loads the
 * filtered missions for the category, sorts them and resets the scroll. UIWrapContent then calls
 * OnInitializeItem to fill each row by its real index. Rows send reward, quick-move and
 * reward-icon clicks back here. A reward claim sends a server request, marks the mission locally
 * and rebuilds the list.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class MissionInventory : MonoBehaviour {

	public GameObject _objectPanel;
	public GameObject _objectMissionWindow;
	public GameObject _objectEmpty;

	private UIWrapContent _uiWrapContent;
	private int _currentCategory;
	private List< MissionInvenBasic > _itemSortList = new List< MissionInvenBasic >();
	/// <summary>
	/// Number of row instances created in Awake. It is also the smallest scroll range SortItemList
	/// sets.
	/// </summary>
	private int _maxGridItem = 6;
	void Awake() {																				// 미션 아이템 Grid 생성
		_uiWrapContent = gameObject.GetComponent< UIWrapContent >();
		// UIWrapContent calls OnInitializeItem whenever it assigns a real index to a row.
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform mainTransform = gameObject.transform;											
		for( int i = 0; i < _maxGridItem; i++ ) {
			GameObject gridItem = Instantiate( Resources.Load( "Prefabs/MissionGUI/MissionGridItem", typeof( GameObject ) ), Vector3.zero, Quaternion.identity ) as GameObject;
			Transform childItem = gridItem.transform;
			childItem.parent = mainTransform;
			childItem.localScale = Vector3.one;
			childItem.localPosition = Vector3.zero;

			// A row is briefly activated so SendMessage can reach it, since Unity does not deliver
			// messages to inactive objects. It is then hidden until OnInitializeItem shows it.
			gridItem.SetActive( true );															// 각종 Object 초기화
			gridItem.SendMessage( "SetEventTrigger", gameObject );
			gridItem.SetActive( false );
		}
	}

	void InitializeInventory( int _category ) {													// 초기화 함수
		StopAllCoroutines();
		_currentCategory = _category;
		_objectMissionWindow.SendMessage( "SetWindow", _category );

		// Only category 0 reports this mission progress, with the count of daily missions whose
		// rewards have been collected.
		if( _category == 0 ) {
			MissionManager.CompleteMission( 52, 0, MissionManager.GetOneDayMissionCountByState( MissionInvenState.MIS_GOTREWARD ) );
		}

		UpdateMissionInvenList();
		SortItemList();
		StartPosition( 0 );
	}

	void SortItemList() {				
		_objectEmpty.SetActive( _itemSortList.Count == 0 );
		if( _itemSortList.Count > 0 ) {
			// Sorts by descending sort point, so the highest point is shown first.
			_itemSortList.Sort( delegate( MissionInvenBasic x, MissionInvenBasic y ) {
				return y.GetSortPoint().CompareTo( x.GetSortPoint() );
			} );
			// Real indices run from 0 down to minIndex, covering at least six rows. With 10
			// missions the range is -9 to 0. With 3 missions it is -5 to 0, and rows past the list
			// are blanked.
			_uiWrapContent.minIndex = -( Mathf.Max( _maxGridItem, _itemSortList.Count ) - 1 );
			_uiWrapContent.maxIndex = 0;
		} else {
			_uiWrapContent.minIndex = 0;
			_uiWrapContent.maxIndex = 0;
		}
	}

	void StartPosition( int _position ) {	// 패널을 포지션으로 이동
		gameObject.SendMessage( "ResetChildPositions" );
		if( _objectPanel ) {
			_objectPanel.SendMessage( "Init" );
			// The scroll offset is the position times the row size. InitializeInventory always
			// passes 0, which is the top.
			_objectPanel.SendMessage( "SetMovePanel", (float)( _position * _uiWrapContent.itemSize ) );
		}
	}

	void OnInitializeItem( GameObject _objectGrid, int _wrapIndex, int _realIndex ) {			
		// Row callbacks are ignored while this list is not active in the hierarchy.
		if( !gameObject.activeInHierarchy ) {
			return;
		}
		if( _itemSortList.Count == 0 ) {
			_objectGrid.SetActive( false );
		} else {
			_objectGrid.SetActive( true );
			int countItemSortList = _itemSortList.Count;
			// Real indices are 0 or negative, so their absolute value is the list position. For
			// example, -2 shows the third mission, and any index past the end gets an empty row.
			int absRealIndex = Mathf.Abs( _realIndex );
			if( absRealIndex < countItemSortList ) {
				_objectGrid.SendMessage( "CreateInvenBasic", _itemSortList[ absRealIndex ] );
			} else {
				_objectGrid.SendMessage( "NoneInvenBasic" );
			}
		}
	}

	void OnRewardItem( MissionInvenBasic _basic ) {
		// Missions with inventory index 0 or still waiting to be inserted cannot be claimed.
		if( _basic.GetMissionInvenIndex() == 0 || _basic.IsInsertWaitBasic() ) {
			GameUtil.Log( "OnRewardItem None Index" );
			return;
		}
		// The mission is marked as rewarded right after the request is sent, without waiting for
		// the reply. In the daily category it is also dropped from the list before the rebuild.
		WebServerModule.instance.Request( new MissionRewardRequest( _basic.GetMissionInvenIndex(), null, OnCompletRewardRequest ) );
		_basic.ReceiveReward();

		if( _currentCategory == 0 ) {		// 일일 미션인 경우
			_itemSortList.Remove( _basic );
		}

		UpdateMissionInven();
	}

	void OnCompletRewardRequest() {																// 보상 리퀘스트 후 할일
		// When the reply arrives, the list is rebuilt only while the category still has cleared
		// missions. The window is notified in every case.
		if( MissionManager.GetClearCount( _currentCategory ) > 0 ) {
			UpdateMissionInven();
		}
		_objectMissionWindow.SendMessage( "OnCompleteMissionReward" );
	}

	void UpdateMissionInvenList () {															// 수집활동 인벤 리스트 정렬
		// Rebuilds the list from scratch. Missions whose prior mission is incomplete are skipped.
		// Category 1 keeps missions whose rewards were collected, while other categories drop
		// them. Only missions with display state MDS_ENABLE are kept.
		List< MissionInvenBasic > invenBasicList = MissionManager.GetMissionInvenBasicListByTerm( _currentCategory );
		_itemSortList.Clear();
		if( invenBasicList != null ) {
			for( int i = 0; i < invenBasicList.Count; i++ ) {
				MissionDataBasic missionDataBasic = MissionData.GetMissionDataBasicByCode( invenBasicList[i].GetMissionInvenCode() );

				if( MissionData.IsPriorMissionComplete( missionDataBasic._priorMissionCode) == false ) {
					GameUtil.Log( "MissionInventory : MissionData.IsPriorMissionComplete (" + missionDataBasic._priorMissionCode + ") = false" );
				} else if( _currentCategory == 1 || invenBasicList[i].GetMissionInvenState() != MissionInvenState.MIS_GOTREWARD ) {
					if( invenBasicList[i].GetMissionDisplayType() == MissionDisplayState.MDS_ENABLE ) {
						_itemSortList.Add( invenBasicList[i] );
					}
				}
			}
		}
	}

	void UpdateMissionInven() {
		UpdateMissionInvenList();
		SortItemList();
		_uiWrapContent.UpdateAllItem();																						// 그리드 정렬 갱신
	}
	/// <summary>
	/// Empties the list, which shows the empty marker and hides every row.
	/// </summary>
	void OnEndTimer() {
		_itemSortList.Clear();
		SortItemList();
		_uiWrapContent.UpdateAllItem();																						// 그리드 정렬 갱신
	}

	void SetSelectTarget( MissionDataBasic _missionDataBasic) {
		// Quick move passes the mission's window type and sub index to the mission window.
		_objectMissionWindow.SendMessage( "SelectTarget", new UIMoveControllerBasic(_missionDataBasic._windowType, _missionDataBasic._windowSubIndex, 0, null, string.Empty ) );
	}

	void OnSelectRewardIcon( MissionRewardPropeties _propeties ) {
		if( FindObjectManager.instance != null ) {
			FindObjectManager.instance.SetViewer( new ViewerCardInfo( _propeties._elementType, _propeties._resourceCode
				, _propeties._count, 0, 0, null, null, "OnCompleteClose", false ) );
		}
	}
}
