/*
 * Builds a board-listing request from a ReviewPostsListData and, on success, fills that same
 * object with the posts the server returns. The constructor reads the tab type, main and sub code
 * and last index from the data object, and takes the page size from ChatInfoData. The parser first
 * stores the server's total post count, then walks the response children. Children with best_index
 * become popular posts flagged true; children with board_index become normal posts flagged false,
 * which are also registered with ReviewPostsManager under the current tab type. The data object is
 * shared, so it must stay usable until the response is parsed.
 */
using UnityEngine;

public class BoardSelectRequest : WebRequestBasic
{
    private ReviewPostsListData _boardSelectData;

    public BoardSelectRequest(ReviewPostsListData _data, RequestCompleteDelegate _onDelegate)
        : base("selectBoard", _onDelegate)
    {
        _boardSelectData = _data;

        _requestJson.AddField("select_type", _boardSelectData.GetReviewPostsTabType().ToString());
        _requestJson.AddField("board_main", _boardSelectData.GetMainCode().ToString());
        _requestJson.AddField("board_sub", _boardSelectData.GetSubCode().ToString());
        // Every field is sent as a string through ToString, numeric codes included.
        _requestJson.AddField("last_index", _boardSelectData.GetLastIndex().ToString());
        _requestJson.AddField("max_count", ChatInfoData.Data._boardTextRequestCount.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = int.Parse(GetJsonToString(_json, "result"));
        // Only RR_OK touches the data object; any other result goes straight to RequestComplete.
        if (nResult == (int)RequestResult.RR_OK)
        {
            // max_board_count is read from the top level of the reply, not from a post entry.
            _boardSelectData.SetReviewPostsMaxCount(int.Parse(GetJsonToString(_json, "max_board_count")));

            GameUtil.Log("BoardSelectRequest : board_" + _boardSelectData.GetMainCode().ToString() + "_" + _boardSelectData.GetSubCode().ToString());

            //select_board : {last_index , max_board_count, { magic_value, best_index, board_index, user_index, user_id, user_level, content, seconds }{ , }
            for (int i = 0; i < _json.Count; i++)
            {
                // Children carrying neither best_index nor board_index are skipped.
                JSONObject obj = _json[i];

                // best_index is tested first, so an entry carrying both keys is treated as a
                // popular post.
                if (obj.GetField("best_index") != null)
                {
                    //인기글
                    uint bestIndex = uint.Parse(GetJsonToString(obj, "best_index"));
                    uint userIndex = uint.Parse(GetJsonToString(obj, "user_index"));
                    string userID = GetJsonToString(obj, "user_id");
                    short userLevel = short.Parse(GetJsonToString(obj, "user_level"));
                    int magicValue = int.Parse(GetJsonToString(obj, "magic_value"));
                    string contents = GetJsonToString(obj, "content");
                    long seconds = long.Parse(GetJsonToString(obj, "seconds"));

                    // Popular posts go only into the list; unlike normal posts they are not added
                    // to ReviewPostsManager's save dictionary.
                    _boardSelectData.AddReviewPostsBasicList(
                        new ReviewPostsBasic(userIndex, _boardSelectData.GetMainCode(), _boardSelectData.GetSubCode(),
                        bestIndex, userID, userLevel, magicValue, contents, true, seconds));
                }
                else if (obj.GetField("board_index") != null)
                {
                    uint boardIndex = uint.Parse(GetJsonToString(obj, "board_index"));
                    uint userIndex = uint.Parse(GetJsonToString(obj, "user_index"));
                    string userID = GetJsonToString(obj, "user_id");
                    short userLevel = short.Parse(GetJsonToString(obj, "user_level"));
                    int magicValue = int.Parse(GetJsonToString(obj, "magic_value"));
                    string contents = GetJsonToString(obj, "content");
                    long seconds = long.Parse(GetJsonToString(obj, "seconds"));

                    ReviewPostsBasic basic = new ReviewPostsBasic(userIndex, _boardSelectData.GetMainCode(), _boardSelectData.GetSubCode(),
                        boardIndex, userID, userLevel, magicValue, contents, false, seconds);

                    _boardSelectData.AddReviewPostsBasicList(basic);

                    // The same ReviewPostsBasic instance is held both by the list and by the
                    // manager's dictionary, keyed by tab type.
                    ReviewPostsManager.InsertReviewSavePostsDic(_boardSelectData.GetReviewPostsTabType(), basic);
                }
            }
        }

        return RequestComplete(nResult);
    }
}
