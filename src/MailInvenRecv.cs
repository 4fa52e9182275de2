/*
 * Claims one mailbox entry by its inventory index and applies the server's answer. On result 0
 * each reward object in the response is credited to the user data and, if a mail window was given,
 * passed to it for display. On result 1 the entry is removed from the local mail list, the window
 * is told to drop it, and the method returns without calling RequestComplete.
 */
using UnityEngine;
using System;

public class MailInvenRecv : WebRequestBasic
{
    private GameObject _objectMailWindow = null;
    /// <summary>
    /// Kept so the result-1 branch can delete the same entry that was requested, because that
    /// branch reads no index from the response.
    /// </summary>
    private uint _inven_Index = 0;

    public MailInvenRecv(uint _index, GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("mailInvenRecv", _onDelegate)
    {
        _inven_Index = _index;

        _requestJson.AddField("inven_index", _index.ToString());
        _objectMailWindow = _object;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));

        switch(_ret)
        {
            case 0://success
                for (int i = 0; i < _json.Count; ++i)
                {
                    JSONObject _object = _json[i];
                    // Only child objects carrying a "count" field are rewards; the "result" field
                    // and any other scalar children are skipped.
                    if (_object.GetField("count") == null) continue;
                    RandomGoodsBasic _basic = new RandomGoodsBasic();

                    uint _index = System.Convert.ToUInt32(GetJsonToString(_object, "index"));
                    _basic._type = System.Convert.ToInt32(GetJsonToString(_object, "type"));
                    _basic._code = System.Convert.ToInt32(GetJsonToString(_object, "code"));
                    _basic._count = System.Convert.ToInt32(GetJsonToString(_object, "count"));

                    // Any "cash" field, whatever its value, marks the credited item as cash; its
                    // absence passes false.
                    UserDataManager.AddUserItemByClient(_index, _basic._type, _basic._code,
                                                        _basic._count, _object.GetField("cash") == null ? false : true);

                    if(_objectMailWindow) _objectMailWindow.SendMessage("AddResultRandomGoods", _basic);
                }
                break;
            case 1://failure :: inven_index 메일정보 존재하지 않음(null)
                MailManager.DeleteMailList(_inven_Index);
                if(_objectMailWindow) _objectMailWindow.SendMessage("OnDeleteMailInven");
                // Returns the code directly, so RequestComplete is skipped for this result; codes
                // other than 0 and 1 fall through to it with no local change.
                return _ret;
        }

        return RequestComplete(_ret);
    }
}
