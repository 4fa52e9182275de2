/*
 * Loads the most-selected characters against a world boss for a chosen week, one list per
 * character type, into PopularCharManager. The boss type and week index are kept in fields so
 * SetList can map them to the tab and week kinds.
 */
using UnityEngine;

// 월드보스 인기캐릭터
public class WorldBossPopularCharRequest : WebRequestBasic
{
    int _requestWeekType = 0;
    int _requestWorldBossType = 0;

	public WorldBossPopularCharRequest(int _bossType, int _weekIndex, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("selectWordbossCharRank", _onDelegate)
	{
        _requestWeekType = _weekIndex;
        _requestWorldBossType = _bossType;

		_requestJson.AddField("worldboss_type", _bossType.ToString());
		_requestJson.AddField("select_type", _weekIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			// A missing list yields null, which SetList ignores.
			SetList(CharType.CT_ATTACK, _json.GetField("attack_char_list"));
			SetList(CharType.CT_DEFENSE, _json.GetField("defense_char_list"));
			SetList(CharType.CT_MAGIC, _json.GetField("magic_char_list"));
			SetList(CharType.CT_RECOVERY, _json.GetField("recovery_char_list"));
			break;

		// Other results still reach RequestComplete, so the delegate fires for any non-negative
		// code.
		default:
			break;
		}

		return RequestComplete(result);
	}

	private void SetList(CharType _charType, JSONObject _json)
	{
		if(_json == null)
			return;

		GameUtil.Log("WorldBossPopularCharRequest - SetList // CharType " + _charType);

		for(int i = 0, cnt = _json.Count; i < cnt; ++i)
		{
			JSONObject _charJson = _json[i];

			if(_charJson.HasField("char_code"))
			{
				int charCode = System.Convert.ToInt32(GetJsonToString(_charJson, "char_code"));
				int charSelectCount = System.Convert.ToInt32(GetJsonToString(_charJson, "select_count"));
				PopularCharManager.SetPopularCharRank(WorldBossManager.GetPopularCharTabType(_requestWorldBossType), _charType, (PopularCharWeekType)_requestWeekType, charCode, charSelectCount);

				// A last-week request also fills the previous-rank table with the same code and
				// count.
				if(_requestWeekType == (int)PopularCharWeekType.PCWT_LAST_WEEK)
				{
					PopularCharManager.SetPopularCharPrevRank(WorldBossManager.GetPopularCharTabType(_requestWorldBossType), _charType, charCode, charSelectCount);
				}
			}
		}
	}
}
