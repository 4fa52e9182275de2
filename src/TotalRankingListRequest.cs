/// <summary>
/// Fetches one page of a ranking list and merges it into TotalRankingManage. The constructor posts
/// the ranking type, start rank and count, and marks a list request as in progress. OnRequestParse
/// clears that mark first, so it is reset for every result code. On code 0 it stores the total
/// count for the type, inserts each entry carrying owner_index, updates the user's arena rating
/// when an entry is their own, and sorts the rankings. Code 1 shows a retry message, and every code
/// reaches RequestComplete.
/// </summary>
public class TotalRankingListRequest : WebRequestBasic
{
    private TotalRankingItemType _type;

    public TotalRankingListRequest(TotalRankingItemType _t, int _startRank, int _countRank, RequestCompleteDelegate _onDelegate) : base("rankingList", _onDelegate)
    {
        this._type = _t;

        this._requestJson.AddField("ranking_type", ((int)this._type).ToString());
        this._requestJson.AddField("start_ranking", _startRank.ToString());
        this._requestJson.AddField("ranking_count", _countRank.ToString());

        TotalRankingManage.SetRequestList(true);
    }

    public override int OnRequestParse(JSONObject _json)
    {
        // The mark is cleared before anything is parsed, so it is already false even if a
        // conversion below throws.
        TotalRankingManage.SetRequestList(false);

        int _result = System.Convert.ToInt32(this.GetJsonToString(_json, "result"));

        switch (_result)
        {
            case 0:
                TotalRankingManage.SetMaxRankingByType(this._type, System.Convert.ToInt32(this.GetJsonToString(_json, "max_count")));

                for (int i = 0; i < _json.Count; i++)
                {
                    JSONObject _rankingList = _json[i];

                    if (_rankingList.GetField("owner_index") == null)
                        continue;

                    uint _ownerIndex = System.Convert.ToUInt32(this.GetJsonToString(_rankingList, "owner_index"));
                    int _userRating = System.Convert.ToInt32(this.GetJsonToString(_rankingList, "user_rating"));// 아레나 문주가 사용

                    // The current user's own row also sets their arena rating, e.g. an entry with
                    // their index and a rating of 1500 sets ArenaManager's rating to 1500.
                    if (_ownerIndex == UserDataManager.UserData.GetUserIndex())
                        ArenaManager.SetArenaRating(_userRating);

                    TotalRankingManage.InsertRequestRankingListByType(this._type, _ownerIndex, System.Convert.ToInt32(this.GetJsonToString(_rankingList, "user_rank")),     // 싱글
                                                                                                System.Convert.ToInt32(this.GetJsonToString(_rankingList, "user_prev_rank")),
                                                                                                this.GetJsonToString(_rankingList, "user_id"),
                                                                                                System.Convert.ToInt16(this.GetJsonToString(_rankingList, "user_level")),
                                                                                                System.Convert.ToInt32(this.GetJsonToString(_rankingList, "user_leader_code")),
                                                                                                System.Convert.ToInt32(this.GetJsonToString(_rankingList, "leader_frame_code")),
                                                                                                _userRating);
                }

                // Sorting runs once, after every entry of the page has been inserted.
                TotalRankingManage.RankingSort();
                break;

            case 1:
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1385), null, MsgBoxType.MSG_BASE)); // 잠시 후 다시 시도해 주세요

                break;
        }

        return this.RequestComplete(_result);
    }
}
