/*
 * Claims the weekly arena ranking reward and applies it on the client. On result 0 it marks the
 * reward as taken, queues a mail inventory request, adds each reward item in the reply to the
 * user's items and hands the item list to the GameObject passed in. On result 1 it also marks the
 * reward as taken but only shows a localized message. Every result then passes through
 * RequestComplete.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OwnerArenaWeekRankingRewardRequest : WebRequestBasic
{
    private GameObject _object;

    public OwnerArenaWeekRankingRewardRequest(GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("arenaReward", _onDelegate)
    {
        this._object = _obj;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    ArenaManager.SetWeekRewardAcquireComplete();
                    // A separate mail inventory request is queued here, starting from the last
                    // known mail index, before the reward items are read.
                    WebServerModule.instance.Request(new MailInvenRequest(MailManager.GetLastMailIndex(), null));
                    List<RandomGoodsBasic> goodsList = new List<RandomGoodsBasic>();
                    // Reward items are the top-level children that carry a count field. Other
                    // fields, such as result, fail that check and are skipped.
                    for (int i = 0; i < _json.Count; i++)
                    {
                        JSONObject goodsJson = _json[i];
                        if (goodsJson.GetField("count") != null)
                        {
                            RandomGoodsBasic goods = new RandomGoodsBasic();
                            uint itemIndex = Convert.ToUInt32(base.GetJsonToString(goodsJson, "index"));
                            goods._type = Convert.ToInt32(base.GetJsonToString(goodsJson, "type"));
                            goods._code = Convert.ToInt32(base.GetJsonToString(goodsJson, "code"));
                            goods._count = Convert.ToInt32(base.GetJsonToString(goodsJson, "count"));
                            goodsList.Add(goods);
                            // Each item is added to the local user data as it is read. The list
                            // sent to the object afterwards therefore holds the same entries that
                            // were added.
                            UserDataManager.AddUserItemByClient(itemIndex, goods._type, goods._code, goods._count, false);
                        }
                    }
                    this._object.SendMessage("SetWeekRewardGoodsList", goodsList);
                    break;
                }
            case 1:
                ArenaManager.SetWeekRewardAcquireComplete();
                if (FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1389), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                break;
        }
        return base.RequestComplete(result);
    }
}
