/*
 * Feeds a recycling wrap list of region cells, two per row, using only regions that are both
 * global and usable. Awake builds a fixed pool of four row containers, points every cell's clicks
 * at _ownerWindow, collects the regions and sets the wrap index range. The wrap component then
 * calls OnInitializeItem whenever a row needs content. A pick sent back through SelectRegion is
 * kept in _tempSelectRegion and applied to every cell by a full refresh.
 */
using UnityEngine;
using System.Collections.Generic;

public class RegionGridList : MonoBehaviour {
	
	public GameObject		_objectPanel;			//정보 입력
	public GameObject		_ownerWindow;
	
	UIWrapContent			_uiWrapContent;

	int						_maxGridItem				= 4;
	int						_itemInMaxItem				= 2;

	int						_tempSelectRegion;

	List<LocaleRegionBasic>	_itemSortList				= new List<LocaleRegionBasic>();

	void Awake () {
		_uiWrapContent					= gameObject.GetComponent<UIWrapContent>();
		//업데이트 핸들러 등록
		_uiWrapContent.onInitializeItem	= OnInitializeItem;

		//---------------------------------//
		Transform		_innerTransform		= gameObject.transform;
		for(int i = 0; i < _maxGridItem; i++) {
			GameObject		_objectContainer	= Instantiate(
															Resources.Load("Prefabs/RegionSelectWindow/SelectRegionGridItemX2", typeof(GameObject)) as GameObject,
															Vector3.zero,
															Quaternion.identity
															) as GameObject;

			Transform		_innerContainer		= _objectContainer.transform;
			_innerContainer.parent				= _innerTransform;
			_innerContainer.localScale			= Vector3.one;
			_innerContainer.localPosition		= Vector3.zero;

			GridItemListOut	_itemOut			= GameUtil.GetSafeComponent<GridItemListOut>( _objectContainer );
			for(int j = 0; j < _itemOut.GetCount(); j++) {
				GameObject	_objectGrid	= _itemOut.GetItem(j);
				
				if(_objectGrid == null) {
					continue;
				}
				
				_objectGrid.SetActive( true );
				_objectGrid.SendMessage("SetEventTrigger", _ownerWindow);
			}
		}

		//DOC : 일단 임시 국가 선택 윈도우 이므로 GLOBAL Region만 뽑아야 한다. 
		LocaleRegionBasicList	_basicList			= AppLocaleData.GetLocaleGroupBasicList();
			for(int i = 0, j = _basicList._itemList.Count; i < j; i++){
			if(_basicList._itemList[i].IsGlobalRegion() == false) {
				continue;
			}

			if(_basicList._itemList[i].IsUsableRegion() == false) {
				continue;
			}

			_itemSortList.Add(_basicList._itemList[i]);
		}

		// This is the row count minus one, found by ceiling division by two. For example, 5
		// regions give (5 + 1) / 2 - 1 = 2, so rows run from 0 down to -2, three rows in all. With
		// no regions, minIndex ends up as 1, above maxIndex.
		int					_tempCount				= (_itemSortList.Count + (_itemInMaxItem - 1))  / _itemInMaxItem - 1;

		_uiWrapContent.minIndex						= -_tempCount;
		_uiWrapContent.maxIndex						= 0;

		StartPosition(0);
	}

	void SelectRegion(int _tempRegion) {
		_tempSelectRegion	= _tempRegion;
		// A full refresh sends SetSelectRegion again to every visible cell, so the highlight
		// moves.
		UpdateGridItem();
	}

	//DOC : 멤버 -> UI
	void StartPosition(int _position) {
		//자식 초기화
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel) {
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);
		}
	}

	//DOC : 외부 리스트 -> UI
	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex) {
		//일단 켜고
		_objectGrid.SetActive(true);

		int			_totalCount		= _itemSortList.Count;
		// Real indices are zero or negative, so the absolute value picks the row. Row -2 starts at
		// region 4 and covers regions 4 and 5.
		int			_innerIndex		= (Mathf.Abs(_realIndex) * _itemInMaxItem);
		
		GridItemListOut	_itemOut	= GameUtil.GetSafeComponent<GridItemListOut>( _objectGrid );
		for(int i = 0; i < _itemOut.GetCount(); i++) {
			GameObject	_objectItem	= _itemOut.GetItem(i);
			
			if(_objectItem == null) {
				continue;
			}

			//켜고
			_objectItem.SetActive(true);

			//길이 조절. 
			if(_innerIndex < _totalCount) {
				_objectItem.SendMessage("SetRegionBasic", _itemSortList[_innerIndex]);
				_objectItem.SendMessage("SetSelectRegion", _tempSelectRegion);

				if(_innerIndex == _totalCount -1 ) {
					// This must come after SetRegionBasic, which turns the line back on, so the
					// last region gets no separator.
					_objectItem.SendMessage("LineObjectActive", false);
				}
			} else {
				_objectItem.SendMessage("SetEmpty");
			}
			
			_innerIndex++;
		}		
	}
	
	void UpdateGridItem() {
		if(_uiWrapContent) {
			_uiWrapContent.UpdateAllItem();
		}
	}
}
