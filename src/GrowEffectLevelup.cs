/*
 * Plays a level-up result sequence for a list of growth requests, one character at a time, and
 * then shows the close and result buttons. SetEffect filters the requests into a queue of target
 * indices and calls SetLevelUpResultEffect, which loads one entry through SetLevelUpProcessData
 * and schedules WaitNextEffect to advance to the next. StartLevelUpProcess animates experience in
 * one or two passes through StartExpertAddProcess, which each frame feeds a growing amount into
 * GetLevelSimulation, and it tweens stats through UpdateText after each level gained. The
 * _isLevelUpEvent flag keeps close and result-popup calls inert while a run is in progress.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GrowEffectLevelup : MonoBehaviour
{
	public GameObject	_objectLevelup; //Level 레이블

	public GameObject	_objectButtonClose; //닫기버튼
	public GameObject	_objectSkipButton; // 스킵버튼
	public GameObject	_objectButtonResult; //결과보기버튼

	public Animation	_animParent; //levelup 애니메이션

	public GameObject	_objectChar;
	public GameObject	_objectCharIconParent;

	public UISprite		_spriteMainStatIcon;

	public GameObject	_objectLevel;
	public Transform	_transformGauge;
	public UILabel		_objectExpRate;

	public GameObject	_objectCharLevelupSuccessEffect;

	public GameObject	_objectAddHealthStat;
	public GameObject   _objectHealthValue;
	public GameObject	_objectHealthValueSort;
	public GameObject	_objectTitleMainState;
	public GameObject	_objectMainStateValue;
	public GameObject	_objectMainSupportPer;
	public GameObject	_objectAddMainStat;
	public GameObject	_objectAddMainSupportPer;
	public GameObject	_objectMainValueSort;

	public Transform[]	_transformCharIconArray;

	private List<GameObject> _charIconList = new List<GameObject>(); //캐릭터 icon

	/// <summary>
	/// Target indices of the requests that pass SetEffect's filter, in request order; _listArray is
	/// the position of the next entry to show.
	/// </summary>
	private List<uint> _levelupSuccesList = new List<uint>();
	/// <summary>
	/// Request list handed to SetEffect; entries are looked up in it by TargetIndex.
	/// </summary>
	private List<CharGrowthUpRequestData> _growthUpRequestDataList = new List<CharGrowthUpRequestData>();

	/// <summary>
	/// True from SetEffect until LevelUpEffectEnd; while it is true, OnClose, OnResultPopupOpen and
	/// OnResultPopupClose do nothing.
	/// </summary>
	private bool	_isLevelUpEvent;
	/// <summary>
	/// Receives OnCloseGrowEffect when the window closes; assigned through SetEventTrigger.
	/// </summary>
	private GameObject _eventTrigger;
	private string _attckIcon = "card_icon_attack";
	private string _supportIcon = "card_icon_support";

	/// <summary>
	/// Delay PlayEffectSound waits before deciding whether to play the big-success sound.
	/// </summary>
	public float	_defaultExpertUpSec = 2.0f;
	public float	_bonusExpertUpSec = 1.0f;
	/// <summary>
	/// Added to _bonusExpertUpSec as the extra wait after a non-plain result, both before advancing
	/// and after the big-success sound.
	/// </summary>
	public float	_bonusEffectSec = 1.5f;
	/// <summary>
	/// Duration of the first experience pass; copied into _progressSec by StartLevelUpProcess.
	/// </summary>
	public float	_secNormalExpertUpSec = 2.0f;
	/// <summary>
	/// Duration of the bonus experience pass.
	/// </summary>
	public float	_secBonusExpertUpSec = 1.0f;
	/// <summary>
	/// Duration of the pass currently run by StartExpertAddProcess; overwritten before each pass.
	/// </summary>
	private float	_progressSec = 5.0f;
	private bool	_isPlayBigSuccessSound;
	/// <summary>
	/// Delay before WaitNextEffect advances to the next character; reset to 3.5 in
	/// SetLevelUpProcessData.
	/// </summary>
	private float	_levelUpWaitTime = 3.50f;

	private BattleCharData	_charData;
	private int				_listArray;
	private int				_maxLevel;
	/// <summary>
	/// Level currently shown; raised by StartExpertAddProcess as the bar crosses thresholds.
	/// </summary>
	private int				_currentLevel;
	/// <summary>
	/// Experience inside the current level at the start of a pass; each pass writes its leftover
	/// back here so the next pass continues from it.
	/// </summary>
	private float			_beforeExpert;
	private float			_addExpert;
	private float			_nextMaxExperience;
	/// <summary>
	/// Stats at the starting level, kept so SetAddStatText can show the total gain at the end.
	/// </summary>
	private float			_beforeMainValue;
	private float			_beforeHealthValue;
	/// <summary>
	/// Stats just before the latest level step; UpdateText tweens from these toward the rebuilt
	/// values.
	/// </summary>
	private float			_addMainValue;
	private float			_addHealthValue;

	void Awake()
	{
		InitCharIcon();
	}

	private void InitCharIcon()
	{
		// With no slots assigned no icons exist, so SetEffect's loop breaks at once and a run ends
		// immediately.
		if ( _transformCharIconArray == null )
			return;

		GameObject charIconFile = Resources.Load("Prefabs/CharUpgrade/GrowEffectLevelupCharItem", typeof( GameObject )) as GameObject;
		GameObject oCharIcon;
		Transform tCharIcon;
		// One icon per slot; the icon count caps how many requests SetEffect and OnCharIconList
		// can use.
		for( int i = 0; i < _transformCharIconArray.Length; ++i )
		{
			oCharIcon = Instantiate(charIconFile, Vector3.zero, Quaternion.identity) as GameObject;
			tCharIcon = oCharIcon.transform;
			tCharIcon.parent = _transformCharIconArray[i];
			tCharIcon.localScale = Vector3.one;
			tCharIcon.localPosition = Vector3.zero;
			_charIconList.Add(oCharIcon);
		}
	}
	
	/// <summary>
	/// Resets the view to its pre-run state each time the window is enabled.
	/// </summary>
	void OnEnable()
	{
		_objectLevelup.SetActive(false);
		_objectSkipButton.SetActive(false);
		_objectButtonClose.SetActive( false );
		_objectButtonResult.SetActive( false );
		_objectCharIconParent.SetActive( true );
		_objectCharLevelupSuccessEffect.SetActive( false );
		_objectAddMainStat.SetActive(false);
		_objectAddHealthStat.SetActive( false );
		_objectMainSupportPer.SetActive( false );
		_objectAddMainSupportPer.SetActive( false );
		_objectHealthValue.SetActive(true);
		_objectMainStateValue.SetActive( true);

		// Coroutines stop when the object is disabled, so a tween cut off by UpdateText may have
		// left the labels pulsing; this stops them.
		_objectHealthValue.SendMessage("StopRepeatScale");
		_objectMainStateValue.SendMessage("StopRepeatScale");
	}

	void SetEventTrigger(GameObject _object)
	{
		_eventTrigger = _object;
	}

	/// <summary>
	/// Ignored while a run is in progress; otherwise notifies the trigger object and hides the
	/// window.
	/// </summary>
	public void OnClose()
	{
		if( _isLevelUpEvent == false )
		{
			if(_eventTrigger != null)
				_eventTrigger.SendMessage( "OnCloseGrowEffect" );

            gameObject.SetActive( false );
		}
	}

	public void OnResultPopupClose() 
	{
		if( _isLevelUpEvent == false )
		{
			_objectCharIconParent.SetActive( false );
		}
	}

	/// <summary>
	/// Clears the icons that match queued characters and then refills them through OnCharIconList;
	/// the queue never has more entries than icons, because SetEffect caps it.
	/// </summary>
	public void OnResultPopupOpen() 
	{
		if( _isLevelUpEvent == false )
		{
			_objectCharIconParent.SetActive( true );
			for( int i = 0, j = _levelupSuccesList.Count; i < j; ++i )
			{
				_charIconList[i].SendMessage("SetEmpty", false);
			}
			OnCharIconList();
		}
	}

	/// <summary>
	/// Stops every timer, animation and sound coroutine, jumps to the last queued entry, ends the
	/// run, and then loads that entry again so its own animation replays. The skip button is shown
	/// only when the queue has more than one entry.
	/// </summary>
	public void OnClickSkip()
	{
		StopAllCoroutines();

		_listArray = _levelupSuccesList.Count - 1;
		LevelUpEffectEnd();
        CharGrowthUpRequestData requestData = _growthUpRequestDataList.Find(r => r.TargetIndex == _levelupSuccesList[_listArray]);
		if (requestData != null && requestData.CharInfo != null)
		{
			SetLevelUpProcessData(requestData);
		}


		_objectSkipButton.SetActive(false);
	}

	/// <summary>
	/// Starts a run. It keeps requests with a nonzero TargetIndex and a non-empty _stuffList,
	/// looking only at request positions below the icon count. For example, with 5 icons and 7
	/// requests, requests 6 and 7 are never considered.
	/// </summary>
	private void SetEffect( List<CharGrowthUpRequestData> _dataList )
	{
		_isLevelUpEvent = true;
		_isPlayBigSuccessSound = false;
		_growthUpRequestDataList = _dataList;
		_levelupSuccesList.Clear();

		_objectHealthValue.SetActive(true);
		_objectMainStateValue.SetActive(true);

        for (int i = 0; i < _growthUpRequestDataList.Count; ++i)
		{
			if (i >= _charIconList.Count)
				break;

			if(_growthUpRequestDataList[i].TargetIndex == 0)
				continue;

			if(_growthUpRequestDataList[i]._stuffList == null || _growthUpRequestDataList[i]._stuffList.Count == 0)
				continue;

			_levelupSuccesList.Add( _growthUpRequestDataList[i].TargetIndex );
		}

		// Icons stay hidden during the run; OnResultPopupOpen shows them again.
		_objectCharIconParent.SetActive( false );

		_listArray = 0;
		SetLevelUpResultEffect();

        // Started once per run. It reads the flag after _defaultExpertUpSec, so the big-success
        // sound depends on whichever character is showing at that moment.
        StartCoroutine("PlayEffectSound");
	}

	/// <summary>
	/// Advances the queue; _listArray is incremented before loading, so it always points past the
	/// shown entry. A missing request or missing CharInfo ends the whole run rather than skipping
	/// that entry.
	/// </summary>
	private void SetLevelUpResultEffect()
	{
		if (_listArray < _levelupSuccesList.Count)
		{
			CharGrowthUpRequestData requestData = _growthUpRequestDataList.Find(r => r.TargetIndex == _levelupSuccesList[_listArray]);
			_listArray++;
			if (requestData != null)
			{
				if (requestData.CharInfo != null)
				{
					SetLevelUpProcessData(requestData);

					// Stopping first keeps a single timer chain even when this is called again
					// before the previous wait ends.
					StopCoroutine("WaitNextEffect");
					StartCoroutine("WaitNextEffect", _levelUpWaitTime);
					if (1 < _levelupSuccesList.Count)
					{
						_objectSkipButton.SetActive(true);
					}
				}
				else
				{
					LevelUpEffectEnd();
				}
			}
			else
			{
				LevelUpEffectEnd();
			}
		}
		else
		{
			LevelUpEffectEnd();
		}
	}

	private void SetLevelUpProcessData(CharGrowthUpRequestData _requestData)
	{
		_objectLevelup.SetActive( false );

		// Reset for each character, before the new entry is animated.
		_levelUpWaitTime = 3.50f;

		// Stop before Play restarts the animation from its beginning even if it is still running.
		_animParent.Stop();
		_animParent.Play();

		// The flag is set on each call, only for a non-plain result. WaitNextEffect
		// and PlayEffectSound read it to add the bonus time.
		if(_requestData.LevelUpSuceesType != CharLevelUpSuccessType.CLUST_SUCCESS)
		{
			_isPlayBigSuccessSound = true;
		}
		else
		{
			_isPlayBigSuccessSound = false;
		}

		_objectChar.SetActive( true );
		_objectChar.SendMessage( "ChangeSpriteByPath", _requestData.CharInfo.GetCharDesignBasic()._uiCardImageName );

		// Rebuilds the character at the level from value 1, so its stats and thresholds match the
		// starting point of the animation.
		_charData = new BattleCharData( GameUtil.ConvertSimpleByCharCode(_requestData.CharInfo.GetCharBasic()._code, (short)_requestData.GetGrowEffectWindowData().GetValue1(), 0) );
		BattleCharStat charState = _charData.GetCharStat();
		CharBasic charBasic = _charData.GetChar();
		_maxLevel = charBasic._growthInfo._maxLevel;
		_currentLevel = _charData.GetLevel();
		_beforeExpert = _requestData.GetGrowEffectWindowData().GetValue2();
		_addExpert = _requestData.GetGrowEffectWindowData().GetValue3();
		// Clamps the gain to what remains up to max level. For example, costs of 200 and 300 left,
		// 120 already earned and 1000 offered give min(500 - 120, 1000) = 380.
		_addExpert = Mathf.Min( GetRemainMaxLevelExperience() - _beforeExpert, _addExpert );
		_nextMaxExperience = charBasic._growthInfo.GetNextMaxExperience( _charData.GetLevel() );
		float rate = _requestData.GetGrowEffectWindowData().GetValue2() / _nextMaxExperience;

		_objectLevel.SendMessage( "SetText", _charData.GetLevel().ToString() );
		SetExpertValue( rate );

		// Type 4 uses the support sprite and title text, and its main stat is shown as a
		// percentage by SetMainStatText.
		if(charBasic._type == 4)
		{
			_spriteMainStatIcon.spriteName = _supportIcon;
			_objectTitleMainState.SendMessage("SetText", LocalTextData.GetLocalText(74));
		}
		else
		{
			_spriteMainStatIcon.spriteName = _attckIcon;
			_objectTitleMainState.SendMessage("SetText", LocalTextData.GetLocalText(73));
		}
		
		// Starting stats, read before any level step, for the final gain display.
		_beforeMainValue = charState.GetValueByCharType(charBasic._type);
		_beforeHealthValue = _charData.GetCharStat().GetMaxHealth();
		SetCharStatData(false);

		_objectAddMainStat.SetActive(false);
		_objectAddHealthStat.SetActive(false);
		_objectAddMainSupportPer.SetActive(false);
		// Runs alongside the WaitNextEffect timer started by SetLevelUpResultEffect; the two are
		// not synchronised.
		StartCoroutine("StartLevelUpProcess",_requestData.GetGrowEffectWindowData());
	}

	private void LevelUpEffectEnd()
	{
		_isLevelUpEvent = false;
		_objectSkipButton.SetActive(false);
		_objectButtonClose.SetActive( true );
		_objectButtonResult.SetActive( true );

		// The icon summary is opened only when more than one character was processed.
		if(_levelupSuccesList.Count > 1)
			OnResultPopupOpen();
	}

	/// <summary>
	/// Applies the same filter as SetEffect plus a null check on the window data, and fills icons
	/// from slot 0 with j counting filled slots.
	/// </summary>
	private void OnCharIconList()
	{
		int j = 0;
        for( int i = 0; i < _growthUpRequestDataList.Count; ++i)
		{
			if (j >= _charIconList.Count)
				break;

			if (_growthUpRequestDataList[i].GetGrowEffectWindowData() == null)
				continue;

			if (_growthUpRequestDataList[i].TargetIndex == 0)
				continue;

			if (_growthUpRequestDataList[i]._stuffList == null || _growthUpRequestDataList[i]._stuffList.Count == 0)
				continue;
			
			_charIconList[j].SendMessage("SetIcon", _growthUpRequestDataList[i].TargetIndex);
			_charIconList[j++].SendMessage("SetGrowEffectWindowData", _growthUpRequestDataList[i].GetGrowEffectWindowData());
		}
	}

	/// <summary>
	/// True tweens toward the current stats; false writes them at once.
	/// </summary>
	private void SetCharStatData(bool isEffect)
	{
		if (isEffect == true)
		{
			StopCoroutine("UpdateText");
			StartCoroutine("UpdateText");
		}
		else
		{
			BattleCharStat charState = _charData.GetCharStat();
			CharBasic charBasic = _charData.GetChar();
			SetMainStatText(charState.GetValueByCharType(charBasic._type), charState.GetMaxHealth(), charBasic._type);
		}
	}

	private IEnumerator StartLevelUpProcess(GrowEffectWindowData _growEffectData)
	{
		int startLevel = _currentLevel;
		_progressSec = _secNormalExpertUpSec;
		CharLevelUpSuccessEffect(CharLevelUpSuccessType.CLUST_SUCCESS);
		yield return StartCoroutine("StartExpertAddProcess");

		// If the first pass gained levels, _charData still holds the old level, so its stats
		// become the tween start; then it is rebuilt at the new level and the tween runs.
		if (startLevel < _currentLevel)
		{
			BattleCharStat charState = _charData.GetCharStat();
			CharBasic charBasic = _charData.GetChar();
			_addMainValue = charState.GetValueByCharType(charBasic._type);
			_addHealthValue = charState.GetMaxHealth();

			_charData.SetBattleChar(GameUtil.ConvertSimpleByCharCode(_charData.GetChar()._code, (short)_currentLevel, 0));
			SetCharStatData(true);
		}
			

		// Any value 4 other than 1 adds a bonus pass worth value 3 times the multiplier minus
		// value 3, never negative. For example, 100 with a multiplier of 1.5 adds 50 more, clamped
		// against the remaining experience from the level and leftover reached by the first pass.
		if ((int)_growEffectData.GetValue4() != 1)
		{
			startLevel = _currentLevel;
			CharLevelUpSuccessEffect((CharLevelUpSuccessType)_growEffectData.GetValue4());

			_addExpert = Mathf.Max(0f, _growEffectData.GetValue3() * CharBalanceData.GetLevelUpSuccessMultiply((CharLevelUpSuccessType)(int)_growEffectData.GetValue4()) - _growEffectData.GetValue3());
            _addExpert = Mathf.Min(GetRemainMaxLevelExperience() - _beforeExpert, _addExpert);
			// A fixed pause before the bonus pass, independent of _bonusEffectSec.
			yield return new WaitForSeconds(1.5f);
			_progressSec = _secBonusExpertUpSec;
			yield return StartCoroutine("StartExpertAddProcess");

			if (startLevel < _currentLevel)
			{
				BattleCharStat charState = _charData.GetCharStat();
				CharBasic charBasic = _charData.GetChar();
				_addMainValue = charState.GetValueByCharType(charBasic._type);
				_addHealthValue = charState.GetMaxHealth();

				_charData.SetBattleChar(GameUtil.ConvertSimpleByCharCode(_charData.GetChar()._code, (short)_currentLevel, 0));
				SetCharStatData(true);
			}
		}

		// The gain labels appear only if the final level is above the starting level from value 1.
		if ((int)_growEffectData.GetValue1() < _currentLevel)
		{
			yield return new WaitForSeconds(0.5f);
			BattleCharStat charState = _charData.GetCharStat();
			CharBasic charBasic = _charData.GetChar();
			SetAddStatText(charState.GetValueByCharType(charBasic._type), _beforeMainValue, charState.GetMaxHealth(), _beforeHealthValue, charBasic._type);
		}
	}

	/// <summary>
	/// Each frame, the target total is _addExpert times min(1, elapsed/_progressSec), and only the
	/// increase since the last frame is fed to GetLevelSimulation together with the carried
	/// leftover. For example, with 300 over 2 s, the total at 0.5 s is 75, and if 60 was already
	/// fed, 15 is added.
	/// </summary>
	private IEnumerator StartExpertAddProcess()
	{
		float progressValue = 0f;
		// Already at max: the bar is drawn full and nothing is animated.
		if (_currentLevel == _maxLevel)
		{
			progressValue = 1f;
			SetExpertValue(progressValue);
			yield break;
		}

		CharBasic charBasic = _charData.GetChar();
		float currentTime = 0f;
		double simulationAddExp = 0;
		double simulationExpert = _beforeExpert;
		int simulationLevel = _currentLevel;
		while (true)
		{
			currentTime += Time.deltaTime;

			double rateExpert = _addExpert * Mathf.Min(1f, currentTime / _progressSec);
			simulationLevel = GetLevelSimulation(charBasic, simulationLevel, simulationExpert + (rateExpert - simulationAddExp), ref progressValue, ref simulationExpert);
			simulationAddExp = rateExpert;


			// When a threshold is crossed, it updates the label and threshold; reaching max stops
			// the pass early and saves the leftover.
			if (simulationLevel != _currentLevel)
			{
				_currentLevel = simulationLevel;
				_objectLevel.SendMessage("SetText", _currentLevel.ToString());

				_nextMaxExperience = charBasic._growthInfo.GetNextMaxExperience(_currentLevel);
				if (_currentLevel == _maxLevel)
				{
					progressValue = 1f;
					SetExpertValue(progressValue);
					_beforeExpert = (float)simulationExpert;
					break;
				}
			}

			SetExpertValue(progressValue);
			// The last frame uses a rate of 1, so the full amount has been fed; the leftover is
			// saved for the next pass.
			if (currentTime >= _progressSec)
			{
				_beforeExpert = (float)simulationExpert;

                yield break;
			}

			yield return null;
		}
	}

	/// <summary>
	/// Spends whole thresholds from the given experience and returns the new level; the leftover
	/// goes out through _currentExpert and the bar fraction through _progressValue. For example,
	/// level 3 with 250 and a threshold of 200 becomes level 4 with 50, and a next threshold of 300
	/// gives about 0.167. If the level is already at max, _progressValue is left unchanged.
	/// </summary>
	private int GetLevelSimulation(CharBasic _charBasic, int _level, double _simulationExp, ref float _progressValue, ref double _currentExpert)
	{
		_currentExpert = _simulationExp;
		while (_level < _charBasic._growthInfo._maxLevel)
		{
			double nextMaxExperience = _charBasic._growthInfo.GetNextMaxExperience(_level);
			if (_simulationExp >= nextMaxExperience)
			{
				if (_level < _charBasic._growthInfo._maxLevel)
				{
					// The Level label turns on at the first threshold crossed and stays on until
					// SetLevelUpProcessData hides it.
					_objectLevelup.SetActive(true);

					_level++;
					_simulationExp -= nextMaxExperience;
					_currentExpert = _simulationExp;
					if (_level >= _charBasic._growthInfo._maxLevel)
					{
						_progressValue = 1f;
						break;
					}
				}
				else
				{
					_progressValue = 1f;
					break;
				}
			}
			else
			{
				_progressValue = (float)_simulationExp / (float)nextMaxExperience;
				break;
			}
		}
		return _level;
	}
	
	/// <summary>
	/// Waits, adds the bonus time if the current character had a non-plain result, and then
	/// advances the queue.
	/// </summary>
	private IEnumerator WaitNextEffect(float _sec)
	{
		yield return new WaitForSeconds(_sec);

		if(_isPlayBigSuccessSound == true)
		{
			yield return new WaitForSeconds(_bonusEffectSec + _bonusExpertUpSec);
		}

		SetLevelUpResultEffect();
	}

	private IEnumerator PlayEffectSound()
	{
		GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._levelupSuccess );
		yield return new WaitForSeconds( _defaultExpertUpSec );

		if(_isPlayBigSuccessSound == true)
		{
			GameUtil.PlayAudio( SoundType.ST_EFFECT, SoundExtendData.Data._levelupBigSuccess );
			yield return new WaitForSeconds(_bonusEffectSec + _bonusExpertUpSec);
		}
	}

	/// <summary>
	/// Only big and super success show the effect object; other values leave it as it is.
	/// </summary>
	private void CharLevelUpSuccessEffect( CharLevelUpSuccessType _type )
	{
		switch(_type)
		{
            case CharLevelUpSuccessType.CLUST_BIG_SUCCESS:
            case CharLevelUpSuccessType.CLUST_SUPER_SUCCESS:
                _objectCharLevelupSuccessEffect.SetActive(true);
                _objectCharLevelupSuccessEffect.SendMessage("SetSuccessEffect", _type);
                break;
		}
	}

	/// <summary>
	/// Flooring to thousandths keeps the percentage from rounding up, so 0.99987 becomes 0.999 and
	/// shows as 99.9%. At max level, local text replaces the percentage.
	/// </summary>
	private void SetExpertValue(float _rate)
	{
		_rate = Mathf.Floor(_rate * 1000f) * 0.001f;
		_transformGauge.localScale = new Vector3(_rate, 1f, 1f);

		if(_maxLevel == _currentLevel)
		{
			_objectExpRate.text = LocalTextData.GetLocalText(10125);
		}
		else
		{
			_objectExpRate.text = (_rate * 100).ToString("0.#") + "%";
		}
	}


	/// <summary>
	/// Tweens both labels linearly from the stats before the level step to the rebuilt stats over
	/// 0.5 s, with the labels pulsing, and then writes the exact final values.
	/// </summary>
	IEnumerator UpdateText()
	{
		BattleCharStat charState = _charData.GetCharStat();
		CharBasic charBasic = _charData.GetChar();
		float targetMainValue = 0f;
		float targetHealthValue = 0f;

		
		targetMainValue = charState.GetValueByCharType(charBasic._type);
		targetHealthValue = charState.GetMaxHealth();

		float timeSec = 0.5f;
		float currentTime = 0f;

		float prevMain = _addMainValue;
		float prevHealth = _addHealthValue;

		float currentMain = prevMain;
		float currentHealth = prevHealth;

		_objectHealthValue.SendMessage("StartRepeatScale");
		_objectMainStateValue.SendMessage("StartRepeatScale");

		while (true)
		{
			currentTime += Time.deltaTime;
			if (currentTime >= timeSec)
				break;

			float rate = currentTime / timeSec;
			currentMain = prevMain + (targetMainValue - prevMain) * rate;
			currentHealth = prevHealth + (targetHealthValue - prevHealth) * rate;

			SetMainStatText(currentMain, currentHealth, charBasic._type);

			yield return null;
		}

		_objectHealthValue.SendMessage("StopRepeatScale");
		_objectMainStateValue.SendMessage("StopRepeatScale");

		currentMain = charState.GetValueByCharType(charBasic._type);
		currentHealth = charState.GetMaxHealth();
		SetMainStatText(currentMain, charState.GetMaxHealth(), charBasic._type);
	}

	/// <summary>
	/// Type 4 shows the value times 100 with up to two decimals plus a separate % label, so 0.125
	/// shows as 12.5; other types show the value truncated to an integer. Both sort objects are
	/// then sent Sort.
	/// </summary>
	private void SetMainStatText(float _value, float _hValue, int _type)
	{
		if(_type == 4)
		{
			_objectMainStateValue.SendMessage("SetText", (_value * 100).ToString("0.##"));
			_objectMainSupportPer.SetActive(true);
			_objectMainSupportPer.SendMessage("SetText","%");
		}
		else
		{
			_objectMainStateValue.SendMessage("SetText", ((int)_value).ToString("0"));
			_objectMainSupportPer.SetActive(false);
		}

		_objectHealthValue.SendMessage("SetText", ((int)_hValue).ToString("0"));

		_objectMainValueSort.SendMessage("Sort");
		_objectHealthValueSort.SendMessage("Sort");
	}

	/// <summary>
	/// For types other than 4, each stat is truncated before subtracting, so 105.9 after and 100.2
	/// before show ▲5.
	/// </summary>
	private void SetAddStatText(float _afterValue, float _beforeValue, float _afterHValue, float _beforeHValue, int _type)
	{
		_objectAddMainStat.SetActive(true);
		_objectAddHealthStat.SetActive(true);

		if (_type == 4)
		{
			_objectAddMainStat.SendMessage("SetText", string.Format("▲{0}", ((_afterValue - _beforeValue) * 100).ToString("0.##")));
			_objectAddMainSupportPer.SetActive(true);
			_objectAddMainSupportPer.SendMessage("SetText", "%");
		}
		else
		{
			_objectAddMainStat.SendMessage("SetText", string.Format("▲{0}", ((int)_afterValue - (int)_beforeValue).ToString("0")));
			_objectAddMainSupportPer.SetActive(false);
		}

		_objectAddHealthStat.SendMessage("SetText", string.Format("▲{0}", ((int)_afterHValue - (int)_beforeHValue).ToString("0")));

		_objectMainValueSort.SendMessage("Sort");
		_objectHealthValueSort.SendMessage("Sort");
	}

	/// <summary>
	/// Sums the per-level experience requirements from the current level up to max; returns 0 when
	/// no character has been loaded.
	/// </summary>
	public int GetRemainMaxLevelExperience()
	{
		if (_charData == null)
			return 0;

		int sum = 0;
		for (int i = _currentLevel; i < _charData.GetChar()._growthInfo._maxLevel; ++i)
		{
			sum += CharInfoData.GetCharLevelupNextExpert(_charData.GetChar()._growthInfo._charLevelupXmlIndex, i);
		}
		return Mathf.Max(0, sum);
	}
}
