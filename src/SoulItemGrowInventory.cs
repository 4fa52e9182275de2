/*
 * Drives the scrolling soul item list used to pick a growth target or materials. Awake builds a
 * fixed pool of rows under an NGUI UIWrapContent, and OnInitializeItem fills each recycled row
 * from _itemSortList. SetSortItemContainList fetches the inventory sorted against the chosen
 * target and drops every index already in _selectedItemList. A picked item therefore leaves the
 * list on the next UpdateGridItem refresh. Picks go through OnSelectLevelUp, which records the
 * index and reports it to the event trigger as a target or a material, depending on
 * _growInvenState.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SoulItemGrowInventory : MonoBehaviour
{
	public GameObject	_objectPanel;

	private int			_maxGridItem = 5;			// Grid 갯수
	/// <summary>
	/// Items per row; the row-to-entry mapping in OnInitializeItem and the row count in
	/// SetSortItemContainList both use it.
	/// </summary>
	private int			_itemInMaxItem = 3;			// Grid 안에 UnitCircle 갯수

	private UIWrapContent	_uiWrapContent;
	private GameObject		_eventTriggerObject;
	private int				_maxSortItem;				// 리스트에 들어갈 Max_Count 값
	private GrowInvenState	_growInvenState;			// 성장의 InvenState
	private List<SoulItemInvenBasic>	_soulItemInvenList = new List<SoulItemInvenBasic>();		// 아이템의 전체 목록
	private List<SoulItemInvenBasic>	_itemSortList = new List<SoulItemInvenBasic>();		// 아이템의 전체 목록
	private List<uint>		_selectedItemList = new List<uint>();		// 리스트에 들어갈 속성값들
	private SoulItemInvenBasic			_selectSoulItemInvenBasic;		// Target 캐릭 - 기준 Code 캐릭 
	private SoulItemSortInfoData		_sortInfoData;
	private uint								_targetIndex;			// 소울아이템 GrowTargetIndex
	private List<uint>					_autoSelectList = new List<uint>();

 	// 소울아이템_인벤토리 - 초기화 합니다.
	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;		// 초기화에 필요한 함수.

		
		Transform transformParet = gameObject.transform;  

		for( int i = 0; i < _maxGridItem; i++)
		{
			GameObject objectGridItem = (GameObject)Instantiate((Resources.Load("Prefabs/ManagerGUI/SoulItemGridItem_x3", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity);
			Transform  transformGridItem = objectGridItem.transform;
			transformGridItem.parent = transformParet;
			transformGridItem.localScale = Vector3.one;
			transformGridItem.localPosition = Vector3.zero;  
		}
	}

	// SortInfo 목록을 갖고 온다
	void SetSortItemContainList(uint _index = 0)
	{
		_itemSortList.Clear ();

		_targetIndex = _index;
		// An index of 0 skips the fetch and refilters the list fetched last time. A nonzero index
		// whose lookup fails returns with the sort list left empty and the scroll range unchanged.
		if(_targetIndex != 0) {
			_selectSoulItemInvenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_targetIndex);
			if (_selectSoulItemInvenBasic == null)
				return;

			SoulItemAutoSelectData autoSelectData = SoulItemInfoData.GetAutoSelectInfoData ();
			autoSelectData.InitData ();
			
			_soulItemInvenList = SoulItemInvenManager.SoulItemListSortByType(true, _sortInfoData, _selectSoulItemInvenBasic, 0);
		}

		int listCount = 0;
		int listMaxCount = 0;
		for(listCount = 0, listMaxCount = _soulItemInvenList.Count; listCount<listMaxCount; ++listCount) {
			SoulItemInvenBasic ItemInven = _soulItemInvenList[listCount];
			if(ItemInven == null)
				continue;

			if( IsSelectIndex(ItemInven.GetIndex ()) )
				continue;
			
			_itemSortList.Add(_soulItemInvenList[listCount]);
		}

		if(_maxSortItem == 0)
		{
			_maxSortItem = Mathf.Min(Mathf.Max(UserDataManager.UserData.GetMaxSoulItemInventory(), _itemSortList.Count), _itemSortList.Count);
		}
		
		// Last row index, rounding up to whole rows: 7 items give (7 + 2) / 3 - 1 = 2, and an
		// empty list gives -1. Rows run from 0 down to negative indexes, and minIndex is never
		// above minus the pool size, so 7 items still give -5.
		int iMaxIndex = (_itemSortList.Count + (_itemInMaxItem-1)) / _itemInMaxItem - 1;
		_uiWrapContent.minIndex = -Mathf.Max(iMaxIndex, _maxGridItem);
		_uiWrapContent.maxIndex = 0;
	}

	// EventTrigger 들을 등록합니다.
	void SetEventTrigger(GameObject _go)
	{
		_eventTriggerObject = _go;
	}

	// 선택된 아이템인지 정보
	bool IsSelectIndex ( uint _uniqueIndex )
	{
		for ( int i = 0; i < _selectedItemList.Count; i++)
		{
			if( _selectedItemList[i] == _uniqueIndex)
				return true;
		}
		return false;
	}

	// 인벤토리를 초기화 합니다.
	void InitializeInventory(int _type)
	{
		// 초기화
		_maxSortItem = 0;
		_selectedItemList.Clear();
		_itemSortList.Clear();
	}

	void SetSortType( SoulItemSortInfoData _data )
	{
		_sortInfoData = _data;
	}

	// 페이지 개회 시 원하는 위치부터 시작 한다.
	void StartPosition(int _position)
	{
		// Resets the recycled rows, then scrolls the panel by whole rows: position 2 moves it by
		// twice itemSize.
		gameObject.SendMessage( "ResetChildPositions");
		if(_objectPanel) {
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}

	// 해당 아이템은 선택 가능상태인지.
	bool IsUseAbleItem ( SoulItemInvenBasic _invenBasic, bool _msg)
	{
		// A null entry is rejected with only a log. A locked item is rejected, with a timed
		// message only when _msg is set, which auto select leaves off.
		if(_invenBasic == null) {
			GameUtil.Log("선택불가능한 장비");
			return false;
		}

		// 잠금처리 상태
		if(_invenBasic.IsLock ())
		{
			if(_msg && FindObjectManager.instance)
				FindObjectManager.instance.SetMessageBox ( new MessageBoxData(	LocalTextData.GetLocalText (6674), 
				                                                               	null, 
				                                                              	MsgBoxType.MSG_TIMECLOSE, 
				                                                              	1f, 
				                                                              	MsgCommandType.MCT_NONE, 
				                                                              	string.Empty, 
				                                                              	string.Empty, 
				                                                              	"GUI1*textbar_char1")); 
			return false;
		}
		return true;
	}

	// Grid 갱신 코루틴 실행
	void UpdateGridItem()
	{
		// Stopping first keeps one pending refresh however often this is called; the yield puts
		// the rebuild a frame later.
		StopCoroutine("UpdateGridItemProcess");
		StartCoroutine("UpdateGridItemProcess");
	}

	// Grid 갱신 함수
	IEnumerator UpdateGridItemProcess ()
	{
		yield return null;
		SetSortItemContainList();
		UpdateWrapContent();
	}

	void UpdateWrapContent()
	{
		_uiWrapContent.UpdateAllItem ();
	}

	// 초기화 과정 중 Grid 갱신시.
	void OnInitializeItem ( GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		// Rows stay untouched while inactive or before a target is loaded, because every slot is
		// sent the target's basic data.
		if (!gameObject.activeInHierarchy)
			return;

		if (_selectSoulItemInvenBasic == null)
			return;

		_objectGrid.SetActive(true);

		int listSize = _itemSortList.Count;
		// First entry for this row: real index -2 starts at entry 6, and slots past the end of the
		// list are set empty.
		int nindex = Mathf.Abs (_realIndex) * _itemInMaxItem;
		GridItemListOut itemListOut = _objectGrid.GetSafeComponent<GridItemListOut> ();

		for( int i=0; i<itemListOut.GetCount (); ++i)
		{
			GameObject objectItem = itemListOut.GetItem(i);
			if(objectItem == null) continue;

				objectItem.SendMessage( "SetEventTrigger", gameObject);
				objectItem.SendMessage( "SetTargetSoulItemBasic", _selectSoulItemInvenBasic.GetBasic ());
				if(nindex < listSize){
					objectItem.SendMessage( "SetSoulItemInvenBasic", _itemSortList[nindex]);
				}else {
					objectItem.SendMessage( "SetEmpty");
				}
				nindex++;
		}
	}

	// 성장 state 설정
	void SetGrowInvenState( GrowInvenState _state )
	{
		// The scroll returns to the first row before the state changes.
		StartPosition(0);
		_growInvenState = _state;
	}

	// SoulItemGrowAddMain 에서 SoulItemGrowInven의 TargetData의 초기화을 위함
	void SetGrowTargetSoulItemIndex(uint _uniqueIndex)
	{
		// Unlike OnSelectTrigger, this skips the lock check.
		OnSelectLevelUp (_uniqueIndex);
	}

	// 아이템 ICON SelectTrigger 에 의해 Call
	void OnSelectTrigger ( uint _uniqueIndex )
	{
		if( !IsUseAbleItem ( SoulItemInvenManager.GetSoulItemInvenByIndex ( _uniqueIndex ), true))
			return;
		
		OnSelectLevelUp (_uniqueIndex);
	}

	// 실질적인 리스트 선택
	void OnSelectLevelUp( uint _uniqueIndex)
	{
		// Nothing is recorded in GIS_CHANGE_EVENT. In states other than target or material
		// selection, the index is only recorded. In those two states, _eventTriggerObject must
		// already be set by SetEventTrigger.
		if (_growInvenState == GrowInvenState.GIS_CHANGE_EVENT)
			return;

		if( _selectedItemList.Contains (_uniqueIndex))
			return;

		_selectedItemList.Add (_uniqueIndex);
		if( _growInvenState == GrowInvenState.GIS_TARGET_SELECT)
		{
			_eventTriggerObject.SendMessage ( "OnSelectTarget", _uniqueIndex);
		}
		else if ( _growInvenState == GrowInvenState.GIS_STUFF_SELECT)
		{
			_eventTriggerObject.SendMessage ( "OnSelectStuff", _uniqueIndex);
		}
	}

	// Receive by EventTrigger 선택 취소
	void OnUnSelect( uint _uniqueIndex)
	{
		// Bookkeeping only: neither this nor OnAddGrowTarget notifies the trigger, and the grid
		// reflects the change only after UpdateGridItem.
		if(_selectedItemList.Contains (_uniqueIndex))
		{
			_selectedItemList.Remove (_uniqueIndex);
		}
	}

	// Receive by EventTrigger 리스트에 추가
	void OnAddGrowTarget( uint _uniqueIndex)
	{
		if( !_selectedItemList.Contains ( _uniqueIndex))
		{
			_selectedItemList.Add (_uniqueIndex);
		}
	}
	
	// LevelUp 자동선택
	void OnLevelupStuffAutoSelect ( int _autoSelectCount)
	{
		// The scan stops at the first item failing IsUseAbleItem, or once _autoSelectCount picks
		// are gathered, so a count of 0 or less picks nothing. It passes over state 2 or 3, level
		// above 1, any experience, or items IsUseAbleStuff rejects for the target. Selection
		// happens only after the scan.
		_autoSelectList.Clear ();		

		for( int i=0,iMax=_itemSortList.Count; i<iMax; ++i)
		{
			if(i >= _itemSortList.Count)
				break;
			if( !IsUseAbleItem (_itemSortList[i], false))
				break;
			if( _autoSelectList.Count >= _autoSelectCount)
				break;

			SoulItemBasic basic = _itemSortList[i].GetBasic();
			if(basic == null) continue;

			if(_itemSortList[i].GetState() == 2)
				continue;
			
			if(_itemSortList[i].GetState() == 3)
				continue;
			
			// 1레벨 이상 제외
			if(_itemSortList[i].GetLevel () > 1)
				continue;
			
			// 경험치 보유 제외
			if(_itemSortList[i].GetExpert () > 0)
				continue;
			
			// 해당 장비항목이 선택 불가능 제외
			if( !SoulItemInfoData.IsUseAbleStuff( _itemSortList[i], _selectSoulItemInvenBasic))
				continue;
			
			_autoSelectList.Add(_itemSortList[i].GetIndex());
		}
		
		// 선정리스트 반환
		for( int i=0, max = _autoSelectList.Count; i<max; ++i )
		{
			OnSelectLevelUp ( _autoSelectList[i] );
		}
		
	}
}
