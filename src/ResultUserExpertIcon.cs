/*
 * Animates the experience gained after a battle. SetAddExpert stores the amount, reads the
 * starting level and experience, shows the gain label and starts StartExpertAddProcess. Over one
 * second the coroutine passes each frame's new share of the gain to GetLevelSimulation. That
 * method carries overflow into later levels and returns the bar's fill ratio.
 */
using UnityEngine;
using System.Collections;

public class ResultUserExpertIcon : MonoBehaviour {
	public GameObject 	_objectLevelUp;
	public GameObject	_objectCount;

	public UILabel		_labelLevel;
	public UISprite 	_spriteExpert;

	private int 		_currentLevel;

	private float 		_beforeExpert;
	private float 		_addExpert;
	private float 		_progressSec 	= 1.0f;

	void SetAddExpert( int _expert )
	{
		_addExpert 			= _expert;
		_currentLevel 		= BattlePlayManager.GetBattleStartUserLevel();
		_beforeExpert 		= BattlePlayManager.GetBattleStartUserLevelExpert();

		_objectCount.SendMessage("SetText", string.Format("{0} {1}", LocalTextData.GetLocalText(2237), _addExpert.ToString()));

		StartCoroutine("StartExpertAddProcess");

		// Only a positive gain plays the sound; the animation runs even for zero.
		if( _addExpert > 0 )
		{
			GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._battleResultExpAdd );
		}
	}

	IEnumerator StartExpertAddProcess()
	{
		float _currentTime 		= 0;
		double _simulationAddExp	= 0;
		double _simulationExpert	= _beforeExpert;
		int	   _simulationLevel		= _currentLevel;
		float  _progressValue		= 0f;

		float _nextLevelExp		= (float)UserLevelupInfoData.GetLevelMaxExp((short)_currentLevel);

		SetLevel( _currentLevel );
		SetProgress( _beforeExpert / _nextLevelExp );

		while (true) 
		{
			_currentTime += Time.deltaTime;

			double _rateExpert 	= _addExpert * Mathf.Min(1.0f, _currentTime / _progressSec);

			// Adds only the experience earned since the last frame to the carried-over amount.
			// Example: a gain of 100 reaches 50 at 0.5 s; if 20 was already applied, this call
			// adds 30.
			_simulationLevel 	= GetLevelSimulation( _simulationLevel, _simulationExpert + _rateExpert - _simulationAddExp, ref _progressValue, ref _simulationExpert );
			_simulationAddExp 	= _rateExpert;

			if( _simulationLevel != _currentLevel )
			{
				_currentLevel = _simulationLevel;
				SetLevel( _currentLevel );

				if( _currentLevel >= UserLevelupInfoData.GetUserMaxLevel() )
				{
					_progressValue = 1.0f;
					SetProgress(_progressValue);
					yield break;
				}
			}
		
			SetProgress(_progressValue);

			if( _currentTime >= _progressSec )
			{
				yield break;
			}

			yield return null;
		}
	}

	int GetLevelSimulation( int _level, double _simulationExp, ref float _progressValue, ref double _currentExpert )
	{
		_currentExpert = _simulationExp;

		// Loops so one call can cross several levels. Example: maxima of 100 and 120 and 250
		// experience give 150 after the first level-up and 30 after the second, and progress is 30
		// over the next level's maximum.
		while(_level < UserLevelupInfoData.GetUserMaxLevel())
		{
			double _levelMaxExp = UserLevelupInfoData.GetLevelMaxExp((short)_level);

			if ((int)_simulationExp >= _levelMaxExp) 
			{
				if (_level < UserLevelupInfoData.GetUserMaxLevel()) {
					SetActiveLevelUp(true);
					_level = _level + 1;
					_simulationExp = _simulationExp - (float)_levelMaxExp;
					_currentExpert = _simulationExp;

					if(_level >= UserLevelupInfoData.GetUserMaxLevel())
					{
						_progressValue = 1.0f;
						break;
					}
				}
				else
				{
					_progressValue = 1.0f;
					break;
				}		
			} 
			else 
			{
				_progressValue = (float)_simulationExp / (float)_levelMaxExp;
				break;
			}
		}

		return _level;
	}

	void SetLevel( int _lv )
	{
		_labelLevel.text = _lv.ToString();
	}

	void SetProgress( float _value )
	{
		_spriteExpert.fillAmount = _value;
	}

	void SetActiveLevelUp( bool _isActive )
	{
		// Starts the fade only on first activation, so later level-ups in the same animation do
		// not restart it.
		if( _isActive && !_objectLevelUp.activeSelf )
		{
			_objectLevelUp.SetActive( true );
			_objectLevelUp.SendMessage("StartFadeEffect", new ColorFadeData( new Color(1f, 1f, 1f, 1f), 0.2f, new Color(1f, 1f, 1f, 0.2f), 0.2f ) ); 
		}
	}
}
