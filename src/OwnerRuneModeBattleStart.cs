/*
 * Starts a rune-mode battle by sending the stage index, an optional helper and the owner's deck,
 * then applies the server's verdict. The constructor records which kind of helper was chosen in
 * two fields, a dummy code or a friend table index. The parser relies on them to charge gold for a
 * dummy or to refresh a friend's leader. The ready-window GameObject passed in is the target of
 * every SendMessage call. Success reaches RequestComplete, while each listed failure code shows a
 * message or notifies the window and returns early.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

public class OwnerRuneModeBattleStart : WebRequestBasic
{
    // 실제로 사용 여부에 캐릭 때문에 필요...
    uint _friendTableIndex = 0;
    /// <summary>
    /// After construction at most one of these two is non-zero; both stay zero when no helper is
    /// chosen.
    /// </summary>
    uint _friendDummyCode = 0;

    /// <summary>
    /// This window receives the OnFriendDeckUpdate, BattleStartFriendDeckOut and
    /// MessageSpecialModeUsableCharType messages.
    /// </summary>
    GameObject _objectBattleReadyExtend;

    public OwnerRuneModeBattleStart(System.Collections.Generic.List<BattleCharData> _battleCharDataList, FriendCharItemData _friendCharItemData, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("runeBattleStart", _onDelegate)
    {
        _objectBattleReadyExtend = _object;

        // 러븐 인덱스
        _requestJson.AddField("xml_index", BattlePlayManager.GetSpecialModeBattleBasic()._index.ToString());

        // There are three helper cases. With no helper, all three fields are sent as zero. A dummy
        // sends its GetFriendIndex value as dummy_code. A real friend sends the friend index, the
        // inventory table index and the leader code, and only this case adds friend_leader_code.
        if (_friendCharItemData == null)
        {
            _requestJson.AddField("dummy_code", "0");
            _requestJson.AddField("friend_index", "0");
            _requestJson.AddField("friend_table_index", "0");
            _friendTableIndex = 0;
            _friendDummyCode = 0;
        } else if (_friendCharItemData.IsDummy() == true)
        {
            _requestJson.AddField("friend_index", "0");
            _requestJson.AddField("friend_table_index", "0");
            _requestJson.AddField("dummy_code", _friendCharItemData.GetFriendIndex().ToString());
            _friendTableIndex = 0;
            _friendDummyCode = _friendCharItemData.GetFriendIndex();
        } else
        {
            _requestJson.AddField("dummy_code", "0");
            _requestJson.AddField("friend_index", _friendCharItemData.GetFriendIndex().ToString());
            _requestJson.AddField("friend_table_index", _friendCharItemData.GetFriendInvenIndex().ToString());
            _requestJson.AddField("friend_leader_code", _friendCharItemData.GetLeaderChar()._code.ToString());
            
            // The inventory index is cast to uint so the parser can look the friend up by it; the
            // parser's > 0 check treats 0 as no friend.
            _friendTableIndex = (uint)_friendCharItemData.GetFriendInvenIndex();
            _friendDummyCode = 0;
        }

        // The bug-check record is reset for the current battle mode and then receives every list
        // entry, null ones included, because AddLastSendCharData runs before the null checks.
        BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());

        // 캐릭 리스트 생성
        int i = 0;
        int _count = 0;
        JSONObject _json = new JSONObject();
        for (i = 0; i < _battleCharDataList.Count; ++i)
        {
            BattleCharData _battleCharData = _battleCharDataList[i];
            BugCheckManager.AddLastSendCharData(_battleCharData);
            if (_battleCharData == null)
                continue;

            if (_battleCharData.GetChar() == null)
                continue;

            // x, y인덱스도 보내줘야한다
            JSONObject _charJson = new JSONObject();
            // Helper characters are sent with index 0, and only owned characters carry their
            // battle inventory index. Grid position and sequence are sent for both.
            uint _inveanIndex = 0;
            if (_battleCharData.IsBattleCharByFriend() == false)
            {
                _inveanIndex = _battleCharData.GetBattleInvenIndex();
            }
            _charJson.AddField("index", _inveanIndex.ToString());
            _charJson.AddField("position", _battleCharData.GetGridIndex().ToString());
            _charJson.AddField("sequence", _battleCharData.GetSequence().ToString());

            // Keys count the accepted entries, not list positions. For a list of A, null, B the
            // entries are keyed 0 and 1 and list_count is 2.
            _json.AddField(_count++.ToString(), _charJson);
        }

        _json.AddField("list_count", _count.ToString());

        _requestJson.AddField("deck_list", _json);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        SpecialModeBattleBasic _runeModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();

        switch (_resultType)
        {
            case ((int)RequestResult.DONE):
            {
                // The seed from the server initializes the shared random source, and the stage's
                // movement cost is deducted on the client.
                PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")));
                UserDataManager.UserData.AddMovementByClient(-_runeModeBattleBasic._movement);

                // 러븐 모드의 경우 적측이 아닌 아군측 캐릭의 정보도 필요해서 여기서 함
                if (_friendDummyCode > 0)
                {
                    // The dummy check runs first, so a dummy helper never reaches the friend
                    // branch. Its gold price is deducted only if the dummy data is found, but the
                    // use is recorded and the dummy list reinitialized either way.
                    FriendDummyBasic _goodsBasic = FriendDummyData.GetDummyBasicByCode(_friendDummyCode);
                    if (_goodsBasic != null)
                    {
                        // 유저 데이터에도 반영시킨다
                        UserDataManager.UserData.AddGoldByClient(-_goodsBasic._goldValue);
                    }

                    FriendDummyData.UseDummyFriendByCode(_friendDummyCode);
                    FriendManager.InitDummyFrined();
                } else if (_friendTableIndex > 0)
                {
                    // 친구 캐릭 기존 데이터 초기화 및 재갱신
                    FriendDataBasic _friendBasic = FriendManager.GetMyFriendByIndex(_friendTableIndex);
                    // The friend's leader-use timer is reset and the leader is rebuilt from the
                    // response's leader fields, with slot 3 and wing fixed at 0. The ready window
                    // then receives the new leader data.
                    if (_friendBasic != null)
                    {
                        _friendBasic.InitUseLeaderSeconds();

                        _friendBasic.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(

                            int.Parse(GetJsonToString(_json, "leader_code")), // code
                            short.Parse(GetJsonToString(_json, "leader_level")), // level
                            int.Parse(GetJsonToString(_json, "leader_skill_level")), // skill_level
                            int.Parse(GetJsonToString(_json, "leader_slot_1")), // slot1
                            int.Parse(GetJsonToString(_json, "leader_slot_2")), // slot2
                            0, // slot3 - IMPOSSIBLE
                            0, // wing - IMPOSSIBLE
                            int.Parse(GetJsonToString(_json, "leader_costume_code")), // costume
                            int.Parse(GetJsonToString(_json, "soul_item_slot1")), // soul_item_slot1 = 0
                            int.Parse(GetJsonToString(_json, "soul_item_slot2")), // soul_item_slot2 = 0
                            int.Parse(GetJsonToString(_json, "soul_item_slot3")), // soul_item_slot3 = 0
                            false,
                            uint.Parse(GetJsonToString(_json, "leader_inven_index")),
                            int.Parse(GetJsonToString(_json, "leader_frame_code"))
                        ));

                        _objectBattleReadyExtend.SendMessage("OnFriendDeckUpdate", _friendBasic.GetPlayerInfoData().GetLeaderCharData());
                    }
                }

                // The seed field is optional; when it is present it is forwarded to the plugin
                // manager.
                if (_json.HasField("xigncode_seed") == true)
                {
                    BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));
                }
            }
            break;
            // Codes 1, 3, 4 and 5 only show a localized message when the finder exists, and return
            // without RequestComplete.
            case 1:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(168),
                        null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return _resultType;
            // Code 6 also removes the friend by table index and tells the window to drop the
            // helper from the deck, even when no message box could be shown.
            case 6:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1046),
                        null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }

                FriendManager.DeleteFriendList(_friendTableIndex);
                _objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
                return _resultType;
            case 5:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1045),
                        null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return _resultType;
            case 3:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(21),
                        null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return _resultType;
            case 4:
                // 러븐의 경우 활동력이 부족하면 바로 나간다
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1491),
                        null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return _resultType;
            // Code 7 sends the stage's usable character type code to the window, but only when the
            // stage data exists.
            case 7:
                // 미사용 캐릭이 존재하는 경우
                if (_runeModeBattleBasic != null)
                {
                    _objectBattleReadyExtend.SendMessage("MessageSpecialModeUsableCharType", _runeModeBattleBasic._usableCharTypeCode);
                }
                return _resultType;
            case 8:
                // Stage별 입장분류
                if (FindObjectManager.instance != null)
                {
                    // The stage limit number is turned into a chapter and stage pair and
                    // substituted for every @ in the text, so chapter 3 stage 5 gives 3-5. If no
                    // campaign stage matches, a fixed localized message is shown instead.
                    CampaignModeBattleBasic _campaignStageBasic = CampaignModeData.Data(0).GetCampaignBattleBasicByNumber(_runeModeBattleBasic._campaignStageLimit, false);
                    if (_campaignStageBasic != null)
                    {
                        int _chapter = _campaignStageBasic._chapterIndex;
                        int _stage = CampaignModeData.Data(0).GetChapterStageNumberByNumber(_runeModeBattleBasic._campaignStageLimit);
                        string _localReplace = LocalTextData.GetLocalText(1459);
                        string _localReplacing = string.Format("{0}-{1}", _chapter, _stage);
                        _localReplace = _localReplace.Replace("@", _localReplacing);

                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(_localReplace,
                            null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                    else
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799),
                            null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                return _resultType;
            case 9:
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(441),
                        null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    // Code 9 rebuilds the friend's leader from the response as the success path
                    // does, but without resetting the use timer or sending OnFriendDeckUpdate. It
                    // then sends the deck-out message. All of this is skipped when the finder is
                    // missing.
                    FriendDataBasic _friendBasic = FriendManager.GetMyFriendByIndex(_friendTableIndex);
                    if (_friendBasic != null)
                    {
                        _friendBasic.GetPlayerInfoData().SetPlayerLeaderChar(new SimpleBattleData(
                            int.Parse(GetJsonToString(_json, "leader_code")), // code
                            short.Parse(GetJsonToString(_json, "leader_level")), // level
                            int.Parse(GetJsonToString(_json, "leader_skill_level")), // skill_level
                            int.Parse(GetJsonToString(_json, "leader_slot_1")), // slot1
                            int.Parse(GetJsonToString(_json, "leader_slot_2")), // slot2
                            0, // slot3 - IMPOSSIBLE
                            0, // wing - IMPOSSIBLE
                            int.Parse(GetJsonToString(_json, "leader_costume_code")), // costume
                            int.Parse(GetJsonToString(_json, "soul_item_slot1")), // soul_item_slot1 = 0
                            int.Parse(GetJsonToString(_json, "soul_item_slot2")), // soul_item_slot2 = 0
                            int.Parse(GetJsonToString(_json, "soul_item_slot3")), // soul_item_slot3 = 0
                            false,
                            uint.Parse(GetJsonToString(_json, "leader_inven_index")),
                            int.Parse(GetJsonToString(_json, "leader_frame_code"))
                        ));
                    }
                    _objectBattleReadyExtend.SendMessage("BattleStartFriendDeckOut");
                }
                
                return _resultType;
            // Any other code falls through to RequestComplete, as success does.
            default:
                break;
        }

        return RequestComplete(_resultType);
    }
}
