/*
 * Sends board posts through two requests that share the writeBoard endpoint. BoardWriteRequest
 * sends a board's main and sub code with the user's trimmed text. On success it builds a local
 * ReviewPostsBasic from the current user's data and the server's board_index, then places it
 * according to the active tab, so the new post shows without a reload. BoardWriteSystemMentRequest
 * sends a prebuilt BoardWriteSystemMentData whose content is an enum value instead of free text,
 * plus an explicit user identity.
 */
using System;
using UnityEngine;

/// <summary>
/// 방명록 글쓰기 Request
/// </summary>
public class BoardWriteRequest : WebRequestBasic
{
    /// <summary>
    /// Endpoint-specific result codes, matched by casting them into RequestResult in the switch.
    /// </summary>
    private enum BoardWriteResultType
    {
        BDRT_NONE_PERMISSION = 1,   // 타인작성방명록은 글쓸수 없음.
    }

    private string _content;
	private ReviewPostsListData _boardWriteData;
	/// <summary>
	/// Receives RequestExceptionIndexZero by SendMessage; it may be null or destroyed, which the
	/// Unity bool check handles.
	/// </summary>
	private GameObject _owner;

	public BoardWriteRequest(ReviewPostsListData _data, string _content, GameObject _obj, RequestCompleteDelegate _onDelegate )
		: base( "writeBoard", _onDelegate )
	{
		_boardWriteData = _data;
		_owner = _obj;
		// Kept untrimmed: only the request field is trimmed, so the locally built post keeps any
		// surrounding whitespace.
		this._content = _content;
		_requestJson.AddField( "board_main", _boardWriteData.GetMainCode().ToString() );
		_requestJson.AddField( "board_sub", _boardWriteData.GetSubCode().ToString() );
		_requestJson.AddField( "content", _content.Trim() );
	}

    public override int OnRequestParse(JSONObject _json)
    {
        int nResult = int.Parse(GetJsonToString(_json, "result"));
        switch ((RequestResult)nResult)
        {
            case RequestResult.RR_OK:
                {
                    uint nBoardIndex = uint.Parse(GetJsonToString(_json, "board_index"));
                    // A zero index counts as failure: the owner is notified if it still exists,
                    // nothing is inserted, and the method returns without calling RequestComplete.
                    if (nBoardIndex == 0)
                    {
                        if (_owner)
                        {
                            _owner.SendMessage("RequestExceptionIndexZero");
                        }

                        return nResult;
                    }

                    // Built locally with magic value 0, not a best post, and 0 seconds, since the
                    // reply carries only the index.
                    ReviewPostsBasic basic = new ReviewPostsBasic(
                        UserDataManager.UserData.GetUserIndex(),
                        _boardWriteData.GetMainCode(),
                        _boardWriteData.GetSubCode(),
                        nBoardIndex,
                        UserDataManager.UserData.GetID(),
                        UserDataManager.UserData.GetLevel(),
                        0, _content, false, 0);

                    bool bInsertMyPostsKey = false;

                    // On the best tab the post is inserted after the best posts and copied to the
                    // my-posts dictionary only if that board already has a key there. On the my
                    // tab it is always copied. Any other tab does neither.
                    if (_boardWriteData.GetReviewPostsTabType() == ReviewPostsData.ReviewPostsTabButtonType.RPTBT_BEST)
                    {
                        _boardWriteData.InsertAfterBestPosts(basic);

                        bInsertMyPostsKey = ReviewPostsManager.IsMyPostsKey(_boardWriteData.GetMainCode(), _boardWriteData.GetSubCode());
                    }
                    else if (_boardWriteData.GetReviewPostsTabType() == ReviewPostsData.ReviewPostsTabButtonType.RPTBT_MY)
                    {
                        bInsertMyPostsKey = true;
                    }

                    if (bInsertMyPostsKey)
                    {
                        ReviewPostsManager.InsertMyReviewPostsDic(_boardWriteData.GetMainCode(), _boardWriteData.GetSubCode(), basic);
                    }

                    // Only boards whose main code is 19 also get the post in the save dictionary,
                    // keyed by the current tab type.
                    if (_boardWriteData.GetMainCode() == 19)
                    {
                        ReviewPostsManager.InsertReviewSavePostsDic(_boardWriteData.GetReviewPostsTabType(), basic);
                    }

                    GameUtil.Log("BoardWriteRequest : board_" + _boardWriteData.GetMainCode().ToString() + "_" + _boardWriteData.GetSubCode().ToString() + " : " + nBoardIndex + "-" + _content);

                    // Each successful write reports an etc-type mission completion with argument
                    // 0.
                    MissionManager.CompleteMission(MissionMainType.MainType_Etc, 0);
                    break;
                }
            // A permission refusal shows a message box, then still falls through to
            // RequestComplete with that code.
            case (RequestResult)BoardWriteResultType.BDRT_NONE_PERMISSION:
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2650), null, MsgBoxType.MSG_SHADOW_OK, 0.0f,
                         MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    break;
                }
        }

        return RequestComplete(nResult);
    }
}

/// <summary>
/// Argument bundle for a system-message post. The constructor always sets _contentsType to
/// TYPE_SYSTEM_MENT_CODE, while a default-constructed struct leaves it 0.
/// </summary>
public struct BoardWriteSystemMentData
{
    public int _contentsType;
    public int _mainCode;
    public uint _subCode;
    public uint _userIndex;
    public string _userID;
    public short _userLevel;
    public BoardWriteSystemMentType _content;

    public BoardWriteSystemMentData(int _mainCode, uint _subCode, uint _userIndex, string _userID, short _userLevel, BoardWriteSystemMentType _content)
    {
        this._contentsType = (int)BoardWriteSystemMentType.TYPE_SYSTEM_MENT_CODE;
        this._mainCode = _mainCode;
        this._subCode = _subCode;
        this._userIndex = _userIndex;
        this._userID = _userID;
        this._userLevel = _userLevel;
        this._content = _content;
    }
}

public class BoardWriteSystemMentRequest : WebRequestBasic
{
	public BoardWriteSystemMentRequest(BoardWriteSystemMentData _data, RequestCompleteDelegate _onDelegate)
		: base("writeBoard", _onDelegate)
	{
		// The contents type travels as magic_value, and the enum content is sent as its integer
		// value rather than text.
		_requestJson.AddField("magic_value", _data._contentsType.ToString());
		_requestJson.AddField("board_main", _data._mainCode.ToString());
		_requestJson.AddField("board_sub", _data._subCode.ToString());
		_requestJson.AddField("user_index", _data._userIndex.ToString());
		_requestJson.AddField("user_id", _data._userID);
		_requestJson.AddField("user_level", _data._userLevel.ToString());
		_requestJson.AddField("content", ((int)_data._content).ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int nResult = int.Parse(GetJsonToString(_json, "result"));
		// RR_OK has no client-side work, so every result ends in RequestComplete.
		switch ((RequestResult)nResult)
		{
			case RequestResult.RR_OK:
				{
				}
				break;
		}

		return RequestComplete(nResult);
	}
}
