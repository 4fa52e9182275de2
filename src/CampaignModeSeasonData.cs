/// <summary>
/// Serves one season's stage and chapter data, loading both on the first call of any lookup. The
/// stage list comes from binary data and the chapter list from XML, each file named after the
/// season number plus one. Loading the chapter list also sets up every chapter, which calls back
/// into GetCampaignBattleBasicList through CampaignModeData.Data. The stage list is loaded first so
/// those calls find it. Stage numbers are 1-based positions in the stage list, while _index values
/// are data keys; several methods convert between these and chapter-relative positions.
/// </summary>
public class CampaignModeSeasonData
{
	public int _seasonType;

	private CampaignModeChapterBasicList _campaignModeChapterBasicList;

	private CampaignModeBattleBasicList _campaignModeBattleBasicList;

	public CampaignModeSeasonData(int _season)
	{
		this._seasonType = _season;
	}

	public void ReGameInit()
	{
		// CampaignModeData discards the instance right after calling this, so the cleared fields
		// are not used again there.
		this._seasonType = 0;
		this._campaignModeChapterBasicList = null;
		this._campaignModeBattleBasicList = null;
	}

	private void LoadXML()
	{
		if (this._campaignModeBattleBasicList == null)
		{
			// The file name uses the season plus one: season 0 loads
			// CampaignModeBattleBasicListSeason1.
			this._campaignModeBattleBasicList = (BinManager.LoadBIN("CampaignModeBattleBasicListSeason" + (this._seasonType + 1), typeof(CampaignModeBattleBasicList), false) as CampaignModeBattleBasicList);
		}
		if (this._campaignModeChapterBasicList == null)
		{
			// The field is assigned before SetItemList, because chapter setup re-enters LoadXML.
			// At that point both lists are already set, so nothing reloads.
			this._campaignModeChapterBasicList = (XmlManager.LoadXML("CampaignModeChapterBasicListSeason" + (this._seasonType + 1), typeof(CampaignModeChapterBasicList)) as CampaignModeChapterBasicList);
			this._campaignModeChapterBasicList.SetItemList(this._seasonType);
		}
	}

	public CampaignModeBattleBasic GetCampaignBattleBasicByNumber(int _num, bool _isGetLastBasic = false)
	{
		this.LoadXML();
		// Numbers below 1 clamp to 1, so 0 and 1 both give the first stage. Past the end,
		// _isGetLastBasic returns the final stage; otherwise the result is null.
		_num = UnityEngine.Mathf.Max(1, _num);
		if (_num - 1 < this._campaignModeBattleBasicList._itemList.Count)
		{
			return this._campaignModeBattleBasicList._itemList[_num - 1];
		}
		if (_isGetLastBasic)
		{
			return this._campaignModeBattleBasicList._itemList[this._campaignModeBattleBasicList._itemList.Count - 1];
		}
		return null;
	}

	public System.Collections.Generic.List<CampaignModeBattleBasic> GetCampaignBattleBasicList(int _chapterIndex, int _start, int _last)
	{
		this.LoadXML();
		System.Collections.Generic.List<CampaignModeBattleBasic> stageList = new System.Collections.Generic.List<CampaignModeBattleBasic>();
		for (int i = 0; i < this._campaignModeBattleBasicList._itemList.Count; i++)
		{
			if (this._campaignModeBattleBasicList._itemList[i]._index >= _start && this._campaignModeBattleBasicList._itemList[i]._index <= _last)
			{
				// Tags each matched stage with this season and the caller's chapter index.
				// GetChapterIndexByNumber, GetChapterStageNumberByBasic and stage names read these
				// tags.
				this._campaignModeBattleBasicList._itemList[i]._seasonType = this._seasonType;
				this._campaignModeBattleBasicList._itemList[i]._chapterIndex = _chapterIndex;
				stageList.Add(this._campaignModeBattleBasicList._itemList[i]);
			}
		}
		// No match gives null, not an empty list.
		if (stageList.Count > 0)
		{
			return stageList;
		}
		return null;
	}

	public CampaignModeBattleBasic GetCampaignBattleBasicByIndex(int _index)
	{
		this.LoadXML();
		for (int i = 0; i < this._campaignModeBattleBasicList._itemList.Count; i++)
		{
			if (this._campaignModeBattleBasicList._itemList[i]._index == _index)
			{
				return this._campaignModeBattleBasicList._itemList[i];
			}
		}
		return null;
	}

	public CampaignModeChapterBasic GetChapterBasicbyIndex(int _index)
	{
		this.LoadXML();
		for (int i = 0; i < this._campaignModeChapterBasicList._itemList.Count; i++)
		{
			if (this._campaignModeChapterBasicList._itemList[i]._index == _index)
			{
				return this._campaignModeChapterBasicList._itemList[i];
			}
		}
		return null;
	}

	public CampaignModeChapterBasicList GetCampaignSeasonModeData()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList;
	}

	public int GetChapterBasicCount()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._itemList.Count;
	}

	public int GetStartIndexByChapter(int _chapterIndex)
	{
		this.LoadXML();
		int stageCount = 0;
		int startIndex = 0;
		// Example: with chapter stage counts 5, 4 and 6, a _chapterIndex of 3 gives 9. That is the
		// number of stages before chapter 3, used as a 0-based start. A _chapterIndex of 0 gives
		// 0.
		for (int i = 0; i < _chapterIndex; i++)
		{
			CampaignModeChapterBasic chapterBasicbyIndex = this.GetChapterBasicbyIndex(i + 1);
			if (chapterBasicbyIndex != null)
			{
				startIndex = 0;
				startIndex += stageCount;
				stageCount += chapterBasicbyIndex._stageCount;
			}
		}
		return startIndex;
	}

	public int GetLastIndexByChapter(int _chapterIndex)
	{
		this.LoadXML();
		int lastIndex = 0;
		// With the same counts 5, 4 and 6, a _chapterIndex of 3 gives 15, the stage total up to
		// and including chapter 3; missing chapters add nothing.
		for (int i = 0; i < _chapterIndex; i++)
		{
			CampaignModeChapterBasic chapterBasicbyIndex = this.GetChapterBasicbyIndex(i + 1);
			if (chapterBasicbyIndex != null)
			{
				lastIndex += chapterBasicbyIndex._stageCount;
			}
		}
		return lastIndex;
	}

	public int GetBattleListCount()
	{
		this.LoadXML();
		return this._campaignModeBattleBasicList._itemList.Count;
	}

	public int GetChapterIndexByNumber(int _number)
	{
		this.LoadXML();
		if (_number <= 0)
		{
			return -1;
		}
		// int.MaxValue marks a number past the last stage, and -1 a number below 1.
		if (_number > this._campaignModeBattleBasicList._itemList.Count)
		{
			return int.MaxValue;
		}
		CampaignModeBattleBasic campaignModeBattleBasic = this._campaignModeBattleBasicList._itemList[_number - 1];
		if (campaignModeBattleBasic != null)
		{
			// Reads the chapter tag set by GetCampaignBattleBasicList during chapter setup.
			return campaignModeBattleBasic._chapterIndex;
		}
		return -1;
	}

	public int GetChapterStageNumberByNumber(int _number)
	{
		this.LoadXML();
		if (_number <= 0)
		{
			return -1;
		}
		if (_number > this._campaignModeBattleBasicList._itemList.Count)
		{
			return int.MaxValue;
		}
		CampaignModeBattleBasic campaignModeBattleBasic = this._campaignModeBattleBasicList._itemList[_number - 1];
		if (campaignModeBattleBasic == null)
		{
			GameUtil.Log("basic is null");
			return -1;
		}
		return this.GetChapterStageNumberByBasic(campaignModeBattleBasic);
	}

	public int GetChapterStageNumberByBasic(CampaignModeBattleBasic _basic)
	{
		this.LoadXML();
		// Returns the stage's 1-based position within its chapter's list: the third stage of its
		// chapter gives 3. If no matching chapter's list holds it, the result is -1.
		for (int i = 0; i < this._campaignModeChapterBasicList._itemList.Count; i++)
		{
			if (this._campaignModeChapterBasicList._itemList[i]._index == _basic._chapterIndex)
			{
				System.Collections.Generic.List<CampaignModeBattleBasic> campaignModeBattleList = this._campaignModeChapterBasicList._itemList[i]._campaignModeBattleList;
				for (int j = 0; j < campaignModeBattleList.Count; j++)
				{
					if (campaignModeBattleList[j]._index == _basic._index)
					{
						return j + 1;
					}
				}
			}
		}
		return -1;
	}

	public int GetStageListIndexByBattleBasic(int _battleBasicIndex)
	{
		this.LoadXML();
		for (int i = 0; i < this._campaignModeBattleBasicList._itemList.Count; i++)
		{
			if (this._campaignModeBattleBasicList._itemList[i]._index == _battleBasicIndex)
			{
				// 1-based position in the season's stage list; 0 means no stage has that _index.
				return i + 1;
			}
		}
		GameUtil.Log("GetStageListIndexByBattleBasic : Return 0 BattleBasic Index : " + _battleBasicIndex);
		return 0;
	}

	public int GetStageNumberByChapterIndexToStageNumber(int _chapterIndex, int _battleBasicArray)
	{
		this.LoadXML();
		int i = 0;
		int count = this._campaignModeChapterBasicList._itemList.Count;
		while (i < count)
		{
			if (this._campaignModeChapterBasicList._itemList[i]._index == _chapterIndex)
			{
				// Takes the chapter's stages as running on from _stageStart: a chapter starting at
				// 11 with position 3 gives 13. An unknown chapter gives 0.
				return this._campaignModeChapterBasicList._itemList[i]._stageStart + (_battleBasicArray - 1);
			}
			i++;
		}
		return 0;
	}

	public CampaignModeBattleBasic SelectBattleAbleStage(CampaignModeChapterBasic _chapterBasic, StageLevelValue _selectLevel)
	{
		// No LoadXML call here: GetStartIndexByChapter makes it, and the chapter's list was filled
		// during setup.
		System.Collections.Generic.List<CampaignModeBattleBasic> campaignModeBattleList = _chapterBasic._campaignModeBattleList;
		int listIndex = 0;
		// Example: a chapter of 5 stages whose start index is 9 has first number 10.
		// UserCampaignManager's stage number 12 gives list index 2, 20 is past 14 and gives the
		// last index 4, and 7 gives -3, which Math.Max turns into index 0.
		int firstStageNumber = this.GetStartIndexByChapter(_chapterBasic._index) + 1;
		int stageNumber = UserCampaignManager.GetStageNumber(_chapterBasic._seasonType, (int)_selectLevel);
		if (firstStageNumber + (campaignModeBattleList.Count - 1) < stageNumber)
		{
			listIndex = campaignModeBattleList.Count - 1;
		}
		else
		{
			// Progress before this chapter makes listIndex negative; Math.Max below then picks the first
			// stage.
			listIndex = stageNumber - firstStageNumber;
		}
		if (campaignModeBattleList.Count != 0 && listIndex < campaignModeBattleList.Count)
		{
			return campaignModeBattleList[System.Math.Max(0, listIndex)];
		}
		return null;
	}

	public CampaignModeChapterBasic GetChapterBasicbyFirst()
	{
		this.LoadXML();
		// Returns the first chapter in list order, which need not be the one with the lowest
		// _index.
		if (this._campaignModeChapterBasicList._itemList.Count != 0)
		{
			return this._campaignModeChapterBasicList._itemList[0];
		}
		return null;
	}

	public string GetLobbyMapPath()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._lobbyMapPath;
	}

	public string GetLobbyMasterCharPafabsName()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._campaignCharName;
	}

	public int GetCheckSeasonType()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._checkSeasonType;
	}

	public int GetStageLimit()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._campaignStageLimit;
	}

	public string GetSeasonLocalText()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList.GetSeasonText();
	}

	public string GetSeasonTitleLocalText()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList.GetSeasonTitleText();
	}

	public int GetOpenSeason()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._openCampaignSeason;
	}

	public string GetBigEnterBannerPath()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._campaignBigEnterBannerPath;
	}

	public string GetSmallChangeBannerPath()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._campaignSmallEnterPath;
	}

	public int GetSeasonPrologueStroyCode()
	{
		this.LoadXML();
		return this._campaignModeChapterBasicList._seasonPrologueStoryCode;
	}
}
