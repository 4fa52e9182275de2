/*
 * Collects the rewards and per-character results of one finished battle so they can be shown
 * afterwards. Callers clear it with ClearRewardData, then call SetCurrency or one of the
 * Set...Result methods; these store the reward values and take the character list from
 * BattlePlayManager. Each character is kept as a ResultCharData snapshot of its level and expert
 * value from before any gain, so both the old and the new values can be shown. In campaign modes
 * the expert gain is also worked out here, including a share moved over from max-level characters
 * and a star-rating multiplier, and it is written to the inventory.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds either an inventory character with its pre-battle level and expert value, or, for observed
/// battles, only a design record with level and expert left at zero.
/// </summary>
public struct ResultCharData
{
	private CharInvenBasic	_invenBasic;
	private CharDesignBasic	_charDesignBasic;
	private int				_prevLevel;
	private int				_prevExpert;
	
	public ResultCharData(CharInvenBasic _invBasic, int _pLevel, int _pExpert)
	{
		_charDesignBasic	= null;
		_invenBasic			= _invBasic;
		_prevLevel			= _pLevel;
		_prevExpert			= _pExpert;
	}
	
	public ResultCharData(CharDesignBasic _charDesignBasic)
	{
		this._charDesignBasic	= _charDesignBasic;
		_invenBasic				= null;
		_prevLevel				= 0;
		_prevExpert				= 0;
	}
	
	public CharInvenBasic GetCharInvenBasic() { return _invenBasic; }
	public CharDesignBasic GetCharDesignBasic() { return _charDesignBasic; }
	public int GetLevel() { return (int)_prevLevel; }
	public int GetExpert() { return _prevExpert; }
}

public class BattleResultData
{
	/// <summary>
	/// Entries are only ever appended, so an instance reused without ClearRewardData still holds
	/// the previous battle's characters and goods.
	/// </summary>
	private List<ResultCharData>	_resultCharData		= new List<ResultCharData>();
	private List<RandomGoodsBasic>	_resultGoodsList	= new List<RandomGoodsBasic>();
	
	private uint			_resultUserExp				= 0;
	private int				_resultCharExp				= 0;
	private int				_resultGold					= 0;
	private int				_resultHoner				= 0;
	private int				_resultJewelry				= 0;

	/// <summary>
	/// Only BattleResultAddCharByExpert writes these four, so they stay at their old values in the
	/// non-campaign modes.
	/// </summary>
	private int				_totalMaxLevelChar			= 0;
	private int				_totalCharExp				= 0;
	private int				_splitCharExp				= 0;
	private int				_starBonusCharExp			= 0;

	// 길드전 포인트
	private int				_guildwarPoint				= 0;
	private int				_guildExp					= 0;
	// 영토 보상
	private int _rewardLootingCount					= 0;

	public BattleResultData() { }
	
	public void ClearRewardData()
	{
		_resultUserExp			= 0;
		_resultCharExp			= 0;
		_resultGold				= 0;
		_resultHoner			= 0;
		_resultJewelry			= 0;
		_totalCharExp			= 0;
		_splitCharExp			= 0;
		_starBonusCharExp		= 0;

		_guildwarPoint			= 0;
		_guildExp				= 0;
		_rewardLootingCount		= 0;

		_resultCharData.Clear();
		_resultGoodsList.Clear();
	}
	
	/// <summary>
	/// The base values are stored before branching because the campaign path reads _resultCharExp
	/// back through GetCharExp.
	/// </summary>
	public void SetCurrency(int _gold, uint _userExp, int _charExp, int _honer = 0, int _jewelry = 0)
	{
		_resultUserExp			= _userExp;
		_resultCharExp			= _charExp;
		_resultGold				= _gold;
		_resultHoner			= _honer;
		_resultJewelry			= _jewelry;

		if (BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
		{
			BattleResultAddCharByExpert(BattlePlayManager.GetOwnerBattleCharList(), BattlePlayManager.GetResultStar());		
		}
		else
		{
			BattleResultAddChar(BattlePlayManager.GetOwnerBattleCharList());		
		}		
	}
	
	public void SetGuildwarResult(int _point, int _exp)
	{
		_guildwarPoint		= _point;
		_guildExp			= _exp;

		BattleResultAddChar(BattlePlayManager.GetOwnerBattleCharList());		
	}
	
	public void SetTerritoryResult(int _lootingCount)
	{
		_rewardLootingCount = _lootingCount;
		BattleResultAddChar(BattlePlayManager.GetOwnerBattleCharList());
	}

	/// <summary>
	/// Only the winning team is recorded; on any other outcome no characters are added.
	/// </summary>
	public void SetObserverResult()
	{
		ResultType type = BattlePlayManager.GetWinTeam();

		if (type == ResultType.RESULT_BLUE_WIN)
		{
			BattleResultAddCharByObserver(BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_BLUE));
		}
		else if (type == ResultType.RESULT_RED_WIN)
		{
			BattleResultAddCharByObserver(BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_RED));
		}
	}
	
	public void AddGoodsBasic(RandomGoodsBasic _basic)
	{
		_resultGoodsList.Add(_basic);
	}
	
	public uint GetUserExp()
	{
		return _resultUserExp;
	}
	
	public int GetCharExp()
	{
		return _resultCharExp;
	}

	public int GetTotalCharExp()
	{
		return _totalCharExp;
	}

	public int GetSplitCharExp()
	{
		return _splitCharExp;
	}

	public int GetStarBonusCharExp()
	{
		return _starBonusCharExp;
	}

	public int GetTotalMaxLevelChar()
	{
		return _totalMaxLevelChar;
	}
	
	public int GetGold()
	{
		return _resultGold;
	}
	
	public int GetHoner()
	{
		return _resultHoner;
	}

	public int GetJewelry()
	{
		return _resultJewelry;
	}
	
	public List<RandomGoodsBasic> GetGoodsBasicList()
	{
		return _resultGoodsList;
	}
	
	/// <summary>
	/// Returns 0 when the position is at or past the end of the list.
	/// </summary>
	public int GetGoodsBasicCodeByArray(int _array)
	{
		if (_resultGoodsList.Count > _array)
		{
			return _resultGoodsList[_array]._code;
		}
		else
		{
			return 0;
		}
	}
	
	/// <summary>
	/// Snapshots the player's own inventory characters. It skips empty slots, friend and escort
	/// helpers, and characters that are not in the inventory. No experience is applied here.
	/// </summary>
	public void BattleResultAddChar(List<BattleCharData> _ownerCharList)
	{
		for (int i = 0, iCount = _ownerCharList.Count; i < iCount; ++i)
		{
			if (_ownerCharList[i] == null)
			{
				continue;
			}
			
			if (_ownerCharList[i].GetChar() == null)
			{
				continue;
			}

			if (_ownerCharList[i].IsBattleCharByFriend() == true)
			{
				continue;
			}

			if ( _ownerCharList[i].IsBattleCharByEscort() == true)
			{
				continue;
			}

			CharInvenBasic invenChar = CharInvenManager.GetCharInvenByIndex(_ownerCharList[i].GetBattleInvenIndex());
			
			if (invenChar == null)
			{
				continue;
			}
			
			_resultCharData.Add(new ResultCharData(invenChar, (int)invenChar.GetLevel(), invenChar.GetExpert()));
		}
	}

	public void BattleResultAddCharByTerritory(int _objectIndex, int _addExpert)
	{
		List<CharInvenBasic> charList = CharInvenManager.GetCharInvenListByTerritoryIndex(_objectIndex);

		for (int i = 0, iCount = charList.Count; i < iCount; ++i)
		{
			if (charList[i] == null)
			{
				continue;
			}

			// The snapshot is taken before AddExpert so that it keeps the values from before the
			// gain. Max-level characters are listed but gain nothing.
			_resultCharData.Add(new ResultCharData(charList[i], (int)charList[i].GetLevel(), charList[i].GetExpert()));

			if (charList[i].IsMaxLevel() == false)
			{
				charList[i].AddExpert(_addExpert);			
			}			
		}
	}
	
	public void BattleResultAddCharByObserver(List<BattleCharData> _charList)
	{
		for (int i = 0, iCount = _charList.Count; i < iCount; ++i)
		{
			if (_charList[i] == null)
			{
				continue;
			}
			
			if (_charList[i].GetChar() == null)
			{
				continue;
			}

			// Only design data is stored, with no inventory lookup, so level and expert stay zero.
			_resultCharData.Add(new ResultCharData(_charList[i].GetCharDesignBasic()));
		}
	}

	/// <summary>
	/// Filters the characters like BattleResultAddChar, then orders them, works out one gain amount
	/// and adds that amount to each character that is not at max level.
	/// </summary>
	private void BattleResultAddCharByExpert(List<BattleCharData> _ownerCharList, int _resultStar)
	{
		List<BattleCharData> maxLevelList		= new List<BattleCharData>();

		int iCount				= _ownerCharList.Count;	
		int charMaxLevelCount   = 0;		

		for (int i = 0; i < iCount; i++)
		{
			if (_ownerCharList[i] == null)
			{
				continue;
			}

			if (_ownerCharList[i].GetChar() == null)
			{
				continue;
			}

			if (_ownerCharList[i].IsBattleCharByFriend() == true)
			{
				continue;
			}

			if (_ownerCharList[i].IsBattleCharByEscort() == true)
			{
				continue;
			}

			// The list is sorted in descending order, so max-level characters come first, higher
			// levels before lower, and ties keep the list order. Example with three characters: a
			// level-30 max at index 0 gets 300003, a non-max at index 1 gets 2 and a level-30 max
			// at index 2 gets 300001, giving the order 0, 2, 1.
			if ((int)_ownerCharList[i].GetLevel() >= _ownerCharList[i].GetChar()._growthInfo._maxLevel)
			{
				charMaxLevelCount++;
                
                int sortValue = (int)_ownerCharList[i].GetLevel() * 10000 + iCount - i;
				_ownerCharList[i].SetGlobalSortValue(sortValue); 
			}			
			else
			{
				int sortValue = iCount - i;
				_ownerCharList[i].SetGlobalSortValue(sortValue); 	
			}				

			// Every character that passes the filters goes into this list, not only the max-level
			// ones.
			maxLevelList.Add(_ownerCharList[i]);
		}

		maxLevelList.Sort(delegate(BattleCharData x, BattleCharData y)					
				{
					return y.GetGlobalSortValue().CompareTo(x.GetGlobalSortValue());
				});

		_totalMaxLevelChar	= charMaxLevelCount; // 최대 레벨인 케릭터 수

		iCount = maxLevelList.Count;

		int totalExp = GetCharExp();

		// When the base exp is zero, the totals keep their previous values, which are zero after
		// ClearRewardData.
		if (totalExp != 0)
		{
			// The exp that max-level characters cannot use is spread over the others. With 100
			// base exp, a rate of 0.5, four characters and one at max level, the split is
			// 1*100*0.5/3 = 16.67, truncated to 16, so the total becomes 116.
			if (charMaxLevelCount > 0 && iCount > charMaxLevelCount)
			{
				_splitCharExp = (int)((float)charMaxLevelCount * (float)totalExp * CharBalanceData.GetBalanceBasicList()._campaignExpDivisionRate / (float)(iCount - charMaxLevelCount));		
				totalExp += _splitCharExp;
			}		

			// The star rating scales the total. With 116 and a rate of 1.2 the result is 139.2,
			// truncated to 139, and the star bonus is 139 - 116 = 23.
			_totalCharExp = (int)((float)totalExp * CharBalanceData.GetBalanceBasicList().GetResultExpRate(_resultStar));
			_starBonusCharExp = _totalCharExp - totalExp;
		}

		for (int i = 0; i < iCount; i++)
		{
			CharInvenBasic invenChar = CharInvenManager.GetCharInvenByIndex(maxLevelList[i].GetBattleInvenIndex());

			if (invenChar == null)
			{
				continue;
			}

			_resultCharData.Add(new ResultCharData(invenChar, (int)invenChar.GetLevel(), invenChar.GetExpert()));

			if (invenChar.IsMaxLevel() == false)
			{
				// Each non-max character receives the whole _totalCharExp, not a share of it. The
				// snapshot above is taken before this call.
				CharInvenManager.AddCharExpertByClient(invenChar.GetIndex(), _totalCharExp);			
			}
		}
	}

	public int GetGuildwarPoint()
	{
		return _guildwarPoint;
	}
	
	public int GetGuildExp()
	{
		return _guildExp;
	}
	
	public List<ResultCharData> GetResultCharDataList()
	{
		return _resultCharData;
	}
	
	public int GetRewardLootingCount()
	{
		return _rewardLootingCount;
	}
}
