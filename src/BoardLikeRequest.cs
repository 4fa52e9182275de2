/*
 * Sends a like for one board post. On success it raises the local thanks count, queues the post in
 * ReviewPostsManager's push-best list, logs it and plays the like sound. Result codes 1 and 2 are
 * forwarded to the owning object's FailPushPostsErrorMsg with the code as the argument, and both
 * return without calling RequestComplete.
 */
using UnityEngine;

public class BoardLikeRequest : WebRequestBasic
{
    private ReviewPostsBasic _boardBasic    = null;
    private GameObject _objectOwner         = null;

    public BoardLikeRequest(ReviewPostsBasic _basic, GameObject _owner, RequestCompleteDelegate _onDelegate) 
        : base("likeBoard", _onDelegate)
    {
        _boardBasic   = _basic;
        _objectOwner  = _owner;
        _requestJson.AddField("board_main", _boardBasic.GetMainCode().ToString());
        _requestJson.AddField("board_sub", _boardBasic.GetSubCode().ToString());
        _requestJson.AddField("board_index", _boardBasic.GetPostsIndex().ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = int.Parse(GetJsonToString(_json, "result"));

        switch (result)
        {
            case 0:
                {
                    // The thanks count is raised locally instead of being read back from the
                    // server.
                    _boardBasic.AddThanksCount();
                    ReviewPostsManager.InsertPushBestPosts(_boardBasic.GetMainCode(), _boardBasic.GetSubCode(), _boardBasic.GetPostsIndex());
                    GameUtil.Log("BoardLikeRequest : " + _boardBasic.GetMainCode() + "," + _boardBasic.GetSubCode() + "," + _boardBasic.GetPostsIndex());
                    GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._userLikePoint);
                }
                break;

            case 1:
                {
                    // The owner is called without a null or active check, unlike the background
                    // battle requests.
                    _objectOwner.SendMessage("FailPushPostsErrorMsg", result);
                }
                return result;

            case 2:
                {
                    _objectOwner.SendMessage("FailPushPostsErrorMsg", result);
                }
                return result;
        }

        return RequestComplete(result);
    }
}
