/*
 * Fills an NGUI UIWrapContent with theme swatches in rows of five. Awake creates five row prefabs
 * and hooks OnInitializeItem. The window sends SetThemeList, which stores the themes, resolves the
 * highlighted entry and sets the scroll range. The wrap content then calls OnInitializeItem to
 * fill whichever row each child stands for. A tap comes back as SetSelectTheme, which forwards the
 * index to _objectParent and redraws every row so the highlight moves.
 */
using System.Collections.Generic;
using UnityEngine;

public class SavingThemeSelectGrid : MonoBehaviour 
{
	public GameObject _objectParent;
	public GameObject _objectPanel;
	UIWrapContent _uiWrapContent;
	List<IdleModeDataBasic> _idleModeDataColorList;

	IdleModeDataBasic _idleModeColorSelectBasic;

	int _maxGridItem = 5; // 5단
	int _itemInMaxItem = 5; // 그리드 줄 별 5개

	void Awake()
	{
		_uiWrapContent = gameObject.GetComponent<UIWrapContent>();
		_uiWrapContent.onInitializeItem = OnInitializeItem;
		Transform _parent = gameObject.transform;

		for(int i=0; i<_maxGridItem; ++i)
		{
			GameObject _objectGridIllustItem = Instantiate(Resources.Load("Prefabs/SavingMode/SavingThemeSelectGridItemx5", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
			Transform _gridTransform = _objectGridIllustItem.transform;
			_gridTransform.parent = _parent;
			_gridTransform.localScale = Vector3.one;
			_gridTransform.localPosition = Vector3.zero;
		}

	}

	void SetThemeList(List<IdleModeDataBasic> _list)
	{
		_idleModeDataColorList = _list;

		// 들어올때 선택된 인덱스를 알기 위함
		int _selectThemeIndex = UserDataManager.UserData.GetIdleModeTheme();
		// A saved theme of 0 is highlighted as theme 1. If no theme has the index, the selection
		// is null and that null is what items receive.
		if(_selectThemeIndex == 0) _selectThemeIndex = 1;
		_idleModeColorSelectBasic = _idleModeDataColorList.Find(r => r._index == _selectThemeIndex); 

		// This is the row count for Count + 1 slots, rounded up. Example: 12 themes give (13 + 4)
		// / 5 = 3 rows.
		int _gridItemCount = ((_idleModeDataColorList.Count + 1) + (_itemInMaxItem - 1)) / _itemInMaxItem;

		// Real indices run from 0 down to -(rows - 1), which is why OnInitializeItem uses
		// Mathf.Abs.
		_uiWrapContent.minIndex = -(_gridItemCount-1);
		_uiWrapContent.maxIndex = 0;

		StartPosition(0);
	}

	// 처음 보여질 갯수를 조정 
	void StartPosition(int _position)
	{			
		gameObject.SendMessage("ResetChildPositions");

		if(_objectPanel)
		{				
			_objectPanel.SendMessage("Init");
			_objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
		}
	}

	void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
	{
		if(!gameObject.activeInHierarchy)
		{
			return;
		}
		if(_idleModeDataColorList == null) {
			return;
		}

		_objectGrid.SetActive(true);

		int _IdList = _idleModeDataColorList.Count;
		// Row r covers list entries r * 5 through r * 5 + 4. Slots past the end of the list are
		// hidden.
		int _IdIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;

		GridItemListOut _gridItemList = _objectGrid.GetSafeComponent<GridItemListOut>();
		for(int i=0; i<_gridItemList.GetCount(); ++i)
		{
			GameObject _gridIllustItem = _gridItemList.GetItem(i);
			if(_gridIllustItem == null) {
				continue;
			}
			
			_gridIllustItem.SetActive(true);
			if(_IdIndex < _IdList)
			{
				_gridIllustItem.SendMessage("SetIllustSelectWindowObject", gameObject);
				_gridIllustItem.SendMessage("SetIllustCharItem", _idleModeDataColorList[_IdIndex]);
				_gridIllustItem.SendMessage("SetSelect", _idleModeColorSelectBasic);
			}
			else
			{
				_gridIllustItem.SetActive(false);
			}
			++_IdIndex;
		}
	}

	void SetSelectTheme(IdleModeDataBasic _selectThemeBasic)
	{
		_idleModeColorSelectBasic = _selectThemeBasic;

		// 마지막 셀렉트티엄을 저장해주고 적용하기 위해 호출함
		_objectParent.SendMessage("SetSelectIllust", _idleModeColorSelectBasic._index);
		// Redraws all rows so each item checks the highlight again.
		_uiWrapContent.UpdateAllItem();

	}



}
