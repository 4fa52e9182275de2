/*
 * Starts a world boss battle by sending the player's deck and, on success, seeds the battle
 * random, stores the boss HP and revive count, applies that HP to the boss character and counts a
 * challenge mission. The deck sent is also recorded with BugCheckManager. The complete and
 * time-out results notify the window by SendMessage and, like unknown results, return without
 * firing the delegate.
 */
using UnityEngine;
using System.Collections.Generic;

public class WorldBossBattleStartRequest : WebRequestBasic {

	private GameObject _objectWindow;

	public WorldBossBattleStartRequest(GameObject _objectWindow, List<BattleCharData> _battleCharDataList, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossBattleStart", _onDelegate)
	{
		this._objectWindow = _objectWindow;

		// The recorded deck is reset for the current battle mode before entries are added.
		BugCheckManager.InitLastSendCharDeck((BattleModeType)BattlePlayManager.GetBattleModeType());

		int _listCnt = 0;
		JSONObject _listJson = new JSONObject();
		for (int i = 0; i < _battleCharDataList.Count; ++i)
		{
			BattleCharData _battleCharData = _battleCharDataList[i];

			// Every list entry, null included, is recorded before the null checks skip it.
			BugCheckManager.AddLastSendCharData(_battleCharData);

			if (_battleCharData == null)
				continue;
			if (_battleCharData.GetChar() == null)
				continue;

			JSONObject _json = new JSONObject();
			_json.AddField("index", _battleCharData.GetBattleInvenIndex().ToString());
			_json.AddField("position", _battleCharData.GetGridIndex().ToString());
			_json.AddField("sequence", _battleCharData.GetSequence().ToString());
			// Entries are keyed by a counter of written entries, not by list position: a list [A,
			// null, B] gives keys "0" and "1" and list_count "2".
			_listJson.AddField((_listCnt++).ToString(), _json);
		}

		_listJson.AddField("list_count", _listCnt.ToString());
		_requestJson.AddField("deck_list", _listJson);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			PlayRandomManager.CreateRandom(System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")));

			// The extra seed is optional and forwarded only when present.
			if(_json.HasField("xigncode_seed"))
				BrowndustPluginManager.Instance.OnReciveXigncodeSeed(GetJsonToString(_json, "xigncode_seed"));

			// World보스 남은 HP 설정.
			WorldBossManager.BossInfo.CurrentHealth = System.Convert.ToInt32(GetJsonToString(_json, "current_boss_hp"));

			// 다음 월드보스를 위해 GetReviveCount를 재설정
			if (_json.HasField("boss_number"))
			{
				// An absent boss_number leaves the revive count unchanged.
				WorldBossManager.WorldBossReviveCount =	System.Convert.ToInt32(GetJsonToString(_json, "boss_number"));
			}

			// 보스 hp 세팅.
			SetBossHealth();

			// 클리어 메시지 타입 재설정.
			WorldBossManager.BattleClearMsgType = WorldBossBattleClearMsgType.WBBCMT_NONE;

			// Worldboss 도전 미션
			MissionManager.CompleteMission(MissionType.MISSION_WORLDBOSS_CHALLENGE_COUNT, 0, 1);
			
			break;

		case RequestResult.RR_WORLD_BOSS_COMPLETE: // World보스 미션 완료에 대한 오류
			WorldBossManager.BossInfo.CurrentHealth = 0;
			_objectWindow.SendMessage("OnFailedMissionComplete");
			return result;

		case RequestResult.RR_WORLD_BOSS_TIME_OUT: // World보스 시간 만료에 대한 오류
			_objectWindow.SendMessage("OnFailedTimeOut");
			return result;

		default:
			GameUtil.Log("WorldBossBattleStartRequest _resultType : " + result);
			return result;
		}

		return RequestComplete(result);
	}

	// 서버로부터 받아온 정보를 토대로 현재 보스의 체력을 설정해줌.
	void SetBossHealth()
	{
		// 보스 캐릭터 정보를 가져와야 함.
		WorldBossBasic _bossSetting = BattlePlayManager.GetWorldBossBasic();
		List<BattleCharData> _enemyCharList = BattlePlayManager.GetEnemyBattleCharList();

		for(int i = 0, cnt = _enemyCharList.Count; i < cnt; ++i)
		{
			if(_enemyCharList[i] == null)
				continue;
			if(_enemyCharList[i].GetChar() == null)
				continue;

			// Only enemies whose character code matches the boss character code are changed.
			if(_enemyCharList[i].GetChar()._code == _bossSetting._bossCharCode)
			{
				BattleCharStat _charStat = _enemyCharList[i].GetTotalStat();
				// An attack boss takes the shared server HP; a defend boss starts each battle at
				// full MaxHealth; other types are left as they are.
				if(_bossSetting._bossType == (int)WorldBossType.WBT_ATTACK)
				{
					_charStat.SetCurrentHealth(WorldBossManager.BossInfo.CurrentHealth);
					_charStat.SetMaxHealth(WorldBossManager.BossInfo.MaxHealth);
				}
				else if(_bossSetting._bossType == (int)WorldBossType.WBT_DEFEND)
				{
					_charStat.SetCurrentHealth(WorldBossManager.BossInfo.MaxHealth);
					_charStat.SetMaxHealth(WorldBossManager.BossInfo.MaxHealth);
				}
			}
		}
	}
}
