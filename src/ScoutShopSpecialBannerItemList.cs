/*
 * Drives a UIWrapContent strip of eight pooled special banner cells. Awake creates the cells,
 * gives each one the special window as its event trigger, and calls Initialize, which sets the
 * index range from the info list. Whenever the wrap content asks for a cell, OnInitializeItem maps
 * the cell's real index to a list entry, fills or hides the cell, and passes on the selected goods
 * tab. OnSelectItem stores a new selection and redraws every cell, and disabling clears the
 * selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class ScoutShopSpecialBannerItemList : MonoBehaviour 
{
	public GameObject _objectPanel;
	public GameObject _objectParent;
	public GameObject _objectScoutShopSpecialWindow;

	UIWrapContent _uiWrapContent;
	List<ScoutShopSpecialBannerInfo> _bannerInfolist;
	ScoutShopSpecialBannerInfo _currentSelectInfo;
	int _maxGridItem = 8;
	
	void Awake() 
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		// The callback is hooked before the cells are created, so the wrap content can fill them
		// as soon as it lays them out.
		_uiWrapContent.onInitializeItem = OnInitializeItem;

		// 최대치 만큼 배너 오브젝트를 생성 시켜준다.
		Transform _parent = transform;
		for( int i = 0; i < _maxGridItem; ++i )
		{
			GameObject _itemCell = Instantiate(Resources.Load("Prefabs/ScoutShopWindow/ScoutShopSpecialBannerItem", typeof(GameObject))as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform _cellParent = _itemCell.transform;
			_cellParent.parent = _parent;
			_cellParent.localScale = Vector3.one;
			_cellParent.localPosition = Vector3.zero;
			_itemCell.SendMessage("SetEventTrigger",_objectScoutShopSpecialWindow);
		}

		// At this point the range is set only if SetList already ran, because SetList itself does
		// not call Initialize.
		this.Initialize();
	}

	void OnDisable()
	{
		// Cleared so that the next time the list is shown no cell is tinted for an old selection.
		_currentSelectInfo = null;
	}

	// 리스트 정보를 갱신
	void SetList( List<ScoutShopSpecialBannerInfo> _itemList )
	{
		_bannerInfolist = _itemList;
	}

	void Initialize()
	{
		// _uiWrapContent의 인덱스는 값을 보고 순서대로 접근하는거 같음.
		if(null != _uiWrapContent && null != _bannerInfolist )
		{
			// With 5 entries the range is -4 to 0, so real indices count downward and
			// OnInitializeItem turns them back into positive list positions.
			_uiWrapContent.minIndex = -(_bannerInfolist.Count-1);
			_uiWrapContent.maxIndex = 0;

			gameObject.SendMessage("ResetChildPositions");

			if( null != _objectPanel )
			{
				_objectPanel.SendMessage("Init");
			}
		}
	}

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex )
	{
		if( !gameObject.activeInHierarchy ) return;

		// A real index of -3 maps to entry 3; positions at or beyond the list count hide the cell.
		int _arrayIndex = Mathf.Abs(_realIndex);
		int _max = _bannerInfolist.Count;
		if(_arrayIndex < _max)
		{
			ScoutShopSpecialBannerInfo _info = _bannerInfolist[_arrayIndex];
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetData",_info);
			if(null!=_currentSelectInfo)
			{
				_objectGrid.SendMessage("OnSelectItem",_currentSelectInfo._scoutGoodsBannerBasic._goodsTab);
			}
		}
		else
		{
			_objectGrid.SetActive(false);
		}
	}

	// 선택된 배너 정보가 바뀌면 전체 아이템을 갱신한다.
	void OnSelectItem(ScoutShopSpecialBannerInfo _info)
	{
		// The check compares references, so passing the same info again does not trigger a full
		// redraw.
		if(_currentSelectInfo != _info)
		{
			_currentSelectInfo = _info;
			_uiWrapContent.UpdateAllItem();
		}
	}
}
