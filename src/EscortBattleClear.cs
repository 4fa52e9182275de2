/*
 * Reports the end of an escort battle with its result and the escort target's remaining health. On
 * a zero result it applies the reply's rewards, stage and health locally.
 */
using System;

public class EscortBattleClear : WebRequestBasic
{
	public EscortBattleClear(int _battleResult, int _escortTargetHealth, RequestCompleteDelegate _onDelegate)
		: base("escortBattleClear", _onDelegate)
	{
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("escort_target_hp", _escortTargetHealth.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			int battleResult = Convert.ToInt32(GetJsonToString(_json, "battle_result"));
			// A battle result of 1 grants the clear gold and escort gold as item types 7 and 9 and
			// advances the stage by one. Any other battle result only updates the target's health.
			if (battleResult == 1)
			{
				int currency_value = Convert.ToInt32(GetJsonToString(_json, "clear_gold"));
				int currency_value2 = Convert.ToInt32(GetJsonToString(_json, "clear_escort_gold"));
				UserDataManager.AddUserItemByClient(0u, 7, 0, currency_value);
				UserDataManager.AddUserItemByClient(0u, 9, 0, currency_value2);
				EscortBattleManager.SetProgressStage(EscortBattleManager.GetProgressStage() + 1);
			}
			EscortBattleManager.SetTargetCurrentHealth(Convert.ToInt32(GetJsonToString(_json, "escort_target_hp")));
			break;
		}
		// Result 1 calls the mismatch handlers on the server module and the plugin manager, then
		// still goes through RequestComplete.
		case 1:
			WebServerModule.instance.ExceptionXigncodeNotMatch();
			BrowndustPluginManager.Instance.OnNotMatch();
			break;
		}
		return RequestComplete(result);
	}
}
