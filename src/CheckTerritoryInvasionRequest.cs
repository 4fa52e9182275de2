/*
 * Sends checkTerritoryInvasion with each object index as an entry keyed "0".."n-1" plus
 * list_count. The response result is passed straight to RequestComplete. Zero indexes are sent
 * like any other, and an empty list sends only list_count "0".
 */
using System.Collections.Generic;

public class CheckTerritoryInvasionRequest : WebRequestBasic
{
    public CheckTerritoryInvasionRequest(List<int> _list, RequestCompleteDelegate _onDelegate)
    : base("checkTerritoryInvasion", _onDelegate)
    {
        for (int i = 0; i < _list.Count; ++i)
        {
            JSONObject data = new JSONObject();
            data.AddField("object_index", _list[i].ToString());
            _requestJson.AddField(i.ToString(), data);
        }

        _requestJson.AddField("list_count", _list.Count.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        return RequestComplete(result);
    }
}
