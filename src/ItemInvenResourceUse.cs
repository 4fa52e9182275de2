/*
 * Uses an active inventory item a given number of times through a useActiveItem request. On
 * success the code grants each child that has count, stores each child with active_item_index as a
 * timed item, and then subtracts the requested use count from the local inventory entry.
 * WSRT_NOT_ENOUGH shows a message box and returns without RequestComplete. Any other result,
 * success included, ends at RequestComplete.
 */
using System;
using UnityEngine;


public class ItemInvenResourceUse : WebRequestBasic
{  
    private ItemInvenBasic  _itemInvenBasic             = null;
    /// <summary>
    /// The constructor always overwrites this default. The same value is sent as use_count and
    /// later subtracted on success, so a use count of 3 lowers the local count by 3.
    /// </summary>
    private int             _requestUseCount            = 1;

    public ItemInvenResourceUse(ItemInvenBasic _basic, int _useCount, RequestCompleteDelegate _onDelegate) 
            : base("useActiveItem", _onDelegate)
    {
        _itemInvenBasic = _basic;
        _requestUseCount = _useCount;
        _requestJson.AddField("inven_index", _itemInvenBasic.GetIndex().ToString());
        _requestJson.AddField("use_count", _useCount.ToString());
    }
    
    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));

        // Only success changes local state, and WSRT_NOT_ENOUGH is the only other code handled
        // before the shared RequestComplete.
        switch (result)
        {
            case (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS:
                int resultCount = 0;
                // A child with count is a granted item, and active_item_index is checked only when
                // count is missing.
                for (int i = 0; i < _json.Count; ++i)
                {
                    JSONObject resultJson = _json[i];
                    if (resultJson.GetField("count") != null)
                    {
                        ++resultCount;

                        // 결과 아이템 정보
                        RandomGoodsBasic resultGoods = new RandomGoodsBasic();
                        // Unlike the random box request, the cash flag passed with these grants is
                        // always false.
                        uint addItemIndex = Convert.ToUInt32(RequestHelper.GetJsonToString(resultJson, "index"));
                        resultGoods._type = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "type"));
                        resultGoods._code = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "code"));
                        resultGoods._count = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "count"));

                        // 재화 더하기.
                        UserDataManager.AddUserItemByClient(addItemIndex, resultGoods._type, resultGoods._code, resultGoods._count, false);
                    }
                    // 사용 아이템이 less : 턴제 팝업
                    else if (resultJson.GetField("active_item_index") != null)
                    {
                        uint itemIndex = Convert.ToUInt32(RequestHelper.GetJsonToString(resultJson, "active_item_index"));
                        int itemRemainSec = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "remain_seconds"));
                        int itemCode = Convert.ToInt32(RequestHelper.GetJsonToString(resultJson, "active_item_code"));

                        UseItemInvenManager.InsertUseItemInvenBaisic(new UseItemInvenBasic(itemIndex, itemCode, itemRemainSec));
                    }
                }

                // The use count that was sent is subtracted locally.
                ItemInvenManager.AddInvenByClient(_itemInvenBasic.GetCode(), _itemInvenBasic.GetCategory(), -_requestUseCount);
                break;

            // This path returns before RequestComplete and leaves the inventory count unchanged.
            case (int)WebServerModule.WSRET_TYPE.WSRT_NOT_ENOUGH: // 사용자 기력이 없다
                {
                    // 기력이 부족합니다.
                    if (FindObjectManager.instance != null)
                    {
                        // The message box is skipped when FindObjectManager does not exist, and
                        // the code is still returned.
                        FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1591),
                                                                    null,   
                                                                    MsgBoxType.MSG_BASE,
                                                                    0.0f,
                                                                    MsgCommandType.MCT_NONE,
                                                                    string.Empty,
                                                                    string.Empty,
                                                                    "GUI1*textbar_char1"));
                    }
                }
                return result;
        }

        // Reached after a successful use or for any result code that is not listed.
        return RequestComplete(result);
    }
}
