/*
 * Deletes one board post, identified by main code, sub code, post index and author index. On
 * success it drops the post from ReviewPostsManager's own-post dictionary and logs the deletion.
 * Result codes 1 and 2 each show their own message box and return without calling RequestComplete.
 */
using UnityEngine;

public class BoardDeleteRequest : WebRequestBasic
{
    private ReviewPostsBasic _reviewPostsBasic = null;

    private enum BoardDeleteResultType
    {
        BDRT_NONE_PERMISSION = 1,
        BDRT_NONE_GUILDMEMBER = 2,
    }

    public BoardDeleteRequest(ReviewPostsBasic _basic, RequestCompleteDelegate _onDelegate)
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
        // int.Parse throws on null or non-numeric text, so a response without a numeric result
        // stops parsing here.
        int result = int.Parse(GetJsonToString(_json, "result"));

        switch (result)
        {
            case 0:
                {
                    // The post is removed locally only after the server confirms the delete.
                    ReviewPostsManager.RemoveMyPostDic(_reviewPostsBasic.GetMainCode(), _reviewPostsBasic.GetSubCode(), _reviewPostsBasic.GetPostsIndex());
                    GameUtil.Log("BoardDeleteRequest : board_" + _reviewPostsBasic.GetMainCode().ToString() + "_" + _reviewPostsBasic.GetSubCode().ToString() + " : " + _reviewPostsBasic.GetPostsIndex().ToString());
                }
                break;
            case 1:
                {
                    // Each failure code maps to its own local text, and the board data is left
                    // unchanged.
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2651), 
                        (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                        string.Empty, "GUI1*textbar_char1"));
                }
                return result;

            case 2:
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2652), 
                        (GameObject)null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty,
                        string.Empty, "GUI1*textbar_char1"));
                }
                return result;
        }

        return RequestComplete(result);
    }
}
