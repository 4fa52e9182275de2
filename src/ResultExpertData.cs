/*
 * Shows the player's level, the fill of the experience bar and its percentage on a result screen.
 * It starts from the level and experience saved when the battle began. SetLevelExp receives
 * running totals and turns them into increments for AddExp. AddExp carries any overflow into the
 * following levels and fades in a level-up label each time a level is gained.
 */
using UnityEngine;
using System.Collections;

public class ResultExpertData : MonoBehaviour 
{
	public UILabel _labelLevelText;
	public UILabel _objectLevelUp;
	public UISprite _spriteLevelUpPercent;
	public UILabel _labelExpRate;

	short _level;
	int _levelExp;
	float _levelExpRate;
	int _addExp;

	void Awake()
	{
		_level = BattlePlayManager.GetBattleStartUserLevel();
		_levelExp = BattlePlayManager.GetBattleStartUserLevelExpert();
	}

	void SetStartLevelData()
	{
        _labelLevelText.text = _level.ToString();
        
		if (_level == (short)UserLevelupInfoData.GetUserMaxLevel())
		{
			_levelExpRate = 1.0f;
			_spriteLevelUpPercent.fillAmount = _levelExpRate;
			_labelExpRate.text = ((int)(_levelExpRate * 100)).ToString() + "%";
		}
		else
		{
			_levelExpRate = _levelExp / (float)UserLevelupInfoData.GetLevelMaxExp(_level);
			_spriteLevelUpPercent.fillAmount = _levelExpRate;
			_labelExpRate.text = ((int)(_levelExpRate * 100)).ToString() + "%";
		}
			
	}

	void SetLevelExp(int _exp)
	{
		// Only the difference from the previous total is added. For example, totals of 40 and then
		// 100 become AddExp(40) and then AddExp(60).
		AddExp(_exp - _addExp);
		_addExp = _exp;
	}

	void AddExp(int _exp)
	{
		// This checks the stored user level rather than _level. At the cap, the bar stays at 100%.
		if (UserDataManager.UserData.GetLevel() >= UserLevelupInfoData.GetUserMaxLevel())
		{
			_levelExp = 0;
			_labelLevelText.text = UserLevelupInfoData.GetUserMaxLevel().ToString();
			_levelExpRate = 1.0f;
			_spriteLevelUpPercent.fillAmount = _levelExpRate;
			_labelExpRate.text = ((int)(_levelExpRate * 100)).ToString() + "%";
			return;
		}

		int maxExp = (int)UserLevelupInfoData.GetLevelMaxExp(_level);
		
		
		_levelExp += _exp;
		// For example, with maxExp 100 and _levelExp 90, adding 30 gives 120, so the level goes up
		// by one and 20 experience carries over.
		if (_levelExp >= maxExp)
		{
			_level += 1;
			_levelExp -= maxExp;
			// The recursive call checks the new level's cap, so a large gain can raise several
			// levels.
			AddExp(0);
							
			// Restarting the fade makes each level-up play again from alpha 0.
			StopCoroutine("LevelUpObjectFadeIn");
			StartCoroutine("LevelUpObjectFadeIn");
		}
		
		_labelLevelText.text = _level.ToString(); 
		_levelExpRate = _levelExp / (float)UserLevelupInfoData.GetLevelMaxExp(_level);
		_spriteLevelUpPercent.fillAmount = _levelExpRate;
		_labelExpRate.text = ((int)(_levelExpRate * 100)).ToString() + "%";
	}

	private IEnumerator LevelUpObjectFadeIn()
	{
		const float _timeSec = 0.1f;
		float _currentTime = 0.0f;
		_objectLevelUp.gameObject.SetActive(true);
		_objectLevelUp.alpha = 0;

		while (true)
		{
			_currentTime += Time.deltaTime;
			if (_currentTime >= _timeSec)
			{
				_objectLevelUp.alpha = 1.0f;
				break;
			}

			_objectLevelUp.alpha = _currentTime / _timeSec;

			yield return null;
		}
	}

}
