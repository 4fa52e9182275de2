/*
 * Sends the chosen area index to the server to open a territory area, and passes the result code
 * straight to RequestComplete without reading any other response field.
 */
using UnityEngine;

public class TerritoryOpenAreaRequest : WebRequestBasic
{
    public TerritoryOpenAreaRequest(int _areaIndex, int _openGold, RequestCompleteDelegate _onDelegate) : base("openTerritoryArea", _onDelegate)
    {
        this._requestJson.AddField("opened_area", _areaIndex);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        return this.RequestComplete(_result);
    }
}
