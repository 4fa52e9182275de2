/*
 * Refreshes the duel sword count and its timer seconds from the server on result 0, overwriting
 * the local values.
 */
using System;

public class OwnerDuelSwordReduce : WebRequestBasic
{
	public OwnerDuelSwordReduce(RequestCompleteDelegate _onDelegate)
		: base("duelSwordCheck", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			UserDataManager.UserData.SetDuelSword(System.Convert.ToInt32(GetJsonToString(_json, "duel_sword")));
			UserDataManager.UserData.SetDuelSwordSeconds(System.Convert.ToInt32(GetJsonToString(_json, "duel_sword_seconds")));
			break;
		}
		return RequestComplete(result);
	}
}
