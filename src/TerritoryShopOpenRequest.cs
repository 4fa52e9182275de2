/*
 * Opens the territory shop and loads its state. On success the refresh timer, random seed and open
 * slot count are stored, and the bought list is rebuilt from every entry that carries buy_index.
 * Failure codes return without RequestComplete.
 */
using UnityEngine;

public class TerritoryShopOpenRequest : WebRequestBasic
{
    public TerritoryShopOpenRequest(RequestCompleteDelegate _onDelegate) : base("territoryShopOpen", _onDelegate)
    {
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            TerritorialManager.ShopRemainSeconds = System.Convert.ToInt32(this.GetJsonToString(_json, "refresh_remain_seconds"));
            TerritorialManager.ShopRandomSeed = System.Convert.ToInt32(this.GetJsonToString(_json, "rand_seed"));
            TerritorialManager.ShopOpenSlot = System.Convert.ToInt32(this.GetJsonToString(_json, "open_slot"));

            // The list is cleared before refilling, so indices from an earlier shop state do not
            // remain.
            TerritorialManager.ClearShopBuyList();

            for (int i = 0, _max = _json.Count; i < _max; i++)
            {
                JSONObject _shopGoodsJson = _json[i];

                if (_shopGoodsJson.GetField("buy_index") == null)
                    continue;

                TerritorialManager.AddShopBuyList(System.Convert.ToInt32(this.GetJsonToString(_shopGoodsJson, "buy_index")));
            }
        }
        else
            return _result;

        return this.RequestComplete(_result);
    }
}
