using System;
using UnityEngine;

/// <summary>
/// Asks the server to delete the account with the confirmation code the player typed. Failures
/// are logged and return without the completion callback, so the window stays open.
/// </summary>
public class GameLeaveRequest : WebRequestBasic
{
	private GameObject _objectWindow;

	public GameLeaveRequest(string _code, GameObject _object, RequestCompleteDelegate _onDelegate)
		: base("gameLeave", _onDelegate)
	{
		_objectWindow = _object;
		_requestJson.AddField("leave_code", _code);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			GameUtil.Log("GameLeaveRequest : " + (GameLeaveRequestResult)result);
			return result;
		}
		return RequestComplete(result);
	}
}
