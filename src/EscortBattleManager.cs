/*
 * Holds the state of one escort battle run. SetEscortBattleData sets the create value, progress
 * stage, random seed and target health together, and reward values are summed as zones finish. The
 * create value picks the tier of the escort target's character code and its level. It also scales
 * each point's generated value through a WellRandom seeded with the seed plus the stage.
 */
using UnityEngine;

public static class EscortBattleManager
{
	private static int _createValue;
	private static int _progressStage;
	private static int _randomSeed;
	private static int _targetHealth;
	private static float _rewardValue;
	public static void ReGameInit()
	{
		// Resets only the create value; the stage, seed, health and reward keep their values.
		EscortBattleManager._createValue = 0;
	}

	public static int GetBattlePlayCreateValue(EscortBattlePointBasic _escortBattlePointBasic)
	{
		// Seeding with the seed plus the stage makes the roll repeat for the same run and stage.
		// Example: a create value of 200 and a roll of 150 give 200 * 150 / 100 = 300, truncated
		// to int.
		WellRandom wellRandom = new WellRandom((long)(EscortBattleManager.GetRandomSeed() + EscortBattleManager.GetProgressStage()));
		return (int)((float)EscortBattleManager.GetCreateValue() * (float)wellRandom.GetRandom(_escortBattlePointBasic._minGenValue, _escortBattlePointBasic._maxGenValue) / 100f);
	}

	public static int GetCreateValue()
	{
		return EscortBattleManager._createValue;
	}

	public static int GetProgressStage()
	{
		return EscortBattleManager._progressStage;
	}

	public static int GetRandomSeed()
	{
		return EscortBattleManager._randomSeed;
	}

	public static int GetTargetCurrentHealth()
	{
		return EscortBattleManager._targetHealth;
	}

	public static int GetTargetCharCode()
	{
		int targetCode = EscortBattleInfoData.Info._escortTargetCode;
		// Thresholds are tried from grade 1 down to grade 5, and the first one met adds 5, 4, 3, 2
		// or 1 to the base code; below grade 5 the base code is returned unchanged.
		if (EscortBattleManager.GetCreateValue() >= EscortBattleInfoData.Info._escortTargetGrade1)
		{
			targetCode += 5;
		}
		else if (EscortBattleManager.GetCreateValue() >= EscortBattleInfoData.Info._escortTargetGrade2)
		{
			targetCode += 4;
		}
		else if (EscortBattleManager.GetCreateValue() >= EscortBattleInfoData.Info._escortTargetGrade3)
		{
			targetCode += 3;
		}
		else if (EscortBattleManager.GetCreateValue() >= EscortBattleInfoData.Info._escortTargetGrade4)
		{
			targetCode += 2;
		}
		else
		{
			targetCode = ((EscortBattleManager.GetCreateValue() < EscortBattleInfoData.Info._escortTargetGrade5) ? targetCode : (++targetCode));
		}
		return targetCode;
	}

	public static int GetTargetLevel()
	{
		CharBasic charBasicByCode = CharInfoData.GetCharBasicByCode(EscortBattleInfoData.Info._escortTargetCode);
		if (charBasicByCode == null)
		{
			return 1;
		}
		CharBasic charBasicByCode2 = CharInfoData.GetCharBasicByCode(EscortBattleManager.GetTargetCharCode());
		if (charBasicByCode2 == null)
		{
			return 1;
		}
		// The level is (base health + create value * level constant) / tier health - 1, divided by
		// the level value, plus 1, then clamped to 1..32767. Example: base health 1000, create
		// value 50, constant 20, tier health 500 and level value 1.5 give (2000 / 500 - 1) / 1.5 +
		// 1 = 3.
		return (int)Mathf.Min(32767f, Mathf.Max(1f, ((charBasicByCode._health + EscortBattleManager.GetCreateValue() * EscortBattleInfoData.Info._escortTargetLevelConstant) / charBasicByCode2._health - 1f) / CharValueData.GetCharLevelValue() + 1f));
	}

	/// <summary>
	/// Adds a zone's escort gold reward to the run's summed reward.
	/// </summary>
	public static void AddRewardValue(float _value)
	{
		EscortBattleManager._rewardValue += _value;
	}

	public static void SetProgressStage(int _stage)
	{
		EscortBattleManager._progressStage = _stage;
	}

	public static void SetTargetCurrentHealth(int _health)
	{
		EscortBattleManager._targetHealth = _health;
	}

	public static void SetEscortBattleData(int _cv, int _ps, int _rs, int _th)
	{
		EscortBattleManager._createValue = _cv;
		EscortBattleManager._progressStage = _ps;
		EscortBattleManager._randomSeed = _rs;
		EscortBattleManager._targetHealth = _th;
		// Logging GetTargetLevel here runs the code and level lookups right after the new values
		// are stored.
		GameUtil.Log("EscortBattleDataRequest : " + EscortBattleManager._createValue + " , " + EscortBattleManager._progressStage + " , " + EscortBattleManager._randomSeed + " , " + EscortBattleManager._targetHealth + " , " + EscortBattleManager.GetTargetLevel());
	}
}
