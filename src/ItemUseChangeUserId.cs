/*
 * Changes the player id by consuming an inventory item through a changeUserId request that sends
 * the inventory index and the new id. On success the new id is set locally and the consumed item
 * is reduced by one. A confirmation with the id filled in is shown, the channel ping data is
 * refreshed, and the user data is saved. The three listed failure codes each show their own
 * message and return without RequestComplete.
 */
using System;
using UnityEngine;


public class ItemUseChangeUserId : WebRequestBasic
{  
    /// <summary>
    /// Looked up once when the request is built. The success path reads its code and category, so
    /// the index must exist in ItemInvenManager at that point.
    /// </summary>
    private ItemInvenBasic  _itemInvenBasic             = null;
    /// <summary>
    /// Kept so that the same id that was sent can be applied locally and shown once the server
    /// accepts it.
    /// </summary>
    private string          _userId                     = string.Empty;

    public ItemUseChangeUserId(uint _index, string _id, RequestCompleteDelegate _onDelegate) 
            : base("changeUserId", _onDelegate)
    {
        _userId = _id;

        _itemInvenBasic = ItemInvenManager.GetItemInvenByIndex(_index);

        // 변경 될 아이디
        _requestJson.AddField("inven_index", _index.ToString());
        // The id is sent exactly as given by the caller.
        _requestJson.AddField("user_id", _userId);
    }
    
    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));

        // Each branch shows at most one message box, and only success changes local data.
        switch (result)
        {
            // The id is set before the ping data refresh and the save, so both run after the local
            // change.
            case (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS:
                {
                    // 변경
                    UserDataManager.UserData.SetID(_userId);

                    // 갱신 요청
                    ItemInvenManager.AddInvenByClient(_itemInvenBasic.GetCode(), _itemInvenBasic.GetCategory(), -1);

                    // id 변경을 성공하였습니다.
                    if (FindObjectManager.instance != null)
                    {
                        string localMsg = LocalTextData.GetLocalText(1616);
                        // Every @ in the localized text is replaced with the new id, so a text
                        // holding one @ shows the id there once.
                        localMsg = localMsg.Replace("@", _userId);

                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(localMsg,
                                                                    null,   
                                                                    MsgBoxType.MSG_BASE,
                                                                    0.0f,
                                                                    MsgCommandType.MCT_NONE,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    "GUI1*textbar_char1"));
                    }

                    // 핑에 변경 값 넣기
                    if (ChannelManager.instance != null)
                    {
                        // Skipped when ChannelManager does not exist, and the save below still
                        // runs.
                        ChannelManager.instance.SetPingData();
                    }

                    // 세이브
                    UserDataManager.SaveUserDataPrefs();
                }
                break;
            // Returns without RequestComplete, leaving the id and the item unchanged.
            case (int)WebServerModule.WSRET_TYPE.WSRT_NOT_ENOUGH: // 사용자 기력이 없다
                {
                    // 기력이 부족합니다.
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1591),
                                                                    null,   
                                                                    MsgBoxType.MSG_BASE,
                                                                    0.0f,
                                                                    MsgCommandType.MCT_NONE,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    "GUI1*textbar_char1"));
                    }
                }
                return result;
            // The server rejected the id as duplicated, and only text 70 is shown before
            // returning.
            case (int)WebServerModule.WSRET_TYPE.WSRT_DUPLICATED_ID: // 중복된 아이디
                {
                    // 중복된 아이디입니다.
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(70),
                                                                    null,   
                                                                    MsgBoxType.MSG_BASE,
                                                                    0.0f,
                                                                    MsgCommandType.MCT_NONE,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    "GUI1*textbar_char1"));
                    }
                }
                return result;
            // This code gets its own text, 66, and also returns without changing the id or the
            // item.
            case (int)WebServerModule.WSRET_TYPE.WSRT_CHANGE_DUPLICATED_ID: // 본인의 아이디 그대로 변경 요청
                {
                    if (FindObjectManager.instance != null)
                    {
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(66),
                                                                    null,   
                                                                    MsgBoxType.MSG_BASE,
                                                                    0.0f,
                                                                    MsgCommandType.MCT_NONE,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    "GUI1*textbar_char1"));
                    }
                }
                return result;
        }

        // Reached for success and for any result code not listed in the switch.
        return RequestComplete(result);
    }
}
