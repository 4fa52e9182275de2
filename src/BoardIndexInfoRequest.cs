/*
 * Fetches index information for a board by main and sub code. Only main code 19 stores anything,
 * the last and post board indexes of the guild board in GuildPostsManager; other codes just
 * complete.
 */
using UnityEngine;

public class BoardIndexInfoRequest : WebRequestBasic
{
    private int _mainCode = 0;

    /// <summary>
    /// The completion delegate is optional and defaults to null.
    /// </summary>
    public BoardIndexInfoRequest(int _mainCode, uint _subCode, RequestCompleteDelegate _onDelegate = null) : base("selectBoardIndexInfo", _onDelegate)
    {
        this._mainCode = _mainCode;

        _requestJson.AddField("board_main", _mainCode.ToString());
        _requestJson.AddField("board_sub", _subCode.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = int.Parse(GetJsonToString(_json, "result"));

        switch (result)
        {
            case 0:
                {
                    if (_mainCode == 19)
                    {
                        GuildPostsManager.SetOwnerGuildBoardLastIndex(uint.Parse(GetJsonToString(_json, "last_board_index")));
                        GuildPostsManager.SetOwnerGuildBoardPostIndex(uint.Parse(GetJsonToString(_json, "post_board_index")));
                    }
                }
                break;
        }

        return RequestComplete(result);
    }
}
