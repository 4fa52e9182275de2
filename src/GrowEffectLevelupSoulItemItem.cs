/*
 * Shows one soul item's icon, level and experience gauge, and animates gained experience with
 * level-ups along the way. SetIcon must run first: it looks the item up by inventory index, keeps
 * its basic data and shows only the icon. SetGrowEffectWindowData then reads the starting level,
 * held experience and gain, and starts ProcessAddExpert. That coroutine feeds a share of the gain
 * through GetLevelSimulation each frame and redraws through SetExpertValue. Awake and OnDisable
 * hide every widget.
 */
using System.Collections;
using UnityEngine;

public class GrowEffectLevelupSoulItemItem : MonoBehaviour
{
	public Vector3 _iconScale = Vector3.one;
	public Vector3 _iconBackgroundScale = Vector3.one;
	public Vector3 _iconPos = Vector3.zero;
	public GameObject _objectLevelup;
	public Transform _transformSoulItemIcon;
	public GameObject _objectLevel;
	public GameObject _objectGauge;
	public GameObject _objectExpRate;
	public GameObject _objectGaugeBack;

	/// <summary>
	/// Length in seconds of the gain animation; ProcessAddExpert spreads _addExpert linearly over
	/// it. It is not assigned in this class.
	/// </summary>
	private float _defaultExpertUpSec;
	private SoulItemBasic _soulItemBasic;
	private GameObject _objectSoulItemIcon;
	private SoulItemGrowEffectWindowData _growEffectData;
	private int _maxLevel;
	private int _currentLevel;
	private float _addExpert;
	private float _beforeExpert;
	private float _nextMaxExpert;

	private void Awake()
	{
		// One icon instance is created here and reused; later calls only toggle or message it.
		_objectSoulItemIcon = Object.Instantiate((Resources.Load("Prefabs/Icon/SoulItemIcon", typeof(GameObject)) as GameObject), Vector3.zero, Quaternion.identity);
		Transform iconTransform = _objectSoulItemIcon.transform;
		iconTransform.parent = _transformSoulItemIcon;
		iconTransform.localScale = _iconScale;
		iconTransform.localPosition = _iconPos;
		_objectSoulItemIcon.SendMessage("SetBackGoundSacle", _iconBackgroundScale);
		SetEmpty(_active: false);
	}

	private void OnDisable()
	{
		SetEmpty(_active: false);
	}

	/// <summary>
	/// Toggles all widgets, icon included, as one group; false gives a blank slot.
	/// </summary>
	private void SetEmpty(bool _active)
	{
		_objectLevel.SetActive(_active);
		_objectGauge.SetActive(_active);
		_objectLevelup.SetActive(_active);
		_objectExpRate.SetActive(_active);
		_objectSoulItemIcon.SetActive(_active);
		_objectGaugeBack.SetActive(_active);
	}

	private void SetIcon(uint _invenIndex)
	{
		SoulItemInvenBasic totalSoulItemInvenByIndex = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_invenIndex);
		if (totalSoulItemInvenByIndex == null)
		{
			return;
		}
		_soulItemBasic = totalSoulItemInvenByIndex.GetBasic();
		if (_soulItemBasic == null)
		{
			GameUtil.Log("GrowEffectUpgradeSoulItemItem - SetIcon / soulItemBasic is null");
		}
		else
		{
			// Hides everything first so a reused slot shows only the new icon until level data
			// arrives.
			SetEmpty(_active: false);
			_objectSoulItemIcon.SetActive(value: true);
			_objectSoulItemIcon.SendMessage("SetSoulItemExtendsData", new SoulItemExtendsData(totalSoulItemInvenByIndex.GetFullCode()));
		}
	}

	private void SetGrowEffectWindowData(SoulItemGrowEffectWindowData _data)
	{
		_growEffectData = _data;
		if (_growEffectData != null)
		{
			SetLevelInfo();
		}
	}

	/// <summary>
	/// Needs _soulItemBasic from an earlier SetIcon; Value1 is the starting level, Value2 the
	/// experience held in it, Value3 the gain to animate.
	/// </summary>
	private void SetLevelInfo()
	{
		_objectLevel.SetActive(value: true);
		_objectGauge.SetActive(value: true);
		_objectExpRate.SetActive(value: true);
		_objectGaugeBack.SetActive(value: true);
		_maxLevel = _soulItemBasic.GetMaxLevel();
		_currentLevel = (int)_growEffectData.GetValue1();
		_beforeExpert = _growEffectData.GetValue2();
		_addExpert = _growEffectData.GetValue3();
		_objectLevel.SendMessage("SetText", _currentLevel.ToString());
		_nextMaxExpert = _soulItemBasic.GetStuffNextExpValue((int)_growEffectData.GetValue1());
		// Starting fill is held experience over the current level's requirement, e.g. 40 of 200
		// gives 0.2.
		float _rate = _growEffectData.GetValue2() / _nextMaxExpert;
		SetExpertValue(_rate);
		StartCoroutine("ProcessAddExpert");
	}

	private void SetExpertValue(float _rate)
	{
		// Truncates to three decimals so the label never rounds up: 0.12345 becomes 0.123 and
		// shows as 12.3%.
		_rate = Mathf.Floor(_rate * 1000f) * 0.001f;
		_objectGauge.transform.localScale = new Vector3(_rate, 1f, 1f);
		if (_currentLevel == _maxLevel)
		{
			_objectExpRate.SendMessage("SetText", LocalTextData.GetLocalText(10125));
		}
		else
		{
			_objectExpRate.SendMessage("SetText", $"{(_rate * 100f).ToString("0.#")}%");
		}
	}

	private IEnumerator ProcessAddExpert()
	{
		float _progressValue = 0f;
		if (_currentLevel == _maxLevel)
		{
			_progressValue = 1f;
			SetExpertValue(_progressValue);
			yield break;
		}
		float _currentTime = 0f;
		double _simulationAddExp = 0.0;
		double _simulationExpert = _beforeExpert;
		int _simulationLevel = _currentLevel;
		while (true)
		{
			_currentTime += Time.deltaTime;
			// Cumulative gain that should be applied by now; only its growth since the last frame
			// is added, e.g. a target moving from 120 to 150 adds 30 to the carried experience.
			double _rateExpert = _addExpert * Mathf.Min(1f, _currentTime / _defaultExpertUpSec);
			_simulationLevel = GetLevelSimulation(_soulItemBasic, _simulationLevel, _simulationExpert + (_rateExpert - _simulationAddExp), ref _progressValue, ref _simulationExpert);
			_simulationAddExp = _rateExpert;
			if (_simulationLevel != _currentLevel)
			{
				_currentLevel = _simulationLevel;
				_objectLevel.SendMessage("SetText", _currentLevel.ToString());
				_nextMaxExpert = _soulItemBasic.GetStuffNextExpValue(_currentLevel);
				// Reaching max level fills the gauge and ends the animation even if time remains.
				if (_currentLevel == _maxLevel)
				{
					_progressValue = 1f;
					SetExpertValue(_progressValue);
					break;
				}
			}
			SetExpertValue(_progressValue);
			if (_currentTime >= _defaultExpertUpSec)
			{
				break;
			}
			yield return null;
		}
	}

	/// <summary>
	/// Spends experience level by level, subtracting each requirement and showing the level-up
	/// marker. E.g. level 3 holding 250 with requirements 100 then 200 ends at level 4, 150 left,
	/// progress 0.75. At max level the fill is 1.
	/// </summary>
	private int GetLevelSimulation(SoulItemBasic _soulItemBasic, int _level, double _simulationExp, ref float _progressValue, ref double _currentExpert)
	{
		_currentExpert = _simulationExp;
		while (_level < _maxLevel)
		{
			double stuffNextExpValue = _soulItemBasic.GetStuffNextExpValue(_level);
			if (_simulationExp >= stuffNextExpValue)
			{
				if (_level < _maxLevel)
				{
					_objectLevelup.SetActive(value: true);
					_level++;
					_simulationExp -= stuffNextExpValue;
					_currentExpert = _simulationExp;
					if (_level >= _maxLevel)
					{
						_progressValue = 1f;
						break;
					}
					continue;
				}
				_progressValue = 1f;
				break;
			}
			_progressValue = (float)_simulationExp / (float)stuffNextExpValue;
			break;
		}
		return _level;
	}
}
