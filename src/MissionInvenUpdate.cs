/*
 * Sends one mission's current progress to the server and stores the value the server returns. The
 * constructor finds the mission by code; the response is matched back by inven_index.
 */
using UnityEngine;
using System;

public class MissionInvenUpdate : WebRequestBasic
{
	public MissionInvenUpdate(int _code, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("missionInvenUpdate", _onDelegate)
    {
        MissionInvenBasic _basic = MissionManager.GetMissionBasicByCode(_code);
        // If no mission has this code, the request goes out with neither code nor value.
        if(_basic != null)
        {
            _requestJson.AddField("code", _basic.GetMissionInvenCode().ToString());
            _requestJson.AddField("value", _basic.GetCurrentMissionCount().ToString());
        }
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        if (_ret == 0)
        {
            MissionInvenBasic _invenBasic = MissionManager.GetMissionBasicByIndex(uint.Parse(GetJsonToString(_json, "inven_index")));
            if (_invenBasic != null)
            {
                // The server's value overwrites the local count, so stored progress follows the
                // server.
                _invenBasic.SetCurrentMissionCount(int.Parse(GetJsonToString(_json, "value")));
            }
        }

        return RequestComplete(_ret);
    }
}
