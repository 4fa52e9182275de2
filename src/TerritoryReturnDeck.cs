/*
 * Asks the server to return a territory deck, identified by the TerritoryInvenBasic's object
 * index. Code 0 falls through to RequestComplete. Codes 1 and 2 pass the code to the request
 * window through SendMessage and return without completing; code 1 also refreshes the completion
 * timer from the response.
 */
using UnityEngine;

public class TerritoryReturnDeck : WebRequestBasic
{
    private GameObject _objectRequestWindow;
    private TerritoryInvenBasic _territoryInvenBasic;

    public TerritoryReturnDeck(TerritoryInvenBasic _invenBasic, GameObject _object, RequestCompleteDelegate _onDelegate) : base("territoryReturnDeck", _onDelegate)
    {
        this._territoryInvenBasic = _invenBasic;
        this._requestJson.AddField("object_index", this._territoryInvenBasic.GetObjectIndex().ToString());
        this._objectRequestWindow = _object;
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        // Codes other than 0, 1 and 2 also reach RequestComplete.
        switch (_result)
        {
            case 0:
                break;

            case 1:
                // 영토컬렉션 Deck 파괴 보상 획득 실패
                this._territoryInvenBasic.SetCompleteSeconds(System.Convert.ToInt32(this.GetJsonToString(_json, "complete_seconds")));
                this._objectRequestWindow.SendMessage("OnReturnRewardFailed", _result);
                return _result;

            case 2:
                // 영토컬렉션 Deck 이 복귀가능한 상태 아님
                this._objectRequestWindow.SendMessage("OnReturnRewardFailed", _result);
                return _result;
        }

        return this.RequestComplete(_result);
    }
}
