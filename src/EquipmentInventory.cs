/*
 * Shows the equipment inventory as a recycled grid. Awake builds a fixed set of row prefabs under
 * a UIWrapContent, and OnInitializeItem fills a row whenever the wrap content lays one out, taking
 * _itemInMaxItem list entries per row. SortList fetches the sorted list and sets the scroll range
 * from the larger of that list and the inventory capacity, so unused capacity shows as empty
 * slots. SetEquipInventory must run before rows are filled, because OnInitializeItem reads the
 * character card it stores.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 장비 인벤토리.
/// </summary>
public class EquipmentInventory : MonoBehaviour
{
    public GameObject _objectPanel;                                     // 패널 오브젝트
    public GameObject _ownerWindow;                                     // 소유자 윈도우
    public GameObject _objectEmpty;                                     // Empty 오브젝트

    UIWrapContent _uiWrapContent;                                       // 리스트
    List<GridItemListOut> _itemList = new List<GridItemListOut>();      // 아이템 리스트
    ViewerCardInfo _viewerCardInfo;                                     // 캐릭터 카드
    List<uint> _selectIndexList;                                        // 선택된 리스트
    List<EquipInvenBasic> _itemSortList = new List<EquipInvenBasic>();  // 설정된 장비 리스트
    EquipSortInfoData _sortInfoData;                                    // 정렬 설정 데이터 클래스 참조
    InvenManagementType _managementType;                                // 인벤토리 관리 타입

    /// <summary>
    /// _maxGridItem is how many row objects exist for the wrap content to recycle. _itemInMaxItem
    /// is how many list entries each row index covers.
    /// </summary>
    int _maxGridItem = 4;                                               // 기본으로 생성할 아이템 그리드 갯수
    int _itemInMaxItem = 4;                                             // 설정된 아이템 생성 갯수

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        // Registering this callback makes the wrap content call OnInitializeItem for each row it
        // positions.
        _uiWrapContent.onInitializeItem = this.OnInitializeItem;
        Transform _trans = gameObject.transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject _object = Instantiate(Resources.Load("Prefabs/CharEquipmentWindow/EquipGridItem_x4", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform _gridTransform = _object.transform;
            _gridTransform.parent = _trans;
            _gridTransform.localScale = Vector3.one;
            _gridTransform.localPosition = Vector3.zero;

            GridItemListOut _gridOut = GameUtil.GetSafeComponent<GridItemListOut>(_object);
            for (int j = 0; j < _gridOut.GetCount(); ++j)
            {
                GameObject _item = _gridOut.GetItem(j);
                if (_item == null)
                    continue;

                // Each slot reports its events to _ownerWindow, not to this inventory.
                _item.SendMessage("SetEventTrigger", _ownerWindow);
            }
            _itemList.Add(_gridOut);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// 캐릭터 정보 설정
    /// </summary>
    /// <param name="_viewerInfoData">캐릭터 카드 참조</param>
    void SetEquipInventory(ViewerCardInfo _viewerInfoData)
    {
        if (_objectPanel)
            _objectPanel.SendMessage("Init");

        _viewerCardInfo = _viewerInfoData;
        _managementType = InvenManagementType.IMT_NONE;

        StartPosition(0);
    }

    /// <summary>
    /// 선택 인덱스 설정.
    /// </summary>
    /// <param name="_indexList">인덱스 리스트</param>
    void SetSelectIndexList(List<uint> _indexList)
    {
        _selectIndexList = _indexList;

        for (int i = 0; i < _itemList.Count; ++i)
        {
            GridItemListOut _gridOut = _itemList[i];
            GameObject _object = null;

            // Unity's SendMessage does not reach inactive objects. Inactive rows and slots are
            // therefore switched on for the call and back off afterwards, so recycled rows also
            // hold the current selection.
            if (_gridOut.gameObject.activeInHierarchy)
            {
                for (int j = 0; j < _gridOut.GetCount(); ++j)
                {
                    _object = _gridOut.GetItem(j);
                    if (_object == null)
                        continue;

                    if (_object.activeInHierarchy)
                        _object.SendMessage("SetSelectIndexList", _selectIndexList);
                    else
                    {
                        _object.SetActive(true);
                        _object.SendMessage("SetSelectIndexList", _selectIndexList);
                        _object.SetActive(false);
                    }
                }
            }
            else
            {
                _gridOut.gameObject.SetActive(true);

                for (int j = 0; j < _gridOut.GetCount(); ++j)
                {
                    _object = _gridOut.GetItem(j);
                    if (_object == null)
                        continue;

                    if (_object.activeInHierarchy)
                        _object.SendMessage("SetSelectIndexList", _selectIndexList);
                    else
                    {
                        _object.SetActive(true);
                        _object.SendMessage("SetSelectIndexList", _selectIndexList);
                        _object.SetActive(false);
                    }
                }
                _gridOut.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 인벤토리 타입 설정.
    /// </summary>
    /// <param name="_type">InvenManagementType 타입</param>
    void SetSaleType(InvenManagementType _type)
    {
        _managementType = _type;
    }

    /// <summary>
    /// 아이템 리스트를 갱신한다.
    /// </summary>
    void UpdateEquipInvenList()
    {
        // Re-sorts and refreshes the rows without moving the scroll position, unlike SetSortType.
        SortList();
        UpdateGridItem();
    }

    /// <summary>
    /// 그리드 최대 크기
    /// </summary>
    void SetMaxGridSize()
    {
        int _maxSlotSize = Mathf.Max(UserDataManager.UserData.GetMaxEquipInventory(), _itemSortList.Count);
        // Rows needed, rounded up. For example, capacity 50 with 53 items gives a maximum of 53,
        // and (53 + 3) / 4 = 14 rows, so minIndex is -13 and maxIndex 0. Row indices run downward
        // from zero.
        int _maxGridSize = (_maxSlotSize + (_itemInMaxItem - 1)) / _itemInMaxItem;

        int _maxIndex = _maxGridSize - 1;
        _uiWrapContent.minIndex = -_maxIndex;
        _uiWrapContent.maxIndex = 0;
    }

    void UpdateGridItem()
    {
        _uiWrapContent.UpdateAllItem();
    }

    /// <summary>
    /// 슬롯 크기 변경 에니메이션 확인.
    /// </summary>
    void UpdateMinMaxSlot()
    {
        SetMaxGridSize();
        UpdateGridItem();
    }

    /// <summary>
    /// 아이템 리스트 위치 설정.
    /// </summary>
    /// <param name="_position">위치 값</param>
    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // Scrolls by whole rows: the position times the wrap content's itemSize.
            _objectPanel.SendMessage("SetMovePanel", (float)_position * _uiWrapContent.itemSize);
        }
    }

    /// <summary>
    /// 데이터 정렬 방식 설정.
    /// </summary>
    /// <param name="_data"> EquipSortInfoData 참조 </param>
    void SetSortType(EquipSortInfoData _data)
    {
        _sortInfoData = _data;
        SortList();
        StartPosition(0);
    }

    /// <summary>
    /// 리스트 정렬.
    /// </summary>
    void SortList()
    {
        _itemSortList = EquipInvenManager.EquipItemListSortByType(_sortInfoData);
        // The empty marker shows only when the sorted list has no entries, whatever the capacity.
        _objectEmpty.SetActive(_itemSortList.Count == 0);
        SetMaxGridSize();
    }

    /// <summary>
    /// 아이템 생성 로직.
    /// </summary>
    /// <param name="_objectGrid">그리드 오브젝트</param>
    /// <param name="_wrapIndex">Warp 인덱스</param>
    /// <param name="_realIndex">실제 인덱스</param>
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
            return;

        _objectGrid.SetActive(true);
        int _size = _itemSortList.Count;

        // _realIndex runs from 0 down to minIndex, so its absolute value is the row number.
        // Multiplied by 4, it gives the row's first list slot.
        int _index = Mathf.Abs(_realIndex) * _itemInMaxItem;
        int _max = UserDataManager.UserData.GetMaxEquipInventory();

        GridItemListOut _gridOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        for (int i = 0; i < _gridOut.GetCount(); ++i)
        {
            GameObject _item = _gridOut.GetItem(i);
            if (_item == null)
                continue;

            _item.SetActive(true);
            _item.SendMessage("SetValueType", _managementType);
            if (_viewerCardInfo.GetBattleCharData() != null)
                _item.SendMessage("SetTargetCharBasic", _viewerCardInfo.GetBattleCharData().GetChar());

            // Slots below the list size show items, slots below the capacity show empty, and the
            // rest are hidden. For example, with 10 items and capacity 12, row 2 covers 8 to 11:
            // slots 8 and 9 hold items and 10 and 11 are empty. Row 3 is entirely hidden.
            if (_index < _size)
                _item.SendMessage("SetEquipInvenBasic", _itemSortList[_index]);
            else if (_index < _max)
                _item.SendMessage("SetEmpty");
            else
                _item.SetActive(false);

            ++_index;
        }
    }

}
