/*
 * A scrolling grid of guild marks, four per row, using seven pooled row objects. Awake builds the
 * rows, registers each cell with this object as its event trigger, keeps every cell in _itemList,
 * and sizes the wrap range from the mark table. OnInitializeItem fills a row's cells from the
 * table. OnSelectTrigger stores the chosen mark index, pushes it to every cell and reports it to
 * _ownerWindow. OnEnable resets the selection to 1 and scrolls to the top.
 */
using UnityEngine;
using System.Collections.Generic;

// 길드 마크를 생성하기 위한 정보를 가지고 있다. 
public class GuildMarkGridList : MonoBehaviour 
{
    public GameObject _objectPanel;              // 전체 Drag Panel 
    public GameObject _ownerWindow;

    UIWrapContent _uiWrapContent;
    List<GuildMarkBasic> _itemBasicList;       // 길드 마크 기본 정보 
    List<GameObject> _itemList = new List<GameObject>();    // 선택 셋팅을 위한 데이터.

    private int _maxGridItem = 7;
    /// <summary>
    /// Cells per row; the index arithmetic in OnInitializeItem assumes each row holds this many
    /// cells.
    /// </summary>
    private int _itemInMaxItem = 4;
    /// <summary>
    /// Holds a mark's _index value, not a list position; each enable resets it to 1.
    /// </summary>
    int _selectIndex = 1;

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform cacheTransform = gameObject.transform;
        GameObject itemObject;
        Transform itemTransform;
        GridItemListOut itemList; 
        for (int i = 0; i < _maxGridItem; ++i)
        {
            itemObject = Instantiate(Resources.Load("Prefabs/GuildGUI/GuildMarkGridItemX4")) as GameObject;
            itemTransform = itemObject.transform;
            itemTransform.parent = cacheTransform;
            itemTransform.localScale = Vector3.one;
            itemTransform.localPosition = Vector3.zero;

            itemList = GameUtil.GetSafeComponent<GridItemListOut>(itemObject);
            for (int j = 0, jMax = itemList.GetCount(); j < jMax; ++j)
            {
                GameObject itemSubObject = itemList.GetItem(j);
                if (itemSubObject == null)
                    continue;

                itemSubObject.SendMessage("SetEventTrigger", gameObject);
                _itemList.Add(itemSubObject);
            }
        }

        _itemBasicList = GuildInfoData.GetGuildMarkBasicList();
        int listCount = Mathf.Max(0, _itemBasicList.Count);
        // The row count is the ceiling of count divided by four; for example, 10 marks give
        // (10+3)/4 = 3 rows, at real indices -2..0.
        int widthLine = (listCount + (_itemInMaxItem - 1)) / _itemInMaxItem;
        _uiWrapContent.minIndex = -widthLine + 1;
        _uiWrapContent.maxIndex = 0;
    }

    void OnEnable()
    {
        _selectIndex = 1;
        StartPosition(0);
        // Refills every visible row so the cells pick up the reset selection.
        _uiWrapContent.UpdateAllItem();
        _ownerWindow.SendMessage("SelectIndex", _selectIndex);
    }

    void StartPosition(int _position)
    {
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel",_position * _uiWrapContent.itemSize);
        }
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;
        _objectGrid.SetActive(true);
        int maxListCount = _itemBasicList.Count;
        // The row at real index -r starts at table entry r*4; for example, real index -2 fills
        // entries 8, 9 and so on, and cells past the end are hidden.
        int currentListIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;

        GridItemListOut itemListGroup = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        for (int i = 0, iMax = itemListGroup.GetCount(); i < iMax; ++i)
        {
            GameObject itemSubObject = itemListGroup.GetItem(i);
            if (itemSubObject == null)
                continue;
            // The cell is activated before the check and hidden again if it lies past the end of
            // the table.
            itemSubObject.SetActive(true);

            if (currentListIndex < maxListCount)
            {
                itemSubObject.SendMessage("SetGuildMarkBasic", _itemBasicList[currentListIndex++]);
                itemSubObject.SendMessage("SelectIndex", _selectIndex);
            }
            else
                itemSubObject.SetActive(false);
        }
    }

    void OnSelectTrigger(uint _index)
    {
        _selectIndex = (int)_index;
        for (int i = 0; i < _itemList.Count; ++i)
        {
            // Unity does not deliver SendMessage to inactive objects, so hidden cells are briefly
            // activated to receive the new selection and then hidden again.
            if (_itemList[i].activeInHierarchy)
                _itemList[i].SendMessage("SelectIndex", _selectIndex);
            else
            {
                _itemList[i].SetActive(true);
                _itemList[i].SendMessage("SelectIndex", _selectIndex);
                _itemList[i].SetActive(false);
            }
        }

        _ownerWindow.SendMessage("SelectIndex", _selectIndex);
    }
}
