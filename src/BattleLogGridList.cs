/*
 * Shows the battle log for the current tab through a fixed pool of six rows that are reused while
 * scrolling. Awake builds the pool; UpdateGridList loads the list for the tab and resets the
 * scroll to the top; UpdateCurrentScroll moves the rows and refills them from the list. Messages
 * such as SetGridMax, SetMaxScroll and UpdateScroll go to this same GameObject, so they reach its
 * other components. Guide clicks come up from the rows and are passed on to _objectcontain.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleLogGridList : MonoBehaviour
{
    private List<GameObject> _itemList = new List<GameObject>();
    private int _maxGridItem    = 6;
    private int _itemInMaxItem  = 1;
    /// <summary>
    /// Negative, so each following row sits 70 units lower.
    /// </summary>
    private float _gridItemHeight = -70.0f;

    public GameObject _objectPanel;
    public GameObject _objectcontain;
    public GameObject _objectEmptyMessage;

    private List<BattleLogBasic>    _itemSortBasicList;
    private int                     _scrollCurrent;
    private BattleLogTabType        _tabType;

    void Awake()
    {
        Transform tr = transform;

        for (int i = 0; i < _maxGridItem; i++)
        {
            GameObject gridItem = (Instantiate(Resources.Load("Prefabs/BattleLogWindowGUI/BattleLogItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity)) as GameObject;
            Transform gridItemTransform = gridItem.transform;
            gridItemTransform.parent = tr;
            gridItemTransform.localScale = Vector3.one;
            gridItemTransform.localPosition = new Vector3(0, i * _gridItemHeight, 0);
            // Each row keeps this object as the target for its guide-button clicks.
            gridItem.SendMessage("SetEventTrigger", gameObject);
            gridItem.SetActive(false);

            _itemList.Add(gridItem);
        }

        gameObject.SendMessage("SetGridMax", _maxGridItem);
    }

    void OnEnable()
    {
        UpdateGridList();
    }

    void SetTabType(BattleLogTabType _type)
    {
        _tabType = _type;
        UpdateGridList();
    }


    void UpdateGridList()
    {
        // tab Init
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
        }

        _itemSortBasicList = null;

        switch (_tabType)
        {
            case BattleLogTabType.BLT_CHAR:
                _itemSortBasicList = BattleSummaryManager.GetCharBattleLogBasicList();
                break;

            case BattleLogTabType.BLT_TOTAL:
                _itemSortBasicList = BattleSummaryManager.GetTotalLogBasicList();
                break;

            case BattleLogTabType.BLT_FORMATION:
                _itemSortBasicList = BattleSummaryManager.GetFormationLogBasicList();
                break;

            case BattleLogTabType.BLT_EQUIP:
                _itemSortBasicList = BattleSummaryManager.GetCharPowerLogBasicList();
                break;
        }
        
        // The scroll range is the entry count. The list must be non-null here, so _tabType has to
        // be one of the four handled tabs.
        gameObject.SendMessage("SetMaxScroll", _itemSortBasicList.Count);
        _scrollCurrent = 0;
        gameObject.SendMessage("UpdateScroll", _scrollCurrent);

        _objectEmptyMessage.SetActive(_itemSortBasicList.Count == 0);
    }

    void OnDisable()
    {
        for (int i = 0; i < _itemList.Count; i++)
        {
            _itemList[i].SetActive(false);
        }
    }

    void UpdateCurrentScroll(int _scrollNew)
    {
        _scrollCurrent = _scrollNew;
        
        for (int i = 0; i < _itemList.Count; i++)
        {
            // Rows are placed from the new first index; for example, for 3, row 0 goes to y -210
            // and row 5 to y -560.
            _itemList[i].transform.localPosition = new Vector3(0, _scrollNew++ * _gridItemHeight, 0);
        }

        UpdateGridItem();
    }

    void UpdateGridItem()
    {
        // For example, 8 entries at scroll 4 fill rows 0 to 3 with entries 4 to 7 and hide rows 4
        // and 5.
        int scrollingCount    = _scrollCurrent * _itemInMaxItem;
        int itemSortBasicList = _itemSortBasicList.Count;

        for (int i = 0; i < _itemList.Count; i++)
        {
            if (scrollingCount < itemSortBasicList)
            {
                _itemList[i].SetActive(true);
                _itemList[i].SendMessage("SetBattleLogBasic", _itemSortBasicList[scrollingCount++]);
            }
            else 
            {
                _itemList[i].SetActive(false);
            }
        }
    }

    void OnClickHowToStronger(int _groupType)
    {
        _objectcontain.SendMessage("OnClickGuideGroupIndex", _groupType);
    }
}
