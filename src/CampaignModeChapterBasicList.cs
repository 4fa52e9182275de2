/// <summary>
/// Holds season-wide campaign settings and the season's chapter list. The settings cover lobby and
/// banner paths, the stage limit, the quest index offset and result-screen art. SetItemList
/// prepares each chapter in turn by filling its stage list, then its name, then its stage count.
/// Season text and title are looked up from local text codes on first request and cached in fields.
/// The star getters map a clear-star value to the matching illustration or character path.
/// </summary>
public class CampaignModeChapterBasicList
{
	public string _lobbyMapPath = "CampaignGUI1*bg_territory3";

	public string _campaignCharName = "CampaignChar";

	public int _campaignStageLimit = 300;

	public int _openCampaignSeason;

	public int _seasonLocalTextCode;

	public int _seasonTitleLocalTextCode;

	public int _checkSeasonType;

	public string _campaignSmallEnterPath = string.Empty;

	public string _campaignBigEnterBannerPath = "LobbyGUI3*battle_banner3";

	public int _seasonEnterEffectCode;

	public string _mainQuestBackgroundPath;

	public string _mainQuestSeasonChangeIconPath;

	/// <summary>
	/// CampaignModeData subtracts this from mission codes, both to decide which season a mission
	/// belongs to and to turn the code into a season-local number.
	/// </summary>
	public int _mainQuestIndexOffset;

	public int _seasonPrologueStoryCode;

	public string _battleResultWinStar1Illust = "result_illust_char_elin1";

	public string _battleResultWinStar2Illust = "result_illust_char_elin2";

	public string _battleResultWinStar3Illust = "result_illust_char_elin3";

	public string _battleResultLoseIllust = "result_illust_char_elin_lose";

	public string _battleResultWinStar1CharPath = "ResultGUI1*Resultchar4";

	public string _battleResultWinStar2CharPath = "ResultGUI1*Resultchar3";

	public string _battleResultWinStar3CharPath = "ResultGUI1*Resultchar1";

	public string _battleResultLoseCharPath = "ResultGUI1*Resultchar2";

	[System.Xml.Serialization.XmlElement(typeof(CampaignModeChapterBasic))]
	public System.Collections.Generic.List<CampaignModeChapterBasic> _itemList;

	/// <summary>
	/// Empty means not yet looked up; GetSeasonText fills it on the first call.
	/// </summary>
	public string _seasonLocalText = string.Empty;

	public string _seasonTitleLocalText = string.Empty;

	public void SetItemList(int _season)
	{
		for (int i = 0; i < this._itemList.Count; i++)
		{
			this._itemList[i].SetBattleList(_season);
			this._itemList[i].SetName();
			this._itemList[i].SetCount();
		}
	}

	public string GetSeasonText()
	{
		// If the looked-up text is itself empty, the lookup repeats on every call.
		if (string.IsNullOrEmpty(this._seasonLocalText))
		{
			this._seasonLocalText = LocalTextData.GetLocalText(this._seasonLocalTextCode);
		}
		return this._seasonLocalText;
	}

	public string GetSeasonTitleText()
	{
		if (string.IsNullOrEmpty(this._seasonTitleLocalText))
		{
			this._seasonTitleLocalText = LocalTextData.GetLocalText(this._seasonTitleLocalTextCode);
		}
		return this._seasonTitleLocalText;
	}

	public string GetBattleResultIllustByStar(int _star)
	{
		// SCSV_STAR_NONE picks the lose art; any value outside the four known star values gives an
		// empty string.
		switch ((StageClearStarValue)_star)
		{
		case StageClearStarValue.SCSV_STAR1:
			return this._battleResultWinStar1Illust;
		case StageClearStarValue.SCSV_STAR2:
			return this._battleResultWinStar2Illust;
		case StageClearStarValue.SCSV_STAR3:
			return this._battleResultWinStar3Illust;
		case StageClearStarValue.SCSV_STAR_NONE:
			return this._battleResultLoseIllust;
		default:
			return string.Empty;
		}
	}

	public string GetBattleResultCharPathByStar(int _star)
	{
		switch ((StageClearStarValue)_star)
		{
		case StageClearStarValue.SCSV_STAR1:
			return this._battleResultWinStar1CharPath;
		case StageClearStarValue.SCSV_STAR2:
			return this._battleResultWinStar2CharPath;
		case StageClearStarValue.SCSV_STAR3:
			return this._battleResultWinStar3CharPath;
		case StageClearStarValue.SCSV_STAR_NONE:
			return this._battleResultLoseCharPath;
		default:
			return string.Empty;
		}
	}
}
