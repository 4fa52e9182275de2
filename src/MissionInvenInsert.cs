/*
 * Registers missions on the server and mirrors the records it returns. The request holds one
 * numbered object per mission with its code and current count, plus list_count. In the response,
 * each child carrying inven_index becomes a MissionInvenBasic inserted into MissionManager,
 * provided its code has a mission definition.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MissionInvenInsert : WebRequestBasic
{
    public MissionInvenInsert(List<MissionInvenBasic> _list, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("missionInvenInsert", _onDelegate)
    {
        MissionInvenBasic _basic = null;
        for(int i = 0; i < _list.Count; ++i)
        {
            _basic = _list[i];

            JSONObject _messageObject = new JSONObject();
            _messageObject.AddField("code", _basic.GetMissionDataBasic()._code.ToString());
            _messageObject.AddField("value", _basic.GetCurrentMissionCount().ToString());

            // Entries sit directly on the top-level request as "0", "1", ...; e.g. two missions
            // give keys "0" and "1" with list_count "2".
            _requestJson.AddField(i.ToString(), _messageObject);
        }

        _requestJson.AddField("list_count", _list.Count.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        if (_ret == 0)
        {
            //미션 정보 추가
            for (int i = 0; i < _json.Count; ++i)
            {
                JSONObject _object = _json[i];

                if (_object.GetField("inven_index") == null) continue;

                uint _invenIndex = System.Convert.ToUInt32(GetJsonToString(_object, "inven_index"));
                int _missionCode = System.Convert.ToInt32(GetJsonToString(_object, "code"));
                int _missionCount = System.Convert.ToInt32(GetJsonToString(_object, "value"));

                // Entries whose code has no mission definition are dropped silently, so only known
                // missions are stored.
                MissionDataBasic _dataBasic = MissionData.GetMissionDataBasicByCode(_missionCode);
                if(_dataBasic != null)
                {
                    // The server-assigned inven_index is what the update and reward handlers later
                    // use to look this entry up.
                    MissionInvenBasic _invenBasic = new MissionInvenBasic(_invenIndex, _missionCode, _missionCount);
                    MissionManager.InsertMissionInvenBasic(_invenBasic);
                }
            }
        }

        return RequestComplete(_ret);
    }
}
