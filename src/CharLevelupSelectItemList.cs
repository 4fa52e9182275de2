/*
 * Drives a scrolling, recycled grid of characters the player can pick for levelling up, and keeps
 * a working copy of the selection until it is written back. Callers send SetSortType and
 * SetStuffList before Initialize, which copies the target list and calls SetList. SetList filters
 * the inventory, sizes the UIWrapContent range and refreshes the rows. The wrap content calls
 * OnInitializeItem per row to fill four icons whose clicks come back to OnSelectTrigger. That
 * toggles selections without dropping the last one or exceeding MAX_SELECT_COUNT, and
 * UpdateTargetList copies the result into the caller's list and notifies the level-up container.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharLevelupSelectItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectLevelUpContain;
    public GameObject _objectSelectCount;
    
    UIWrapContent _uiWrapContent;
    const int MAX_SELECT_COUNT = 10;
    /// <summary>
    /// Four pooled row objects are recycled by the wrap content, and each row shows _itemInMaxItem
    /// characters, so the row at real index -n starts at item n * 4.
    /// </summary>
    int _maxGridItem = 4;
    int _itemInMaxItem = 4;
    /// <summary>
    /// Count of items the grid scrolls through; 0 means not yet computed, and Initialize resets it
    /// so the next SetSortList fills it.
    /// </summary>
    int _maxSortItem = 0;

    /// <summary>
    /// This working selection is edited by clicks; the caller's _selectedItemList is only
    /// overwritten in UpdateTargetList.
    /// </summary>
    List<uint> _uiSelectedItemList = new List<uint>();
    List<CharInvenBasic> _charInvenList = new List<CharInvenBasic>();
    SortInfoData _sortInfoData;
    List<uint> _selectedItemList;
    List<CharInvenBasic> _itemSortList = new List<CharInvenBasic>();
    List<CharGrowthUpRequestData> _growthUpDataList;


    //--------------------------------------------------------------------------------
    void Awake ()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        Transform objTransform = gameObject.transform;

        // Rows start inactive; OnInitializeItem activates and fills each one when the wrap content
        // positions it.
        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject gridObj = GameObject.Instantiate(Resources.Load("Prefabs/CharUpgrade/CharLevelupGridItem_x4"
                                                        , typeof(GameObject)) as GameObject
                                                        , Vector3.zero, Quaternion.identity) as GameObject;
            Transform gridTransform = gridObj.transform;
            gridTransform.parent = objTransform;
            gridTransform.localScale = Vector3.one;
            gridTransform.localPosition = Vector3.zero;
            gridObj.SetActive(false);
        }
    }
    //--------------------------------------------------------------------------------
    void SetSortType(SortInfoData _data)
    {
        _sortInfoData = _data;
    }    
    //--------------------------------------------------------------------------------    
    void Initialize(List<uint> _targetList)
    {
        _maxSortItem = 0;
        _selectedItemList = _targetList;

        _uiSelectedItemList.Clear();
        for (int i = 0, imax = _selectedItemList.Count; i < imax; ++i)
            _uiSelectedItemList.Add(_selectedItemList[i]);

        _itemSortList.Clear();        
        // If Awake has not yet fetched the wrap content, the grid is not built, but the copied
        // selection is still kept.
        if (_uiWrapContent != null)
            SetList();
    }
    //--------------------------------------------------------------------------------    
    void SetStuffList(List<CharGrowthUpRequestData> _growthUpDataList)
    {
        this._growthUpDataList = _growthUpDataList;
    }    
    //--------------------------------------------------------------------------------    
    void SetList()
    {
        gameObject.SendMessage("ResetChildPositions");

        if(_objectPanel)
            _objectPanel.SendMessage("Init");
            
        UpdateGridItem();
        SetSelectCountText();
    }
    //--------------------------------------------------------------------------------    
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;

        _objectGrid.SetActive(true);

        int max = _itemSortList.Count;
        // Real indexes run from 0 down to minIndex, so the absolute value is the row number. For
        // example, real index -2 starts at item 8 and fills items 8 to 11.
        int index = Mathf.Abs(_realIndex) * _itemInMaxItem;

        GridItemListOut objectMgr = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        // A row whose first item is past the end is hidden; a partial last row instead clears its
        // trailing icons with SetEmpty.
        if (index >= max)
        {
            _objectGrid.SetActive(false);
            return;
        }

        for (int i = 0; i < objectMgr.GetCount(); ++i)
        {
            GameObject objectIcon = objectMgr.GetItem(i);

            if (objectIcon == null)
                continue;

            uint uniqueIndex = 0;            
            objectIcon.SetActive(true);

            if (index < max)
            {
                uniqueIndex = _itemSortList[index].GetIndex();
                objectIcon.SendMessage("SetSelect", IsSelectIndex(_itemSortList[index].GetIndex()));
                // SetEventTrigger is sent before SetInvenIndex because the grid item hands the
                // trigger to its icon while building it. Clicks then arrive at OnSelectTrigger on
                // this object.
                objectIcon.SendMessage("SetEventTrigger", gameObject);
                objectIcon.SendMessage("SetInvenIndex", uniqueIndex);
            }
            else
            {
                objectIcon.SendMessage("SetEmpty");
            }

            index++;
        }
    }
    //--------------------------------------------------------------------------------
    void SetSortList()
    {
        _itemSortList.Clear();        
        _charInvenList = CharInvenManager.CharItemListSortByType(_sortInfoData, null);

        for (int i = 0, imax = _charInvenList.Count; i < imax; ++i)
        {
            CharInvenBasic invenBasic = _charInvenList[i];

            if (invenBasic == null)
                continue;

            if (invenBasic.IsMaxLevel())
                continue;

            CharBasic charBasic = invenBasic.GetCharBasic();
            if (charBasic == null)
                continue;

            // Negative grow types are excluded except -5, alongside characters at max level or
            // without a definition.
            if (charBasic._growType != -5 && charBasic._growType < 0)
                continue;

            // IsStuffIndex walks _growthUpDataList, so SetStuffList must have been called before
            // the list is built.
            if (IsStuffIndex(invenBasic.GetIndex()))
                continue;

            _itemSortList.Add(_charInvenList[i]);
        }

        // The Min of Max(x, count) and count always equals count, so this is the filtered count,
        // kept until the next Initialize. With an empty list it stays 0 and is recomputed on each
        // call.
        if (_maxSortItem == 0)
            _maxSortItem = Mathf.Min(Mathf.Max(UserDataManager.UserData.GetMaxCharInventory(), _itemSortList.Count), _itemSortList.Count);
    }
    //--------------------------------------------------------------------------------
    bool IsContainItem(CharInvenBasic _invenBasic)
    {
        if (IsSelectIndex(_invenBasic.GetIndex()))
            return false;
                
        return true;
    }
    //--------------------------------------------------------------------------------
    bool IsSelectIndex(uint _uniqueIndex)
    {
        for (int i = 0; i < _uiSelectedItemList.Count; ++i)
        {
            if (_uiSelectedItemList[i] == _uniqueIndex)
                return true;
        }
        return false;
    }
    //--------------------------------------------------------------------------------
    bool IsStuffIndex(uint _uniqueIndex)
    {
        for (int i = 0, imax = _growthUpDataList.Count; i < imax; ++i)
        {
            // Requests with TargetIndex 0 are skipped, so their material lists exclude nothing
            // from the grid.
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            if (_growthUpDataList[i]._stuffList.Contains(_uniqueIndex))
                return true;
        }
        return false;
    }
    //--------------------------------------------------------------------------------
    void UpdateGridItem()
    {
        SetSortList();

        // The row count rounded up, minus one, becomes the lowest negative real index. For
        // example, 10 items give (10 + 3) / 4 - 1 = 2, so rows 0, -1 and -2.
        int max = (_maxSortItem + (_itemInMaxItem - 1)) / _itemInMaxItem - 1;

        _uiWrapContent.minIndex = -max;
        _uiWrapContent.maxIndex = 0;
        _uiWrapContent.UpdateAllItem();
    }
    //--------------------------------------------------------------------------------
    void OnSelectTrigger(uint _uniqueIndex)
    {
        // Clicking a selected character deselects it, but the last remaining one stays and a
        // localized message is shown instead.
        if (_uiSelectedItemList.Contains(_uniqueIndex))
        {
            if (_uiSelectedItemList.Count > 1)
            {
                _uiSelectedItemList.Remove(_uniqueIndex);
            }
            else
            {
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2686),
                        null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return;
            }
        }
        else
        {
            // Adding once MAX_SELECT_COUNT entries are selected is refused with another localized
            // message.
            if (_uiSelectedItemList.Count >= MAX_SELECT_COUNT)
            {
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2706),
                        null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                return;
            }

            _uiSelectedItemList.Add(_uniqueIndex);
        }

        // All rows are refreshed so the changed icon's highlight is redrawn, along with the count
        // label.
        _uiWrapContent.UpdateAllItem();
        SetSelectCountText();
    }
    //--------------------------------------------------------------------------------
    void SetSelectCountText()
    {
        // Shows the localized label followed by the count and limit, for example "label (3/10)".
        _objectSelectCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", LocalTextData.GetLocalText(2707), _uiSelectedItemList.Count, MAX_SELECT_COUNT));
    }
    //--------------------------------------------------------------------------------
    void UpdateTargetList()
    {
        if (_selectedItemList != null)
        {
            // The caller's list object from Initialize is refilled in place, so its owner sees the
            // new selection before the container is told to update.
            _selectedItemList.Clear();

            for (int i = 0, imax = _uiSelectedItemList.Count; i < imax; ++i)
                _selectedItemList.Add(_uiSelectedItemList[i]);
        }

        _objectLevelUpContain.SendMessage("UpdateTargetList");
    }
}
