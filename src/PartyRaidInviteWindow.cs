/*
 * Invite popup. Each time it is enabled it asks the server for party history, then tells the party
 * list to Initialize. The user to invite is set through SetTargetIndex, and a party picked from
 * the list is passed, with that target, to ChannelManager.
 */
using UnityEngine;


////////////////////////////////////////////////////////////////////////////////////////////////////
// class : PartyRaidInviteWindow
using System;
using Random = UnityEngine.Random;
using Object = UnityEngine.Object;

public class PartyRaidInviteWindow : MonoBehaviour
{
    public GameObject _objectPartyList;
	/// <summary>
	/// 0 means no target has been set; invites are ignored while it is 0.
	/// </summary>
	uint _inviteTargetIndex;
    
    void OnEnable()
    {
        WebServerModule.instance.Request(new PartyRaidHistoryDataRequest(OnCompletePartyListRequest,true));
    }
    void SetTargetIndex(uint _targetIndex)
    {
        _inviteTargetIndex = _targetIndex;
    }
    void OnPartyInvite(PartyInvenBasic _partyInvenBasic)
    {
        if (_partyInvenBasic == null || _inviteTargetIndex == 0)
            return;
        
        // Relies on Unity's object-to-bool test, so the invite is dropped when no ChannelManager
        // instance exists.
        if(ChannelManager.instance)
        {
            ChannelManager.instance.SetLinkItemByPartyRaidInvite(_partyInvenBasic, _inviteTargetIndex);
        }
    }
    void OnCompletePartyListRequest()
    {
        _objectPartyList.SendMessage("Initialize");
    }
}
