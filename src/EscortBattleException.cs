/*
 * Sends an escort battle exception notice. On a zero result it sets the escort target's current
 * health from the reply before calling RequestComplete.
 */
using System;

public class EscortBattleException : WebRequestBasic
{
	public EscortBattleException(RequestCompleteDelegate _onDelegate)
		: base("escortBattleException", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			EscortBattleManager.SetTargetCurrentHealth(int.Parse(GetJsonToString(_json, "escort_target_hp")));
		}
		return RequestComplete(result);
	}
}
