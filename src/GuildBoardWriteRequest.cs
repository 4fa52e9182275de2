using System;
using UnityEngine;

/// <summary>
/// Posts to the guild board; on success the new post is built from the current user's data and
/// added to the board's list.
/// </summary>
public class GuildBoardWriteRequest : WebRequestBasic
{
	private string _content;
	private GuildPostsListData _boardWriteData;
	private GameObject _owner;

	public GuildBoardWriteRequest(GuildPostsListData _data, string _content, GameObject _obj, RequestCompleteDelegate _onDelegate)
		: base("writeBoard", _onDelegate)
	{
		_boardWriteData = _data;
		_owner = _obj;
		this._content = _content;
		_requestJson.AddField("board_main", _boardWriteData.GetMainCode().ToString());
		_requestJson.AddField("board_sub", _boardWriteData.GetSubCode().ToString());
		_requestJson.AddField("content", _content.Trim());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = int.Parse(GetJsonToString(_json, "result"));
		if (nResult == 0)
		{
			uint nBoardIndex = uint.Parse(GetJsonToString(_json, "board_index"));
			// As on the other boards, a zero index counts as a failed write and the delegate is
			// not called.
			if (nBoardIndex == 0)
			{
				if (_owner)
					_owner.SendMessage("RequestExceptionIndexZero");
				return nResult;
			}

			_boardWriteData.AddReviewPostsBasicList(new GuildPostsBasic(UserDataManager.UserData.GetUserIndex(), _boardWriteData.GetMainCode(), _boardWriteData.GetSubCode(),
				nBoardIndex, UserDataManager.UserData.GetID(), UserDataManager.UserData.GetLevel(), 0, _content, 0));
			_boardWriteData.ListSort();
		}
		return RequestComplete(nResult);
	}
}
