/// <summary>
/// Reports the end of a world boss battle and applies the server's outcome. The constructor sends
/// the damage the boss took, the revive count and the points. On success OnRequestParse adds the
/// awarded points, updates boss HP and the daily play count, grants gold and goods to user data and
/// to the battle result, and completes missions. The complete and time-out results set the clear
/// message type and zero the result currency, then fire the delegate; other results skip it.
/// </summary>
public class WorldBossBattleClearRequest : WebRequestBasic
{
	public WorldBossBattleClearRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossBattleClear", _onDelegate)
	{
		int _totalDamage = WorldBossManager.BossInfo.GetWorldBossReceivedDamage();

		_requestJson.AddField("boss_damage", _totalDamage.ToString());
		_requestJson.AddField("default_point", WorldBossManager.DefaultPoint.ToString());
		_requestJson.AddField("boss_number", WorldBossManager.WorldBossReviveCount.ToString());
		// play_point is the sum of both point kinds, e.g. PlayPoint 1200 and DefaultPoint 300 send
		// "1500".
		_requestJson.AddField("play_point", (WorldBossManager.PlayPoint + WorldBossManager.DefaultPoint).ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		WorldBossBasic _targetBossData;

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			// The total is raised before the clear mission reads it, e.g. 5000 plus a reply
			// play_point of 1500 passes 6500.
			WorldBossManager.UserInfo.TotalPoint += System.Convert.ToInt32(GetJsonToString(_json, "play_point"));

			_targetBossData = BattlePlayManager.GetWorldBossBasic();

			// worldboss 클리어
			MissionManager.CompleteMission(MissionType.MISSION_WORLDBOSS_CLEAR_CHAR, _targetBossData._bossType, WorldBossManager.UserInfo.TotalPoint);

			WorldBossManager.BossInfo.CurrentHealth = System.Convert.ToInt32(GetJsonToString(_json, "current_boss_hp"));
			// One daily play is deducted locally on each successful clear.
			WorldBossManager.UserInfo.DailyPlayCount = WorldBossManager.UserInfo.DailyPlayCount - 1;

			int reward_gold = 0;

			// Gold is optional; when it is absent reward_gold stays 0, and that 0 is what
			// SetCurrency later records.
			if(_json.GetField("reward_gold") != null)
			{
				reward_gold = System.Convert.ToInt32(GetJsonToString(_json, "reward_gold"));
				UserDataManager.UserData.AddGoldByClient(reward_gold);
			}

			// Top-level children carrying an "index" field are reward goods, added both to user
			// data and to the battle result list.
			for(int i = 0, cnt = _json.Count; i < cnt; ++i)
			{
				JSONObject _json_item = _json[i];
				if(_json_item.GetField("index") == null)
					continue;

				RandomGoodsBasic _goods = new RandomGoodsBasic();
				uint _index_item = System.Convert.ToUInt32(GetJsonToString(_json_item, "index"));
				_goods._type = System.Convert.ToInt32(GetJsonToString(_json_item, "type"));
				_goods._code = System.Convert.ToInt32(GetJsonToString(_json_item, "code"));
				_goods._count = System.Convert.ToInt32(GetJsonToString(_json_item, "count"));

				GameUtil.LogWarning("WorldBossBattleClearRequest Reward // Type : " + _goods._type
					+ " Code : " + _goods._code
					+ " Count : " + _goods._count);

				UserDataManager.AddUserItemByClient(_index_item, _goods._type, _goods._code, _goods._count, false);
				BattlePlayManager.ResultData.AddGoodsBasic(_goods);
			}

			// 보상 추가
			if(_json.GetField("finish_reward") != null)
			{
				// 한번에 클리어 했을 확률을 계산할 수 있는 미션
				MissionManager.CompleteMission(MissionType.MISSION_WORLDBOSS_CLEAR_CHAR_LIMIT, _targetBossData._bossCode, 1);

				// A finish_reward group also completes the limited clear mission with the boss
				// code, and its children are granted the same way as the top-level goods.
				JSONObject _finishRewardJson = _json.GetField("finish_reward");
				for(int i = 0, cnt = _finishRewardJson.Count; i < cnt; ++i)
				{
					JSONObject _json_item = _finishRewardJson[i];
					if(_json_item.GetField("index") == null)
						continue;

					RandomGoodsBasic _goods = new RandomGoodsBasic();
					uint _index_item = System.Convert.ToUInt32(GetJsonToString(_json_item, "index"));
					_goods._type = System.Convert.ToInt32(GetJsonToString(_json_item, "type"));
					_goods._code = System.Convert.ToInt32(GetJsonToString(_json_item, "code"));
					_goods._count = System.Convert.ToInt32(GetJsonToString(_json_item, "count"));

					GameUtil.LogWarning("WorldBossBattleClearRequest Reward // Type : " + _goods._type
						+ " Code : " + _goods._code
						+ " Count : " + _goods._count);

					UserDataManager.AddUserItemByClient(_index_item, _goods._type, _goods._code, _goods._count, false);
					BattlePlayManager.ResultData.AddGoodsBasic(_goods);
				}
			}
				
			// The result currency carries only reward_gold; the other amounts are zero.
			BattlePlayManager.ResultData.SetCurrency(reward_gold, 0u, 0, 0, 0);
			break;

		case RequestResult.RR_WORLD_BOSS_COMPLETE: // World보스 미션 완료에 대한 오류
			WorldBossManager.BossInfo.CurrentHealth = 0;
			WorldBossManager.BattleClearMsgType = WorldBossBattleClearMsgType.WBBCMT_MISSION_COMPLETE;
			BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, 0, 0);
			break;

		case RequestResult.RR_WORLD_BOSS_TIME_OUT: // World보스 시간 만료에 대한 오류
			WorldBossManager.BattleClearMsgType = WorldBossBattleClearMsgType.WBBCMT_TIMEOUT;
			BattlePlayManager.ResultData.SetCurrency(0, 0u, 0, 0, 0);
			break;

		// Unknown results return without RequestComplete, so the caller's delegate does not fire.
		default:
			GameUtil.Log("WorldBossBattleClearRequest _resultType : " + result);
			return result;
		}

		return RequestComplete(result);
	}
}
