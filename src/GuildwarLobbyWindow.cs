using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The guild war's lobby (GuildWarObjectManager's lobby window, beside its GuildBattleLobbyStateChanger): the
/// guild's members in GuildBattleLobbyMemberGridList with the chosen ones checked, this window their event
/// trigger; the matching state's join button applies with the chosen members, its cancel button withdraws, and
/// the requests' refusals send back GuildwarReloadProcess, RequestMemberList or OnClose.
/// </summary>
public class GuildwarLobbyWindow : MonoBehaviour
{
    public GameObject _objectGuildWarObjectManager;
    public GameObject _objectMatchingState;
    public GameObject _objectMemberGridList;
    public GameObject _objectSerchingEffect;

    List<uint> _selectMemberList = new List<uint>();

    void OnEnable()
    {
        _selectMemberList = new List<uint>(GuildWarManager.GetSelectBattleMemberList());
        UpdateLobbyState();
    }

    /// <summary>The guild's members, then their deck marks, then the list.</summary>
    void RequestMemberList()
    {
        WebServerModule.instance.Request(new GuildMemberListRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), CheckMemberIsDeckInfo));
    }

    /// <summary>Marks the members who have saved a guild war deck (the state changer asks as its lobby shows), then fills the list.</summary>
    void CheckMemberIsDeckInfo()
    {
        WebServerModule.instance.Request(new GuildwarDeckMemberListRequest(SetMemberList));
    }

    void SetMemberList()
    {
        GuildHomeBasic _homeBasic = GuildManager.GetMyGuildHomeInfo();
        if (_homeBasic == null || !gameObject.activeInHierarchy)
        {
            return;
        }

        _objectMemberGridList.SendMessage("SetMemberGridList", _homeBasic.GetMemberBasicList());
        UpdateSelectMember();
    }

    /// <summary>A member's select button: chosen or no longer.</summary>
    void OnSelectBattleMember(uint _index)
    {
        if (!_selectMemberList.Remove(_index))
        {
            _selectMemberList.Add(_index);
        }
        UpdateSelectMember();
    }

    /// <summary>The join button takes a tap once the war's fewest members are chosen.</summary>
    void UpdateSelectMember()
    {
        _objectMemberGridList.SendMessage("SelectMemberList", _selectMemberList);
        _objectMatchingState.SendMessage("UpdateJoinButtonEnable", _selectMemberList.Count >= GuildInfoData.GetGuildBattleModeData()._guildBattleMinMember);
    }

    /// <summary>
    /// The join button: applies with the chosen members in the first mode that holds them (the last mode when
    /// none does, which the server refuses with that mode's limit).
    /// </summary>
    public void OnClickJoin()
    {
        int _mode = 1;
        while (_mode < GuildInfoData.GetBattleModeMaxCount() && GuildInfoData.GetMaxGuildBattleMemberCountByMode(_mode) < _selectMemberList.Count)
        {
            ++_mode;
        }

        WebServerModule.instance.Request(new GuildwarJoinApplyRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), _mode, new List<uint>(_selectMemberList), gameObject, UpdateLobbyState));
    }

    /// <summary>The cancel button, shown while the guild searches for an enemy.</summary>
    public void OnClickCancel()
    {
        WebServerModule.instance.Request(new GuildwarJoinCancelRequest(GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), gameObject, UpdateLobbyState));
    }

    void UpdateLobbyState()
    {
        _objectMatchingState.SendMessage("UpdateMatchingState");
        _objectSerchingEffect.SetActive(GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_SERCHING);
        if (_objectSerchingEffect.activeSelf)
        {
            _objectSerchingEffect.SendMessage("SetGuildBattleSerchingWindow", GuildManager.GetMyGuildHomeInfo());
        }
    }

    /// <summary>A refusal whose cause is the war's state: its text, then the state read again.</summary>
    void GuildwarReloadProcess(string _text)
    {
        if (FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(_text, null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
        GuildWarStateCheckManager.Instance.CheckStartGuildWarDateInfo(gameObject);
    }

    /// <summary>The war's state read again (a countdown's end, a reload).</summary>
    void OnCompleteGlobalStateCheckProcess()
    {
        UpdateLobbyState();
    }

    void OnClose()
    {
        _objectGuildWarObjectManager.SendMessage("OnClose");
    }
}
