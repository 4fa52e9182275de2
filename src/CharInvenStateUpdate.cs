/*
 * Sends a new state byte for one character inventory index. The callback is optional, and the
 * result goes straight to RequestComplete with no local change.
 */
using System;

public class CharInvenStateUpdate : WebRequestBasic
{
    public CharInvenStateUpdate(UInt32 _invenIndex, byte _invenState, RequestCompleteDelegate _onDelegate = null)
        : base("updateCharInvenState", _onDelegate)
    {
        _requestJson.AddField("inven_index", _invenIndex.ToString());
        _requestJson.AddField("inven_state", _invenState.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        return RequestComplete(int.Parse(GetJsonToString(_json, "result")));
    }
}
