/// <summary>
/// Describes one campaign stage as loaded from data, and the list type that holds a season's
/// stages. Most values come in normal and hard pairs: movement, enemy battle, level, value,
/// rewards, reward boxes and chance paths. Each Get method picks one side of a pair. _seasonType
/// and _chapterIndex are not serialized; they are filled in when a chapter gathers its stages, and
/// GetBattleStageName needs them to build and cache its localized stage title.
/// </summary>
[System.Serializable]
public class CampaignModeBattleBasic
{
	public int _index;

	public int _movement;

	public int _hardMovement;

	public int _enemyBattleIndex;

	public int _hardEnemyBattleIndex;

	public int _enemyCode;

	/// <summary>
	/// -1 marks a stage with no boss; any other value makes IsBossStage true.
	/// </summary>
	public int _bossPosition;

	public int _battleMapIndex;

	public int _battleLevel;

	public int _hardBattleLevel;

	public int _battleValue;

	public int _hardBattleValue;

	public int _storyDataListCode;

	public int _rewardEXP;

	public int _rewardGold;

	public int _repeatWinCount;

	public int _resultWinRandomBoxCode;

	public int _firstWinRandomBoxCode;

	public int _firstWinRewardLarge;

	public string _stageChancePath;

	public int _resultDefeatRandomBoxCode;

	public int _rewardCharExp;

	public int _hardRewardExp;

	public int _hardRewardGold;

	public int _hardRepeatWinCount;

	public int _hardResultWinRandomBoxCode;

	public int _hardFirstWinRandomBoxCode;

	public int _hardFirstWinRewardLarge;

	public string _hardStageChancePath;

	public int _hardResultDefeatRandomBoxCode;

	public int _hardRewardCharExp;

	public float _campaignLosePersent;

	public int _scriptStartStep;

	public int _scriptEndStep;

	public int _winScriptStartStep;

	public int _winScriptEndStep;

	public int _loseScriptStartStep;

	public int _loseScriptEndStep;

	public string _battleReadyFocus = string.Empty;

	public int _battleReadyTip;

	public int _charSelectLimit;

	public int _getStarSurvivalLimit = 3;

	public int _getStarTurnLimit = 20;

	public int _tutorialIndex;

	/// <summary>
	/// Filled in by CampaignModeSeasonData.GetCampaignBattleBasicList while chapters are set up,
	/// not read from the data.
	/// </summary>
	[System.NonSerialized]
	public int _seasonType;

	[System.NonSerialized]
	public int _chapterIndex;

	/// <summary>
	/// Holds the title template with the level marker still in it; it is built once per instance,
	/// on the first GetBattleStageName call.
	/// </summary>
	[System.NonSerialized]
	private System.Text.StringBuilder _sb;

	public bool IsBossStage()
	{
		if (this._bossPosition == -1)
		{
			return false;
		}
		return true;
	}

	public int GetRepeatWinCount(StageLevelValue _level)
	{
		// Only SLV_LEVEL1 reads the normal field; SLV_LEVEL2, SLV_LEVEL3 and any other value read
		// the hard field. Every level getter below follows the same rule.
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._repeatWinCount;
		}
		return this._hardRepeatWinCount;
	}

	public int GetBattleIndex(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._enemyBattleIndex;
		}
		return this._hardEnemyBattleIndex;
	}

	public int GetRewardCharExp(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._rewardCharExp;
		}
		return this._hardRewardCharExp;
	}

	public int GetRewardExp(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._rewardEXP;
		}
		return this._hardRewardExp;
	}

	public int GetRewardGold(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._rewardGold;
		}
		return this._hardRewardGold;
	}

	public int GetResultWinRandomBoxCode(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._resultWinRandomBoxCode;
		}
		return this._hardResultWinRandomBoxCode;
	}

	public int GetFirstWinRandomBoxCode(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._firstWinRandomBoxCode;
		}
		return this._hardFirstWinRandomBoxCode;
	}

	public int GetResultDefeatRandomBoxCode(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._resultDefeatRandomBoxCode;
		}
		return this._hardResultDefeatRandomBoxCode;
	}

	public short GetBattleLevel(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			// The int is narrowed to short, so values outside the short range wrap around.
			return (short)this._battleLevel;
		}
		return (short)this._hardBattleLevel;
	}

	public int GetMovement(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._movement;
		}
		return this._hardMovement;
	}

	public int GetBattleValue(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._battleValue;
		}
		return this._hardBattleValue;
	}

	public string GetBattleStageName(StageLevelValue _level)
	{
		string separator = "-";
		string levelMarker = "@";
		if (this._sb == null)
		{
			this._sb = new System.Text.StringBuilder();
			this._sb.Length = 0;
			CampaignModeSeasonData campaignModeSeasonData = CampaignModeData.Data(this._seasonType);
			CampaignModeChapterBasic chapterBasicbyIndex = campaignModeSeasonData.GetChapterBasicbyIndex(this._chapterIndex);
			if (chapterBasicbyIndex == null)
			{
				GameUtil.Log("GetBattleStageName : _chapterBasic null _chapterIndex : " + this._chapterIndex);
			}
			// Replace runs on the builder before the separators and '@' marker are appended, so
			// the marker added on the next line survives for the per-level substitution below.
			this._sb.Append(LocalTextData.GetLocalText(6893)).Replace("@", campaignModeSeasonData.GetSeasonLocalText()).Replace("#", LocalTextData.GetLocalText(21030));
			this._sb.Append(separator).Append(levelMarker).Append(separator).Append(chapterBasicbyIndex._chapterName).Append(" ").Append(this._chapterIndex).Append(separator).Append(campaignModeSeasonData.GetChapterStageNumberByNumber(this._index));
		}
		// Example: the template 'S-@-Name 2-3' becomes 'S-<text 21031>-Name 2-3' for SLV_LEVEL1.
		// It uses text 21032 for SLV_LEVEL2 or SLV_LEVEL3. Any other level removes '-@' and gives
		// 'S-Name 2-3'.
		string stageName = this._sb.ToString();
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			stageName = stageName.Replace(levelMarker, LocalTextData.GetLocalText(21031));
		}
		else if (_level == StageLevelValue.SLV_LEVEL2)
		{
			stageName = stageName.Replace(levelMarker, LocalTextData.GetLocalText(21032));
		}
		else if (_level == StageLevelValue.SLV_LEVEL3)
		{
			stageName = stageName.Replace(levelMarker, LocalTextData.GetLocalText(21032));
		}
		else
		{
			stageName = stageName.Replace(separator + levelMarker, string.Empty);
		}
		GameUtil.Log("return _value : " + stageName);
		return stageName;
	}

	public string GetChancePath(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			// The literal 'none' in the data means no path and is returned as an empty string.
			if (this._stageChancePath == "none")
			{
				return string.Empty;
			}
			return this._stageChancePath;
		}
		else
		{
			if (this._hardStageChancePath == "none")
			{
				return string.Empty;
			}
			return this._hardStageChancePath;
		}
	}

	public bool GetFirstWinRewardLarge(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			// Any nonzero value counts as true.
			return this._firstWinRewardLarge != 0;
		}
		return this._hardFirstWinRewardLarge != 0;
	}
}
[System.Serializable]
public class CampaignModeBattleBasicList
{
	[System.Xml.Serialization.XmlElement(typeof(CampaignModeBattleBasic))]
	public System.Collections.Generic.List<CampaignModeBattleBasic> _itemList;
}
