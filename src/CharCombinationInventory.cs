/*
 * Drives a scrolling grid of three-cell rows that shows either combination recipes (normal state)
 * or owned characters that can be materials for the selected recipe (stuff-select state). Awake
 * builds four reusable row objects and hooks OnInitializeItem into UIWrapContent.
 * InitializeInventory and SetGrowInvenState rebuild the current list through SortList, which also
 * sets the scroll index range, and UIWrapContent then fills each visible row from that list. Cell
 * clicks come back through OnSelectTrigger, which stores the chosen recipe or material and
 * forwards it to the object given to SetEventTrigger. SetEventTrigger must run before any
 * selection, since that object is used without a null check there.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CharCombinationInventory : MonoBehaviour
{
    /// <summary>
    /// Panel that StartPosition resets and scrolls. It is optional, and when unset only the child
    /// positions are reset.
    /// </summary>
    public GameObject _objectPanel;

    private UIWrapContent _uiWrapContent;

    private GameObject _eventTriggerObject;

    private CombinationBasic _selectCombinationBasic;

    private GrowInvenState _growInvenState;

    private CharCombiantionWindowType _windowType;

    private List<CharInvenBasic> _itemCharSortList = new List<CharInvenBasic>();

    private List<CombinationBasic> _itemCombinationSortList = new List<CombinationBasic>();

    /// <summary>
    /// Inventory indices already picked as materials. IsContainItem hides these from the character
    /// list, and a return to the normal state clears them.
    /// </summary>
    private List<uint> _selectedStuffList = new List<uint>();

    /// <summary>
    /// Number of row objects Awake creates. UIWrapContent reuses them as the view scrolls, so this
    /// is not the number of rows in the list.
    /// </summary>
    private int _maxGridItem = 4;

    /// <summary>
    /// Cells per row, used both to size the scroll range and to map a row index to a list position.
    /// </summary>
    private int _itemInMaxItem = 3;

    /// <summary>
    /// Minimum number of cells to lay out, so a short list still fills four rows with empty cells.
    /// </summary>
    private int _defaultItemCount = 12;

    private void Awake()
    {
        _uiWrapContent = base.gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        Transform parentTransform = base.gameObject.transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            // Each row prefab is parented under this object so that UIWrapContent treats it as one
            // of its wrapped children.
            GameObject gridItem = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/ManagerGUI/CharGridItem_x3", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            Transform itemTransform = gridItem.transform;
            itemTransform.parent = parentTransform;
            itemTransform.localScale = Vector3.one;
            itemTransform.localPosition = Vector3.zero;
        }
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }

    /// <summary>
    /// Moves the panel to row _position, giving an offset of rows times itemSize. Every call in
    /// this class passes 0, which returns to the top.
    /// </summary>
    private void StartPosition(int _position)
    {
        base.gameObject.SendMessage("ResetChildPositions");
        if ((bool)_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    private void SetEventTrigger(GameObject _go)
    {
        _eventTriggerObject = _go;
    }

    private bool IsSelectStuffIndex(uint _uniqueIndex)
    {
        for (int i = 0; i < _selectedStuffList.Count; i++)
        {
            if (_selectedStuffList[i] == _uniqueIndex)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// The private message handlers, such as this one, are reached through Unity's SendMessage.
    /// Each call clears any earlier recipe and material choices before rebuilding the list.
    /// </summary>
    private void InitializeInventory(int _wType)
    {
        _windowType = (CharCombiantionWindowType)_wType;
        _selectedStuffList.Clear();
        _selectCombinationBasic = null;
        SortList();
        StartPosition(0);
        if (_eventTriggerObject != null)
        {
            _eventTriggerObject.SendMessage("LoadingComplete");
        }
    }

    /// <summary>
    /// Rows run from minIndex up to 0, which is why minIndex is negative. For example, 7 recipes
    /// are raised to 12 cells, giving (12+2)/3 = 4 rows and a minIndex of -3. With 20 recipes there
    /// are 7 rows and the minIndex is -6.
    /// </summary>
    private void SortList()
    {
        if (_growInvenState == GrowInvenState.GIS_NORMAL)
        {
            _itemCombinationSortList.Clear();
            List<CombinationBasic> combinationBasicList = CharCombinationData.GetCombinationBasicList(_windowType);
            int i = 0;
            for (int count = combinationBasicList.Count; i < count; i++)
            {
                // Event-type recipes appear only while EventDateManager reports their event code
                // as active. Every other recipe type is always listed.
                if (combinationBasicList[i].GetEventType() != CombinationType.CT_EVENT || EventDateManager.IsEventCheckByTypeAndCode(EVENT_GROUPTYPE.COMBINATION, combinationBasicList[i]._index))
                {
                    _itemCombinationSortList.Add(combinationBasicList[i]);
                }
            }
            // Sorts by GetValue in descending order.
            _itemCombinationSortList.Sort((CombinationBasic x, CombinationBasic y) => y.GetValue().CompareTo(x.GetValue()));
            int recipeCount = Mathf.Max(_itemCombinationSortList.Count, _defaultItemCount);
            int rowCount = (recipeCount + _itemInMaxItem - 1) / _itemInMaxItem;
            int minIndex = -(rowCount - 1);
            _uiWrapContent.minIndex = minIndex;
            _uiWrapContent.maxIndex = 0;
            return;
        }
        _itemCharSortList.Clear();
        for (int j = 0; j < CharInvenManager.GetCount(); j++)
        {
            CharInvenBasic charInvenByArray = CharInvenManager.GetCharInvenByArray(j);
            // Characters are listed only when the window type is NORMAL. For any other type the
            // list stays empty and shows only empty cells.
            if (charInvenByArray != null && charInvenByArray.GetCharBasic() != null && IsContainItem(charInvenByArray) && _windowType == CharCombiantionWindowType.NORMAL)
            {
                // Computes the sort score that the Sort call below reads back through
                // GetSortTotalScore.
                SortUtil.CharInvenCreteSortTotalScore(charInvenByArray, CharSortType.CIST_COMBINATION_CHAR, null);
                _itemCharSortList.Add(charInvenByArray);
            }
        }
        _itemCharSortList.Sort((CharInvenBasic x, CharInvenBasic y) => y.GetSortTotalScore().CompareTo(x.GetSortTotalScore()));
        int charCount = Mathf.Max(_itemCharSortList.Count, _defaultItemCount);
        int charRowCount = (charCount + _itemInMaxItem - 1) / _itemInMaxItem;
        int charMinIndex = -(charRowCount - 1);
        _uiWrapContent.minIndex = charMinIndex;
        _uiWrapContent.maxIndex = 0;
    }

    /// <summary>
    /// In the normal state this always returns false, so no character is listed there. In
    /// stuff-select it requires a chosen recipe that accepts the character's code as a material.
    /// Any other state accepts every character that has not yet been selected.
    /// </summary>
    private bool IsContainItem(CharInvenBasic _invenBasic)
    {
        if (_invenBasic == null)
        {
            return false;
        }
        if (IsSelectStuffIndex(_invenBasic.GetIndex()))
        {
            return false;
        }
        if (_growInvenState == GrowInvenState.GIS_NORMAL)
        {
            return false;
        }
        if (_growInvenState == GrowInvenState.GIS_STUFF_SELECT)
        {
            if (_selectCombinationBasic == null)
            {
                return false;
            }
            if (!_selectCombinationBasic.IsMaterial(_invenBasic.GetCode()))
            {
                return false;
            }
        }
        return true;
    }

    private void UpdateGridItem()
    {
        SortList();
        _uiWrapContent.UpdateAllItem();
    }

    /// <summary>
    /// Called by UIWrapContent for each row it places. Because _realIndex is 0 or negative, row -2
    /// maps to list positions 6, 7 and 8. Cells past the end of the list are still activated, but
    /// they are shown as empty or disabled.
    /// </summary>
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!base.gameObject.activeInHierarchy)
        {
            return;
        }
        _objectGrid.SetActive(true);
        // listIndex goes up by one for each cell with a valid object. A null cell is skipped
        // without using up a list position, so the next cell takes that entry instead.
        int listIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;
        if (_growInvenState == GrowInvenState.GIS_NORMAL)
        {
            int recipeCount = _itemCombinationSortList.Count;
            GridItemListOut recipeRow = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
            for (int i = 0; i < recipeRow.GetCount(); i++)
            {
                GameObject cell = recipeRow.GetItem(i);
                if (cell == null)
                {
                    continue;
                }
                cell.SetActive(true);
                if (listIndex < recipeCount)
                {
                    cell.SendMessage("SetEventTrigger", base.gameObject);
                    cell.SendMessage("SetCharBasicByCombinationBasic", _itemCombinationSortList[listIndex++]);
                }
                else
                {
                    cell.SendMessage("SetEmpty");
                }
            }
            return;
        }
        int charCount = _itemCharSortList.Count;
        GridItemListOut charRow = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        for (int j = 0; j < charRow.GetCount(); j++)
        {
            GameObject cell = charRow.GetItem(j);
            if (cell == null)
            {
                continue;
            }
            // Cells past the end of the list get index 0 and stay disabled. Only real entries
            // receive a window type and a usable flag.
            uint _invenIndex = 0u;
            if (listIndex < charCount)
            {
                CharInvenBasic charInvenBasic = _itemCharSortList[listIndex];
                _invenIndex = charInvenBasic.GetIndex();
            }
            cell.SetActive(true);
            cell.SendMessage("SetEventTrigger", base.gameObject);
            cell.SendMessage("SetInvenIndex", _invenIndex);
            cell.SendMessage("SetDisable");
            if (listIndex < charCount)
            {
                cell.SendMessage("SetWindowType", GrowthWindowType.GWT_COMBINATION);
                cell.SendMessage("SetUseAble", IsUseAbleItem(_itemCharSortList[listIndex]));
            }
            listIndex++;
        }
    }

    /// <summary>
    /// The list jumps back to the top only when the state actually changes. The list is rebuilt
    /// every time.
    /// </summary>
    private void SetGrowInvenState(GrowInvenState _state)
    {
        if (_growInvenState != _state)
        {
            StartPosition(0);
        }
        _growInvenState = _state;
        if (_growInvenState == GrowInvenState.GIS_NORMAL)
        {
            _selectedStuffList.Clear();
        }
        UpdateGridItem();
    }

    /// <summary>
    /// In the normal state the index is treated as a recipe index, and the selection is forwarded
    /// only if the recipe exists. In stuff-select it is treated as an inventory index, and a
    /// character that fails IsUseAbleItem is rejected with a message.
    /// </summary>
    private void OnSelectTrigger(uint _uniqueIndex)
    {
        if (_growInvenState == GrowInvenState.GIS_NORMAL)
        {
            _selectCombinationBasic = CharCombinationData.GetCombinationBasicByIndex(_uniqueIndex);
            if (_selectCombinationBasic != null)
            {
                _eventTriggerObject.SendMessage("OnSelectTarget", _uniqueIndex);
            }
        }
        else if (_growInvenState == GrowInvenState.GIS_STUFF_SELECT)
        {
            CharInvenBasic charInvenByIndex = CharInvenManager.GetCharInvenByIndex(_uniqueIndex);
            if (charInvenByIndex != null && !IsUseAbleItem(charInvenByIndex, true))
            {
                return;
            }
            // Adding to the list does not refresh the grid. The selected entry leaves the list
            // only on the next SortList call.
            _selectedStuffList.Add(_uniqueIndex);
            _eventTriggerObject.SendMessage("OnSelectStuff", _uniqueIndex);
        }
    }

    private void OnUnSelectStuff(uint _uniqueIndex)
    {
        if (_selectedStuffList.Contains(_uniqueIndex))
        {
            _selectedStuffList.Remove(_uniqueIndex);
        }
    }

    private void ReserveSelectTargetIndex(uint _uniqueIndex)
    {
        OnSelectTrigger(_uniqueIndex);
    }

    /// <summary>
    /// The checks run in a fixed order, and the first one that fails returns false. When _msg is
    /// true, that check also shows a message box that closes after one second, provided
    /// FindObjectManager has an instance. _invenBasic must not be null.
    /// </summary>
    private bool IsUseAbleItem(CharInvenBasic _invenBasic, bool _msg = false)
    {
        if (UserDataManager.UserData.GetLeaderChar() == _invenBasic.GetIndex())
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        if (_invenBasic.IsLock())
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1004), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        // A result of -1 from the deck lookups means the character is not in that deck. Any other
        // value blocks its use as a material.
        if (CharDeckManager.GetDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1)
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        if (CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1)
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        if (CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_invenBasic.GetIndex()) != -1)
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        if (_invenBasic.IsTerritory())
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2063), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        // A character below max level is rejected. The message replaces "@" with the level cap
        // from its growth info.
        if (!_invenBasic.IsMaxLevel())
        {
            if (_msg && (bool)FindObjectManager.instance)
            {
                int maxLevel = _invenBasic.GetCharBasic()._growthInfo._maxLevel;
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1387).Replace("@", maxLevel.ToString()), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return false;
        }
        return true;
    }
}
