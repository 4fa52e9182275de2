/// <summary>
/// Builds a "selectBoardSwipe" request from a GuildPostsListData and writes the reply back into
/// that same object. The request sends the object's tab type, main and sub codes and last index,
/// plus a page size read from ChatInfoData. On result 0, the owner's post and last board indexes go
/// to GuildPostsManager. Each reply entry that carries a board_index becomes a GuildPostsBasic
/// stamped with this request's main and sub codes, and the list is sorted once after all entries
/// are added. Any other result skips parsing, and RequestComplete runs in every case.
/// </summary>
public class GuildBoardSelectRequest : WebRequestBasic
{
  private GuildPostsListData _boardSelectData;

  public GuildBoardSelectRequest(GuildPostsListData _data, WebRequestBasic.RequestCompleteDelegate _onDelegate)
    : base("selectBoardSwipe", _onDelegate)
  {
    this._boardSelectData = _data;
    this._requestJson.AddField("select_type", this._boardSelectData.GetReviewPostsTabType().ToString());
    this._requestJson.AddField("board_main", this._boardSelectData.GetMainCode().ToString());
    this._requestJson.AddField("board_sub", this._boardSelectData.GetSubCode().ToString());
    this._requestJson.AddField("last_index", this._boardSelectData.GetLastIndex().ToString());
    this._requestJson.AddField("max_count", ChatInfoData.Data._guildBoardTextRequestCount.ToString());
  }

  public override int OnRequestParse(JSONObject _json)
  {
    // int.Parse throws if the result text is not an integer, so neither the switch nor
    // RequestComplete runs in that case.
    int _result = int.Parse(this.GetJsonToString(_json, "result"));
    switch (_result)
    {
      case 0:
        GuildPostsManager.SetOwnerGuildBoardPostIndex(uint.Parse(this.GetJsonToString(_json, "post_board_index")));
        GuildPostsManager.SetOwnerGuildBoardLastIndex(uint.Parse(this.GetJsonToString(_json, "last_board_index")));
        for (int index = 0; index < _json.Count; ++index)
        {
          JSONObject json = _json[index];
          // The top-level result and index fields are also children of _json, and this check skips
          // them so only post entries are parsed.
          if (json.GetField("board_index") != null)
          {
            uint _index1 = uint.Parse(this.GetJsonToString(json, "board_index"));
            uint _index2 = uint.Parse(this.GetJsonToString(json, "user_index"));
            string _id = this.GetJsonToString(json, "user_id");
            short _level = short.Parse(this.GetJsonToString(json, "user_level"));
            int _magicValue = int.Parse(this.GetJsonToString(json, "magic_value"));
            string _content = this.GetJsonToString(json, "content");
            long _seconds = long.Parse(this.GetJsonToString(json, "seconds"));
            // Main and sub codes come from the request object, not the reply, so every post added
            // here is filed under the board that was asked for.
            GuildPostsBasic _data = new GuildPostsBasic(_index2, this._boardSelectData.GetMainCode(), this._boardSelectData.GetSubCode(), _index1, _id, _level, _magicValue, _content, _seconds);
            this._boardSelectData.AddReviewPostsBasicList(_data);
          }
        }
        // Sorting happens once after the loop rather than on each insert.
        this._boardSelectData.ListSort();
        break;
    }
    return this.RequestComplete(_result);
  }
}
