/*
 * Plays the result animation of an equipment upgrade from EquipUpgradeWindowData.
 * SetUpgradeRuneEffect hides every result element, sets icons and background grade from the before
 * state, then starts the success or fail coroutine. The success path reveals the old and new power
 * grade, the random option rows and the main options with values that count up, and marks the
 * first over-limit random option as new. Both paths end by sending OnCompleteEffect to the event
 * trigger. While _isEvent is set, OnClose is ignored.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EquipmentUpgradeEffect : MonoBehaviour {
	public Animation _animParent;

	public UISprite[] _spriteRuneIcon;

	public GameObject _objectRuneGradeMainIcon;
	public GameObject _objectGrade;
	public GameObject _objectRuneGradeFlashing;
	public UILabel _labelRuneGrade;

	public GameObject[] _objectMainOption;
	public GameObject[] _objectMainOptionValue;
	public GameObject[] _objectAddMainOptionValue;

	public UISprite[] _spriteMainOptionIcon;
	public UILabel[] _labelMainOption;
	public UILabel[] _labelMainOptionValue;
	public UILabel[] _labelAddMainOptionValue;

	/// <summary>
	/// Used for the new-option title's position: this field when only one main option is shown,
	/// _duelOptionPos when there are two.
	/// </summary>
	public Vector3 _oneOptionPos;
	public Vector3 _duelOptionPos;

	public GameObject _objectNewOptionTitle;
	public GameObject _objectNewOption;

	public GameObject[] _objectRanOptionList;
	public GameObject[] _objectAnimationList;

	public string _successAnim = string.Empty;
	public string _failAnim = string.Empty;

	public string[] _iconName = new string[(int)EquipSubOptionType.ESOT_MAX];

	/// <summary>
	/// Receives OnCompleteEffect and OnCloseResultEffect. Both coroutines send to it directly, so
	/// it must be set through SetEventTrigger before SetUpgradeRuneEffect.
	/// </summary>
	private GameObject _eventTrigger;
	/// <summary>
	/// True while a result coroutine runs, which makes OnClose return early.
	/// </summary>
	private bool _isEvent;
	private EquipUpgradeWindowData _data;

	/// <summary>
	/// Clears the busy flag one frame later and closes, so the close is no longer blocked by a
	/// running sequence.
	/// </summary>
	IEnumerator AfterApplicationPause()
	{
		yield return null;
		
		_isEvent = false;
		
		OnClose();
	}

	void SetEventTrigger( GameObject _object )
	{
		_eventTrigger = _object;
	}

	public void OnClose()
	{
		if( _isEvent == true )
			return;

		if( _eventTrigger != null )
		{
			_eventTrigger.SendMessage("OnCloseResultEffect");
		}

		gameObject.SetActive(false);
	}

	void SetUpgradeRuneEffect( EquipUpgradeWindowData _upgradeData )
	{
		_data = _upgradeData;

		_objectGrade.SetActive(false);
		_objectRuneGradeMainIcon.SetActive(false);

		_objectMainOption[(int)EquipSubOptionIndex.ESOI_MAIN1].SetActive(false);
		_objectMainOption[(int)EquipSubOptionIndex.ESOI_MAIN2].SetActive(false);

		_objectNewOptionTitle.SetActive(false);
		_objectNewOption.SetActive(false);

		_objectAddMainOptionValue[(int)EquipSubOptionIndex.ESOI_MAIN1].SetActive(false);
		_objectAddMainOptionValue[(int)EquipSubOptionIndex.ESOI_MAIN2].SetActive(false);

		// _objectAnimationList is indexed with the same i, so it needs at least as many entries as
		// _objectRanOptionList.
		for( int i = 0, max = _objectRanOptionList.Length; i < max; ++i )
		{
			_objectRanOptionList[i].SetActive(false);
			_objectAnimationList[i].SetActive(false);
		}
		
		ChangeSpriteByPath((int)EquipSubOptionIndex.ESOI_MAIN1, _data.GetBeforeBasic()._mainBasic._imageName );
		ChangeSpriteByPath((int)EquipSubOptionIndex.ESOI_MAIN2, _data.GetBeforeBasic()._mainBasic._imageName2 );

		gameObject.SendMessage("SetBackgroundGrade", _data.GetBeforeBasic()._mainBasic._basicGrade );

		if( _data.IsSuccess() == true )
		{			
			_animParent.Play(_successAnim);
			
			StartCoroutine("StartSuccessProcess");
		}
		else
		{
			_animParent.Play(_failAnim);
			
			StartCoroutine("StartFailProcess");
		}
	}

	IEnumerator StartSuccessProcess()
	{
		_isEvent = true;

		// The first reveal comes one second after the animation starts. The grade label shows the
		// old power grade first and the new one half a second later.
		yield return new WaitForSeconds( 1.0f );

		// 이펙트 Sound
		GameUtil.PlayAudio (SoundType.ST_EFFECT,  SoundExtendData.Data._runeUpgradeSuccess);

		EquipmentBasic _beforeBasic = _data.GetBeforeBasic();
		EquipmentBasic _afterBasic = _data.GetAfterBasic();

		_objectGrade.SetActive(true);
		_labelRuneGrade.text = string.Format ("+{0}", _beforeBasic._subBasic._powerGrade.ToString() );
		_objectRuneGradeMainIcon.SetActive(true);
		_objectRuneGradeMainIcon.SendMessage("SetIconGrade", _beforeBasic._mainBasic._basicGrade );

		yield return new WaitForSeconds( 0.5f );

		_objectRuneGradeFlashing.SetActive(true);

		_labelRuneGrade.text = string.Format ("+{0}", _afterBasic._subBasic._powerGrade.ToString() );

		_objectNewOptionTitle.SetActive(true);

		// Grades come from the before state. The loop further down looks for the first slot whose
		// before grade is ERO_OVER_LIMIT.
		List<int> _gradeList = _beforeBasic._subBasic.GetEquipRandomOptions();

		// Every row first shows the before state; only the over-limit slot is rebound later.
		for( int i = 0, max = _objectRanOptionList.Length; i < max; ++i )
		{
			_objectRanOptionList[i].SetActive(true);
			_objectRanOptionList[i].SendMessage("SetRandomOptionIndex", i );
			_objectRanOptionList[i].SendMessage("SetEquipmentBasic", _beforeBasic );
		}

		_objectMainOption[(int)EquipSubOptionIndex.ESOI_MAIN1].SetActive(true);
		_spriteMainOptionIcon[(int)EquipSubOptionIndex.ESOI_MAIN1].spriteName = _iconName[_beforeBasic._mainType];
		_labelMainOption[(int)EquipSubOptionIndex.ESOI_MAIN1].text = EquipmentInfoData.GetEquipOptinLocalText (_beforeBasic._mainType );
		_labelMainOptionValue[(int)EquipSubOptionIndex.ESOI_MAIN1].text = EquipmentInfoData.GetEquipOptinValueText (_beforeBasic._mainType, _beforeBasic._mainValue, true );
		// Runs alongside this coroutine, counting the value from before to after over half a
		// second.
		StartCoroutine("UpdateMainOptionText", (int)EquipSubOptionIndex.ESOI_MAIN1 );

		// Whether the second main row shows, and where the title goes, depends on the before
		// state's second main type.
		if( _beforeBasic._mainType2 != (int)EquipMainOptionType.EMOT_NONE )
		{
			_objectMainOption[(int)EquipSubOptionIndex.ESOI_MAIN2].SetActive(true);
			_spriteMainOptionIcon[(int)EquipSubOptionIndex.ESOI_MAIN2].spriteName = _iconName[_beforeBasic._mainType2];
			_labelMainOption[(int)EquipSubOptionIndex.ESOI_MAIN2].text = EquipmentInfoData.GetEquipOptinLocalText (_beforeBasic._mainType2 );
			_labelMainOptionValue[(int)EquipSubOptionIndex.ESOI_MAIN2].text = EquipmentInfoData.GetEquipOptinValueText (_beforeBasic._mainType2, _beforeBasic._mainValue2, true );
			StartCoroutine("UpdateMainOptionText", (int)EquipSubOptionIndex.ESOI_MAIN2 );

			_objectNewOptionTitle.transform.localPosition = _duelOptionPos;
		}
		else
		{
			_objectMainOption[(int)EquipSubOptionIndex.ESOI_MAIN2].SetActive(false);

			_objectNewOptionTitle.transform.localPosition = _oneOptionPos;
		}

		// Only the first over-limit slot is handled: its animation starts, the row is rebound to
		// the after state a frame later, the new-option marker is moved onto it and a sound for
		// the new grade plays. Then the loop breaks.
		for( int i = 0, max = _gradeList.Count; i < max; ++i )
		{
			if( _gradeList[i] == (int)EquipRandomOptionGrade.ERO_OVER_LIMIT)
			{
				// _newGradeList is read at the same index i, so the after state needs at least
				// that many random options.
				List<int> _newGradeList = _afterBasic._subBasic.GetEquipRandomOptions();

				_objectAnimationList[i].SetActive(true);

				yield return null;

				_objectRanOptionList[i].SendMessage("SetRandomOptionIndex", i );
				_objectRanOptionList[i].SendMessage("SetEquipmentBasic", _afterBasic );

				Transform _transformNewOption = _objectNewOption.transform;
				// Reparenting moves the single new-option marker onto this row and zeroes its
				// local position.
				_transformNewOption.parent = _objectRanOptionList[i].transform;
				_transformNewOption.localPosition = Vector3.zero;

				_objectNewOption.SetActive(true);

				// 이펙트 Sound
				GameUtil.PlayAudio (SoundType.ST_EFFECT,  SoundExtendData.GetSoundEffectByRuneGrade(_newGradeList[i]));


				yield return new WaitForSeconds( 0.5f );

				break;
			}
		}

		yield return new WaitForSeconds( 0.5f );

		// Sent half a second after the last reveal, whether or not any slot went over the limit.
		_eventTrigger.SendMessage("OnCompleteEffect");

		_isEvent = false;
	}

	IEnumerator StartFailProcess()
	{
		_isEvent = true;

		// The fail path only shows the unchanged power grade and grade icon from the before state,
		// then reports completion after another second.
		EquipmentBasic _beforeBasic = _data.GetBeforeBasic();

		yield return new WaitForSeconds( 1.0f );

		// 이펙트 Sound
		GameUtil.PlayAudio (SoundType.ST_EFFECT,  SoundExtendData.Data._runeUpgradeFailed );

		_objectGrade.SetActive(true);
		_labelRuneGrade.text = string.Format ("+{0}", _beforeBasic._subBasic._powerGrade.ToString() );
		_objectRuneGradeMainIcon.SetActive(true);
		_objectRuneGradeMainIcon.SendMessage("SetIconGrade", _beforeBasic._mainBasic._basicGrade );

		yield return new WaitForSeconds( 1.0f );

		_eventTrigger.SendMessage("OnCompleteEffect");

		_isEvent = false;
	}

	void ChangeAtlasByName( int _array, string _name )
	{
		// Skips reassigning when the current atlas already has that name.
		if( _spriteRuneIcon[_array].atlas != null && _spriteRuneIcon[_array].atlas.name == _name )
			return;

		_spriteRuneIcon[_array].atlas = nguiSpriteManager.GetAtlas(_name);
	}

	void ChangeSpriteByName(int _array, string _name )
	{
		if( _spriteRuneIcon[_array].spriteName == _name )
		{
			return;
		}

		_spriteRuneIcon[_array].spriteName = _name;
	}

	/// <summary>
	/// Paths have the form atlas*sprite, e.g. A*B sets atlas A and sprite B. Null, empty or none
	/// hides the icon. A path without '*' is logged, and the icon keeps its current sprite.
	/// </summary>
	void ChangeSpriteByPath( int _array, string _path )
	{
		if( string.IsNullOrEmpty(_path) == true || _path == "none" )
		{
			_spriteRuneIcon[_array].gameObject.SetActive(false);
			return;
		}
		
		_spriteRuneIcon[_array].gameObject.SetActive(true);
		
		string[] temp = _path.Split('*');
		if( temp.Length < 2 )
		{
			GameUtil.Log ("ChangeSpriteByPath Error Path!!!!! : " + _path );
		}
		else
		{
			ChangeAtlasByName(_array, temp[0] );
			ChangeSpriteByName(_array, temp[1] );
		}
	}

	/// <summary>
	/// Only the two main slots are valid; any other index is logged and the coroutine ends.
	/// </summary>
	IEnumerator UpdateMainOptionText( int _array )
	{
		int _optionType = 0;
		float _targetMainValue = 0;
		float _prevMain = 0;
		
		if( _array == (int)EquipSubOptionIndex.ESOI_MAIN1 )
		{	
			_optionType = _data.GetAfterBasic()._mainType;
			_targetMainValue = _data.GetAfterBasic()._mainValue;
			_prevMain = _data.GetBeforeBasic()._mainValue;
		}
		else if( _array == (int)EquipSubOptionIndex.ESOI_MAIN2 )
		{
			_optionType = _data.GetAfterBasic()._mainType2;
			_targetMainValue = _data.GetAfterBasic()._mainValue2;
			_prevMain = _data.GetBeforeBasic()._mainValue2;
		}
		else
		{
			GameUtil.Log ("UpdateMainOptionText : Exception Error " + _array );
			yield break;
		}

		float _timeSec = 0.5f;
		float _currentTime = 0.0f;
		float _currentMain = _prevMain;
		
		_objectMainOptionValue[_array].SendMessage("StartRepeatScale");

		// Interpolates linearly with elapsed time, e.g. from 10 to 20 the label shows 15 at 0.25
		// s. At 0.5 s the loop exits and the exact target is written.
		while(true)
		{
			_currentTime += Time.deltaTime;

			if(_currentTime >= _timeSec)
			{
				break;
			}

			float _rate = _currentTime/_timeSec;

			_currentMain = _prevMain + (_targetMainValue - _prevMain) * _rate;

			_labelMainOptionValue[_array].text = EquipmentInfoData.GetEquipOptinValueText (_optionType, _currentMain , true );

			yield return null;
		}

		_objectMainOptionValue[_array].SendMessage("StopRepeatScale");

		_currentMain = _targetMainValue;
		
		_labelMainOptionValue[_array].text = EquipmentInfoData.GetEquipOptinValueText (_optionType, _currentMain , true );
		
		_objectAddMainOptionValue[_array].SetActive(true);
		// The gain is the after value minus the before value, formatted like the value itself,
		// e.g. 10 to 20 puts the formatted 10 inside (▲...).
		_labelAddMainOptionValue[_array].text =  string.Format("(▲{0})", EquipmentInfoData.GetEquipOptinValueText(_optionType, _targetMainValue - _prevMain , true ) );

		// Sorted last so the layout includes the gain label that was just shown.
		_objectMainOption[_array].SendMessage("Sort");
	}

	
}
