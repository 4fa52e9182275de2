/*
 * Loads two XML tables on first use: duel mode settings and tier rows. After loading the tiers, it
 * resolves their names and builds each tier's reward goods lists. GetTierBasic picks a tier from
 * rank and rating by walking the rows in file order. DuelBattleModeData also computes Elo-style
 * rating changes, and ReGameInit drops both tables.
 */
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.Collections.Generic;

public class DuelBattleTierBasic
{
	public int		_index;
	public int		_tierRank;
	public int		_tierRating;
	public int		_rewardHonorValue;
	public int		_resultRandomBoxCode;
	public int		_tierNameCode;
	public string	_tierIconPath;
	public string	_tierEffectPrefabs;

	public int		_rewardType1;
	public int		_rewardCode1;
	public int		_rewardCount1;
	public int		_rewardType2;
	public int		_rewardCode2;
	public int		_rewardCount2;
	public int		_rewardType3;
	public int		_rewardCode3;
	public int		_rewardCount3;
	public int		_rewardType4;
	public int		_rewardCode4;
	public int		_rewardCount4;

	public string	_tierName;

	/// <summary>
	/// Weekly rewards come from the four reward slots; battle rewards come from the result random
	/// box and the honor value.
	/// </summary>
	public List<RandomGoodsBasic>	_weekGoodsList = new List<RandomGoodsBasic>();
	public List<RandomGoodsBasic>	_battleGoodsList = new List<RandomGoodsBasic>();

	/// <summary>
	/// A slot whose type is 0 is skipped. The lists are appended without clearing, and LoadXml
	/// calls this once per loaded row. The box and honor entries get the fixed type values 5 and 13
	/// set here.
	/// </summary>
	public void SetRewardGoodsList()
	{
		if (_rewardType1 != 0)
		{
			RandomGoodsBasic	weekGoods1 = new RandomGoodsBasic();
			weekGoods1._type = _rewardType1;
			weekGoods1._code = _rewardCode1;
			weekGoods1._count = _rewardCount1;
			_weekGoodsList.Add(weekGoods1);
		}

		if (_rewardType2 != 0)
		{
			RandomGoodsBasic	weekGoods2 = new RandomGoodsBasic();
			weekGoods2._type = _rewardType2;
			weekGoods2._code = _rewardCode2;
			weekGoods2._count = _rewardCount2;
			_weekGoodsList.Add(weekGoods2);
		}

		if (_rewardType3 != 0)
		{
			RandomGoodsBasic	weekGoods3 = new RandomGoodsBasic();
			weekGoods3._type = _rewardType3;
			weekGoods3._code = _rewardCode3;
			weekGoods3._count = _rewardCount3;
			_weekGoodsList.Add(weekGoods3);
		}

		if (_rewardType4 != 0)
		{
			RandomGoodsBasic	weekGoods4 = new RandomGoodsBasic();
			weekGoods4._type = _rewardType4;
			weekGoods4._code = _rewardCode4;
			weekGoods4._count = _rewardCount4;
			_weekGoodsList.Add(weekGoods4);
		}

		if (_resultRandomBoxCode != 0)
		{
			RandomGoodsBasic	randomBoxGoods = new RandomGoodsBasic();
			randomBoxGoods._code = _resultRandomBoxCode;
			randomBoxGoods._count = 1;
			randomBoxGoods._type = 5;
			_battleGoodsList.Add(randomBoxGoods);
		}

		if (_rewardHonorValue != 0)
		{
			RandomGoodsBasic	honorGoods = new RandomGoodsBasic();
			honorGoods._type = 13;
			honorGoods._count = _rewardHonorValue;
			honorGoods._code = 0;
			_battleGoodsList.Add(honorGoods);
		}
	}

	public List<RandomGoodsBasic> GetWeekRandomGoodsList()
	{
		return _weekGoodsList;
	}

	public List<RandomGoodsBasic> GetBattleRewardGoodsList()
	{
		return _battleGoodsList;
	}
}

public class DuelBattleTierBasicList
{
	[XmlElement(Type=typeof(DuelBattleTierBasic))]
	public List<DuelBattleTierBasic>	_itemList;

	public void SetLocalText()
	{
		for (int i = 0, max = _itemList.Count; i < max; ++i)
		{
			_itemList[i]._tierName = LocalTextData.GetLocalText(_itemList[i]._tierNameCode);
		}
	}
}

public class DuelBattleModeData
{
	public int _duelSwordReduceMin;
	public int _maxDuelSword;
	public int _duelSwordPoint;
	public int _duelBattleMapIndex;
	public int _winElok;
	public int _loseElok;
	public int _duelPlayLimitCampaignStage;
	public int _eloStartRating;
	public int _matchingRatingRange;
	public int _replayLimitTime;
	public int _battleMemberCount;

	// 첨부 해당 명수로 파티를 구성하지 못할 경우 재시도 회수 하드코딩해서 사용
	public int _matchingTryCount = 3;
	// 첨부 설정되어있는 명수로도 파티 구성이 안될경우 플레이어의 레이팅 기준으로 범위 확장
	public int _matchingRatingIncrease = 100;

	public int _uiMoveHonorShop = 1;
									
	/// <summary>
	/// Computes the Elo expected-score formula and scales it by _elok, with the int cast
	/// truncating. Equal ratings of 1500 give 0.5, so _elok 32 yields 16. A winner at 1400 against
	/// 1600 gives a gap of 200, 10^0.5 ≈ 3.162 and fMul ≈ 0.760, so the result is 24.
	/// </summary>
	public int GetIncreaseRating(int _winR, int _loseR, int _elok)
	{
		float baseSpot = 1;
		float tensMultier = 10;

		float min = 400;
		float gap = _loseR - _winR;

		float expValue = gap / min;
		float fMul = 1f - (baseSpot / (Mathf.Pow(tensMultier, expValue) + baseSpot));

		int getValue = (int)(fMul * _elok);

		return getValue;
	}
}

public static class DuelModeData
{
    static DuelBattleModeData		_duelBattleModeData;
	static DuelBattleTierBasicList	_duelBattleTierBasicList;

	public static void ReGameInit()
	{
		_duelBattleModeData = null;
		_duelBattleTierBasicList = null;
	}

    /// <summary>
    /// The two tables are checked separately, so each one reloads only if it is null.
    /// </summary>
    static void LoadXml()
    {
        if (_duelBattleModeData == null)
        {
            _duelBattleModeData = XmlManager.LoadXML("DuelBattleModeData", typeof(DuelBattleModeData)) as DuelBattleModeData;
        }

		if (_duelBattleTierBasicList == null)
		{
			_duelBattleTierBasicList = XmlManager.LoadXML("DuelBattleTierBasicList", typeof(DuelBattleTierBasicList)) as DuelBattleTierBasicList;
			// Names and reward lists have to be built here, before any caller gets a tier row.
			_duelBattleTierBasicList.SetLocalText();

			int		max = _duelBattleTierBasicList._itemList.Count;
			for (int i=0; i<max; ++i)
			{
				_duelBattleTierBasicList._itemList[i].SetRewardGoodsList();
			}
		}
    }

    public static DuelBattleModeData GetData()
    {
        LoadXml();
        return _duelBattleModeData;
    }

	public static List<DuelBattleTierBasic> GetTierBasicList()
	{
		LoadXml();
		return _duelBattleTierBasicList._itemList;
	}

	/// <summary>
	/// Walks the rows in file order and returns the first fit. A row with a nonzero tierRank needs
	/// _rank ≤ tierRank, every row needs _rating ≥ tierRating, and rank 0 only matches rows whose
	/// tierRank is 0. With row A (rank 10, rating 2000) and row B (rank 0, rating 1500), the call
	/// (5, 2100) gives A, (0, 1800) gives B, and (12, 2100) gives B.
	/// </summary>
	public static DuelBattleTierBasic GetTierBasic( int _rank, int _rating )
	{
		LoadXml();

		int maxSize = _duelBattleTierBasicList._itemList.Count;

		for (int i = 0; i < maxSize; ++i)
		{
			int	tempRank = _duelBattleTierBasicList._itemList[i]._tierRank;
			if (tempRank != 0)
			{
				if (_rank > tempRank)
					continue;
			}

			if (_rating < _duelBattleTierBasicList._itemList[i]._tierRating)
				continue;

			// 0 0 => 브론즈 아래단계 : Error
			// 0 50 => 브론즈 1 : Correct
			if (_rank == 0 && _rank != tempRank)
				continue;

			return _duelBattleTierBasicList._itemList[i];
		}

		// When no row fits, the last row is returned; null comes back only when the list is empty.
		GameUtil.Log("Exception Xml Return LastBasic");

		if (_duelBattleTierBasicList._itemList.Count != 0)
		{
			return _duelBattleTierBasicList._itemList[maxSize - 1];
		}

		GameUtil.Log("Error _duelBattleTierBasicList._itemList.Count " + _duelBattleTierBasicList._itemList.Count);

		return null;
	}

	public static DuelBattleTierBasic GetTierBasicByIndex( int _index )
	{
		LoadXml();
		// Index 0 or a negative index gives null without a log entry.
		if (_index <= 0)
		{
			return null;
		}

		int maxSize = _duelBattleTierBasicList._itemList.Count;
		for (int i = 0; i < maxSize; ++i)
		{
			int	tempIndex = _duelBattleTierBasicList._itemList[i]._index;
			if (tempIndex != _index)
				continue;

			return _duelBattleTierBasicList._itemList[i];
		}

		GameUtil.Log("DuelModeData GetTierBasicByIndex null : _index =  " + _index);
		return null;
	}
}
