/*
 * Holds one DevilCastleModeBasic row per stage, with its special terms, point thresholds and play
 * settings, plus settings that apply to the whole mode. DevilCastleData loads the XML on first use
 * and then calls SetLocalText, which runs Initialize on each row to resolve its name and build its
 * special-terms list. Getters log and return a fallback when the table is null, and ReGameInit
 * drops the table so the next call reloads.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;


/// <summary>
/// One reward condition: a term type, its target value and the random box it grants.
/// </summary>
public class DevilCastleSpecialTermsBasic
{
	public int					_type;
	public int					_value;
	public int					_randomBoxCode;	

	public DevilCastleSpecialTermsBasic(int _type, int _value, int _randomBoxCode)
	{
		this._type = _type;
		this._value = _value;
		this._randomBoxCode = _randomBoxCode;
	}
}

public class DevilCastleModeBasic
{
	public int					_index;
	public int					_stageNameCode;
	public string				_stageName;

	public int					_charSelectLimit;

	public int					_winRandomBoxCode;

	public int					_specialTermsType1;
	public int					_specialTermsValue1;
	public int					_specialTermsRandomBoxCode1;
	public int					_specialTermsType2;
	public int					_specialTermsValue2;
	public int					_specialTermsRandomBoxCode2;
	public int					_specialTermsType3;
	public int					_specialTermsValue3;
	public int					_specialTermsRandomBoxCode3;

	public int					_devilPoint1;
	public int					_devilPointRewardType1;
	public int					_devilPointRewardCode1;
	public int					_devilPointRewardCount1;

	public int					_devilPoint2;
	public int					_devilPointRewardType2;
	public int					_devilPointRewardCode2;
	public int					_devilPointRewardCount2;

	public int					_devilPoint3;
	public int					_devilPointRewardType3;
	public int					_devilPointRewardCode3;
	public int					_devilPointRewardCount3;

	// 플레이 정보
	public int					_enemyBattleIndex;
	public int					_battleMapIndex;
	public int					_bossPosition;
	public int					_enemyCode;
	
	public int					_battleReadyTip;
	public string				_battleReadyFocus;

	/// <summary>
	/// Private, so XmlSerializer leaves it alone; Initialize fills it. Index 0 holds the plain win
	/// reward with type 0 and value 0, and indices 1 to 3 hold the three configured terms.
	/// </summary>
	List<DevilCastleSpecialTermsBasic>		_specialTermsBasicList = new List<DevilCastleSpecialTermsBasic>();

	/// <summary>
	/// Joins local text 3124 and the stage name with a space; _stageName is only set once
	/// Initialize has run.
	/// </summary>
	public string GetBattleStageName()
	{
		return string.Format("{0} {1}", LocalTextData.GetLocalText(3124), _stageName);
	}

	/// <summary>
	/// Appends without clearing; LoadXML calls it once per freshly loaded row, through
	/// SetLocalText.
	/// </summary>
	public void Initialize()
	{
		_stageName = LocalTextData.GetLocalText(_stageNameCode);
		_specialTermsBasicList.Add(new DevilCastleSpecialTermsBasic(0, 0, _winRandomBoxCode));
		_specialTermsBasicList.Add(new DevilCastleSpecialTermsBasic(_specialTermsType1, _specialTermsValue1, _specialTermsRandomBoxCode1));
		_specialTermsBasicList.Add(new DevilCastleSpecialTermsBasic(_specialTermsType2, _specialTermsValue2, _specialTermsRandomBoxCode2));
		_specialTermsBasicList.Add(new DevilCastleSpecialTermsBasic(_specialTermsType3, _specialTermsValue3, _specialTermsRandomBoxCode3));
	}

	/// <summary>
	/// Valid indices are 0 to 3 after one Initialize; any other index makes the list indexer throw.
	/// </summary>
	public DevilCastleSpecialTermsBasic GetSpecialTermsBasic(int _index)
	{
		return _specialTermsBasicList[_index];
	}

	/// <summary>
	/// _getRewardCount picks the next threshold. With count 1, score 500 and _devilPoint2 at 400,
	/// the result is true. A count of 3 or more always gives false.
	/// </summary>
	public bool CheckPointReward(int _getRewardCount, int _clearScore)
	{
		switch (_getRewardCount)
		{
		case 0:
			return _clearScore >= _devilPoint1;
		case 1:
			return _clearScore >= _devilPoint2;
		case 2:
			return _clearScore >= _devilPoint3;
		}

		return false;
	}
}

public class DevilCastleModeBasicList
{
	public int																_campaignStageLimit;
	public int																_topUserDataRequestCount;
	/// <summary>
	/// GetBounsRate returns these three rates for one, two and three cleared terms.
	/// </summary>
	public float															_specialTermsBonusRate1;
	public float															_specialTermsBonusRate2;
	public float															_specialTermsBonusRate3;
	public int																_devilPointConst;
	public int																_briefingNpcTalkCode;

	/// <summary>
	/// Both code lists are indexed by special-terms type value, and the two type lookups check
	/// their length.
	/// </summary>
	[XmlElement(Type=typeof(int))]
	public List<int>														_specialTermsTypeNameCode;
	[XmlElement(Type=typeof(int))]
	public List<int>														_specialTermsTypeHelpCode;

	[XmlElement(Type=typeof(DevilCastleModeBasic))]
	public List<DevilCastleModeBasic>										_itemList;								// 난이도별 List

	/// <summary>
	/// Does more than text: each row's Initialize also builds its special-terms list, which
	/// GetSpecialTermsBasic needs.
	/// </summary>
	public void SetLocalText()
	{
		for (int i = 0; i < _itemList.Count; i++)
		{
			_itemList[i].Initialize();
		}
	}
}

public static class DevilCastleData
{
	static DevilCastleModeBasicList		_devilCastleModeBasicList;

	public static void ReGameInit()
	{
		_devilCastleModeBasicList = null;
	}

	/// <summary>
	/// Matches the row's _index field, not its position in the list; a miss logs and gives null.
	/// </summary>
	public static DevilCastleModeBasic GetDevilCastleModeBasicByIndex(int _index)
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			for (int i = 0; i < _devilCastleModeBasicList._itemList.Count; ++i)
			{
				if (_devilCastleModeBasicList._itemList[i]._index == _index)
				{
					return _devilCastleModeBasicList._itemList[i];
				}
			}
			
			GameUtil.Log("DevilCastleData - GetDevilCastleModeBasicByIndex Not Find _index : " + _index);
			return null;
		}

		GameUtil.Log("DevilCastleData - GetDevilCastleModeBasicByIndex _devilCastleModeBasicList is null");
		return null;
	}

	public static int GetBriefingCode()
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			return _devilCastleModeBasicList._briefingNpcTalkCode;
		}

		GameUtil.Log("DevilCastleData - GetBriefingCode _devilCastleModeBasicList is null");
		return 0;
	}

	/// <summary>
	/// Zero cleared terms gives a neutral 1f. Counts 1 to 3 give the configured rates. Any other
	/// count goes to the same log line and 0f return as a missing table.
	/// </summary>
	public static float GetBounsRate(int _clearSpecialTermsCount)
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			switch (_clearSpecialTermsCount)
			{
				case 0:
					return 1f;
				case 1:
					return _devilCastleModeBasicList._specialTermsBonusRate1;
				case 2:
					return _devilCastleModeBasicList._specialTermsBonusRate2;
				case 3:
					return _devilCastleModeBasicList._specialTermsBonusRate3;
			}
		}

		GameUtil.Log("DevilCastleData - GetBounsRate _devilCastleModeBasicList is null");
		return 0f;
	}

	public static int GetDevilPointConst()
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			return _devilCastleModeBasicList._devilPointConst;
		}

		GameUtil.Log("DevilCastleData - GetDevilPointConst _devilCastleModeBasicList is null");
		return 0;
	}

	/// <summary>
	/// Returns the row count, whatever _index values the rows carry.
	/// </summary>
	public static int GetLastStageNum()
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			return _devilCastleModeBasicList._itemList.Count;
		}

		GameUtil.Log("DevilCastleData - GetLastStageNum _devilCastleModeBasicList is null");
		return 0;
	}

	public static int GetLimitCampaignStage()
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			return _devilCastleModeBasicList._campaignStageLimit;
		}

		GameUtil.Log("DevilCastleData - GetLimitCampaignStage _devilCastleModeBasicList is null");
		// Falls back to 9999 rather than 0 when the table is missing.
		return 9999;
	}

	public static int GetTopUserDataRequestCount()
	{
		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			return _devilCastleModeBasicList._topUserDataRequestCount;
		}

		GameUtil.Log("DevilCastleData - GetTopUserDataRequestCount _devilCastleModeBasicList is null");
		return 0;
	}

	public static int GetSpecialTermsHelpTextCodeByType(int _type)
	{
		// The type is checked against the enum range before loading, then against the list length
		// after it; both failures return 0.
		if (_type < (int)EdSpecialTermsType.ESTT_NONE || _type >= (int)EdSpecialTermsType.ESTT_COUNT)
		{
			GameUtil.Log("DevilCastleData - GetSpecialTermsHelpTextCodeByType Out of Range Type " + _type);
			return 0;
		}

		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			if (_type >= _devilCastleModeBasicList._specialTermsTypeHelpCode.Count)
			{
				GameUtil.Log("DevilCastleData - GetSpecialTermsHelpTextCodeByType Out of Range Type " + _type);
				return 0;
			}

			return _devilCastleModeBasicList._specialTermsTypeHelpCode[_type];
		}

		GameUtil.Log("DevilCastleData - GetSpecialTermsHelpTextCodeByType _devilCastleModeBasicList is null");
		return 0;
	}

	public static int GetSpecialTermsNameTextCodeByType(int _type)
	{
		if (_type < (int)EdSpecialTermsType.ESTT_NONE || _type >= (int)EdSpecialTermsType.ESTT_COUNT)
		{
			GameUtil.Log("DevilCastleData - GetSpecialTermsNameTextCodeByType Out of Range Type " + _type);
			return 0;
		}

		LoadXML();

		if (_devilCastleModeBasicList != null)
		{
			if (_type >= _devilCastleModeBasicList._specialTermsTypeNameCode.Count)
			{
				GameUtil.Log("DevilCastleData - GetSpecialTermsNameTextCodeByType Out of Range Type " + _type);
				return 0;
			}

			return _devilCastleModeBasicList._specialTermsTypeNameCode[_type];
		}

		GameUtil.Log("DevilCastleData - GetSpecialTermsNameTextCodeByType _devilCastleModeBasicList is null");
		return 0;
	}

	static void LoadXML()
	{
		if (_devilCastleModeBasicList == null)
		{
			// SetLocalText must run right after the load so that names and special-terms lists
			// exist before any getter returns a row.
			_devilCastleModeBasicList = XmlManager.LoadXML("DevilCastleModeBasicList", typeof(DevilCastleModeBasicList)) as DevilCastleModeBasicList;
			_devilCastleModeBasicList.SetLocalText();
		}
	}
}
