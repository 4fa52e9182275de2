/*
 * Coordinates world boss mode. It stores the server's mode, boss, user, cut-line, lab and ranking
 * data in static fields, decides whether the mode is open, and scores battles. SetModeInfo starts
 * the remaining-time countdown and, when the boss index changes, requests fresh user info and
 * clears the per-boss lists. In battle, SetDefaultPoint computes a stat-based starting score,
 * while SetPlayPoint and CheckPlayPoint keep a running play score. Both keep their previous totals
 * and hand only the change to GameBattlePointManager. Ranking rows are upserted by owner index and
 * returned as shared sorted lists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public static class WorldBossManager
{
	/// <summary>
	/// Seconds left when _remainSecondsTicks was stamped; RemainSeconds subtracts the time elapsed
	/// since then.
	/// </summary>
	static int _remainSeconds = 0;
	static long _remainSecondsTicks = 0;

	/// <summary>
	/// The last totals shown through GameBattlePointManager; each new total is compared with these
	/// so that only the difference is sent.
	/// </summary>
	static int _defaultPoint = 0;
	static int _playPoint = 0;

	static WorldBossInfo _worldBossInfo = new WorldBossInfo();
	static WorldBossUserInfo _worldBossUserInfo = new WorldBossUserInfo();
	static WorldBossRewardInfo _worldBossRewardInfo = new WorldBossRewardInfo();
	static Dictionary<int, int> _prevGroupCutLinePointDic = new Dictionary<int, int>();

	static WorldBossBattleClearMsgType _battleClearMsgType = WorldBossBattleClearMsgType.WBBCMT_NONE;

	static List<WorldBossLabInfo> _bossLabInfoList = new List<WorldBossLabInfo>();

	static int _worldBossReviveCount = 0;
	static int _worldBossPrevCount = 0;

	/// <summary>
	/// Keyed by owner index, so repeated server rows update one entry; the lists below are rebuilt
	/// from these tables on each Get call.
	/// </summary>
	static Dictionary<uint, WorldBossRankingData> _worldBossRankingDataTable = new Dictionary<uint, WorldBossRankingData>();
	static Dictionary<uint, WorldBossRankingData> _worldBossTopRankingDataTable = new Dictionary<uint, WorldBossRankingData>();
	static List<WorldBossRankingData> _worldBossRankingDataList = new List<WorldBossRankingData>();
	static List<WorldBossRankingData> _worldBossTopRankingDataList = new List<WorldBossRankingData>();

	//내정보 갱신 30분
	public const int _playerInfoUpdateSec = 1800;

	public const int _worldBossGridIndex = 1;

	/// <summary>
	/// Example: SetModeInfo with 3600, read 600 s later, gives 3000. Past the deadline it stays 0,
	/// which closes the mode in IsModeOpen.
	/// </summary>
	public static int RemainSeconds { get { return Mathf.Max(0, _remainSeconds - (int)((DateTime.Now.Ticks - _remainSecondsTicks) / TimeSpan.TicksPerSecond)); } }

	public static int DefaultPoint
	{
		get { return _defaultPoint; }
		set { _defaultPoint = value; }
	}

	public static int PlayPoint
	{
		get { return _playPoint; }
		set { _playPoint = value; }
	}

	public static WorldBossInfo BossInfo { get { return _worldBossInfo; } }
	public static WorldBossUserInfo UserInfo { get { return _worldBossUserInfo; } }
	public static WorldBossRewardInfo RewardInfo { get { return _worldBossRewardInfo; } }
	public static Dictionary<int, int> PrevGroupCutLinePointDic { get { return _prevGroupCutLinePointDic; } }

	public static WorldBossBattleClearMsgType BattleClearMsgType
	{
		get { return _battleClearMsgType; }
		set { _battleClearMsgType = value; }
	}

	public static List<WorldBossLabInfo> BossLabInfoList { get { return _bossLabInfoList; } }

	public static int WorldBossReviveCount
	{
		get
		{
			return _worldBossReviveCount;
		}
		set
		{
			_worldBossReviveCount = value;
			// Setting the count to 0 also zeroes the previous count; other values leave it alone.
			if (_worldBossReviveCount == 0)
			{
				WorldBossPrevCount = _worldBossReviveCount;
			}
		}
	}

	public static int WorldBossPrevCount
	{
		get { return _worldBossPrevCount; }
		set { _worldBossPrevCount = value; }
	}

	public static void ReGameInit()
	{
		// The boss info's Clear keeps BossIndex, so a later SetModeInfo with the same index
		// neither re-requests user info nor clears the lists. Remaining time, points, reward info
		// and revive counts are not reset here.
		_worldBossInfo.Clear();
		_worldBossUserInfo.Clear();
		_bossLabInfoList.Clear();
		_prevGroupCutLinePointDic.Clear();
		_worldBossRankingDataTable.Clear();
		_worldBossTopRankingDataTable.Clear();
	}
	
	//월드보스 모드 초기화
	public static void SetModeInfo(uint _index, int _code, int _remainSec)
	{
		// The code is set before the index test so that the popular-character lookup below uses
		// the new boss's type.
		_worldBossInfo.BossCode = _code;

		// 월드보스 변경시
		if (_worldBossInfo.BossIndex != _index)
		{
			// Only a new index triggers the request and the clearing. The same index refreshes
			// just the code, the timer and the alarm.
			_worldBossInfo.BossIndex = _index;
			//보스 인덱스가 갱신되면 월드보스 유저데이터 갱신을 요청함. //이거 말고도 인게임에서 월드보스 데이터 갱신하는 부분 있음.
			WebServerModule.instance.Request(new WorldBossUserInfoRequest());

			_bossLabInfoList.Clear();
			_worldBossRankingDataTable.Clear();
			_worldBossTopRankingDataList.Clear();
			_worldBossTopRankingDataTable.Clear();

			WorldBossBasic worldBossBasic = WorldBossData.GetWorldBossBasic(_worldBossInfo.BossCode);
			if (worldBossBasic != null)
				PopularCharManager.Clear(GetPopularCharTabType(worldBossBasic._bossType));
		}

		// The countdown restarts from _remainSec on every call, whether or not the boss changed.
		_remainSeconds = _remainSec;
		_remainSecondsTicks = DateTime.Now.Ticks;

		if (null != NotificationManager.instance)
			NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic((int)NotificationInGameBasicIndex.NTFIGBI_WORLDBOSS));
	}

	//유저 그룹, 종합 포인트, 랭킹, 보상 정보 갱신
	public static void SetUserInfo(int _curGroup, int _totalPoint, int _playDailyCount, int _prevRank, int _prevGroup, int _prevPoint, int _rewardAcquire)
	{
		GameUtil.LogWarning("WorldBossManager - SetUserInfo // CurGroup : " + _curGroup + " TotalPoint : " + _totalPoint + " PlayDailyCount : " + _playDailyCount + " PrevGroup : " + _prevGroup + " PrevPoint : " + _prevPoint + " RewardAcquire : " + _rewardAcquire);
		// Clear runs first so that fields not passed in go back to their defaults. It does not
		// reset IsDataSync, so the mission step below runs only while that flag is still false.
		_worldBossUserInfo.Clear();

		_worldBossUserInfo.CurrentGroup = _curGroup;
		_worldBossUserInfo.PrevTypeRank = _prevRank;
		_worldBossUserInfo.PrevTypeGroup = _prevGroup;
		_worldBossUserInfo.PrevTypePoint = _prevPoint;
		// Any positive value counts as acquired; 0 and negative values do not.
		_worldBossUserInfo.IsRewardAcquire = (_rewardAcquire <= 0) ? false : true;
		_worldBossUserInfo.TotalPoint = _totalPoint;
		_worldBossUserInfo.DailyPlayCount = _playDailyCount;

		if (!_worldBossUserInfo.IsDataSync)
		{
			_worldBossUserInfo.IsDataSync = true;

			WorldBossBasic worldBossBasic = WorldBossData.GetWorldBossBasic(_worldBossInfo.BossCode);
			if (null != worldBossBasic)
				MissionManager.CompleteMission(MissionCategoryType.WORLDBOSS_CAMPAIGN__TOTAL_POINT, worldBossBasic._bossType, _totalPoint);
		}
	}

	//그룹 보스 정보 갱신
	public static void SetBossInfo(int _group, int _bossCode, int _maxHealth, int _curHealth, uint _finishOwnerIndex)
	{
		Debug.LogWarning("WorldBossManager - SetBossInfo // Group : " + _group + " BossCode : " + _bossCode + " MaxHealth : " + _maxHealth + " CurHealth : " + _curHealth + " FinishOwnerIndex : " + _finishOwnerIndex);
		// Clear also zeroes the top-point fields, which this call does not set.
		_worldBossInfo.Clear();
		_worldBossInfo.Group = _group;
		_worldBossInfo.BossCode = _bossCode;
		_worldBossInfo.MaxHealth = _maxHealth;
		_worldBossInfo.CurrentHealth = _curHealth;
		_worldBossInfo.FinishOwnerIndex = _finishOwnerIndex;
	}

	//보상 리스트용_컷라인 갱신
	public static void SetPrevGroupCutLinePoint(int _group, int _point)
	{
		// Upsert: a repeated group overwrites its earlier cut line, and an unknown group reads
		// back as 0.
		if (_prevGroupCutLinePointDic.ContainsKey(_group))
			_prevGroupCutLinePointDic[_group] = _point;
		else
			_prevGroupCutLinePointDic.Add(_group, _point);
	}

	//보상 리스트용_컷라인 얻기
	public static int GetPrevGroupCutLinePoint(int _group)
	{
		int point = 0;
		if (_prevGroupCutLinePointDic.TryGetValue(_group, out point))
			return point;

		return 0;
	}

	//월드보스 모드 오픈 상태 확인
	//시간 및 오늘 날짜 판단
	public static bool IsModeOpen()
	{
		// sheet에서 월드보스를 껐다면...
		WorldBossBasicList worldBossBasicList = WorldBossData.GetWorldBossBasicList();
		// A null list skips the sheet check instead of closing the mode.
		if (worldBossBasicList != null && worldBossBasicList._openWorldBoss == 0)
			return false;

		// 배틀 입장이 불가능한 챕터라면...
		int limitCampaignStage = WorldBossData.GetLimitCampaignStage();
		// The mode is closed while the limit stage is at or above the player's stage number: with
		// a limit of 10, stage 10 is closed and stage 11 is open. The checks run in order, and the
		// first failing one returns false.
		if (limitCampaignStage >= UserCampaignManager.GetStageNumber(0, 0))
			return false;

		if (RemainSeconds <= 0)
			return false;

		if (_worldBossInfo.BossCode == 0)
			return false;

		return true;
	}

	//배틀전 기본 포인트 획득
	public static void SetDefaultPoint()
	{
		// Nothing is computed without a battle boss or a known boss type.
		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null)
			return;

		WorldBossTypeBasic bossTypeBasic = WorldBossData.GetWorldBossTypeBasic(worldBossBasic._bossType);
		if (bossTypeBasic == null)
			return;

		//GameBattlePointManager
		GameBattlePointManager.instance.WorldBossCharPointDataClear();

		int totalDefaultPoint = 0;
		List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
		for (int i = 0, iMax = ownerBattleCharList.Count; i < iMax; ++i)
		{
			if (ownerBattleCharList[i] == null)
				continue;

			if (ownerBattleCharList[i].GetChar() == null)
				continue;

			float defaultCharPoint = 0;
			WorldBossType worldBossType = (WorldBossType)worldBossBasic._bossType;
			switch (worldBossType)
			{
				case WorldBossType.WBT_ATTACK:
					{
						// Expected damage with crits times a constant: damage 1000, crit rate 0.2,
						// crit effect 1.5 and constant 0.1 give 1000 × 1.3 × 0.1 = 130.
						defaultCharPoint =
							ownerBattleCharList[i].GetDamageValueByNotUnion()
							* (1 + (ownerBattleCharList[i].GetCriticalRate() * ownerBattleCharList[i].GetCriticalEffectRate()))
							* bossTypeBasic._defaultConstValue;
						totalDefaultPoint += (int)GameUtil.FloatIssueProcess(defaultCharPoint);
					}
					break;

				case WorldBossType.WBT_DEFENCE:
					{
						BattleCharStat totalStat = ownerBattleCharList[i].GetTotalStat();
						// Effective health: max health 10000, damage reduce 0.2, dodge 0.1, dodge
						// reduce 0.5 and constant 0.1 give 10000 / 0.8 / 0.95 × 0.1 ≈ 1315.8
						// before FloatIssueProcess and truncation.
						defaultCharPoint =
							totalStat.GetMaxHealth()
							/ (1.0f - totalStat.GetDamageReduce())
							/ (1.0f - (totalStat.GetDodgeRate() * CharBalanceData.GetDodgeReduceDamage()))
							* bossTypeBasic._defaultConstValue;
						totalDefaultPoint += (int)GameUtil.FloatIssueProcess(defaultCharPoint);
					}
					break;
			}

			//GameBattlePointManager
			GameBattlePointManager.instance.SetWorldBossCharDefaultPointData(ownerBattleCharList[i]);
		}

		//GameBattlePointManager
		if (GameBattlePointManager.instance)
		{
			// Sends only the change, so a previous 1200 and a new 1315 send 115; _defaultPoint
			// moves only when the manager exists.
			int totalPoint = totalDefaultPoint - _defaultPoint;
			_defaultPoint = totalDefaultPoint;
			GameBattlePointManager.instance.SetDefaultPointObject(totalPoint);
		}
	}

	//배틀전 포인트 갱신
	public static void SetPlayPoint(int _point, BattleCharData _creator, BattleCharData _owner)
	{
		if (!BattlePlayManager.IsWorldBossOrTraing())
			return;

		WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
		if (worldBossBasic == null)
			return;

		int totalPoint = 0;
		TeamType ownerTeam = BattlePlayManager.GetOwnerTeam();
		TeamType enemyTeam = BattlePlayManager.GetEnemyTeam();
		WorldBossType worldBossType = (WorldBossType)worldBossBasic._bossType;
		switch (worldBossType)
		{
			case WorldBossType.WBT_ATTACK:
				{
					//메모리상에서 몬스터가 점유되어서 ownerCharObject 가 null 일수 발생. 이런경우 플레이어의 포인트만 계산해도 된다
					if ((_creator.GetTeam() == ownerTeam)
						&& (_owner.GetTeam() == enemyTeam))
					{
						// Attack points build up only for hits by own-team characters on
						// enemy-team targets: a running 500 plus a 120 hit gives 620.
						totalPoint = _playPoint + _point;
						
						//GameBattlePointManager
						GameBattlePointManager.instance.AddWorldBossCharPointData(_creator, _point);
					}
					else
					{
						totalPoint = _playPoint;
					}
				}
				break;
			case WorldBossType.WBT_DEFENCE:
				{
					// Defence scoring reacts only to events on own-team characters.
					if (_owner.GetTeam() != ownerTeam)
						return;

					//GameBattlePointManager
					GameBattlePointManager.instance.SetWorldBossCharPointData(_owner, (int)_owner.GetCurrentHealth());

					List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
					for (int i = 0, iMax = ownerBattleCharList.Count; i < iMax; ++i)
					{
						if (ownerBattleCharList[i] == null)
							continue;

						if (ownerBattleCharList[i].GetChar() == null)
							continue;

						if (ownerBattleCharList[i].IsDie())
							continue;

						// The defence total is recomputed from scratch as the current health of
						// the living own characters, so it can fall: healths of 800 and 450 give
						// 1250.
						totalPoint += (int)ownerBattleCharList[i].GetCurrentHealth();
					}
				}
				break;
		}

		// The difference is sent only when the total changed and the manager exists. For example,
		// going from 1400 to 1250 sends -150. Without the manager, _playPoint is left unchanged.
		if (_playPoint != totalPoint)
		{
			if (GameBattlePointManager.instance)
			{
				int point = totalPoint - _playPoint;
				_playPoint = totalPoint;
				GameBattlePointManager.instance.SetPointObject(point);
			}
		}
	}

	//배틀전 포인트 갱신(PlayPoint 외에는 공격및 방어 측정을 위한 판별이 어려우기에 일단 프레임단위로 얻어서 계산한다)
	public static void CheckPlayPoint()
	{
		// Calls SetPlayPoint with 0 points and the same character as creator and target. For
		// defence bosses this recomputes the health total on each call; for attack bosses the
		// total stays _playPoint in either branch.
		List<BattleCharData> ownerBattleCharList = BattlePlayManager.GetOwnerBattleCharList();
		for (int i = 0, iMax = ownerBattleCharList.Count; i < iMax; ++i)
		{
			if (ownerBattleCharList[i] == null)
				continue;

			if (ownerBattleCharList[i].GetChar() == null)
				continue;

			if (ownerBattleCharList[i].GetCharObject() == null)
				continue;

			// 포인트 및 게이지 표시
			SetPlayPoint(0, ownerBattleCharList[i], ownerBattleCharList[i]);
		}
	}

	//인기 캐릭터 타입 얻기
	public static PopularCharTabType GetPopularCharTabType(int _bossType)
	{
		switch ((WorldBossType)_bossType)
		{
			case WorldBossType.WBT_ATTACK:
				return PopularCharTabType.PCTT_WORLDBOSS_ATTACK;

			case WorldBossType.WBT_DEFENCE:
				return PopularCharTabType.PCTT_WORLDBOSS_DEFENCE;
		}

		// Any other boss type falls back to the duel tab.
		return PopularCharTabType.PCTT_DUEL;
	}

	//그리드 아이템인지 판별(모드별로 없다면 무조건 false)
	public static bool IsWorldBossGridItem(int _gridIndex)
	{
		// True only inside a world boss or training battle, and only for grid index 1.
		if (!BattlePlayManager.IsWorldBossOrTraing())
			return false;

		if (_gridIndex != 1)
			return false;

		return true;
	}

	//상위 랭킹 데이터 추가
	public static void InsertTopRankingData(uint _ownerIndex, int _totalPoint, int _playTotalCount)
	{
		WorldBossRankingData worldBossRankingData;
		// Upsert by owner index: an existing entry keeps its player card and sync timer and takes
		// only the new point and play counts.
		if (_worldBossTopRankingDataTable.TryGetValue(_ownerIndex, out worldBossRankingData))
		{
			worldBossRankingData._totalPoint = _totalPoint;
			worldBossRankingData._playTotalCount = _playTotalCount;
		}
		else
		{
			worldBossRankingData = new WorldBossRankingData(_ownerIndex, _totalPoint, _playTotalCount);
			_worldBossTopRankingDataTable.Add(_ownerIndex, worldBossRankingData);
		}
	}

	//랭킹 데이터 추가
	public static void InsertRankingData(uint _ownerIndex, int _totalPoint, int _playTotalCount)
	{
		WorldBossRankingData worldBossRankingData;
		// The same upsert as the top table, into the general ranking table.
		if (_worldBossRankingDataTable.TryGetValue(_ownerIndex, out worldBossRankingData))
		{
			worldBossRankingData._totalPoint = _totalPoint;
			worldBossRankingData._playTotalCount = _playTotalCount;
		}
		else
		{
			worldBossRankingData = new WorldBossRankingData(_ownerIndex, _totalPoint, _playTotalCount);
			_worldBossRankingDataTable.Add(_ownerIndex, worldBossRankingData);
		}
	}
	
	//랭킹 데이터 기준으로 정렬된 리스트로 얻기
	public static List<WorldBossRankingData> GetWorldBossRankingDataList()
	{
		// The shared static list is rebuilt on each call, so a list returned earlier is cleared
		// and refilled by the next call.
		_worldBossRankingDataList.Clear();
		Dictionary<uint, WorldBossRankingData>.Enumerator worldBossRankingDataEnum = _worldBossRankingDataTable.GetEnumerator();
		while (worldBossRankingDataEnum.MoveNext())
			_worldBossRankingDataList.Add(worldBossRankingDataEnum.Current.Value);

		_worldBossRankingDataList.Sort((WorldBossRankingData x, WorldBossRankingData y) =>
		{
			// Sorts by total point descending, then by owner index ascending: owners 5 and 2 at
			// 900 and owner 7 at 1200 come out as 7, 2, 5.
			int result = y._totalPoint.CompareTo(x._totalPoint);
			if (result != 0) return result;
			return x._ownerIndex.CompareTo(y._ownerIndex);
		});

		return _worldBossRankingDataList;
	}

	//상위 랭킹 데이터 기준으로 정렬된 리스트로 얻기
	public static List<WorldBossRankingData> GetWorldBossTopRankingDataList()
	{
		// This rebuild also clears the list emptied in SetModeInfo; the top ranking table itself
		// is cleared by SetModeInfo on a boss change and by ReGameInit.
		_worldBossTopRankingDataList.Clear();
		Dictionary<uint, WorldBossRankingData>.Enumerator worldBossRankingDataEnum = _worldBossTopRankingDataTable.GetEnumerator();
		while (worldBossRankingDataEnum.MoveNext())
			_worldBossTopRankingDataList.Add(worldBossRankingDataEnum.Current.Value);

		_worldBossTopRankingDataList.Sort((WorldBossRankingData x, WorldBossRankingData y) =>
		{
			int result = y._totalPoint.CompareTo(x._totalPoint);
			if (result != 0) return result;
			return x._ownerIndex.CompareTo(y._ownerIndex);
		});

		return _worldBossTopRankingDataList;
	}

	//월드 보스 보상 stream에서 온 그룹별 정보 추가
	public static void InsertBossLabInfo(WorldBossLabInfo _basic)
	{
		// Appends without checking for an entry with the same boss code; the list is emptied on a
		// boss change and by ReGameInit.
		_bossLabInfoList.Add(_basic);
	}

	//월드 보스 보상 정보 얻기
	public static WorldBossLabInfo GetBossLabInfo(int _bossCode)
	{
		// A linear search that returns the first entry with this boss code; with no match it logs
		// and returns null, which callers must handle.
		for (int i = 0, iMax = _bossLabInfoList.Count; i < iMax; ++i)
		{
			if (_bossLabInfoList[i].BossCode == _bossCode)
				return _bossLabInfoList[i];
		}

		GameUtil.Log("WorldBossManager GetBossLabInfo null : " + _bossCode);

		return null;
	}
}
