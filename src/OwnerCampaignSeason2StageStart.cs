/*
 * Starts a season-1 campaign battle. The constructor sends the selected level and stage number,
 * the kind of helper friend used and the placed deck. OnRequestParse applies the server's answer.
 * Two fields record the helper choice at construction, so the reply handler knows whether to
 * charge for a dummy helper or refresh a real friend's leader. On success the handler seeds the
 * battle's random generator and deducts movement. On refusal codes it shows a localized message,
 * and for friend problems it tells the battle-ready GameObject that the friend deck is out.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerCampaignSeason2StageStart : WebRequestBasic
{
    /// <summary>
    /// Inventory index of a real friend's helper; it is 0 when no helper or a dummy is used. Code 6
    /// also uses it to remove the friend from the list.
    /// </summary>
    private uint _friendTableIndex;

    /// <summary>
    /// Code of a dummy helper. It is non-zero only when the chosen helper is a dummy and is checked
    /// before _friendTableIndex in the reply.
    /// </summary>
    private uint _friendDummyCode;

    private GameObject _objectBattleReadyExtend;

    private int _seasonNum = 1;

    public OwnerCampaignSeason2StageStart(List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("userCampaignSeason2StageStart", _onDelegate)
    {
        this._objectBattleReadyExtend = _object;
        this._requestJson.AddField("campaign_level", ((int)UserCampaignManager.GetSelectChapterLevel(this._seasonNum)).ToString());
        this._requestJson.AddField("campaign_number", BattlePlayManager.GetCampaignModeBattleBasicStageNumber().ToString());
        // All three helper fields are sent in every branch, with 0 for the kinds not in use, so no
        // helper, a dummy and a real friend can be told apart.
        if (_friendCharItemData == null)
        {
            this._requestJson.AddField("dummy_code", "0");
            this._requestJson.AddField("friend_index", "0");
            this._requestJson.AddField("friend_table_index", "0");
            this._friendTableIndex = 0u;
            this._friendDummyCode = 0u;
        }
        else if (_friendCharItemData.IsDummy())
        {
            this._requestJson.AddField("friend_index", "0");
            this._requestJson.AddField("friend_table_index", "0");
            // For a dummy helper, the friend index is sent as the dummy code and kept as
            // _friendDummyCode.
            this._requestJson.AddField("dummy_code", _friendCharItemData.GetFriendIndex().ToString());
            this._friendTableIndex = 0u;
            this._friendDummyCode = _friendCharItemData.GetFriendIndex();
        }
        else
        {
            this._requestJson.AddField("dummy_code", "0");
            this._requestJson.AddField("friend_index", _friendCharItemData.GetFriendIndex().ToString());
            this._requestJson.AddField("friend_table_index", _friendCharItemData.GetFriendInvenIndex().ToString());
            // Only the real-friend branch also sends the friend's leader code.
            this._requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
            this._friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
            this._friendDummyCode = 0u;
        }
        BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());
        int i = 0;
        int deckCount = 0;
        JSONObject deckListJson = new JSONObject();
        for (i = 0; i < _battleCharDataList.Count; i++)
        {
            BattleCharData battleCharData = _battleCharDataList[i];
            // Every list entry is recorded here, including null ones, before the null checks below
            // skip them.
            BugCheckManager.AddLastSendCharData(battleCharData);
            if (battleCharData != null)
            {
                if (battleCharData.GetChar() != null)
                {
                    JSONObject charJson = new JSONObject();
                    uint battleInvenIndex = 0u;
                    // Characters borrowed from a friend are sent with index 0 instead of an
                    // inventory index.
                    if (!battleCharData.IsBattleCharByFriend())
                    {
                        battleInvenIndex = battleCharData.GetBattleInvenIndex();
                    }
                    charJson.AddField("index", battleInvenIndex.ToString());
                    charJson.AddField("position", battleCharData.GetGridIndex().ToString());
                    charJson.AddField("sequence", battleCharData.GetSequence().ToString());
                    // Keys run consecutively from 0 over the characters actually sent, so skipped
                    // entries leave no gap. Example: a list of A, null, B gives keys 0 and 1 and
                    // list_count 2.
                    deckListJson.AddField((deckCount++).ToString(), charJson);
                }
            }
        }
        deckListJson.AddField("list_count", deckCount.ToString());
        this._requestJson.AddField("deck_list", deckListJson);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                // The server's rand_seed seeds the battle random generator before any other
                // success-path step.
                PlayRandomManager.CreateRandom(Convert.ToInt32(base.GetJsonToString(_json, "rand_seed")));
                {
                    CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
                    // Level 0 deducts the stage's normal movement cost; any other level deducts
                    // the hard cost.
                    if ((int)UserCampaignManager.GetSelectChapterLevel(this._seasonNum) == 0)
                    {
                        UserDataManager.UserData.AddMovementByClient(-campaignModeBattleBasic._movement);
                    }
                    else
                    {
                        UserDataManager.UserData.AddMovementByClient(-campaignModeBattleBasic._hardMovement);
                    }
                    // A dummy helper takes precedence; the real-friend branch runs only when no
                    // dummy code was stored. For a dummy, its gold value is deducted and mission
                    // 24 is counted only if its data is found. The dummy is then marked used and
                    // the dummy friends are reset either way.
                    if (this._friendDummyCode > 0u)
                    {
                        FriendDummyBasic dummyBasic = FriendDummyData.GetDummyBasicByCode(this._friendDummyCode);
                        if (dummyBasic != null)
                        {
                            UserDataManager.UserData.AddGoldByClient(-dummyBasic._goldValue);
                            MissionManager.CompleteMission(24, 0, 1);
                        }
                        FriendDummyData.UseDummyFriendByCode(this._friendDummyCode);
                        FriendManager.InitDummyFrined();
                    }
                    else if (this._friendTableIndex > 0u)
                    {
                        // For a real friend found by table index, its leader use timer is reset
                        // and mission 24 is counted. Its leader data is replaced with the values
                        // in the reply, and the new leader is passed to the battle-ready object.
                        FriendDataBasic friend = FriendManager.GetMyFriendByIndex(this._friendTableIndex);
                        if (friend != null)
                        {
                            friend.InitUseLeaderSeconds();
                            MissionManager.CompleteMission(24, 0, 1);
                            friend.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(base.GetJsonToString(_json, "leader_code")), short.Parse(base.GetJsonToString(_json, "leader_level")), int.Parse(base.GetJsonToString(_json, "leader_skill_level")), int.Parse(base.GetJsonToString(_json, "leader_slot_1")), int.Parse(base.GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(base.GetJsonToString(_json, "leader_costume_code")), int.Parse(base.GetJsonToString(_json, "soul_item_slot1")), int.Parse(base.GetJsonToString(_json, "soul_item_slot2")), int.Parse(base.GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(base.GetJsonToString(_json, "leader_inven_index")), int.Parse(base.GetJsonToString(_json, "leader_frame_code"))));
                            this._objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", friend.GetPlayerInfoData().GetLeaderCharData());
                        }
                    }
                    // The seed field is optional and is forwarded to the plugin manager only when
                    // present.
                    if (_json.HasField("xigncode_seed"))
                    {
                        BrowndustPluginManager.Instance.OnReciveXigncodeSeed(base.GetJsonToString(_json, "xigncode_seed"));
                    }
                    break;
                }
            // Refusal codes return immediately and skip RequestComplete. Only 0 and codes with no
            // case here reach it.
            case 1:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(168), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;
            // Code 6 also removes the friend by its stored table index and tells the battle-ready
            // object that the friend deck is out.
            case 6:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                FriendManager.DeleteFriendList(this._friendTableIndex);
                this._objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
                return result;
            // Code 7 refreshes the friend's leader from the reply and sends the deck-out notice,
            // but both steps sit inside the FindObjectManager check.
            case 7:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(441), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    FriendDataBasic changedFriend = FriendManager.GetMyFriendByIndex(this._friendTableIndex);
                    if (changedFriend != null)
                    {
                        changedFriend.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(int.Parse(base.GetJsonToString(_json, "leader_code")), short.Parse(base.GetJsonToString(_json, "leader_level")), int.Parse(base.GetJsonToString(_json, "leader_skill_level")), int.Parse(base.GetJsonToString(_json, "leader_slot_1")), int.Parse(base.GetJsonToString(_json, "leader_slot_2")), 0, 0, int.Parse(base.GetJsonToString(_json, "leader_costume_code")), int.Parse(base.GetJsonToString(_json, "soul_item_slot1")), int.Parse(base.GetJsonToString(_json, "soul_item_slot2")), int.Parse(base.GetJsonToString(_json, "soul_item_slot3")), false, uint.Parse(base.GetJsonToString(_json, "leader_inven_index")), int.Parse(base.GetJsonToString(_json, "leader_frame_code"))));
                    }
                    this._objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
                }
                return result;
            case 4:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1491), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;
            case 5:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1045), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;
            case 3:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return result;
        }
        return base.RequestComplete(result);
    }

    private enum OwnerCampaignSeason2StageStartResult
    {
        BE_NOT_ENOUGH = 1,
        BE_USE_RESULT,
        DUMMY_NONE_GOLD = 3,
        DUMMY_NONE_CODE,
        FRIEND_LIMIT_USE_SECONDS = 5,
        FRIEND_NONE_USER,
        FRIEND_LEADER_CHANGE
    }
}
