/*
 * Asks "deleteBoard" to delete a guild board post identified by main code, sub code, post index
 * and user index, all read from the given GuildPostsBasic. Result 0 is logged and completed.
 * Results 1 and 2 show a shadowed OK message and return the code without calling RequestComplete.
 */
using UnityEngine;

public class GuildBoardDeleteRequest : WebRequestBasic
{
	/// <summary>
	/// Kept so the success log can name the deleted post.
	/// </summary>
	private GuildPostsBasic _reviewPostsBasic;

	public GuildBoardDeleteRequest(GuildPostsBasic _basic, RequestCompleteDelegate _onDelegate)
		: base("deleteBoard", _onDelegate)
	{
		_reviewPostsBasic = _basic;
		_requestJson.AddField("board_main", _reviewPostsBasic.GetMainCode().ToString());
		_requestJson.AddField("board_sub", _reviewPostsBasic.GetSubCode().ToString());
		_requestJson.AddField("board_index", _reviewPostsBasic.GetPostsIndex().ToString());
		_requestJson.AddField("user_index", _reviewPostsBasic.GetUserIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// Unlike Convert.ToInt32, int.Parse throws on a null string, so a missing result field
		// raises an exception instead of reading as 0.
		int result = int.Parse(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			GameUtil.Log("BoardDeleteRequest : board_" + _reviewPostsBasic.GetMainCode() + "_" + _reviewPostsBasic.GetSubCode() + " : " + _reviewPostsBasic.GetPostsIndex());
			break;
		case 1:
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2651), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			// Returning directly skips RequestComplete for this code and for code 2.
			return result;
		case 2:
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2652), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return result;
		}
		return RequestComplete(result);
	}

	/// <summary>
	/// Names the two failure codes that the switch handles as literals 1 and 2.
	/// </summary>
	private enum BoardDeleteResultType
	{
		BDRT_NONE_PERMISSION = 1,
		BDRT_NONE_GUILDMEMBER
	}
}
