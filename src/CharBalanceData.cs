/*
 * Holds character balance settings read from the "CharBalanceList" table and turns them into
 * scaled stats and mode-specific buff settings. CharBalanceData keeps the loaded
 * CharBalanceBasicList in one static field. The per-stat getters reach LoadXML through GetBasic
 * and the other getters call it directly, so the first access loads the table and later ones reuse
 * it. ReGameInit drops the cache so the next access reloads. Each per-stat getter finds a
 * CharBalanceBasic row by type, then multiplies the caller's base value by that row's factor and
 * by the level multiplier from GetLevelMultiply.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root object of the loaded table: global tuning values as fields, plus the per-type rows in
/// _itemList that GetBasic searches by _type.
/// </summary>
public class CharBalanceBasicList
{
	/// <summary>
	/// Field initializers give the values a freshly constructed instance starts with; fields
	/// without one start at 0.
	/// </summary>
	public float _damageValueMaxLimit = 5.0f;
	public float _damageValueMinLimit = -0.8f;
	public float _reduceDamage = 0.5f;
	public float _reduceEfficiency = 0.5f;
	public int _levelUpSuccess1Rate;
	public float _levelUpSuccess1Multiply;
	public int _levelUpSuccess2Rate;
	public float _levelUpSuccess2Multiply;

	public int _specialGrowLevelFrequency;
	public float _specialGrowLevelMultiply;
	public float _protectRateMaxLimit = 0.5f;
	public double _exp2StarBonus;
	public double _exp3StarBonus;
	public float _campaignExpDivisionRate;

	public int _gameoverBuffCode = 6740001;
	public int _gameoverSubBuffCode;
	public int _gameoverBuffRound = 2;
	public int _gameoverBuffFrequency = 2;

	public int _dualmodeoverBuffCode = 10;
	public int _dualmodeoverSubBuffCode;
	public int _dualmodeoverBuffRound = 12;
	public int _dualmodeoverBuffFrequency = 1;
	
	public int _arenatournamentmodeoverBuffCode = 10;
	public int _arenatournamentmodeoverSubBuffCode;
	public int _arenatournamentmodeoverBuffRound = 12;
	public int _arenatournamentmodeoverBuffFrequency = 1;
	
	public float _turnPassSeconds = 0.5f;
	public float _coolTimeEffectSec = 0.5f;
	public int _floatingPointIssueProcess = 1;

	public int _healthRateMaxLimit = 200000;

	public int _findCreatorCostumeValue = 10000;
	public int _findCreatorCostumeIgnoreValue = 30000;

	[XmlElement(Type=typeof(CharBalanceBasic))]
	public List<CharBalanceBasic> _itemList;

	/// <summary>
	/// Star results 1, 2 and 3 map to 1, _exp2StarBonus and _exp3StarBonus; any other value,
	/// including 0 or a negative, yields 0.
	/// </summary>
	public double GetResultExpRate(int _resultStar)
	{
		if(_resultStar == 1) return 1;
		if(_resultStar == 2) return _exp2StarBonus;
		if(_resultStar == 3) return _exp3StarBonus;

		return 0;
	}
}

public static class CharBalanceData
{
	/// <summary>
	/// Null until the first getter runs LoadXML, and null again after ReGameInit.
	/// </summary>
	private static CharBalanceBasicList _charBalanceBasicList = null;

	public static void ReGameInit()
	{
		_charBalanceBasicList = null;
	}
	
	private static void LoadXML()
	{
		// Loading happens only while the cache is null; if the loaded object is not a
		// CharBalanceBasicList, the as cast leaves the field null and the next access tries the
		// load again.
		if(_charBalanceBasicList == null)
		{
			_charBalanceBasicList = XmlManager.LoadXML("CharBalanceList", typeof(CharBalanceBasicList)) as CharBalanceBasicList;
		}
	}

	public static CharBalanceBasicList GetBalanceBasicList()
	{
		LoadXML();
		return _charBalanceBasicList;
	}

	public static CharBalanceBasic GetBasic(int _type)
	{
		LoadXML();
		// Linear scan that returns the first row whose _type matches; later rows with the same
		// type are never reached, and an unknown type gives null.
		for(int i=0;i<_charBalanceBasicList._itemList.Count;++i)
		{
			if(_charBalanceBasicList._itemList[i]._type == _type)
			{
				return _charBalanceBasicList._itemList[i];
			}
		}

		return null;
	}

	public static int GetLevelMultiply(int _level)
	{
		LoadXML();
		// Integer division counts how many multiples of _specialGrowLevelFrequency the level has
		// reached; a frequency of 0 throws DivideByZeroException.
		int specialGrow = _level / _charBalanceBasicList._specialGrowLevelFrequency;
		// The int cast truncates the sum toward zero. Example: level 10, frequency 5 and multiply
		// 1.5 give specialGrow 2 and (9 + 3.0) = 12, while level 1 with frequency 5 gives 0, which
		// makes every scaled stat 0.
		return (int)((_level-1) + (specialGrow * _charBalanceBasicList._specialGrowLevelMultiply));
	}

	public static float GetDamageValue(float _damageValue, int _type, int _level)
	{
		// Each stat getter below has the same shape: an unknown type returns 0, otherwise the
		// result is base × row factor × level multiplier.
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}

		// Example: base 100, row _damageValue 0.1 and a level multiplier of 12 give 100 × (0.1 ×
		// 12) = 120.
		return _damageValue * (__charBalanceBasic._damageValue * GetLevelMultiply(_level));
	}

	public static float GetSupportValue(float _supportValue, int _type, int _level)
	{
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}
		
		return _supportValue * (__charBalanceBasic._supportValue * GetLevelMultiply(_level));
	}

	public static float GetHealth(float _health, int _type, int _level)
	{
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}

		return _health * (__charBalanceBasic._health * GetLevelMultiply(_level));
	}

	public static float GetDodgeRate(float _dodgeRate, int _type, int _level)
	{
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}
		
		return _dodgeRate * (__charBalanceBasic._dodgeRate * GetLevelMultiply(_level));
	}

	public static float GetCriticalRate(float _criticalRate, int _type, int _level)
	{
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}

		return _criticalRate * (__charBalanceBasic._criticalRate * GetLevelMultiply(_level));
	}

	public static float GetCriticalEffectRate(float _criticalEffectRate, int _type, int _level)
	{
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}

		return _criticalEffectRate * (__charBalanceBasic._criticalEffectRate * GetLevelMultiply(_level));
	}

	public static float GetDamageReduce(float _damageReduce, int _type, int _level)
	{
		CharBalanceBasic __charBalanceBasic = GetBasic(_type);
		if(__charBalanceBasic == null)
		{
			return 0;
		}

		return _damageReduce * (__charBalanceBasic._damageReduce * GetLevelMultiply(_level));
	}

	public static float GetLevelUpSuccessMultiply(CharLevelUpSuccessType _type)
	{
		LoadXML();
		// Big and super success use the two configured multipliers; every other success type
		// returns 1 and leaves the value unchanged.
		if(_type == CharLevelUpSuccessType.CLUST_BIG_SUCCESS)return _charBalanceBasicList._levelUpSuccess1Multiply;
		if(_type == CharLevelUpSuccessType.CLUST_SUPER_SUCCESS)return _charBalanceBasicList._levelUpSuccess2Multiply;

		return 1.0f;
	}

	public static int GetGameOverBuffCode()
	{
		LoadXML();
		return _charBalanceBasicList._gameoverBuffCode;
	}
	
	public static int GetGameOverSubBuffCode()
	{
		LoadXML();
		return _charBalanceBasicList._gameoverSubBuffCode;
	}

	public static int GetGameOverBuffRound()
	{
		LoadXML();
		return _charBalanceBasicList._gameoverBuffRound;
	}

	public static int GetGameOverBuffFrequency()
	{
		LoadXML();
		return _charBalanceBasicList._gameoverBuffFrequency;
	}

	public static int GetDuelModeGameOverBuffCode()
	{
		LoadXML();
		return _charBalanceBasicList._dualmodeoverBuffCode;
	}

	public static int GetDuelModeGameOverSubBuffCode()
	{
		LoadXML();
		return _charBalanceBasicList._dualmodeoverSubBuffCode;
	}

	public static int GetDuelModeGameOverBuffRound()
	{
		LoadXML();
		return _charBalanceBasicList._dualmodeoverBuffRound;
	}

	public static int GetDuelModeGameOverBuffFrequency()
	{
		LoadXML ();
		return _charBalanceBasicList._dualmodeoverBuffFrequency;
	}

	public static int GetArenaTournamentModeGameOverBuffCode()
	{
		LoadXML();
		return _charBalanceBasicList._arenatournamentmodeoverBuffCode;
	}

	public static int GetArenaTournamentModeGameOverSubBuffCode()
	{
		LoadXML();
		return _charBalanceBasicList._arenatournamentmodeoverSubBuffCode;
	}
	
	public static int GetArenaTournamentModeGameOverBuffRound()
	{
		LoadXML();
		return _charBalanceBasicList._arenatournamentmodeoverBuffRound;
	}
	
	public static int GetArenaTournamentModeGameOverBuffFrequency()
	{
		LoadXML ();
		return _charBalanceBasicList._arenatournamentmodeoverBuffFrequency;
	}

	public static float GetDodgeReduceDamage()
	{
		LoadXML();
		return _charBalanceBasicList._reduceDamage;
	}

	public static float GetDodgeReduceEfficiency()
	{
		LoadXML();
		return _charBalanceBasicList._reduceEfficiency;
	}

	public static float GetTurnPassSeconds()
	{
		LoadXML();
		return _charBalanceBasicList._turnPassSeconds;
	}

	public static float GetCoolTimeEffectSeconds()
	{
		LoadXML();
		return _charBalanceBasicList._coolTimeEffectSec;
	}

	public static int GetFloatingIssueProcess()
	{
		LoadXML();
		return _charBalanceBasicList._floatingPointIssueProcess;
	}

	public static bool IsGameOverBuff(int _buffCode)
	{
		LoadXML();
		// Only the general and duel-mode codes, main and sub, are compared. Because the sub codes
		// have no initializer, while they stay 0 a buff code of 0 also counts as a game-over buff.
		if(_buffCode == _charBalanceBasicList._gameoverBuffCode || _buffCode == _charBalanceBasicList._gameoverSubBuffCode ||
		   _buffCode == _charBalanceBasicList._dualmodeoverBuffCode || _buffCode == _charBalanceBasicList._dualmodeoverSubBuffCode)
		{
			return true;
		}

		return false;
	}

	public static int GetFindCreatorCostumeValue()
	{
		LoadXML();
		return _charBalanceBasicList._findCreatorCostumeValue;
	}

	public static int GetFindCreatorCostumeIgnoreValue()
	{
		LoadXML();
		return _charBalanceBasicList._findCreatorCostumeIgnoreValue;
	}
}
