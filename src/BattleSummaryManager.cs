/*
 * Collects per-character battle statistics into keyed lists and turns them into cached display
 * rows that compare the blue and red teams. Every recording call builds a key with
 * GetSummaryDataUniqueIndex and either adds to the entry with that key or appends a new one.
 * SortList puts the accumulating lists in descending order, and the row builders depend on that
 * order to find each team's maximum. Each Get*LogBasicList builds its rows on the first request
 * and returns the cached list after that, until Initialize clears it. All state is static and
 * shared, and building the total rows also builds the char power rows through GetEquipPower.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public static class BattleSummaryManager
{
	/// <summary>
	/// Resets every statistic list, the four cached row lists and the turn count before a new
	/// battle, but leaves _gamePlayElement as it is. Emptying the row lists is what makes the next
	/// Get*LogBasicList call rebuild them instead of returning the previous battle's rows.
	/// </summary>
	public static void Initialize()
	{
		_damageList.Clear();
		_magicDamageList.Clear();
		_damageReceivedList.Clear();
		_recoveryList.Clear();
		_killerList.Clear();
		_criticalList.Clear();
		_dodgeList.Clear();
		_buffList.Clear();
		_debuffList.Clear();
		_diedList.Clear();
		_attackRangeList.Clear();
		_buffRangeList.Clear();
		_totalTurnCount = 0;
		_charLogBasicList.Clear();
		_equipLogBasicList.Clear();
		_formationLogBasicList.Clear();
		_totalLogBasicList.Clear();
	}

	/// <summary>
	/// Builds the key for one character slot as (grid + 1) * 10,000,000 + team * 1,000,000 + wave *
	/// 100,000 + character code. For example, grid 2, team value 1, wave 3 and code 1234 give
	/// 30,000,000 + 1,000,000 + 300,000 + 1234 = 31,301,234. Because of the + 1, grid 0 still
	/// contributes 10,000,000.
	/// </summary>
	public static uint GetSummaryDataUniqueIndex(BattleCharData _battleCharData)
	{
		// A slot with no character gets key 0, and every Set* method takes 0 as the signal to
		// record nothing.
		if (_battleCharData.GetChar() == null)
		{
			return 0U;
		}
		// Non-enemy characters always use wave 1, while enemy characters take the current wave. An
		// enemy with the same grid slot and code therefore gets a separate key in each wave, and
		// its stats never merge across waves.
		int wave = (_battleCharData.GetTeam() != BattlePlayManager.GetEnemyTeam()) ? 1 : GetCurrentWave();
		return (uint)((_battleCharData.GetGridIndex() + 1) * 10000000 + (int)_battleCharData.GetTeam() * 1000000 + wave * 100000) + (uint)_battleCharData.GetChar()._code;
	}

	/// <summary>
	/// Seeds _damageList with a zero entry for each occupied slot of the team. This lets characters
	/// that never deal damage still appear in the damage ranking and count toward GetMaxItemCount.
	/// Entries are appended without a key check, so this should run once per team after Initialize.
	/// </summary>
	public static void SetBattleCharData(TeamType _teamType)
	{
		List<BattleCharData> teamBattleCharList = BattlePlayManager.GetTeamBattleCharList(_teamType);
		for (int i = 0; i < teamBattleCharList.Count; i++)
		{
			if (teamBattleCharList[i].GetChar() != null)
			{
				_damageList.Add(new SummaryData(teamBattleCharList[i], 0U));
			}
		}
	}

	/// <summary>
	/// Supplies the element whose _waveCount becomes the wave part of enemy keys. Set it before
	/// recording enemy stats, because keys built under one wave will not match keys built under
	/// another.
	/// </summary>
	public static void SetGamePlayElement(GamePlayElement _element)
	{
		_gamePlayElement = _element;
	}

	public static int GetCurrentWave()
	{
		return _gamePlayElement._waveCount;
	}

	/// <summary>
	/// Sorts the ten accumulating lists by value, largest first. GetMaxValue reads a team's maximum
	/// from its first entry, so this must run before the character rows are built. The two range
	/// lists are not sorted.
	/// </summary>
	public static void SortList()
	{
		_damageList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_magicDamageList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_damageReceivedList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_recoveryList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_killerList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_criticalList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_dodgeList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_buffList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_debuffList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		_diedList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		// Diagnostic output only: it logs the top entry of each list, and every entry of the
		// damage-received list.
		if (_logWrite)
		{
			if (_damageList.Count > 0)
			{
				SummaryData summaryData = _damageList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_damageList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_magicDamageList.Count > 0)
			{
				SummaryData summaryData = _magicDamageList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_magicDamageList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_damageReceivedList.Count > 0)
			{
				int i = 0;
				int count = _damageReceivedList.Count;
				while (i < count)
				{
					Debug.LogWarning(string.Concat(new object[]
					{
						"_damageReceivedList : ",
						_damageReceivedList[i].GetChar()._name,
						" (",
						_damageReceivedList[i].GetValue(),
						")"
					}));
					i++;
				}
			}
			if (_recoveryList.Count > 0)
			{
				SummaryData summaryData = _recoveryList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_recoveryList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_killerList.Count > 0)
			{
				SummaryData summaryData = _killerList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_killerList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_criticalList.Count > 0)
			{
				SummaryData summaryData = _criticalList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_criticalList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_dodgeList.Count > 0)
			{
				SummaryData summaryData = _dodgeList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_dodgeList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_buffList.Count > 0)
			{
				SummaryData summaryData = _buffList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_buffList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_debuffList.Count > 0)
			{
				SummaryData summaryData = _debuffList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_debuffList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
			if (_diedList.Count > 0)
			{
				SummaryData summaryData = _diedList[0];
				Debug.LogWarning(string.Concat(new object[]
				{
					"_diedList : ",
					summaryData.GetChar()._name,
					" (",
					summaryData.GetValue(),
					")"
				}));
			}
		}
	}

	public static int GetTotalTurnCount()
	{
		return _totalTurnCount;
	}

	/// <summary>
	/// Keep this current before calling SetDied, which stores the value at the time of the call.
	/// </summary>
	public static void SetTotalTurnCount(int _count)
	{
		_totalTurnCount = _count;
	}

	/// <summary>
	/// Adds damage to the character's running total, creating the entry on the first hit. The uint
	/// cast truncates toward zero, so 12.9 adds 12. The search is linear, and the early return
	/// keeps at most one entry per key.
	/// </summary>
	public static void SetDamage(BattleCharData _charData, float _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetDamage : ",
				_charData.GetChar()._name,
				" (",
				(uint)_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _damageList.Count;
		while (i < count)
		{
			if (_damageList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_damageList[i].AddValue((uint)_addValue);
				return;
			}
			i++;
		}
		// Reached only for a key not yet in the list, such as a character that SetBattleCharData
		// did not seed.
		GameUtil.Log(_charData.GetChar()._name);
		_damageList.Add(new SummaryData(_charData, (uint)_addValue));
	}

	/// <summary>
	/// Uses the same accumulation as SetDamage. This list is never seeded, so a character appears
	/// only after its first recorded value.
	/// </summary>
	public static void SetMagicDamage(BattleCharData _charData, float _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetMagicDamage : ",
				_charData.GetChar()._name,
				" (",
				(uint)_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _magicDamageList.Count;
		while (i < count)
		{
			if (_magicDamageList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_magicDamageList[i].AddValue((uint)_addValue);
				return;
			}
			i++;
		}
		_magicDamageList.Add(new SummaryData(_charData, (uint)_addValue));
	}

	/// <summary>
	/// Accumulates damage taken. SetLogBasicListInitSortList adds 80% of this total to the ranking
	/// score, and the total also fills the second column of the character rows.
	/// </summary>
	public static void SetDamageReceived(BattleCharData _charData, float _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetDamageReceived : ",
				_charData.GetChar()._name,
				" (",
				(uint)_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _damageReceivedList.Count;
		while (i < count)
		{
			if (_damageReceivedList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_damageReceivedList[i].AddValue((uint)_addValue);
				return;
			}
			i++;
		}
		_damageReceivedList.Add(new SummaryData(_charData, (uint)_addValue));
	}

	/// <summary>
	/// Accumulates healing per key, with the same truncating cast and create-on-first-use rule as
	/// SetDamage.
	/// </summary>
	public static void SetRecovery(BattleCharData _charData, float _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetRecovery : ",
				_charData.GetChar()._name,
				" (",
				(uint)_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _recoveryList.Count;
		while (i < count)
		{
			if (_recoveryList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_recoveryList[i].AddValue((uint)_addValue);
				return;
			}
			i++;
		}
		_recoveryList.Add(new SummaryData(_charData, (uint)_addValue));
	}

	/// <summary>
	/// Count-style stats take a uint directly, so nothing is truncated; each call adds _addValue to
	/// the key's total.
	/// </summary>
	public static void SetKiller(BattleCharData _charData, uint _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetKiller : ",
				_charData.GetChar()._name,
				" (",
				_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _killerList.Count;
		while (i < count)
		{
			if (_killerList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_killerList[i].AddValue(_addValue);
				return;
			}
			i++;
		}
		_killerList.Add(new SummaryData(_charData, _addValue));
	}

	/// <summary>
	/// Uses the same keyed accumulation as SetKiller.
	/// </summary>
	public static void SetCritical(BattleCharData _charData, uint _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetCritical : ",
				_charData.GetChar()._name,
				" (",
				_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _criticalList.Count;
		while (i < count)
		{
			if (_criticalList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_criticalList[i].AddValue(_addValue);
				return;
			}
			i++;
		}
		_criticalList.Add(new SummaryData(_charData, _addValue));
	}

	/// <summary>
	/// Uses the same keyed accumulation as SetKiller.
	/// </summary>
	public static void SetDodge(BattleCharData _charData, uint _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetDodge : ",
				_charData.GetChar()._name,
				" (",
				_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _dodgeList.Count;
		while (i < count)
		{
			if (_dodgeList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_dodgeList[i].AddValue(_addValue);
				return;
			}
			i++;
		}
		_dodgeList.Add(new SummaryData(_charData, _addValue));
	}

	/// <summary>
	/// Uses the same keyed accumulation as SetKiller.
	/// </summary>
	public static void SetBuff(BattleCharData _charData, uint _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetBuff : ",
				_charData.GetChar()._name,
				" (",
				_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _buffList.Count;
		while (i < count)
		{
			if (_buffList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_buffList[i].AddValue(_addValue);
				return;
			}
			i++;
		}
		_buffList.Add(new SummaryData(_charData, _addValue));
	}

	/// <summary>
	/// Uses the same keyed accumulation as SetKiller.
	/// </summary>
	public static void SetDeBuff(BattleCharData _charData, uint _addValue)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetDeBuff : ",
				_charData.GetChar()._name,
				" (",
				_addValue,
				")"
			}));
		}
		int i = 0;
		int count = _debuffList.Count;
		while (i < count)
		{
			if (_debuffList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_debuffList[i].AddValue(_addValue);
				return;
			}
			i++;
		}
		_debuffList.Add(new SummaryData(_charData, _addValue));
	}

	/// <summary>
	/// Records the total turn count at the time of the call, not a caller-supplied amount. For
	/// example, a death at turn 7 stores 7. A second call for the same key adds the current count
	/// again, so calls at turns 7 and 12 leave 19.
	/// </summary>
	public static void SetDied(BattleCharData _charData)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetDied : ",
				_charData.GetChar()._name,
				" (",
				(uint)_totalTurnCount,
				")"
			}));
		}
		int i = 0;
		int count = _diedList.Count;
		while (i < count)
		{
			if (_diedList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				_diedList[i].AddValue((uint)_totalTurnCount);
				return;
			}
			i++;
		}
		_diedList.Add(new SummaryData(_charData, (uint)_totalTurnCount));
	}

	/// <summary>
	/// Unlike the accumulating setters, this keeps only the first value per key; later calls for
	/// that key return without changing anything. GetRangeEfficencyPer reads these values together
	/// with each entry's skill.
	/// </summary>
	public static void SetAttackRange(BattleCharData _charData, int _value)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetAttackRange : ",
				_charData.GetChar()._name,
				" (",
				(uint)_value,
				")"
			}));
		}
		int i = 0;
		int count = _attackRangeList.Count;
		while (i < count)
		{
			if (_attackRangeList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				return;
			}
			i++;
		}
		_attackRangeList.Add(new SummaryData(_charData, (uint)_value));
	}

	/// <summary>
	/// Follows the same first-value-wins rule as SetAttackRange and feeds the buff range row of the
	/// formation rows.
	/// </summary>
	public static void SetBuffRange(BattleCharData _charData, int _value)
	{
		if (_charData == null)
		{
			return;
		}
		uint summaryDataUniqueIndex = GetSummaryDataUniqueIndex(_charData);
		if (summaryDataUniqueIndex == 0U)
		{
			return;
		}
		if (_logWrite)
		{
			Debug.LogWarning(string.Concat(new object[]
			{
				"SetBuffRange : ",
				_charData.GetChar()._name,
				" (",
				(uint)_value,
				")"
			}));
		}
		int i = 0;
		int count = _buffRangeList.Count;
		while (i < count)
		{
			if (_buffRangeList[i].GetUniqueIndex() == summaryDataUniqueIndex)
			{
				return;
			}
			i++;
		}
		_buffRangeList.Add(new SummaryData(_charData, (uint)_value));
	}

	/// <summary>
	/// Builds the character rows only on the first request after Initialize and returns the cached
	/// list after that. A call made before all stats are recorded and sorted keeps those partial
	/// rows until the next Initialize.
	/// </summary>
	public static List<BattleLogBasic> GetCharBattleLogBasicList()
	{
		if (_charLogBasicList.Count == 0)
		{
			SetCharLogBasicList();
		}
		return _charLogBasicList;
	}

	/// <summary>
	/// Creates numbered placeholder rows, ranks characters and assigns them to rows, then fills
	/// damage dealt into column 1 and damage taken into column 2. The ranking step must come first,
	/// because both value passes look up each row's assigned character by key.
	/// </summary>
	private static void SetCharLogBasicList()
	{
		GameUtil.Log("CreateCharDamageLog");
		int maxItemCount = GetMaxItemCount();
		TeamType ownerTeam = BattlePlayManager.GetOwnerTeam();
		int i = 0;
		for (i = 0; i < maxItemCount; i++)
		{
			// Each placeholder starts with "0" texts and 0 ratios, which a side keeps when it has
			// no character or no matching entry.
			_charLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_CHAR, (i + 1).ToString(), "0", 0f, "0", 0f, "0", 0f, "0", 0f, -1));
		}
		SetLogBasicListInitSortList();
		SetLogBasicListByDamageSummaryList(_damageList);
		SetLogBasicListByDamageReceiveSummaryList(_damageReceivedList);
	}

	/// <summary>
	/// Outside party raid mode, the row count comes from BattlePlayManager. In party raid mode it
	/// is the larger per-team count of entries in _damageList; for example, 4 blue and 6 red give
	/// 6. Teams other than blue and red are not counted.
	/// </summary>
	private static int GetMaxItemCount()
	{
		if (!BattlePlayManager.IsPartyRaidMode())
		{
			return BattlePlayManager.GetTeamHighCharCount();
		}
		int redCount = 0;
		int blueCount = 0;
		int i = 0;
		int count = _damageList.Count;
		while (i < count)
		{
			if (_damageList[i].GetTeam() == TeamType.TEAM_BLUE)
			{
				blueCount++;
			}
			else if (_damageList[i].GetTeam() == TeamType.TEAM_RED)
			{
				redCount++;
			}
			i++;
		}
		if (blueCount > redCount)
		{
			return blueCount;
		}
		return redCount;
	}

	/// <summary>
	/// Returns the value of the team's first entry in list order. That is the team's maximum only
	/// after SortList has sorted the list in descending order. It returns 0 when the team has no
	/// entry.
	/// </summary>
	private static uint GetMaxValue(TeamType _team, List<SummaryData> _targetList)
	{
		for (int i = 0; i < _targetList.Count; i++)
		{
			if (_targetList[i].GetTeam() == _team)
			{
				return _targetList[i].GetValue();
			}
		}
		return 0U;
	}

	/// <summary>
	/// Ranks characters by damage dealt plus 80% of damage taken. It works on newly constructed
	/// SummaryData objects, so the bonus does not change the totals in _damageList.
	/// </summary>
	private static void SetLogBasicListInitSortList()
	{
		List<SummaryData> rankList = new List<SummaryData>();
		for (int i = 0; i < _damageList.Count; i++)
		{
			rankList.Add(new SummaryData(_damageList[i].GetGridIndex(), _damageList[i].GetWave(), _damageList[i].GetCharacterValue(), _damageList[i].GetTeam(), _damageList[i].GetChar(), _damageList[i].GetSkill(), _damageList[i].GetCharDesignBasic(), _damageList[i].GetValue()));
		}
		for (int i = 0; i < rankList.Count; i++)
		{
			SummaryData summaryData = null;
			if (rankList[i].GetUniqueIndex() != 0U)
			{
				summaryData = GetSummaryDataByBattleCharData(rankList[i].GetUniqueIndex(), _damageReceivedList);
			}
			if (summaryData != null)
			{
				// Example: 1000 damage dealt and 500 damage taken give a rank score of 1000 +
				// (uint)(500 * 0.8) = 1400.
				uint receivedBonus = (uint)((float)summaryData.GetValue() * 0.8f);
				rankList[i].AddValue(receivedBonus);
			}
		}
		// After the descending sort, each team's filtered list keeps that order, and row i gets
		// the i-th blue and the i-th red character. Rows past a team's count keep a null summary
		// for that side.
		rankList.Sort((SummaryData x, SummaryData y) => y.GetValue().CompareTo(x.GetValue()));
		List<SummaryData> blueRankList = GetSummaryDataListByTeamType(TeamType.TEAM_BLUE, rankList);
		List<SummaryData> redRankList = GetSummaryDataListByTeamType(TeamType.TEAM_RED, rankList);
		for (int i = 0; i < _charLogBasicList.Count; i++)
		{
			if (i < blueRankList.Count)
			{
				_charLogBasicList[i]._blueSummaryData = blueRankList[i];
			}
			if (i < redRankList.Count)
			{
				_charLogBasicList[i]._redSummaryData = redRankList[i];
			}
		}
	}

	/// <summary>
	/// Fills column 1 for both sides. Each row's summary is replaced with the matching entry from
	/// the given list, so the row then refers to that list's entry instead of the ranking copy. The
	/// ratio is value over the team maximum; for example, 500 against a maximum of 2000 gives 0.25,
	/// and a maximum of 0 gives NaN.
	/// </summary>
	private static void SetLogBasicListByDamageSummaryList(List<SummaryData> _summaryList)
	{
		// Both maxima are read once before the loop, so the list must already be sorted in
		// descending order for them to be true maxima.
		float blueMaxValue = GetMaxValue(TeamType.TEAM_BLUE, _summaryList);
		float redMaxValue = GetMaxValue(TeamType.TEAM_RED, _summaryList);
		for (int i = 0; i < _charLogBasicList.Count; i++)
		{
			SummaryData summaryData = null;
			if (_charLogBasicList[i]._blueSummaryData != null)
			{
				if (_charLogBasicList[i]._blueSummaryData.GetChar() != null)
				{
					summaryData = GetSummaryDataByBattleCharData(_charLogBasicList[i]._blueSummaryData.GetUniqueIndex(), _summaryList);
				}
				if (summaryData != null)
				{
					_charLogBasicList[i]._blueSummaryData = summaryData;
					_charLogBasicList[i]._blueElementValue1 = (float)summaryData.GetValue() / blueMaxValue;
					_charLogBasicList[i]._blueElementValueText1 = summaryData.GetValue().ToString();
				}
			}
			summaryData = null;
			if (_charLogBasicList[i]._redSummaryData != null)
			{
				if (_charLogBasicList[i]._redSummaryData.GetChar() != null)
				{
					summaryData = GetSummaryDataByBattleCharData(_charLogBasicList[i]._redSummaryData.GetUniqueIndex(), _summaryList);
				}
				if (summaryData != null)
				{
					_charLogBasicList[i]._redSummaryData = summaryData;
					_charLogBasicList[i]._redElementValue1 = (float)summaryData.GetValue() / redMaxValue;
					_charLogBasicList[i]._redElementValueText1 = summaryData.GetValue().ToString();
				}
			}
		}
	}

	/// <summary>
	/// This is the column 2 counterpart, using the damage-received list with the same lookup,
	/// replacement and ratio rule. Because it runs second, a row's summary ends up pointing at the
	/// damage-received entry whenever one exists.
	/// </summary>
	private static void SetLogBasicListByDamageReceiveSummaryList(List<SummaryData> _summaryList)
	{
		float blueMaxValue = GetMaxValue(TeamType.TEAM_BLUE, _summaryList);
		float redMaxValue = GetMaxValue(TeamType.TEAM_RED, _summaryList);
		for (int i = 0; i < _charLogBasicList.Count; i++)
		{
			SummaryData summaryData = null;
			if (_charLogBasicList[i]._blueSummaryData != null)
			{
				if (_charLogBasicList[i]._blueSummaryData.GetChar() != null)
				{
					summaryData = GetSummaryDataByBattleCharData(_charLogBasicList[i]._blueSummaryData.GetUniqueIndex(), _summaryList);
				}
				if (summaryData != null)
				{
					_charLogBasicList[i]._blueSummaryData = summaryData;
					_charLogBasicList[i]._blueElementValue2 = (float)summaryData.GetValue() / blueMaxValue;
					_charLogBasicList[i]._blueElementValueText2 = summaryData.GetValue().ToString();
				}
			}
			summaryData = null;
			if (_charLogBasicList[i]._redSummaryData != null)
			{
				if (_charLogBasicList[i]._redSummaryData.GetChar() != null)
				{
					summaryData = GetSummaryDataByBattleCharData(_charLogBasicList[i]._redSummaryData.GetUniqueIndex(), _summaryList);
				}
				if (summaryData != null)
				{
					_charLogBasicList[i]._redSummaryData = summaryData;
					_charLogBasicList[i]._redElementValue2 = (float)summaryData.GetValue() / redMaxValue;
					_charLogBasicList[i]._redElementValueText2 = summaryData.GetValue().ToString();
				}
			}
		}
	}

	/// <summary>
	/// Keeps, in their incoming order, only the entries that have a nonzero key, a character and
	/// the requested team.
	/// </summary>
	private static List<SummaryData> GetSummaryDataListByTeamType(TeamType _teamType, List<SummaryData> _dataList)
	{
		List<SummaryData> teamList = new List<SummaryData>();
		for (int i = 0; i < _dataList.Count; i++)
		{
			if (_dataList[i].GetUniqueIndex() != 0U)
			{
				if (_dataList[i].GetChar() != null)
				{
					if (_dataList[i].GetTeam() == _teamType)
					{
						teamList.Add(_dataList[i]);
					}
				}
			}
		}
		return teamList;
	}

	/// <summary>
	/// Performs a linear search that returns the first entry with the key, or null. Callers rely on
	/// there being at most one entry per key.
	/// </summary>
	private static SummaryData GetSummaryDataByBattleCharData(uint _uniqueIndex, List<SummaryData> _dataList)
	{
		for (int i = 0; i < _dataList.Count; i++)
		{
			if (_dataList[i].GetUniqueIndex() == _uniqueIndex)
			{
				return _dataList[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Built lazily and cached like the character rows. GetEquipPower also calls this, so building
	/// the total rows builds this list as a side effect.
	/// </summary>
	public static List<BattleLogBasic> GetCharPowerLogBasicList()
	{
		if (_equipLogBasicList.Count == 0)
		{
			SetCharPowerLogBasicList();
		}
		return _equipLogBasicList;
	}

	/// <summary>
	/// Creates one row per slot of the team character count from BattlePlayManager.
	/// </summary>
	private static void SetCharPowerLogBasicList()
	{
		TeamType ownerTeam = BattlePlayManager.GetOwnerTeam();
		int teamHighCharCount = BattlePlayManager.GetTeamHighCharCount();
		for (int i = 0; i < teamHighCharCount; i++)
		{
			_equipLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_EQUIP, (i + 1).ToString(), "0", 0f, "0", 0f, "0", 0f, "0", 0f, -1));
		}
		SetLogBasicListCharPower(_equipLogBasicList);
	}

	/// <summary>
	/// Ranks each team's current characters by character value, largest first, without using any
	/// recorded statistic. The column 1 ratio is a character's value over the top value of its
	/// team; for example, 3000 against 4000 gives 0.75. Text 1 is the entry's value and text 2 is
	/// the character value minus that value. GetEquipPower parses text 1 back into a number.
	/// </summary>
	private static void SetLogBasicListCharPower(List<BattleLogBasic> _targetBasicList)
	{
		List<BattleCharData> blueBattleCharList = BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_BLUE);
		List<BattleCharData> redBattleCharList = BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_RED);
		List<SummaryData> blueSummaryList = new List<SummaryData>();
		List<SummaryData> redSummaryList = new List<SummaryData>();
		SetPowerSummaryDataList(blueSummaryList, blueBattleCharList);
		SetPowerSummaryDataList(redSummaryList, redBattleCharList);
		float blueMaxValue = 0f;
		float redMaxValue = 0f;
		if (blueSummaryList.Count > 0)
		{
			blueMaxValue = blueSummaryList[0].GetCharacterValue();
		}
		if (redSummaryList.Count > 0)
		{
			redMaxValue = redSummaryList[0].GetCharacterValue();
		}
		for (int i = 0; i < _targetBasicList.Count; i++)
		{
			if (i < blueSummaryList.Count)
			{
				_targetBasicList[i]._blueSummaryData = blueSummaryList[i];
				_targetBasicList[i]._blueElementValue1 = blueSummaryList[i].GetCharacterValue() / blueMaxValue;
				_targetBasicList[i]._blueElementValueText1 = blueSummaryList[i].GetValue().ToString();
				_targetBasicList[i]._blueElementValueText2 = (blueSummaryList[i].GetCharacterValue() - (int)blueSummaryList[i].GetValue()).ToString();
			}
			if (i < redSummaryList.Count)
			{
				_targetBasicList[i]._redSummaryData = redSummaryList[i];
				_targetBasicList[i]._redElementValue1 = redSummaryList[i].GetCharacterValue() / redMaxValue;
				_targetBasicList[i]._redElementValueText1 = redSummaryList[i].GetValue().ToString();
				_targetBasicList[i]._redElementValueText2 = (redSummaryList[i].GetCharacterValue() - (int)redSummaryList[i].GetValue()).ToString();
			}
		}
	}

	/// <summary>
	/// Appends a zero-valued entry for each occupied slot, then sorts the result by character value
	/// in descending order so that index 0 holds the team maximum.
	/// </summary>
	private static void SetPowerSummaryDataList(List<SummaryData> _summaryList, List<BattleCharData> _charDataList)
	{
		for (int i = 0; i < _charDataList.Count; i++)
		{
			if (_charDataList[i].GetChar() != null)
			{
				_summaryList.Add(new SummaryData(_charDataList[i], 0U));
			}
		}
		_summaryList.Sort((SummaryData x, SummaryData y) => y.GetCharacterValue().CompareTo(x.GetCharacterValue()));
	}

	/// <summary>
	/// Built only on the first request after Initialize and cached after that.
	/// </summary>
	public static List<BattleLogBasic> GetFormationLogBasicList()
	{
		if (_formationLogBasicList.Count == 0)
		{
			SetLogBasicListFormation();
		}
		return _formationLogBasicList;
	}

	/// <summary>
	/// Produces three rows: deck value adjusted by the efficiency power, attack range efficiency
	/// and buff range efficiency. Each is shown as a truncated percent with a "%" suffix.
	/// </summary>
	private static void SetLogBasicListFormation()
	{
		GameUtil.Log("CreateFormationLog");
		string percentSign = "%";
		TeamType ownerTeam = BattlePlayManager.GetOwnerTeam();
		int blueDeckValue = BattlePlayManager.GetDeckValue(TeamType.TEAM_BLUE);
		int redDeckValue = BattlePlayManager.GetDeckValue(TeamType.TEAM_RED);
		float blueLivePer = BattlePlayManager.GetLivePer(TeamType.TEAM_BLUE);
		float redLivePer = BattlePlayManager.GetLivePer(TeamType.TEAM_RED);
		// The efficiency power is subtracted from blue and added to red. With the example in
		// GetEfficincyPower (blue 1000, red 800, live ratios 0.5 and 0.25), 41.7 truncates to 41,
		// which gives 959 and 841, shown as 95% and 105%.
		int efficincyPower = (int)GetEfficincyPower(blueDeckValue, redDeckValue, blueLivePer, redLivePer);
		int blueAdjustedValue = blueDeckValue - efficincyPower;
		int redAdjustedValue = redDeckValue + efficincyPower;
		// A deck value of 0 makes these ratios non-finite.
		int bluePercent = (int)((float)blueAdjustedValue / (float)blueDeckValue * 100f);
		int redPercent = (int)((float)redAdjustedValue / (float)redDeckValue * 100f);
		_formationLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1303), bluePercent.ToString() + percentSign, (float)blueAdjustedValue / (float)blueDeckValue, "0", 0f, redPercent.ToString() + percentSign, (float)redAdjustedValue / (float)redDeckValue, "0", 0f, 2));
		// The ratio is multiplied by 100 and cast to int, which truncates, so 0.756 displays as
		// 75%.
		float blueAttackRangePer = GetRangeEfficencyPer(TeamType.TEAM_BLUE, _attackRangeList);
		float redAttackRangePer = GetRangeEfficencyPer(TeamType.TEAM_RED, _attackRangeList);
		_formationLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1301), ((int)(blueAttackRangePer * 100f)).ToString() + percentSign, blueAttackRangePer, "0", 0f, ((int)(redAttackRangePer * 100f)).ToString() + percentSign, redAttackRangePer, "0", 0f, 4));
		float blueBuffRangePer = GetRangeEfficencyPer(TeamType.TEAM_BLUE, _buffRangeList);
		float redBuffRangePer = GetRangeEfficencyPer(TeamType.TEAM_RED, _buffRangeList);
		_formationLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1302), ((int)(blueBuffRangePer * 100f)).ToString() + percentSign, blueBuffRangePer, "0", 0f, ((int)(redBuffRangePer * 100f)).ToString() + percentSign, redBuffRangePer, "0", 0f, 5));
	}

	/// <summary>
	/// Ratio of recorded range values to the cell count each skill shape covers. For example,
	/// action type 4 with value 1 covers (2*1+1)^2 = 9 cells. Entries whose skill is null add to
	/// neither sum. Action types not listed add their value to recordedSum but nothing to cellSum, and a zero
	/// cellSum with a nonzero recordedSum gives infinity.
	/// </summary>
	private static float GetRangeEfficencyPer(TeamType _team, List<SummaryData> _targetList)
	{
		uint cellSum = 0U;
		uint recordedSum = 0U;
		int i = 0;
		int count = _targetList.Count;
		while (i < count)
		{
			if (_targetList[i].GetUniqueIndex() != 0U)
			{
				if (_targetList[i].GetTeam() == _team)
				{
					SkillBasic skill = _targetList[i].GetSkill();
					if (skill != null)
					{
						// Piercing shapes count value + 1 cells, so value 3 gives 4.
						if (skill._actionType == (int)SkillActionType.SAT_PIERCING)
						{
							cellSum += (uint)(skill._actionTypeValue + 1);
						}
						else if (skill._actionType == (int)SkillActionType.SAT_REVERSE_PIERCING)
						{
							cellSum += (uint)(skill._actionTypeValue + 1);
						}
						else if (skill._actionType == (int)SkillActionType.SAT_SPREAD)
						{
							// Spread counts 2 * value + 1 cells, so value 2 gives 5.
							cellSum += (uint)(skill._actionTypeValue * 2 + 1);
						}
						else if (skill._actionType == (int)SkillActionType.SAT_RANGE1)
						{
							// RANGE1 counts 4 * value + 1 cells, so value 2 gives 9; RANGE_X below
							// uses the same count.
							cellSum += (uint)(skill._actionTypeValue * 4 + 1);
						}
						else if (skill._actionType == (int)SkillActionType.SAT_RANGE2)
						{
							cellSum += (uint)((skill._actionTypeValue * 2 + 1) * (skill._actionTypeValue * 2 + 1));
						}
						else if (skill._actionType == (int)SkillActionType.SAT_RANGE_X)
						{
							cellSum += (uint)(skill._actionTypeValue * 4 + 1);
						}
						else if (skill._actionType == (int)SkillActionType.SAT_RANGE_TRIANGLE)
						{
							// Triangle and horizontal spread both count 2 * value + 1 cells, so
							// value 1 gives 3.
							cellSum += (uint)(skill._actionTypeValue * 2 + 1);
						}
						else if (skill._actionType == (int)SkillActionType.SAT_SPREAD_HORIZONTAL)
						{
							cellSum += (uint)(skill._actionTypeValue * 2 + 1);
						}
						recordedSum += _targetList[i].GetValue();
					}
				}
			}
			i++;
		}
		// When both sums are zero, as with an empty list or a team with no entries, this returns 0
		// instead of computing 0/0.
		if (recordedSum == 0U && cellSum == 0U)
		{
			return 0f;
		}
		return (float)recordedSum / (float)cellSum;
	}

	/// <summary>
	/// Closed form used for formation efficiency. Each team's live ratio scales its own power. Example: main 1000,
	/// sub 800, live ratios 0.5 and 0.25 give mainLivePower 500, subLivePower 200, numerator = 250000 - 40000 -
	/// 1000000 + 640000 = -150000, denominator = -3600, result about 41.7. The divisor is zero only when both
	/// powers sum to zero, which yields infinity or NaN.
	/// </summary>
	public static float GetEfficincyPower(int _mainPower, int _subPower, float _mainLiveChar, float _subLiveChar)
	{
		float mainLivePower = _mainLiveChar * (float)_mainPower;
		float subLivePower = _subLiveChar * (float)_subPower;
		float powerSum = _mainPower + _subPower;
		// Regrouped, the numerator is (mainLive² - main²) - (subLive² - sub²). When both live
		// ratios are 1 it is 0, so the result is 0. When both are 0 the result reduces to (main -
		// sub) / 2; for example, 1000 and 800 give 100.
		float numerator = mainLivePower * mainLivePower - subLivePower * subLivePower - (float)_mainPower * (float)_mainPower + (float)_subPower * (float)_subPower;
		float denominator = -2f * powerSum;
		return numerator / denominator;
	}

	/// <summary>
	/// Built only on the first request after Initialize and cached after that.
	/// </summary>
	public static List<BattleLogBasic> GetTotalLogBasicList()
	{
		if (_totalLogBasicList.Count == 0)
		{
			SetLogBasicListTotal();
		}
		return _totalLogBasicList;
	}

	/// <summary>
	/// Produces four rows: living characters with their live ratio, deck value, base power and
	/// equip power. For the last three, each ratio is taken against the larger of the two teams, so
	/// the stronger side shows 1; for example, deck values of 5000 and 4000 give 1 and 0.8, and two
	/// zeros give NaN.
	/// </summary>
	private static void SetLogBasicListTotal()
	{
		TeamType ownerTeam = BattlePlayManager.GetOwnerTeam();
		string blueLiveCharText = string.Concat(new object[]
		{
			BattlePlayManager.GetLiveChar(TeamType.TEAM_BLUE),
			LocalTextData.GetLocalText(27)
		});
		string redLiveCharText = BattlePlayManager.GetLiveChar(TeamType.TEAM_RED) + LocalTextData.GetLocalText(27);
		_totalLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1394), blueLiveCharText, BattlePlayManager.GetLivePer(TeamType.TEAM_BLUE), "0", 0f, redLiveCharText, BattlePlayManager.GetLivePer(TeamType.TEAM_RED), "0", 0f, -1));
		int blueDeckValue = BattlePlayManager.GetDeckValue(TeamType.TEAM_BLUE);
		int redDeckValue = BattlePlayManager.GetDeckValue(TeamType.TEAM_RED);
		int maxDeckValue = Mathf.Max(blueDeckValue, redDeckValue);
		_totalLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1299), blueDeckValue.ToString(), (float)blueDeckValue / (float)maxDeckValue, "0", 0f, redDeckValue.ToString(), (float)redDeckValue / (float)maxDeckValue, "0", 0f, 3));
		uint maxEquipPower = 0U;
		// Calling GetEquipPower builds and caches the char power rows if they do not exist yet.
		uint blueEquipPower = GetEquipPower(TeamType.TEAM_BLUE);
		uint redEquipPower = GetEquipPower(TeamType.TEAM_RED);
		if (blueEquipPower >= redEquipPower)
		{
			maxEquipPower = blueEquipPower;
		}
		else
		{
			maxEquipPower = redEquipPower;
		}
		uint maxBasePower = 0U;
		// Base power is the deck value minus the summed equip power, computed as uint.
		uint blueBasePower = (uint)BattlePlayManager.GetDeckValue(TeamType.TEAM_BLUE) - blueEquipPower;
		uint redBasePower = (uint)BattlePlayManager.GetDeckValue(TeamType.TEAM_RED) - redEquipPower;
		if (blueBasePower >= redBasePower)
		{
			maxBasePower = blueBasePower;
		}
		else
		{
			maxBasePower = redBasePower;
		}
		_totalLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1304), blueBasePower.ToString(), (float)blueBasePower / (float)maxBasePower, "0", 0f, redBasePower.ToString(), (float)redBasePower / (float)maxBasePower, "0", 0f, 0));
		_totalLogBasicList.Add(new BattleLogBasic(ownerTeam, BattleLogTabType.BLT_TOTAL, LocalTextData.GetLocalText(1305), blueEquipPower.ToString(), (float)blueEquipPower / (float)maxEquipPower, "0", 0f, redEquipPower.ToString(), (float)redEquipPower / (float)maxEquipPower, "0", 0f, 1));
	}

	/// <summary>
	/// Sums text 1 of the char power rows for one team, with placeholder rows contributing "0". Any
	/// team other than blue or red gets 0. Convert.ToUInt32 throws on text that is not an unsigned
	/// integer.
	/// </summary>
	public static uint GetEquipPower(TeamType _team)
	{
		uint equipPower = 0U;
		List<BattleLogBasic> charPowerLogBasicList = GetCharPowerLogBasicList();
		for (int i = 0; i < charPowerLogBasicList.Count; i++)
		{
			if (_team == TeamType.TEAM_BLUE)
			{
				equipPower += Convert.ToUInt32(charPowerLogBasicList[i]._blueElementValueText1);
			}
			else if (_team == TeamType.TEAM_RED)
			{
				equipPower += Convert.ToUInt32(charPowerLogBasicList[i]._redElementValueText1);
			}
		}
		return equipPower;
	}

	/// <summary>
	/// Sums recorded damage for one team; the result does not depend on sort order.
	/// </summary>
	public static uint GetTotalDamage(TeamType _team)
	{
		uint totalDamage = 0U;
		int i = 0;
		int count = _damageList.Count;
		while (i < count)
		{
			if (_damageList[i].GetTeam() == _team)
			{
				totalDamage += _damageList[i].GetValue();
			}
			i++;
		}
		return totalDamage;
	}

	/// <summary>
	/// Holds accumulated damage dealt per key. It is the only list seeded by SetBattleCharData, and
	/// it drives both the ranking and the party raid row count.
	/// </summary>
	private static List<SummaryData> _damageList = new List<SummaryData>();

	private static List<SummaryData> _magicDamageList = new List<SummaryData>();

	/// <summary>
	/// Holds accumulated damage taken per key, which feeds the rank bonus and column 2 of the
	/// character rows.
	/// </summary>
	private static List<SummaryData> _damageReceivedList = new List<SummaryData>();

	private static List<SummaryData> _recoveryList = new List<SummaryData>();

	private static List<SummaryData> _killerList = new List<SummaryData>();

	private static List<SummaryData> _criticalList = new List<SummaryData>();

	private static List<SummaryData> _dodgeList = new List<SummaryData>();

	private static List<SummaryData> _buffList = new List<SummaryData>();

	private static List<SummaryData> _debuffList = new List<SummaryData>();

	/// <summary>
	/// Holds the turn count at death per key, as stored by SetDied.
	/// </summary>
	private static List<SummaryData> _diedList = new List<SummaryData>();

	/// <summary>
	/// Holds the first recorded range value per key; only GetRangeEfficencyPer reads it.
	/// </summary>
	private static List<SummaryData> _attackRangeList = new List<SummaryData>();

	private static List<SummaryData> _buffRangeList = new List<SummaryData>();

	/// <summary>
	/// Cached display rows. To each getter an empty list means "not built yet", and Initialize
	/// empties all four.
	/// </summary>
	private static List<BattleLogBasic> _charLogBasicList = new List<BattleLogBasic>();

	private static List<BattleLogBasic> _equipLogBasicList = new List<BattleLogBasic>();

	private static List<BattleLogBasic> _formationLogBasicList = new List<BattleLogBasic>();

	private static List<BattleLogBasic> _totalLogBasicList = new List<BattleLogBasic>();

	/// <summary>
	/// Provides the wave for enemy keys until SetGamePlayElement replaces it.
	/// </summary>
	private static GamePlayElement _gamePlayElement = new GamePlayElement(0, 0f);

	/// <summary>
	/// Set through SetTotalTurnCount and stored into _diedList by SetDied.
	/// </summary>
	private static int _totalTurnCount = 0;

	/// <summary>
	/// Controls every Debug.LogWarning call in this class.
	/// </summary>
	private static bool _logWrite = false;
}
