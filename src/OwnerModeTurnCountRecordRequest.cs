/*
 * Loads the stored best turn counts for enemy battles and writes each one into
 * BackgroundBattleManager.
 */
using System;

public class OwnerModeTurnCountRecordRequest : WebRequestBasic
{
	public OwnerModeTurnCountRecordRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectModeTurnCountRecord", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		if (result == 0)
		{
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonRecord = _json[i];
				// Only children carrying battle_enemy_index are records; other fields of the
				// response are skipped.
				if (jsonRecord.GetField("battle_enemy_index") != null)
				{
					int battleIndex = Convert.ToInt32(base.GetJsonToString(jsonRecord, "battle_enemy_index"));
					int turn = Convert.ToInt32(base.GetJsonToString(jsonRecord, "turn_count_record"));
					BackgroundBattleManager.Instance.SetClearTurnByBattleIndex(battleIndex, turn);
				}
			}
		}
		return base.RequestComplete(result);
	}
}
