/*
 * Loads the replay data of one past battle into the history store that matches the history type: 0
 * territorial, 1 duel, 2 new star duel. The battle index and type are kept from the constructor
 * because the parser needs them. They pick the store and, on result 1, find the stored entry whose
 * deck is to be flagged as deleted.
 */
using UnityEngine;

public class BattleHistoryRequest : WebRequestBasic
{
    private uint _battleIndex = 0;
    private int _historyType = 0;
    public BattleHistoryRequest(uint _battleIndex, int _historyType, RequestCompleteDelegate _onDelegate)
        : base("selectBattleHistory", _onDelegate)
    {
        this._historyType = _historyType;
        this._battleIndex = _battleIndex;
        _requestJson.AddField("battle_index", _battleIndex.ToString());
        _requestJson.AddField("history_type", _historyType.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
        switch (result)
        {
            case 0:
                {
                    // Each store receives the balance version, the battle index from the response,
                    // the random seed and both deck strings; a history type outside 0 to 2 stores
                    // nothing.
                    if(_historyType == 0)
                        TerritorialHistoryManager.InsertBattleHistory(System.Convert.ToInt32(GetJsonToString(_json, "balance_version")),
                            System.Convert.ToUInt32(GetJsonToString(_json, "battle_index")), System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")),
                            GetJsonToString(_json, "blue_deck"), GetJsonToString(_json, "red_deck"));
                    else if(_historyType == 1)
                        DuelHistoryManager.InsertBattleHistory(System.Convert.ToInt32(GetJsonToString(_json, "balance_version")),
                            System.Convert.ToUInt32(GetJsonToString(_json, "battle_index")), System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")),
                            GetJsonToString(_json, "blue_deck"), GetJsonToString(_json, "red_deck"));
                    else if(_historyType == 2)
                        NewStarDuelHistoryManager.InsertBattleHistory(System.Convert.ToInt32(GetJsonToString(_json, "balance_version")),
                            System.Convert.ToUInt32(GetJsonToString(_json, "battle_index")), System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")),
                            GetJsonToString(_json, "blue_deck"), GetJsonToString(_json, "red_deck"));
                }
                break;

            case 1:
                {
                    // Result 1 marks the saved entry's deck as deleted for duel and new star duel
                    // histories. Territorial history has no such step, and a missing entry is
                    // skipped.
                    if (_historyType == 1)
                    {
                        DuelHistoryBasic basic = DuelHistoryManager.GetDuelHistoryBasicByIndex(_battleIndex);
                        if (basic != null)
                            basic.SetDBDeckDelete();
                    }
                    else if (_historyType == 2)
                    {
                        NewStarDuelHistoryBasic basic = NewStarDuelHistoryManager.GetDuelHistoryBasicByIndex(_battleIndex);
                        if (basic != null)
                            basic.SetDBDeckDelete();
                    }
                }
                break;
        }   

        // Every result, 1 included, ends in RequestComplete.
        return RequestComplete(result);
    }
}
