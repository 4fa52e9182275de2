/*
 * Sets the leader frame from an inventory entry through an updateLeaderCharFrame request. On
 * success the returned leader_frame_code is stored on the user data and the request completes
 * through RequestComplete. WSRT_FAIL_CHANGE_FRAME sends the code to the given object as RequestErr
 * and returns without RequestComplete.
 */
using System;
using UnityEngine;


public class LeaderFrameChangeRequest : WebRequestBasic
{
    /// <summary>
    /// Used only on the WSRT_FAIL_CHANGE_FRAME path, which needs it to be non-null.
    /// </summary>
    private GameObject      _object             = null;

	public LeaderFrameChangeRequest(uint _invenIndex, GameObject _obj, RequestCompleteDelegate _onDelegate) 
            : base("updateLeaderCharFrame", _onDelegate)
    {
        _object = _obj;
        _requestJson.AddField("inven_index", _invenIndex.ToString());
    }

    public override int OnRequestParse(JSONObject _json)
    {
        int result = Convert.ToInt32(RequestHelper.GetJsonToString(_json, "result"));
        switch (result)
        {
            case (int)WebServerModule.WSRET_TYPE.WSRT_SUCCESS:   // 성공
                // The frame code comes from the reply, not from the inventory index that was sent.
                UserDataManager.UserData.SetLeaderFrame(Convert.ToInt32(RequestHelper.GetJsonToString(_json, "leader_frame_code")));
                   break;

            case (int)WebServerModule.WSRET_TYPE.WSRT_FAIL_CHANGE_FRAME:       // 변경할 리더 프레임
                // The numeric result code is passed as the message argument, so the receiver can
                // tell which error occurred.
                _object.SendMessage("RequestErr", result);
                return result;
        }

        return RequestComplete(result);
    }
}
