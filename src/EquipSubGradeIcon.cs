/*
 * Shows the grade of one random option slot of an equipment item, or a lock with a "+N" label when
 * the slot has no usable grade. SetRandomOptionIndex must pick the slot before SetEquipmentBasic,
 * since the index starts at MAX. Tapping the icon opens a popup with up to two stat rows for that
 * option. A coroutine hides the popup after _closeSec seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EquipSubGradeIcon : MonoBehaviour
{
	public GameObject _objectIcon;
	public GameObject _objectLock;
	public UILabel _labelLockText;
	public string[] _iconName = new string[10];

	public string[] _spritePathGrade;

	/// <summary>
	/// Stat rows: index 0 is filled from _mainType and index 1 from _mainType2.
	/// </summary>
	public GameObject[] _objectStateIcon = new GameObject[2];
	public UISprite[] _spriteMainStatIcon = new UISprite[2];
	public UILabel[] _labelStatValue = new UILabel[2];
	public Transform _transformStateParent;

	public GameObject _objectTourchInfo;
	public float _distanceHeight = 10f;
	/// <summary>
	/// Popup lifetime in seconds, counted in real time when the game is paused.
	/// </summary>
	float _closeSec = 1.5f;

	EquipmentBasic _basic;

	EquipRanOptionIndex _ranOptionIndex = EquipRanOptionIndex.MAX;

	void OnDisable()
	{
		if ( _objectTourchInfo != null && _objectTourchInfo.activeSelf)
			_objectTourchInfo.SetActive(false);
	}

	private void SetRandomOptionIndex(int _optionIndex)
	{
		_ranOptionIndex = (EquipRanOptionIndex)_optionIndex;
	}

	private void SetEquipmentBasic(EquipmentBasic _equipmentBasic)
	{
		// Cancels a pending auto-close from an earlier tap, so it cannot run against the newly
		// bound item.
		StopAllCoroutines();

		if (_objectTourchInfo != null && _objectTourchInfo.activeSelf)
			_objectTourchInfo.SetActive(false);


		_basic = _equipmentBasic;

		int grade = _basic._subBasic.GetOptionByArray((int)_ranOptionIndex);

		// Both -1 and 10 show the lock; any other value indexes the sprite paths.
		if (grade == -1)
		{
			LockIcon(_ranOptionIndex);
		}
		else if (grade == 10)
		{
			LockIcon(_ranOptionIndex);
		}
		else
		{
			SetIconGrade(grade);
		}
	}

	private void SetIconGrade(int _grade)
	{
		// Sub grades index from 0, unlike the main grade icon; a grade at or past the array end
		// logs and keeps the current icon.
		if (_spritePathGrade.Length <= _grade)
		{
			GameUtil.Log("SetIconGrade Length over _grade : " + _grade);
			return;
		}

		if (string.IsNullOrEmpty(_spritePathGrade[_grade]))
		{
			GameUtil.Log("SetIconGrade _spritePathGrade[] Setting plz [AtlasName*SpriteName]" + _grade);
			return;
		}

		_objectLock.SetActive(false);
		_objectIcon.SetActive(true);

		_objectIcon.SendMessage("ChangeSpriteByPath", _spritePathGrade[_grade]);
	}

	private void LockIcon(EquipRanOptionIndex _index)
	{
		_objectIcon.SetActive(false);
		
		int option = 0;

		// The slot sets the label: RAN1 shows "+3", RAN2 "+6", RAN3 "+9", and any other slot "+0".
		switch(_index)
		{
			case EquipRanOptionIndex.EROI_RAN1:
				option = 3;
				break;
			case EquipRanOptionIndex.EROI_RAN2:
				option = 6;
				break;
			case EquipRanOptionIndex.EROI_RAN3:
				option = 9;
				break;
		}

		_objectLock.SetActive(true);
		if (_labelLockText != null)
		{
			_labelLockText.text = string.Format("{0}{1}", "+", option.ToString());
		}
	}

	public void OnClickGradeIcon()
	{
		if (_basic == null)
			return;

		if (_objectTourchInfo == null)
			return;

		// Taps are ignored while the popup is open, so the close timer is not started twice.
		if (_objectTourchInfo.activeSelf)
			return;

		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeOptionTouch);

		_objectTourchInfo.SetActive(true);

		// Both rows use the same slot's option value and differ only in stat type and which main
		// option they read.
		SetStateInfoIcon(0, _basic._mainType, _basic._mainBasic.GetRandomOptionValue(EquipSubOptionIndex.ESOI_MAIN1, _basic._subBasic.GetOptionValueByArray((int)_ranOptionIndex)));
		SetStateInfoIcon(1, _basic._mainType2, _basic._mainBasic.GetRandomOptionValue(EquipSubOptionIndex.ESOI_MAIN2, _basic._subBasic.GetOptionValueByArray((int)_ranOptionIndex)));

		SetPosition();

		StartCoroutine("DelayCloseProcess");
	}

	void SetStateInfoIcon(int _array, int _type, float _value)
	{
		// Type 0 hides the row; other types pick a sprite from _iconName, so they must be below
		// its length (10 by default).
		if (_type != 0)
		{
			_objectStateIcon[_array].SetActive(true);
			_spriteMainStatIcon[_array].spriteName = _iconName[_type];
			_labelStatValue[_array].text = EquipmentInfoData.GetEquipOptinValueText(_type, _value, true);
			_objectStateIcon[_array].SendMessage("Sort");
		}
		else
		{
			_objectStateIcon[_array].SetActive(false);
		}
	}

	void SetPosition()
	{
		int numberActiveIcon = 0;
		float positionY = 0f;

		// positionY ends as _distanceHeight times the number of active rows before the last active
		// one: with both active and 10, it is 10; with one active, 0.
		for (int count = 0, length = _objectStateIcon.Length; count < length; ++count)
		{
			if(_objectStateIcon[count].activeSelf)
				positionY = _distanceHeight * numberActiveIcon++;
		}

		_transformStateParent.localPosition = new Vector3(0, positionY, 0);
	}

	IEnumerator DelayCloseProcess()
    {
		// WaitForSeconds runs on scaled time and would not finish at timeScale 0. The paused
		// branch therefore adds realtimeSinceStartup deltas once per frame until _closeSec passes.
		// The scale is checked only once, at the start.
		if (Time.timeScale == 0f)
		{
			float _progressTime = 0f;
			float _timeAtLastFrame = 0f;
			float _timeAtCurrentFrame = 0f;
			float _deltaTime = 0f;

			_timeAtLastFrame = Time.realtimeSinceStartup;

			while (true)
			{
				_timeAtCurrentFrame = Time.realtimeSinceStartup;
				_deltaTime = _timeAtCurrentFrame - _timeAtLastFrame;
				_timeAtLastFrame = _timeAtCurrentFrame;
				_progressTime += _deltaTime;

				if (_progressTime >= _closeSec)
					break;

				yield return new WaitForEndOfFrame();
			}
		}
		else
		{
			yield return new WaitForSeconds(_closeSec);
		}

		_objectTourchInfo.SetActive(false);
	}

	void OnDisableSUbGradeIcon()
	{
		_objectIcon.SetActive(false);
	}
}
