/*
 * Drives one cell of the costume shop grid, filling its icon, name, new mark, grade mark, owned
 * background, selection state and a live countdown. The grid list reaches each private method by
 * name through SendMessage, in this order: SetTriggerObject, SetEventList, SetCharCostumeIcon,
 * NomalAndGrwothIconKeepBackGround, SetCostumeShopWindowOpenType, SelectCostume.
 * SetCharCostumeIcon must run before the later calls, because it sets _costumeBasic and
 * _keepCostume, which they read. Cells are recycled as the list scrolls, so each call overwrites
 * what the previous costume left behind. A click sends the costume back to the trigger object.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CostumeShopGridItem : MonoBehaviour {

	public GameObject _objectCharIcon;
	public GameObject _costumeName;
	public GameObject _costumeTime;
	public GameObject _costumeSpecialMark;
	public GameObject _costumeNewMark;
	public GameObject _objectSelectLine;
	public GameObject _objectBlind;
	public GameObject _objectKeepBackground;

	/// <summary>
	/// Reused text buffer for the countdown. TimeerProcess clears it by setting Length to 0 on each
	/// tick, so no new builder is allocated every second.
	/// </summary>
	StringBuilder _sb = new StringBuilder();

	/// <summary>
	/// Costume code that the list currently has selected. OnClickCharCostumeChange compares against
	/// it so that clicking the already selected cell does nothing.
	/// </summary>
	int _selectCode = 0;

	CharInvenBasic _charInvenBasic;
	CharDesignBasic _charDesignBasic;
	CostumeBasic _costumeBasic;

	GameObject _objectTrigger;

	/// <summary>
	/// True when the costume is owned, either in the costume inventory or as a random box costume.
	/// It controls the owned background, suppresses the countdown and keeps the blind off.
	/// </summary>
	bool _keepCostume = false;
	List<EventDataBasic> _costumeEventList;
	CostumeWindowOpenType _windowOpenType;

	#region

	/// <summary>
	/// Triggers the object set.
	/// </summary>
	/// <param name="_obejct">Object.</param>
	void SetTriggerObject(GameObject _obejct)
	{
		_objectTrigger = _obejct;
	}

	/// <summary>
	/// Sets the event list.
	/// </summary>
	/// <param name="_eventList">Event list.</param>
	void SetEventList(List<EventDataBasic> _eventList)
	{
		_costumeEventList = _eventList;
	}

	/// <summary>
	/// Sets the costume shop window open type.
	/// </summary>
	/// <param name="_type">Type.</param>
	void SetCostumeShopWindowOpenType( CostumeWindowOpenType _type)
	{
		_windowOpenType = _type;
	}

	/// <summary>
	/// Sets the char costume icon.
	/// </summary>
	/// <param name="_basic">Basic.</param>
	void SetCharCostumeIcon( CostumeBasic _basic)
	{
		// Cells are reused for other costumes, and a countdown started for the previous costume
		// would keep overwriting the time label. The coroutine is started by name, so it must also
		// be stopped by name.
		StopCoroutine("TimeerProcess");

		_costumeBasic = _basic;
		_charDesignBasic = _basic.GetCharDesignBasic();

		// Without design data the method returns before updating any visuals, so the cell keeps
		// its previous icon and name. OnClickCharCostumeChange then ignores clicks because
		// _charDesignBasic is null.
		if( _charDesignBasic == null)
		{
			GameUtil.Log("CostumeCharIcon SetCharCostumeIcon Not CharDesignCode : " + _basic._charDesignCode);
			return;
		}

		if( CostumeInvenManager.IsInvenCostume(_costumeBasic._costumeCode) || ItemInvenManager.IsRandomBoxCostume(_costumeBasic._costumeCode))
		{
			_keepCostume = true;
		}
		else
		{
			_keepCostume = false;
		}

		_objectKeepBackground.SetActive(_keepCostume);

		_costumeNewMark.SetActive(_costumeBasic._titleCode == (int)CostumeSetType.CST_NEW);

		_objectCharIcon.SendMessage("ChangeSpriteByPath",_charDesignBasic._uiIconImageName);
		_costumeName.SendMessage("SetText", _basic.GetCostumeName());

		SetCostumeSpecialMarkAndTime(_costumeBasic);
	}

	/// <summary>
	/// Sets the costume special mark and time.
	/// </summary>
	/// <param name="_basic">Basic.</param>
	void SetCostumeSpecialMarkAndTime( CostumeBasic _basic)
	{
		// An empty path or the literal "none" means there is no grade mark. The same rule is used
		// in the viewer.
		if( string.IsNullOrEmpty(_basic._gradeImagePath) || _basic._gradeImagePath == "none")
		{
			_costumeSpecialMark.SetActive(false);
		}
		else
		{
			_costumeSpecialMark.SetActive(true);
			_costumeSpecialMark.SendMessage("ChangeSpriteByPath",_basic._gradeImagePath);
		}

		_costumeTime.SetActive(false);

		// A countdown runs only for costumes the player does not own, and only when
		// CostumeEventState returns a positive number of seconds. Zero or less leaves the time
		// label hidden.
		if( _keepCostume == false)
		{
			int time = CostumeData.CostumeEventState(_basic, _costumeEventList);

			if( time > 0)
			{
				StartCoroutine("TimeerProcess",time);
			}
		}
		else
		{
			_costumeTime.SetActive(false);
		}
	}
	
	/// <summary>
	/// Nomals the and growth icon keep back ground.
	/// </summary>
	/// <param name="_invenBasic">Inven basic.</param>
	void NomalAndGrwothIconKeepBackGround( CharInvenBasic _invenBasic)
	{
		_charInvenBasic = _invenBasic;

		// Costumes that are not for sale are judged against the character's growth; sold costumes
		// are judged by ownership and the open window type.
		if( _costumeBasic._salesType == (int)CostumeSellType.CST_NONE)
		{
			// A character code of 0 leaves the background exactly as SetCharCostumeIcon set it.
			if( _charInvenBasic.GetCode() == 0)
			{
				return;
			}

			// The growth value is the last decimal digit of the character code. For example, code
			// 10023 gives 3, which unlocks any costume whose _limitGrowthValue is 3 or less.
			int characterGrowthValue = _charInvenBasic.GetCode() % 10;

			// current growth state
			if( _costumeBasic._charDesignCode == _charInvenBasic.GetCharDesignBasic()._designCode)
			{				
				_objectKeepBackground.SetActive(true);
				_objectKeepBackground.SendMessage("SetText", LocalTextData.GetLocalText(64001));
			}
			// next state open 
			else if( characterGrowthValue >= _costumeBasic._limitGrowthValue)
			{
				_objectKeepBackground.SetActive(true);
				_objectKeepBackground.SendMessage("SetText", LocalTextData.GetLocalText(102)); 
			}
			else
			{
				_objectKeepBackground.SetActive(false);
			}
		}
		else
		{
			// Unowned sold costumes keep the background hidden. For owned ones, the shop window
			// always shows text 102, while other windows show 64001 only for the costume the
			// character is wearing now.
			if( !_keepCostume)
			{
				return;
			}

			if( _windowOpenType == CostumeWindowOpenType.CWOP_SHOPWINDOW)
			{
				_objectKeepBackground.SendMessage("SetText", LocalTextData.GetLocalText(102)); 
			}
			else
			{				
				if( _charInvenBasic.GetCode() == 0)
				{
					return;
				}

				if( _costumeBasic._costumeCode == _charInvenBasic.GetCostumeCode())
				{				
					_objectKeepBackground.SendMessage("SetText", LocalTextData.GetLocalText(64001));
				}
				else
				{
					_objectKeepBackground.SendMessage("SetText", LocalTextData.GetLocalText(102)); 
				}
			}
		}
	}

	/// <summary>
	/// Selects the costume.
	/// </summary>
	/// <param name="_code">Code.</param>
	void SelectCostume( int _code)
	{
		// Both overlays are reset first so a recycled cell never keeps the previous costume's
		// state. The selected cell gets the select line; other cells are blinded unless the
		// costume is owned.
		_objectSelectLine.SetActive(false);
		_objectBlind.SetActive(false);

		_selectCode = _code;

		if( _costumeBasic == null)
		{
			return;
		}

		if( _costumeBasic._costumeCode == _selectCode)
		{			
			_objectSelectLine.SetActive(true);
		}
		else
		{				
			_objectBlind.SetActive(!_keepCostume);
		}
	}

	#endregion

	#region button event func

	/// <summary>
	/// Raises the click char costume change event.
	/// </summary>
	public void OnClickCharCostumeChange()
	{
		// Viewer On
		if( _selectCode == _costumeBasic._costumeCode)
		{
			return;
		}

		if( _charDesignBasic != null)
		{
			// Open Viewer
			_objectTrigger.SendMessage("OnSelectItem",_costumeBasic);
		}
	}

	#endregion

	#region coroutine 

	/// <summary>
	/// Timeers the process.
	/// </summary>
	/// <returns>The process.</returns>
	/// <param name="_sec">Sec.</param>
	IEnumerator TimeerProcess(int _sec)
	{
		// Ticks once a second, decrementing the local _sec. Each tick rebuilds the label as
		// optional days, optional hours, then minutes, and falls back to text 1418 when under a
		// minute. Day, hour and minute parts come from GameUtil.
		while( _sec > 0)
		{
			int _day = GameUtil.GetRemainDay(_sec);
			int _hour = GameUtil.GetRemainHour(_sec);
			int _min = GameUtil.GetRemainMin(_sec);
			_sb.Length = 0;

			if( _hour <= 0 && _min <= 0 && _sec <= 0)
			{
				break;
			}

			if( _day > 0)
			{				
				_sb.Append( _day.ToString()).Append( LocalTextData.GetLocalText(11));
			}

			if( _hour > 0)
			{				
				_sb.Append( _hour.ToString()).Append( LocalTextData.GetLocalText(10));

				if( _min > 0)
				{					
					_sb.Append( _min.ToString()).Append( LocalTextData.GetLocalText(9)).Append( LocalTextData.GetLocalText(1116));
				}
			}
			else if( _min > 0)
			{				
				_sb.Append( _min.ToString()).Append( LocalTextData.GetLocalText(9)).Append(LocalTextData.GetLocalText(1116));
			}
			else
			{				
				_sb.Append( LocalTextData.GetLocalText(1418)).Append( " ").Append( LocalTextData.GetLocalText(1116));
			}

			_costumeTime.SetActive(true);
			_costumeTime.SendMessage("SetText",_sb.ToString());
			yield return new WaitForSeconds(1f);
			_sec--;
		}

		// When the count reaches zero the label is left visible, showing the last text written.
		_costumeTime.SetActive(true);
	}

	#endregion
}
