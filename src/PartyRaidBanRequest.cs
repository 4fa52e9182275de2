/*
 * Asks the server to remove one member from a party raid. The removed owner's index is kept so
 * that on result 0 it can be relayed to the channel as a party-ban event. On result 4 the trigger
 * object is told to refresh member info. Only result 0 reaches RequestComplete; every other code
 * returns early.
 */
using UnityEngine;

using System;

public class PartyRaidBanRequest : WebRequestBasic
{
    UInt32 _banOwnerIndex = 0;

    /// <summary>
    /// This can be null; it is messaged only when set and active in the hierarchy.
    /// </summary>
    GameObject _objectEventTrigger = null;

    public PartyRaidBanRequest(UInt32 _partyIndex, UInt32 _ownerIndex, GameObject _objectEventTrigger, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("banPartyRaid", _onDelegate)
    {
        _banOwnerIndex = _ownerIndex;

        this._objectEventTrigger = _objectEventTrigger;

        // Both indices are sent as decimal strings, and the party index is not kept.
        _requestJson.AddField("party_index", _partyIndex.ToString());
        _requestJson.AddField("owner_index", _ownerIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // 결과값 체크
        int _resultType = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (_resultType)
        {
            case 0:
                {
                    // The relay carries the banned owner's index with an empty text payload.
                    ChannelManager.instance.SendRelay(ChannelRelayType.CRT_PARTY_BAN, _banOwnerIndex, string.Empty);
                }
                break;
            // Results 1, 2 and 3 each show their own localized message when the finder exists, and
            // do nothing else.
            case 1:
                {
                    // 해당 유저는 파티에 존재하지 않습니다.

                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6577),
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                return _resultType;
            case 2:
                {
                    // 파티장은 내보낼 수 없습니다.

                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6570),
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                return _resultType;
            case 3:
                {
                    // 해당 파티원은 이미 내보내진 파티원입니다.

                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6578),
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }
                }
                return _resultType;
            // Result 4 shows its message first and then asks the trigger to refresh, so the
            // refresh happens even when no message box could be shown.
            case 4:
                {
                    // 파티원을 내보냈습니다.

                    if (FindObjectManager.instance)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6690),
                            null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    }

                    // 성공 메시지 우선...
                    if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy == true)
                    {
                        _objectEventTrigger.SendMessage("RefreshMemberInfo");
                    }
                }
                return _resultType; // 결과에 따른 추가 동작이 없다
            default:
                // Unlisted codes return without showing any message.
                return _resultType;
        }

        return RequestComplete(_resultType);
    }
}
