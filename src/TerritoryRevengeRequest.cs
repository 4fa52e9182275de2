/*
 * Requests a revenge match against the enemy from a given battle. On code 0 it stores the enemy's
 * id and index as the current territory owner and updates each looted slot listed in the response.
 * On code 1 it tells the window of the failure only if the window exists and is active in the
 * hierarchy, then returns without RequestComplete. Other codes fall through to RequestComplete.
 */
using UnityEngine;

public class TerritoryRevengeRequest : WebRequestBasic
{
    private GameObject _objectWindow;

    public TerritoryRevengeRequest(GameObject _objectWindow, uint _battleIndex, RequestCompleteDelegate _onDelegate) : base("revengeEnemyTerritory", _onDelegate)
    {
        this._objectWindow = _objectWindow;
        this._requestJson.AddField("battle_index", _battleIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (_result)
        {
            case 0:
                TerritorialManager.CurrentOwnerID = this.GetJsonToString(_json, "enemy_id");
                TerritorialManager.CurrentOwnerIndex = System.Convert.ToUInt32(this.GetJsonToString(_json, "enemy_index"));

                for (int i = 0, _max = _json.Count; i < _max; i++)
                {
                    JSONObject _objectList = _json[i];

                    // Entries without object_index are not slot records and are skipped. Each slot
                    // passes its looted count, completion seconds, state (as a byte) and boost
                    // flag to SetLootingInven.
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
                // 영토컬렉션 Revenge 실패
                if (this._objectWindow != null && this._objectWindow.activeInHierarchy)
                    this._objectWindow.SendMessage("OnFailedRevengeRequest");

                return _result;
        }

        return this.RequestComplete(_result);
    }
}
