/*
 * Sends a new lock value for one character inventory index; no local data changes, and the result
 * goes straight to RequestComplete.
 */
using System;

public class CharInvenLockUpdate : WebRequestBasic
{
    public CharInvenLockUpdate(UInt32 _invenIndex, byte _invenLock, RequestCompleteDelegate _onDelegate)
        : base("updateCharInvenLock", _onDelegate)
    {
        _requestJson.AddField("inven_index", _invenIndex.ToString());
        _requestJson.AddField("inven_lock", _invenLock.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        return RequestComplete(int.Parse(GetJsonToString(_json, "result")));
    }
}
