/*
 * List of the player's own parties that another user can be invited into, drawn by a UIWrapContent
 * over a pool of eight slots. Awake creates the slots hidden and has them report back here.
 * Initialize runs when the invite window's server request completes, or after RefreshPartyList's
 * own request. It reads the party list from PartyRaidManager, then either shows the empty message
 * or lays out the list. A party picked in a slot is relayed to the invite window through
 * OnPartyInvite.
 */
using UnityEngine;

using System.Collections.Generic;

////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidInvitePartyList
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidInvitePartyList : MonoBehaviour
{
    public GameObject _objectInviteWindow;
    public GameObject _objectPanel;
    public GameObject _objectEmptyMessage;
    
    UIWrapContent _uiWrapContent;
    List<PartyInvenBasic> _itemList;
    int _maxGridItem = 8;         // 그레드에 생성해 둘 아이템 수
    
    void Awake()
    {
        _uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
        _uiWrapContent.onInitializeItem = OnInitializeItem;
        
        Transform _tf = transform;
        GameObject _objectPartyListSlot;
        
        for (int i = 0; i < _maxGridItem; ++i)
        {
            _objectPartyListSlot = Object.Instantiate(Resources.Load("Prefabs/PartyRaid/PartyRaidPartyGridItem", typeof(GameObject)), Vector3.zero, Quaternion.identity) as GameObject;
            
            Transform _tfAttendSlot = _objectPartyListSlot.transform;
            _tfAttendSlot.parent = _tf;
            _tfAttendSlot.localScale = Vector3.one;
            _tfAttendSlot.localPosition = Vector3.zero;
            
            _objectPartyListSlot.SendMessage("SetEventTrigger", gameObject);
            // Slots stay hidden until OnInitializeItem activates the ones that have a party.
            _objectPartyListSlot.SetActive(false);
        }
    }
    void OnPartyInvite(PartyInvenBasic _partyInvenBasic)
    {
        _objectInviteWindow.SendMessage("OnPartyInvite", _partyInvenBasic);
    }
    void RefreshPartyList()
    {
        // The list is redrawn only when the server reply calls OnCompleteRefreshRequest.
        WebServerModule.instance.Request(new PartyRaidHistoryDataRequest(OnCompleteRefreshRequest,true));
    }
    void OnCompleteRefreshRequest()
    {
        Initialize();
    }
    void Initialize()
    {
        // The empty message is cleared first so it does not linger from an earlier empty result.
        _objectEmptyMessage.SetActive(false);
        _itemList = PartyRaidManager.GetMyPartyInvenBasicList(true);
        if (_itemList == null || _itemList.Count <= 0)
        {
            _objectEmptyMessage.SetActive(true);
            return;
        }

        SetList();
    }
    void SetList()
    {
        // With 3 parties, realIndex runs from -3 to 0, giving indices 0 to 3. Index 3 is at least
        // the count, so that slot is hidden.
        _uiWrapContent.minIndex = -_itemList.Count;
        _uiWrapContent.maxIndex = 0;
        
        gameObject.SendMessage("ResetChildPositions");
        _objectPanel.SendMessage("Init");
        _uiWrapContent.UpdateAllItem();
    }
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
            return;
            
        int index = Mathf.Abs(_realIndex);
        // A null list counts as 0 parties, so every slot is hidden.
        int count = _itemList == null ? 0 : _itemList.Count;
        if (index < count)
        {
            _objectGrid.SetActive(true);
            // The tab type is sent before the party data.
            _objectGrid.SendMessage("SetTabType", GameUtil.ParseInt(3));
            _objectGrid.SendMessage("SetData", _itemList[index]);
        }
        else
        {
            _objectGrid.SetActive(false);
        }
    }
}
