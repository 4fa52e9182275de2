/*
 * Sends a disassembleEquip request listing the given inventory indexes. On success it credits each
 * returned goods entry to the user, plays the disassemble sound and reports progress on mission
 * 26. The constructor puts each non-zero index under a consecutive string key and records the
 * total in _count, which OnRequestParse later reuses as the mission amount.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DisassembleEquipRequest : WebRequestBasic
{
    /// <summary>
    /// Number of non-zero indexes put into the request; set in the constructor and read again once
    /// the reply arrives.
    /// </summary>
    private int _count;

    public DisassembleEquipRequest(List<uint> _list, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("disassembleEquip", _onDelegate)
    {
        this._count = 0;
        for (int i = 0; i < _list.Count; i++)
        {
            // Zero entries are skipped without using up a key, so keys stay contiguous: the list
            // {5, 0, 9} becomes keys "0" and "1" with list_count 2.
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
            List<RandomGoodsBasic> randomGoodsList = new List<RandomGoodsBasic>();
            for (int i = 0; i < _json.Count; i++)
            {
                JSONObject obj = _json[i];
                RandomGoodsBasic item = new RandomGoodsBasic();
                // Only children carrying a count field are treated as goods; top-level scalars
                // such as result are passed over.
                if (obj.GetField("count") != null)
                {
                    uint _index = Convert.ToUInt32(base.GetJsonToString(obj, "index"));
                    item._type = Convert.ToInt32(base.GetJsonToString(obj, "type"));
                    item._code = Convert.ToInt32(base.GetJsonToString(obj, "code"));
                    item._count = Convert.ToInt32(base.GetJsonToString(obj, "count"));
                    UserDataManager.AddUserItemByClient(_index, item._type, item._code, item._count);
                    randomGoodsList.Add(item);
                }
            }
            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeDisassemble);
            // The mission amount is the number of indexes sent, not the number of goods returned.
            MissionManager.CompleteMission((ushort) 26, 0, this._count);
        }
        return base.RequestComplete(_returnCode);
    }
}
