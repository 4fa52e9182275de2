/*
 * Scrolling list of every raid dungeon, built on an NGUI UIWrapContent over a fixed pool of grid
 * slots. Awake creates the slots, points each slot's clicks back here, reads the dungeon list from
 * PartyRaidData and calls Initialize. The wrap content then calls OnInitializeItem for each slot
 * it places, which maps the slot's position to a dungeon. A click on a different dungeon stores it
 * as selected, sends it to the owner window's SetInfo and redraws every slot so the dimming
 * follows the selection. The owner window registers itself through SetOwnerWindow.
 */
using UnityEngine;

using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidHuntInfoItemList
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidHuntInfoItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    
    UIPanel _uiPanel;
    UIWrapContent _uiWrapContent;
    GameObject _objectOwnerWindow;
    List<PartyRaidBattleBasic> _partyRaidBattleBasicList;
    /// <summary>
    /// Number of slots created; the slots are recycled, so this caps the number of visible rows,
    /// not the number of dungeons.
    /// </summary>
    int _maxGridItem = 9;         // 그리드에 생성해 둘 아이템 수
    /// <summary>
    /// Stays -1 when no list was loaded; then no index passes the index &lt; _dungeonCount test and
    /// every slot is drawn empty.
    /// </summary>
    int _dungeonCount = -1;
    /// <summary>
    /// Reset to -1 on disable, and set to the first dungeon by Initialize.
    /// </summary>
    int _selectDungeonIndex = -1;
    
    void Awake()
    {
        _uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
        // The wrap content calls this back for every slot it repositions.
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        
        Transform _tf = transform;
        GameObject _objectFriendListSlot;
        
        for (int i = 0; i < _maxGridItem; ++i)
        {
            _objectFriendListSlot = Object.Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidHuntInfoGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            
            Transform _tfAttendSlot = _objectFriendListSlot.transform;
            _tfAttendSlot.parent = _tf;
            _tfAttendSlot.localScale = Vector3.one;
            _tfAttendSlot.localPosition = Vector3.zero;
            
            // Each slot reports its clicks to this object's OnClickInfo.
            _objectFriendListSlot.SendMessage("SetEventTrigger", gameObject);
        }
        
        _partyRaidBattleBasicList = PartyRaidData.Data._itemList;
        if (_partyRaidBattleBasicList == null)
            return;
        
        _dungeonCount = _partyRaidBattleBasicList.Count;
        Initialize();
    }
    void OnDisable()
    {
        _selectDungeonIndex = -1;
    }
    void SetOwnerWindow(GameObject _objectOwner)
    {
        _objectOwnerWindow = _objectOwner;
    }
    void Initialize()
    {
        if(_uiWrapContent != null)
        {
            // The range runs from minus the larger of the pool size and the dungeon count up to 0.
            // With 4 dungeons, minIndex is -9, so indices 0 to 9 are used: 0 to 3 filled and the
            // rest empty. With 12 dungeons, minIndex is -12.
            _uiWrapContent.minIndex = -Mathf.Max(_maxGridItem, _dungeonCount);
            _uiWrapContent.maxIndex = 0;
            // The first dungeon is selected by default, which needs at least one entry in the
            // list.
            _selectDungeonIndex = _partyRaidBattleBasicList[0]._index;
            StartPosition(0);
        }
    }
    void StartPosition(int _position)
    {
        // Sent to this same object, so it reaches the components attached here. Then the panel is
        // reinitialized and UpdateAllItem re-runs OnInitializeItem for every slot.
        gameObject.SendMessage("ResetChildPositions");
        
        if(_objectPanel != null)
        {
            _objectPanel.SendMessage("Init");
        }
        
        _uiWrapContent.UpdateAllItem();
    }
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Callbacks that arrive while the list is inactive are dropped.
        if (gameObject.activeInHierarchy == false)
            return;
            
        // realIndex runs from minIndex to 0 here, so its absolute value is the 0-based list index;
        // for example, -2 becomes entry 2.
        int index = Mathf.Abs(_realIndex);
        if (index < _dungeonCount)
        {
            _objectGrid.SetActive(true);
            _objectGrid.SendMessage("SetData", _partyRaidBattleBasicList[index]);
            // SetFocus is sent after SetData because the slot compares its own newly stored record
            // against the selection.
            _objectGrid.SendMessage("SetFocus", _selectDungeonIndex);
        }
        else
        {
            _objectGrid.SendMessage("SetEmpty");
        }
    }
    void OnClickInfo(PartyRaidBattleBasic _partyRaidBattleBasic)
    {
        // A click on the already selected dungeon does nothing. The selection and the owner window
        // change only while the owner is active, but the slots are redrawn either way.
        if(_selectDungeonIndex != _partyRaidBattleBasic._index)
        {
            if(_objectOwnerWindow != null && _objectOwnerWindow.activeInHierarchy)
            {
                _selectDungeonIndex = _partyRaidBattleBasic._index;
                _objectOwnerWindow.SendMessage("SetInfo", _partyRaidBattleBasic);
            }
            _uiWrapContent.UpdateAllItem();
        }
    }
}
