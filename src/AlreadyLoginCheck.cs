/*
 * Sends the current user's index as an "alreadyLoginCheck" request. On reply it shows error
 * message -10 for result 0 or -1 for result 1, then passes the result to RequestComplete.
 */
using UnityEngine;

public class AlreadyLoginCheck : WebRequestBasic
{
	public AlreadyLoginCheck(RequestCompleteDelegate _onDelegate) : base("alreadyLoginCheck", _onDelegate)
	{
		_requestJson.AddField("user_index", UserDataManager.UserData.GetUserIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
		case 0:
			// 이미 로그인 되어 있다.
			WebServerModule.instance.ShowErrorMessage(this, -10);
			break;
			
		case 1:
			// 로그인 되어 있지 않다. 정상
			WebServerModule.instance.ShowErrorMessage(this, -1);
			break;
		}
		
		return RequestComplete(valueResult);
	}
}
