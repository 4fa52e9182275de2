/*
 * Claims a mileage reward and applies it locally. On success the cost given by buy_type, buy_code
 * and buy_count is deducted from the user's currency, each child object with a count field is
 * credited as an item, and, if asked for and a FindObjectManager instance exists, a message box
 * shows the reward's name. Other results change nothing before RequestComplete.
 */
using UnityEngine;
using System;

public class MileageRewardRequest : WebRequestBasic
{
    /// <summary>
    /// Held for the index sent in the request and for the name placed in the result message.
    /// </summary>
    private MileageBasic _mileageBasic;
    private bool _resultMessageBox = false;

    public MileageRewardRequest(MileageBasic _basic, bool _resultMsg, WebRequestBasic.RequestCompleteDelegate _onDelegate)
        : base("mileageReward", _onDelegate)
    {
        _mileageBasic = _basic;
        _resultMessageBox = _resultMsg;
        _requestJson.AddField("index", _mileageBasic._index.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _ret = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        if (_ret == 0)
        {
            // The cost is deducted before any rewards are credited, both taken from the same
            // response.
            UserDataManager.RemoveUserCurrencyByClient(int.Parse(GetJsonToString(_json ,"buy_type")),
                                                    int.Parse(GetJsonToString(_json, "buy_code")),
                                                       int.Parse(GetJsonToString(_json, "buy_count")));

            for (int i = 0; i < _json.Count; ++i)
            {
                JSONObject _object = _json[i];
                // A RandomGoodsBasic is made for every child but only filled and used when "count"
                // is present.
                RandomGoodsBasic _basic = new RandomGoodsBasic();

                if (_object.GetField("count") != null)
                {
                    uint _index = System.Convert.ToUInt32(GetJsonToString(_object, "index"));
                    _basic._type = System.Convert.ToInt32(GetJsonToString(_object, "type"));
                    _basic._code = System.Convert.ToInt32(GetJsonToString(_object, "code"));
                    _basic._count = System.Convert.ToInt32(GetJsonToString(_object, "count"));

                    // Unlike the mail claims, no cash flag is passed here.
                    UserDataManager.AddUserItemByClient(_index, _basic._type, _basic._code, _basic._count);
                }
            }

            //결과창
            if (_resultMessageBox && FindObjectManager.instance != null)
            {
                // The "@" placeholder in local text 2435 is replaced with the mileage entry's
                // name.
                FindObjectManager.instance.SetMessageBox(
                    new MessageBoxData(LocalTextData.GetLocalText(2435).Replace("@", _mileageBasic._name),
                                       null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE,
                                       string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
        }

        return RequestComplete(_ret);
    }
}
