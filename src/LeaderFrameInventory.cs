/*
 * Presents the player's leader frames as a recycled scrolling grid and passes selection and equip
 * updates to the grid items and the owner window. Awake builds a fixed pool of grid items under
 * the UIWrapContent and hooks OnInitializeItem, which binds an entry of _ResourcesitemList to a
 * pooled item as it scrolls. SetSortType drives a refresh: SortList rebuilds the list and the
 * scroll range, StartPosition resets the scroll, and OnSelectItem announces the first entry.
 * SetSortType runs on Awake and again on OnEnable, so each reopen rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;

public class LeaderFrameInventory : MonoBehaviour
{
    public GameObject _objectPanel;

    public GameObject _ownerWindow;

    UIWrapContent _uiWrapContent = null;

    List<GameObject> _itemList = new List<GameObject>();
    /// <summary>
    /// Frames in display order: frames found in the item inventory come first, then the rest.
    /// OnInitializeItem reads it by index.
    /// </summary>
    List<ResourcesBasic> _ResourcesitemList = new List<ResourcesBasic>();

    /// <summary>
    /// Size of the pooled grid-item set, and also the smallest scroll range that SetMaxGridSize
    /// allows.
    /// </summary>
    int _maxGridItem = 7;

    void Awake()
    {
        // This component must be on the same GameObject. SetSortType below reaches SetMaxGridSize,
        // which writes to it, so it has to be fetched first.
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        // Unity runs Awake before OnEnable. At this point _itemList is still empty, so the
        // selection reaches only _ownerWindow. The call from OnEnable repeats it once the pool
        // exists.
        SetSortType(_TypeNumber);

        Transform thisTransform = transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            GameObject childGO = (GameObject)GameObject.Instantiate(Resources.Load("Prefabs/ManagerGUI/LeaderFrameGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform child = childGO.transform;
            child.parent = thisTransform;
            child.localScale = Vector3.one;
            child.localPosition = Vector3.zero;

            // Each item gets this GameObject as its event target. The item's messages, such as
            // OnClickLeaderFrameButton, can then come back here.
            childGO.SendMessage("SetEventTrigger", gameObject);
            _itemList.Add(childGO);
        }
    }

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnEnable()
    {
        SetSortType(_TypeNumber);
    }

    private int _TypeNumber = 0;

    void SortList( int _typenumber )
    {
        // Leader frames are resources of type 1. They are sorted by Compare first, so the order is
        // kept inside the owned group and the unowned group alike.
        _ResourcesitemList.Clear();
        List<ResourcesBasic> listLeaderFrame = ResourcesData.GetResourceBasicListByResourcesType((short)1);

        listLeaderFrame.Sort(Compare);

        // Zero means no filter. Any other value keeps only frames whose _magicValue1 equals it.
        if (_typenumber != 0)
        {
            _ResourcesitemList = InvenFrame(listLeaderFrame.FindAll(r => r._magicValue1 == _typenumber));
        }
        else
        {
            _ResourcesitemList = InvenFrame(listLeaderFrame);
        }

        SetMaxGridSize();
    }

    void SetSortType(int _type)
    {
        // Needs at least one frame after filtering. An empty list makes the [0] access below
        // throw.
        SortList(_type);

        StartPosition(0);

        OnSelectItem((uint)_ResourcesitemList[0]._code);
    }


    /// <summary>
    /// Moves each owned frame to the front, in item inventory order, and keeps the sorted order for
    /// the rest. For example, [A,B,C,D] with owned C then A gives [C,A,B,D]. The passed list is
    /// changed in place and returned.
    /// </summary>
    List<ResourcesBasic> InvenFrame( List<ResourcesBasic> _ResourcesList )
    {
        int finalIndex = 0;

        List<ItemInvenBasic> itemInvenBasicList = ItemInvenManager.GetItemInvenResourceListByResourceType(1);
        for (int index = 0, max = itemInvenBasicList.Count; index < max; ++index)
        {
            ItemInvenBasic _basic = itemInvenBasicList[index];
            if (_basic == null)
                continue;

            ResourcesBasic _frame = _ResourcesList.Find(r=> r._code == _basic.GetCode());
            if (_frame == null)
                continue;

            _ResourcesList.Remove(_frame);
            // finalIndex counts owned frames placed so far. Each one goes right after the previous
            // owned frame.
            _ResourcesList.Insert(finalIndex++, _frame);
        }

        return _ResourcesList;
    }

    /// <summary>
    /// Orders frames by _magicValue2, ascending.
    /// </summary>
    public int Compare( ResourcesBasic _lhs, ResourcesBasic _rhs )
    {
        int compareValue = _lhs._magicValue2.CompareTo( _rhs._magicValue2 );
        if ( 0 != compareValue )
        {
            return compareValue;
        }
  
        return _lhs._magicValue2.CompareTo( _rhs._magicValue2 );
    }

    void StartPosition( int _position )
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            // The panel offset is the row position times the item size. A _position of 0 puts the
            // view at the first item.
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    void SetMaxGridSize()
    {
        // UIWrapContent counts downwards from 0, so the range is 0 to -(n-1). n is never smaller
        // than the pool. With 12 frames minIndex is -11. With 3 frames it is -6, and the extra
        // slots get hidden in OnInitializeItem.
        _uiWrapContent.minIndex = -(Mathf.Max(_maxGridItem, _ResourcesitemList.Count) - 1);
        _uiWrapContent.maxIndex = 0;
    }

    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;

        _objectGrid.SetActive(true);

        int max = _ResourcesitemList.Count;
        // Real indices are zero or negative, see SetMaxGridSize. Taking the absolute value turns
        // -4 into list index 4.
        int index = Mathf.Abs(_realIndex);

        _objectGrid.SetActive(true);

        if (index < max)
        {
            _objectGrid.SendMessage("CreateInvenBasic", _ResourcesitemList[index]);
        }
        else
        {
            // Slots past the end of the list are hidden. Short lists still fill the 7-item range
            // this way.
            _objectGrid.SetActive(false);
        }
    }

    void OnSelectItem(uint _selectIndex)
    {
        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            // Hidden pooled items are switched on for the message and off again. Every item then
            // holds the current selection, but the hidden ones stay hidden.
            if (_itemList[i].activeInHierarchy)
            {
                _itemList[i].SendMessage("OnSelectIndex", _selectIndex);
            }
            else
            {
                _itemList[i].SetActive(true);
                _itemList[i].SendMessage("OnSelectIndex", _selectIndex);
                _itemList[i].SetActive(false);
            }
        }

        _ownerWindow.SendMessage("OnSelectIndex", _selectIndex);
    }

    void OnClickLeaderFrameButton(uint _selectIndex)
    {
        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            if (_itemList[i].activeInHierarchy)
            {
                _itemList[i].SendMessage("OnSelectIndex", _selectIndex);
            }
            else
            {
                _itemList[i].SetActive(true);
                _itemList[i].SendMessage("OnSelectIndex", _selectIndex);
                _itemList[i].SetActive(false);
            }
        }

        // Grid items get the new selection first, and then the owner window is told of the click.
        _ownerWindow.SendMessage("OnClickLeaderFrameButton", _selectIndex);

    }

    /// <summary>
    /// Tells every pooled item, hidden ones included, to refresh its equipped-state display. It
    /// uses the same toggle pattern as OnSelectItem.
    /// </summary>
    void FrameEquipedUpdate()
    {
        for (int i = 0, max = _itemList.Count; i < max; ++i)
        {
            if (_itemList[i].activeInHierarchy)
            {
                _itemList[i].SendMessage("OnFrameEquipedUpdate");
            }
            else
            {
                _itemList[i].SetActive(true);
                _itemList[i].SendMessage("OnFrameEquipedUpdate");
                _itemList[i].SetActive(false);
            }
        }
    }
}
