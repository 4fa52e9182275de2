/*
 * Shows a scrollable grid of choosable rewards in rows of five. It is built on an NGUI
 * UIWrapContent that recycles a fixed set of row objects. Awake creates the rows once and gives
 * each slot the owner window as its event target. SetItemList, reached by message, stores the
 * list, sizes the scroll range and rewinds. OnInitializeItem fills whichever row the wrap content
 * is reusing. The stored list is dropped on disable, so rows stay untouched until a new list
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReciveTargetItemGrid : MonoBehaviour
{
    public GameObject _objectPanel; // 패널
    public GameObject _ownerWindow;
    private UIWrapContent _uiWrapContent; // 스크롤 뷰
    private List<GameObject> _itemList = new List<GameObject>();

    /// <summary>
    /// Only _maxGridItem row objects exist; the wrap content reuses them as the view scrolls, so
    /// the data list can be much longer.
    /// </summary>
    private int _maxGridItem = 4; // 한번에 보여줄 줄
    private int _itemInMaxItem = 5;

    private List<SelectItemBoxDataBasic> _itemCharList;

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        // UIWrapContent 연결
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform gridParent = gameObject.transform;
        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject objGrid = Instantiate(Resources.Load("Prefabs/ReciveTargetItemWindowGUI/ReciveTargetItemGridItemx5") as GameObject, Vector3.zero, Quaternion.identity);
            Transform trGrid = objGrid.transform;
            trGrid.parent = gridParent;
            trGrid.localScale = Vector3.one;
            trGrid.localPosition = Vector3.zero;

            GridItemListOut gridList = GameUtil.GetSafeComponent<GridItemListOut>(objGrid);
            for (int j = 0; j < gridList.GetCount(); ++j)
            {
                GameObject item = gridList.GetItem(j);
                if (item == null)
                {
                    continue;
                }
                // Each slot reports its clicks to the owner window, so _ownerWindow must be
                // assigned before this object first wakes.
                item.SendMessage("SetEventTrigger", _ownerWindow);
                _itemList.Add(item);
            }
        }
    }

    private void OnDisable()
    {
        _itemCharList = null;
    }

	private void SetItemList(List<SelectItemBoxDataBasic> _list)
	{
        _itemCharList = _list;

        // Rounds up to whole rows: 12 entries give (12 + 4) / 5 = 3 rows, and 10 entries give 2.
        int charGridSize = (_itemCharList.Count + (_itemInMaxItem - 1)) / _itemInMaxItem;

        _uiWrapContent.minIndex = GameUtil.ScrollViewVerticalIndex(charGridSize);
        // Rows run from index 0 downward to minIndex, which is why OnInitializeItem takes the
        // absolute value of the real index.
        _uiWrapContent.maxIndex = 0;

        StartPosition(0);
	}

    private void StartPosition(int _position)
    {
        // 셋팅되어 있는 상태리셋
        gameObject.SendMessage("ResetChildPositions");
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
        {
            return;
        }

        if (_itemCharList == null)
        {
            return;
        }

        _objectGrid.SetActive(true);

        int maxInfoSize = _itemCharList.Count;
        // This is the first entry of the row: real index -2 gives 2 * 5 = 10, so with 12 entries
        // the row shows entries 10 and 11 and hides its other slots.
        int index = (Mathf.Abs(_realIndex) * _itemInMaxItem);

        GridItemListOut gridList = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        for (int j = 0; j < gridList.GetCount(); ++j)
        {
            GameObject item = gridList.GetItem(j);
            if (item == null)
            {
                continue;
            }
            // Slots are re-enabled before the range check because a reused row may have had some
            // of them hidden for a shorter tail.
            item.SetActive(true);

            if (index < maxInfoSize)
            {
                item.SendMessage("SetReciveTargetItem", _itemCharList[index]);
            }
            else
            {
                item.SetActive(false);
            }

            // Only non-null slots advance the index, so the row mapping holds while every row has
            // _itemInMaxItem usable slots.
            ++index;
        }
    }
}
