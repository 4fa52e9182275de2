/*
 * Fetches a page of mailbox entries after a given index and inserts each into MailManager's list.
 * The page size comes from MailManager.GetRequestCount, and each child object carrying inven_index
 * is parsed as one mail. Whatever the result, the login-update flag is cleared before
 * RequestComplete.
 */
using UnityEngine;
using System;

public class MailInvenRequest : WebRequestBasic
{
    public MailInvenRequest(uint _lastIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate = null)
        : base("selectMailInven", _onDelegate)
    {
        // last_index is the paging cursor chosen by the caller.
        _requestJson.AddField("last_index", _lastIndex.ToString());
        _requestJson.AddField("request_count", MailManager.GetRequestCount().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        if (_ret == 0)
        {
            for (int i = 0; i < _json.Count; ++i)
            {
                JSONObject _object = _json[i];
                if (_object.GetField("inven_index") == null) continue;

                // Fields are read in the order InsertMailList takes them: index, item type, code
                // and count, message code and text, date as an unsigned number, and sender id.
                MailManager.InsertMailList(uint.Parse(GetJsonToString(_object, "inven_index")),
                                            int.Parse(GetJsonToString(_object, "item_type")),
                                            int.Parse(GetJsonToString(_object, "item_code")),
                                            int.Parse(GetJsonToString(_object, "item_count")),
                                            int.Parse(GetJsonToString(_object, "message_code")),
                                            GetJsonToString(_object, "message_text"),
                                            System.Convert.ToUInt32(GetJsonToString(_object, "date")),
                                            GetJsonToString(_object, "sender_id"));
            }
        }
        // This runs even when the result is nonzero, so the flag is cleared after any response.
        if (MailManager._isLoginUpdate)
        {
            MailManager._isLoginUpdate = false;
        }
        return RequestComplete(_ret);
    }
}
