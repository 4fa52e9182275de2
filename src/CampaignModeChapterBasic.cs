/// <summary>
/// Holds one campaign chapter and, once set up, its stages. SetBattleList must run before SetCount.
/// It records the season and takes, from that season's data, the stages whose _index lies in
/// _stageStart.._stageLast. SetCount then copies that list's size into _stageCount. GetLevelLimit
/// gives the normal limit for SLV_LEVEL1 and the hard one otherwise.
/// </summary>
public class CampaignModeChapterBasic
{
	public int _index;

	public int _stageCount;

	public int _stageStart;

	public int _stageLast;

	public int _chapterNameCode;

	public int _levelLimitNormal;

	public int _levelLimitHard;

	public string _objectImagePath;

	public string _objectPosition;

	public string _chapterName;

	public System.Collections.Generic.List<CampaignModeBattleBasic> _campaignModeBattleList;

	public int _seasonType;

	public void SetBattleList(int _season)
	{
		this._seasonType = _season;
		this._campaignModeBattleList = CampaignModeData.Data(this._seasonType).GetCampaignBattleBasicList(this._index, this._stageStart, this._stageLast);
	}

	public void SetName()
	{
		this._chapterName = StoryData.GetStroyDataListText(this._chapterNameCode);
	}

	public void SetCount()
	{
		this._stageCount = this._campaignModeBattleList.Count;
	}

	public int GetLevelLimit(StageLevelValue _level)
	{
		if (_level == StageLevelValue.SLV_LEVEL1)
		{
			return this._levelLimitNormal;
		}
		return this._levelLimitHard;
	}
}
