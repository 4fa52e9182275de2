/// <summary>
/// Owns one season data object per campaign season, in two slots. Each object is created on first
/// request, and ReGameInit drops it after it has cleared its own caches. The class also maps season
/// types to battle modes and mission codes to seasons. The mission lookups try season 1 before
/// season 0 and take the first whose quest index offset is smaller than the code.
/// </summary>
public static class CampaignModeData
{
	private static CampaignModeSeasonData[] _seasonData = new CampaignModeSeasonData[2];

	public static void ReGameInit()
	{
		for (int i = 0; i < CampaignModeData._seasonData.Length; i++)
		{
			if (CampaignModeData._seasonData[i] != null)
			{
				CampaignModeData._seasonData[i].ReGameInit();
				CampaignModeData._seasonData[i] = null;
			}
		}
	}

	public static CampaignModeSeasonData Data(int _season)
	{
		// An out-of-range season is only logged here; the array access below then throws
		// IndexOutOfRangeException for it.
		if (_season >= CampaignModeData._seasonData.Length)
		{
			UnityEngine.Debug.LogError(" CampaignModeData Over Length _season number : " + _season.ToString());
		}
		if (CampaignModeData._seasonData[_season] == null)
		{
			CampaignModeData._seasonData[_season] = new CampaignModeSeasonData(_season);
		}
		return CampaignModeData._seasonData[_season];
	}

	public static BattleModeType GetChangeBattleModeTypeBySeasonType(int _seasonType)
	{
		switch ((CampaignModeSeasonType)_seasonType)
		{
		case CampaignModeSeasonType.CMST_SEASON_1:
			return BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1;
		case CampaignModeSeasonType.CMST_SEASON_2:
			return BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2;
		default:
			GameUtil.LogWarning("ChangeBattleModeType By SeasonType Unkwon Exception! _seasonType = " + _seasonType);
			// An unknown season type falls back to the season 1 battle mode after a warning.
			return BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1;
		}
	}

	public static int GetCampaignSeasonTypeByMissionCode(int _missionCode)
	{
		// Example: with offset 0 for season 0 and 100 for season 1, code 150 gives season 1 and
		// code 40 gives season 0. A code of 0 or below gives 2.
		for (int i = 1; i >= 0; i--)
		{
			CampaignModeSeasonData campaignModeSeasonData = CampaignModeData.Data(i);
			CampaignModeChapterBasicList campaignSeasonModeData = campaignModeSeasonData.GetCampaignSeasonModeData();
			if (campaignSeasonModeData != null)
			{
				if (_missionCode - campaignSeasonModeData._mainQuestIndexOffset > 0)
				{
					return i;
				}
			}
		}
		return 2;
	}

	public static int GetMissionCodeByMainQuestIndexOffset(int _missionCode)
	{
		for (int i = 1; i >= 0; i--)
		{
			CampaignModeSeasonData campaignModeSeasonData = CampaignModeData.Data(i);
			CampaignModeChapterBasicList campaignSeasonModeData = campaignModeSeasonData.GetCampaignSeasonModeData();
			if (campaignSeasonModeData != null)
			{
				if (_missionCode - campaignSeasonModeData._mainQuestIndexOffset > 0)
				{
					// Same scan as above: with offset 100 for season 1, code 150 becomes 50. A
					// code that exceeds no offset is returned unchanged.
					return _missionCode - campaignSeasonModeData._mainQuestIndexOffset;
				}
			}
		}
		return _missionCode;
	}
}
