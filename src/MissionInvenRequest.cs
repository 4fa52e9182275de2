/*
 * Loads the user's whole mission inventory from the server. On success MissionManager is reset
 * with ReGameInit, each returned entry whose code has a mission definition is inserted, unknown
 * codes are logged and skipped, and UpdateClearCount(-1) runs once after all inserts.
 */
using UnityEngine;
using System;

public class MissionInvenRequest : WebRequestBasic
{
	public MissionInvenRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("selectMissionInven", _onDelegate)
    {}

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        if (_ret == 0)
        {
            MissionInvenBasic _invenBasic = null;

            //Init 처리
            MissionManager.ReGameInit();

            for (int i = 0; i < _json.Count; ++i)
            {
                JSONObject _object = _json[i];
                if (_object.GetField("inven_index") == null) continue;

                uint _index = System.Convert.ToUInt32(GetJsonToString(_object, "inven_index"));
                int _code = System.Convert.ToInt32(GetJsonToString(_object, "code"));
                int _curCount = System.Convert.ToInt32(GetJsonToString(_object, "value"));

                if (!MissionData.IsExistMissionBasicByCode(_code))
                {
                    GameUtil.Log("None Exist MissionBasic Code : " + _code);
                    continue;
                }

                _invenBasic = new MissionInvenBasic(_index, _code, _curCount);
                MissionManager.InsertMissionInvenBasic(_invenBasic);
            }

            // Called after the loop so it sees every inserted entry.
            MissionManager.UpdateClearCount(-1);
        }

        return RequestComplete(_ret);
    }
}
