/*
 * Fetches the current escort battle state and, on a zero result, loads it into
 * EscortBattleManager. Every result then goes to RequestComplete.
 */
using System;

public class EscortBattleDataRequest : WebRequestBasic
{
	public EscortBattleDataRequest(RequestCompleteDelegate _onDelegate)
		: base("escortBattleData", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		RequestResult requestResult = (RequestResult)result;
		// The four fields are parsed with int.Parse in the same order as the run-start request
		// passes them to SetEscortBattleData.
		if (requestResult == 0)
		{
			EscortBattleManager.SetEscortBattleData(int.Parse(GetJsonToString(_json, "create_value")), int.Parse(GetJsonToString(_json, "escort_stage")), int.Parse(GetJsonToString(_json, "rand_seed")), int.Parse(GetJsonToString(_json, "escort_target_hp")));
		}
		return RequestComplete(result);
	}
}
