/*
 * Asks the server for the current state of one territory object and, on success, copies the
 * returned deck, state, timer, loot count, win and loss record, weekly rank and rating, and boost
 * flag into the matching client-side TerritoryInvenBasic. The constructor keeps and posts the
 * object index and owner index. OnRequestParse looks up the TerritoryInvenBasic by object index,
 * telling the lookup whether that owner is the logged-in user, and then applies the fields. A
 * failure code or a missing TerritoryInvenBasic returns the raw code without calling
 * RequestComplete.
 */
using UnityEngine;

public class TerritoryObjectInfoRequest : WebRequestBasic
{
    private int _objectIndex;
    private uint _ownerIndex;

    public TerritoryObjectInfoRequest(int _objectIndex, uint _ownerIndex, RequestCompleteDelegate _onDelegate) : base("selectTerritoryObjectInfo", _onDelegate)
    {
        this._objectIndex = _objectIndex;
        this._ownerIndex = _ownerIndex;

        this._requestJson.AddField("object_index", _objectIndex.ToString());
        this._requestJson.AddField("user_index", _ownerIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        if (_result == (int)RequestResultCode.RRC_OK)
        {
            // The second argument is true only when the stored owner index equals the current
            // user's index, e.g. an owner of 1203 while logged in as 1203.
            TerritoryInvenBasic _invenBasic = TerritorialManager.GetTerritoryInvenBasicByObjectIndex(this._objectIndex, UserDataManager.UserData.GetUserIndex() == this._ownerIndex);

            if (_invenBasic != null)
            {
                _invenBasic.SetDeckInfo(this.GetJsonToString(_json, "deck_info"), true);
                _invenBasic.SetInvenState((TerritoryInvenState)System.Convert.ToByte(this.GetJsonToString(_json, "state")));
                _invenBasic.SetCompleteSeconds(System.Convert.ToInt32(this.GetJsonToString(_json, "complete_seconds")));
                _invenBasic.SetLootCount(System.Convert.ToInt32(this.GetJsonToString(_json, "looted_count")));
                _invenBasic.WinCount = System.Convert.ToInt32(this.GetJsonToString(_json, "win_count"));
                _invenBasic.LoseCount = System.Convert.ToInt32(this.GetJsonToString(_json, "lose_count"));
                _invenBasic.WeekRank = System.Convert.ToInt32(this.GetJsonToString(_json, "week_rank"));
                _invenBasic.WeekRating = System.Convert.ToInt32(this.GetJsonToString(_json, "week_rating"));
                _invenBasic.SetBoostFlag(System.Convert.ToInt32(this.GetJsonToString(_json, "boost_flag")));
                // The global week goes into a static on WeekBoostData, shared beyond this one
                // TerritoryInvenBasic.
                WeekBoostData.CrrentWeek = System.Convert.ToInt32(this.GetJsonToString(_json, "global_week"));
            }
            else
            {
                GameUtil.Log("TerritoryObjectDeckInfoRequest TerritoryInvenBasic is null Object Index " + this._objectIndex + " Owner Index " + this._ownerIndex);
                return _result;
            }
        }
        else
            return _result;

        return this.RequestComplete(_result);
    }
}
