/*
 * Searches for an enemy territory to loot and records the result on the client. On code 0 it takes
 * the search cost from the user's gold, stores the new search count, records the found enemy as
 * the current owner and updates each looted slot in the response. Codes 1 and 2 tell the trigger
 * object the search failed, then show either a gold shop prompt or a message box, and return
 * without RequestComplete; other codes fall through to it.
 */
using UnityEngine;

public class TerritorySearchEnemyInvenRequest : WebRequestBasic
{
    private GameObject _objectEventTrigger;

    public TerritorySearchEnemyInvenRequest(GameObject _object, RequestCompleteDelegate _onDelegate) : base("searchEnemyTerritoryInven", _onDelegate)
    {
        this._objectEventTrigger = _object;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (_result)
        {
            case 0:
                // The cost is added as a negative amount, e.g. a search_gold of 500 adds -500; the
                // item index and code are passed as 0 for gold.
                UserDataManager.AddUserItemByClient(0, (int)ItemType.IT_GOLD, 0, -System.Convert.ToInt32(this.GetJsonToString(_json, "search_gold")));

                TerritorialManager.SearchCount = System.Convert.ToInt32(this.GetJsonToString(_json, "search_count"));

                TerritorialManager.CurrentOwnerID = this.GetJsonToString(_json, "enemy_id");
                TerritorialManager.CurrentOwnerIndex = System.Convert.ToUInt32(this.GetJsonToString(_json, "enemy_index"));

                // As in the revenge request, only entries carrying object_index are applied as
                // slot updates.
                for (int i = 0, _max = _json.Count; i < _max; i++)
                {
                    JSONObject _objectList = _json[i];

                    if (_objectList.GetField("object_index") == null)
                        continue;

                    // 영토컬렉션 뽑힌 슬롯 정보 업데이트
                    TerritorialManager.SetLootingInven(System.Convert.ToInt32(this.GetJsonToString(_objectList, "object_index")),
                                            System.Convert.ToInt32(this.GetJsonToString(_objectList, "looted_count")),
                                            System.Convert.ToInt32(this.GetJsonToString(_objectList, "complete_seconds")),
                                            System.Convert.ToByte(this.GetJsonToString(_objectList, "state")),
                                            System.Convert.ToInt32(this.GetJsonToString(_objectList, "boost_flag")));
                }
                break;

            case 1:
                // 영토컬렉션 ReSearch 실패(Gold 부족)
                if (this._objectEventTrigger != null)
                    this._objectEventTrigger.SendMessage("OnFailedReSearchRequest");

                // A gold shortage opens the shop on its gold tab rather than a plain message box.
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));

                return _result;

            case 2:
                // 영토컬렉션 ReSearch 실패 (선플레이어 존재 X)
                if (this._objectEventTrigger != null)
                    this._objectEventTrigger.SendMessage("OnFailedReSearchRequest");

                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1658), null, MsgBoxType.MSG_SHADOW_OK));

                return _result;
        }

        return this.RequestComplete(_result);
    }
}
