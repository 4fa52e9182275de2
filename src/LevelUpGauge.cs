/*
 * Displays a level as a number and a progress gauge, and previews what added experience would do.
 * SetCharInvenData or SetSoulItemInvenData loads the current level, exp and max level.
 * SetStuffExpert then adds exp, counts level-ups and stores the result as one number: levels
 * gained plus the fraction toward the next level. ProcessLevelUp splits that number back into the
 * level label, gauge scale and percent label. For characters the stat panel also receives
 * after-stats at the previewed level; soul items stop after the gauge.
 */
using UnityEngine;

/// <summary>
/// Shows a character's level and experience bar and previews stats after adding experience; or a soul item's level and
/// experience bar (from its growth data), which has no stats to preview.
/// </summary>
public class LevelUpGauge : MonoBehaviour 
{
	public GameObject _objectLevel;
	public GameObject _objectGauge;
	public GameObject _objectExpRate;
	public GameObject _objectCharacterGrowStatInfo;

	private int _curLevel;
	private int _nextLevel;
	private int _maxLevel;
	private int _curExpert;
	private int _curMaxLevel;

	private float _beforeNextExpertRate;
	private float _afterNextExpertRate;

	private CharInvenBasic _charInvenBasic;
	private SoulItemInvenBasic _soulItemInvenBasic;

	void SetCharInvenData(CharInvenBasic _basic)
	{
		_charInvenBasic = _basic;

		CharBasic _charBasic = _charInvenBasic.GetCharBasic();

		if(_charBasic != null)
		{
			_maxLevel = _charBasic._growthInfo._maxLevel;

			_curLevel = _charInvenBasic.GetLevel();
			_curExpert = _charInvenBasic.GetExpert();
			_nextLevel = _curLevel;
		}

		// This is the fraction of the next level's exp, floored to three decimals. For example, 45
		// of 100 at level 5 gives 0.45, shown as "5.45", "45%" and a gauge x scale of 0.45.
		float _expert = (float)_curExpert / _charBasic._growthInfo.GetNextMaxExperience(_curLevel);
		_beforeNextExpertRate = Mathf.Floor(_expert * 1000.0f) * 0.001f;
		_afterNextExpertRate  = _beforeNextExpertRate;

		_objectLevel.SendMessage("SetText", (_curLevel + _beforeNextExpertRate/1.0f).ToString());
		_objectExpRate.SendMessage("SetText", string.Format("{0}%", (_beforeNextExpertRate*100.0f).ToString("0.#") ));
		_objectGauge.transform.localScale = new Vector3(_beforeNextExpertRate, 1.0f, 1.0f);

		BattleCharData _rightCharData = new BattleCharData(GameUtil.ConvertSimpleByCharInven(_charInvenBasic, 0));
		// Before and after stats start identical until exp is added.
		_objectCharacterGrowStatInfo.SendMessage("SetBeforeGrowStatInfo", _rightCharData);
		_objectCharacterGrowStatInfo.SendMessage("SetAfterGrowStatInfo", _rightCharData);
	}

	/// <summary>
	/// The soul item level-up's target: its level, exp and max level. The SetStuffExpert that follows shows them.
	/// </summary>
	void SetSoulItemInvenData(SoulItemInvenBasic _basic)
	{
		_soulItemInvenBasic = _basic;
		_maxLevel = _basic.GetBasic().GetMaxLevel();
		_curLevel = _basic.GetLevel();
		_curExpert = _basic.GetExpert();
		_nextLevel = _curLevel;
	}

	/// <summary>The exp from a level to the next: the soul item's growth data's, else the character's.</summary>
	int GetNextMaxExperience(int _level)
	{
		if (_soulItemInvenBasic != null)
		{
			return _soulItemInvenBasic.GetBasic().GetStuffNextExpValue(_level);
		}
		return _charInvenBasic.GetGrowthInfo().GetNextMaxExperience(_level);
	}

	private void SetStuffExpert(int _expert)
	{
		_nextLevel = _curLevel;
		int _nextExpert = _curExpert + _expert;

		// Each level's requirement is subtracted while the exp covers it and the max level isn't
		// reached. For example, level 3 with 50 exp plus 200, needing 100 then 120, goes to level
		// 4 with 150 left, then level 5 with 30, and stops because 30 is below level 5's
		// requirement.
		while(true) 
		{
            int maxExpert = GetNextMaxExperience(_nextLevel);
			if(_nextExpert >= maxExpert)
				if(_nextLevel < _maxLevel)
				{
					_nextLevel++;
					_nextExpert -= maxExpert;
				}
				else
					break;
			else
				break;
		}

		// The result is levels gained plus capped progress: with 150 needed at level 5, the
		// example gives 2 + 0.2 = 2.2. The cap stops leftover exp at max level from counting as
		// more than one level.
		_afterNextExpertRate = ((_nextLevel - _curLevel)*1.0f) + Mathf.Min(1, (float)_nextExpert / GetNextMaxExperience(_nextLevel));
		_afterNextExpertRate = Mathf.Floor(_afterNextExpertRate * 1000.0f) * 0.001f;
		
		// ProcessLevelUp reads _beforeNextExpertRate, so the new rate is stored there.
		_beforeNextExpertRate = _afterNextExpertRate;
		ProcessLevelUp();
	}

	void ProcessLevelUp()
	{
		// The integer part is the levels gained and the remainder is the progress, so 2.2 from
		// level 3 shows level 5 at 20%.
		float _maxLevelOriginal = _beforeNextExpertRate/1.0f;

		float _expert = _beforeNextExpertRate%1.0f;

		// At or past the max level, the gauge is full and shows the max level at 100%.
		if(_curLevel + (int)_maxLevelOriginal >= _maxLevel)
		{
			_objectGauge.transform.localScale = Vector3.one;
			_objectLevel.SendMessage("SetText", _maxLevel.ToString());
			_objectExpRate.SendMessage("SetText", "100%");
			_curMaxLevel = _maxLevel;
		}
		else
		{
			_expert = Mathf.Floor(_expert * 1000.0f) * 0.001f;
			_objectGauge.transform.localScale = new Vector3(_expert, 1.0f, 1.0f);
			_objectLevel.SendMessage("SetText", (_curLevel + (int)_maxLevelOriginal).ToString());
			_objectExpRate.SendMessage("SetText", string.Format("{0}%", (_expert * 100.0f).ToString("0.#")));
			_curMaxLevel = _curLevel + (int)_maxLevelOriginal;
		}

		if (_soulItemInvenBasic != null)
		{
			return;
		}

		SimpleBattleData _rightSimpleData = GameUtil.ConvertSimpleByCharInven(_charInvenBasic, 0);
		// The after-stats are computed at the previewed level.
		_rightSimpleData._level = (short)_curMaxLevel;
		_objectCharacterGrowStatInfo.SendMessage("SetAfterGrowStatInfo", new BattleCharData(_rightSimpleData));
	}
}
