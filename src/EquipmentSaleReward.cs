/*
 * Sells equipment by inventory index. Zero indexes are skipped, the rest get consecutive keys, and
 * list_count holds the total. On success the returned sell_gold is added to local gold, the sell
 * sound plays and mission 0x1b advances by the number of indexes sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EquipmentSaleReward : WebRequestBasic
{
    /// <summary>
    /// Count of non-zero indexes sent; reused as the mission amount once the reply arrives.
    /// </summary>
    private int _count;

    public EquipmentSaleReward(List<uint> _list, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("sellEquip", _onDelegate)
    {
        this._count = 0;
        for (int i = 0; i < _list.Count; i++)
        {
            // A zero index is skipped without using up a key, so {7, 0, 3} is sent as keys "0" and
            // "1" with list_count 2.
            if (_list[i] != 0)
            {
                JSONObject obj = new JSONObject();
                string name = "inven_index";
                uint invenIndex = _list[i];
                obj.AddField(name, invenIndex.ToString());
                JSONObject _requestJson = base._requestJson;
                int listIndex = this._count++;
                _requestJson.AddField(listIndex.ToString(), obj);
            }
        }
        base._requestJson.AddField("list_count", this._count.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _returnCode = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        if (_returnCode == 0)
        {
            UserDataManager.UserData.AddGoldByClient(Convert.ToInt32(base.GetJsonToString(_json, "sell_gold")));
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeSell);
            MissionManager.CompleteMission((ushort) 0x1b, 0, this._count);
        }
        return base.RequestComplete(_returnCode);
    }
}
