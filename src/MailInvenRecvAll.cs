/*
 * Claims several mailbox entries in one request and applies the rewards the server returns. The
 * constructor packs the indexes into a numbered sub-object, and OnRequestParse credits each
 * returned reward and forwards it to the mail window when one exists. Result 1 only notifies the
 * window and returns before RequestComplete; unlike the single-entry claim, no local mail entry is
 * deleted here.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class MailInvenRecvAll : WebRequestBasic
{
    private GameObject _objectMailWindow = null;

    public MailInvenRecvAll(List<uint> _index, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("mailInvenAllRecv", _onDelegate)
    {
        _objectMailWindow = _object;

        // _Count advances in step with i, so keys run "0", "1", ... in list order and list_count
        // equals the list length; e.g. indexes [12, 40] give
        // {"0":{"index":"12"},"1":{"index":"40"},"list_count":"2"}, and an empty list sends only
        // list_count "0".
        int i = 0, _Count = 0;
        JSONObject _humanListObject = new JSONObject();
        for (i = 0; i < _index.Count; ++i)
        {
            JSONObject _humanObject = new JSONObject();
            _humanObject.AddField("index", _index[i].ToString());
            _humanListObject.AddField((_Count++).ToString(), _humanObject);
        }
        _humanListObject.AddField("list_count", _Count.ToString());
        _requestJson.AddField("inven_index_list", _humanListObject);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch (_ret)
        {
            case 0://success
                for (int i = 0; i < _json.Count; ++i)
                {
                    JSONObject _object = _json[i];
                    // Children without "count" are not rewards and are skipped.
                    if (_object.GetField("count") == null) continue;
                    RandomGoodsBasic _basic = new RandomGoodsBasic();

                    uint _index = System.Convert.ToUInt32(GetJsonToString(_object, "index"));
                    _basic._type = System.Convert.ToInt32(GetJsonToString(_object, "type"));
                    _basic._code = System.Convert.ToInt32(GetJsonToString(_object, "code"));
                    _basic._count = System.Convert.ToInt32(GetJsonToString(_object, "count"));

                    UserDataManager.AddUserItemByClient(_index, _basic._type, _basic._code,
                                                        _basic._count, _object.GetField("cash") == null ? false : true);

                    // Unity's object test is false for a destroyed window, so crediting above
                    // still happens but nothing is sent.
                    if (_objectMailWindow) _objectMailWindow.SendMessage("AddResultRandomGoods", _basic);
                }
                break;
            case 1:
                if (_objectMailWindow) _objectMailWindow.SendMessage("OnDeleteMailInven");
                return _ret;
        }

        return RequestComplete(_ret);
    }
}
