/*
 * Plays the equipment summon reveal. SetEquipmentSummon looks up the summoned equipment, fills its
 * icons, star sprite, grade and option rows, restarts a grade-specific animation and sends a
 * channel alarm. The menu buttons stay hidden until OnAnimButtonShow fills them from the piece
 * resource stored during setup. OK and summon-again clicks are forwarded to the object given by
 * SetEventTrigger, and only while that object is active. The back button is blocked for as long as
 * this object is enabled.
 */
using UnityEngine;

/// <summary>
/// Carries the equipment code to reveal and the piece resource code used to build the summon-again
/// button.
/// </summary>
public struct EquipSummonData
{
	public int		_equipCode;
	public int		_pieceCode;

	/// <summary>
	/// Sets both codes in the given order: equipment first, then piece.
	/// </summary>
	public EquipSummonData(int _eCode, int _pCode)
	{
		_equipCode = _eCode;
		_pieceCode = _pCode;
	}
}

///
///  class : EquipmentSummonEffect
///
public class EquipmentSummonEffect : MonoBehaviour
{
	/// public
	public Animation    _animationParent	   = null;
	public GameObject   _objectIcon;
	public GameObject   _objectIcon2; 
	public GameObject   _objectIconBack;
	public GameObject   _objectEquipMainGradeIcon;

	/// <summary>
	/// Rows 0 and 1 hold the two main options; rows 2 to 4 hold up to three sub options, packed
	/// together.
	/// </summary>
	public GameObject[] _objectOption = new GameObject[5];
	
	public GameObject   _objectMenuButtons;
	public GameObject   _objectSummonButtonIcon;
	public GameObject   _objectSummonButtonIconUpper;
	public GameObject   _objectSummonButtonIconUnder;
	public GameObject   _objectSummonButtonNeedsCount;

	public GameObject   _objectMainOption;
	public UILabel      _labelName;

	public UILabel      _labelMainOptionName;
	public UILabel      _labelMainOptionName2;
	/// <summary>
	/// Indexed by the same row numbers as _objectOption, so it needs at least as many entries as
	/// rows in use.
	/// </summary>
	public UILabel[]    _labelOptionValue;

	public UISprite     _spriteIconStar;
	public UISprite     _spriteMainOption;
	public UISprite     _spriteMainOption2;

	/// <summary>
	/// Indexed by the main option type cast to int, so it must have an entry for every type value
	/// used.
	/// </summary>
	public string[]     _mainOptionIconName;

	/// private, protected
	private int _pieceCode;
	private GameObject	_objectEventTrigger		   = null;

	/// <summary>
	/// Basic grade minus one is appended; grade 1 plays "EquipmenSummons_Anim0".
	/// </summary>
	private readonly string _defaultAnim            = "EquipmenSummons_Anim";
	/// <summary>
	/// The star count is appended; 3 stars gives "icon_star_gold3".
	/// </summary>
	private readonly string _spriteStarName         = "icon_star_gold";

	/// MonoBehaviour
	void OnEnable ()
	{
		// Blocked here and unblocked in OnDisable, so the block lasts exactly while the effect is
		// enabled.
		BackButtonManager.BackButtonBlock(true);
	}
	void OnDisable ()
	{
		BackButtonManager.BackButtonBlock(false);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	/// 1. SetEventTrigger 트리거 값 
	///      
	void SetEventTrigger (GameObject _object)
	{
		_objectEventTrigger = _object;
	}

	///////////////////////////////////////////////////////////////////////////
	///
	/// 2. EquipSummon 장비 소환 셋팅해주기.
	///      
	void SetEquipmentSummon (EquipSummonData _summonData)
	{
		// Kept for OnAnimButtonShow, which builds the summon-again button from it.
		_pieceCode = _summonData._pieceCode;

		// ============================================================================
		/// 정보 가져와서 장비뽑기 셋팅해주기.

		EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _summonData._equipCode );
		// If the equipment or either of its basics is missing, the effect hides itself and returns
		// before any animation or alarm.
		if (_equipmentBasic == null || _equipmentBasic._mainBasic == null || _equipmentBasic._subBasic == null)
		{
			gameObject.SetActive(false);
			Debug.LogWarning("EquipmentSummonEffect None Equip Code : " + _summonData._equipCode);
			return;
		}

		// Buttons stay hidden until OnAnimButtonShow reveals them.
		_objectMenuButtons.SetActive(false);
		_labelName.text = _equipmentBasic._mainBasic._name;

		// Icon
		_objectIcon.SetActive(true);
		_objectIcon.SendMessage("ChangeSpriteByPath", _equipmentBasic._mainBasic._imageName);
		// The second image is shown only for equipment with two images; otherwise it is hidden so
		// a previous one cannot linger.
		if (_equipmentBasic._mainBasic.IsDuelImg())
		{
			_objectIcon2.SetActive(true);
			_objectIcon2.SendMessage("ChangeSpriteByPath", _equipmentBasic._mainBasic._imageName2);
		}
		else
		{
			_objectIcon2.SetActive(false);
		}
		_objectIconBack.SetActive(true);
		_objectIconBack.SendMessage("SetBackgroundGrade", _equipmentBasic._mainBasic._basicGrade);

		_spriteIconStar.spriteName = _spriteStarName + _equipmentBasic._mainBasic._star;
		// Resizes the sprite to its native size after the name change.
		_spriteIconStar.MakePixelPerfect();

		_objectEquipMainGradeIcon.SetActive( true );
		_objectEquipMainGradeIcon.SendMessage("SetIconGrade", _equipmentBasic._mainBasic._basicGrade );

		// Option
		SetStat(_equipmentBasic);

		// ============================================================================
		/// 에니메이션 시작해주기.

		_animationParent.Stop();
		// Stop comes first because Unity's Animation.Play does not rewind a clip that is already
		// playing.
		_animationParent.Play(_defaultAnim + (_equipmentBasic._mainBasic._basicGrade - 1).ToString() );

		// 채널정보 보내기.
		ChannelManager.instance.SendAlarm( ElementType.ET_EQUIP, 13, (uint)_equipmentBasic._code );
	}

	void SetStat (EquipmentBasic _equipmentBasic)
	{
		// All rows are hidden first so options from an earlier summon do not stay visible.
		for(int i=0, iCount=_objectOption.Length; i < iCount; i++) _objectOption[i].SetActive(false);

		// Main
		int _index = 0;
		// Main options use fixed rows 0 and 1 whether or not the other one is set.
		if (_equipmentBasic._mainType != 0)
		{
			_index = 0;
			_objectOption[_index].SetActive(true);
			_spriteMainOption.spriteName = _mainOptionIconName[(int)_equipmentBasic._mainType];
			_labelMainOptionName.text    = EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._mainType);
			_labelOptionValue[_index].text = EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._mainType, _equipmentBasic._mainValue, true);
		}
		if (_equipmentBasic._mainType2 != 0)
		{
			_index = 1;
			_objectOption[_index].SetActive(true);
			_spriteMainOption2.spriteName = _mainOptionIconName[(int)_equipmentBasic._mainType2];
			_labelMainOptionName2.text    = EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._mainType2);
			_labelOptionValue[_index].text = EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._mainType2, _equipmentBasic._mainValue2, true);
		}

		// Sub
		_index = 2;
		// Sub options fill rows from 2 in the order sub3, sub2, sub1. For example, with only sub2
		// and sub1 set, sub2 goes to row 2 and sub1 to row 3.
		if (_equipmentBasic._sub3Type != 0)
		{
			_objectOption[_index].SetActive(true);
			// Each sub row reads localized text 2372, then the option name, then its value.
			_labelOptionValue[_index].text = string.Format( "{0} {1} {2}", LocalTextData.GetLocalText(2372), EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._sub3Type), EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._sub3Type, _equipmentBasic._sub3Value, true) );
			_index++;
		}
		if (_equipmentBasic._sub2Type != 0)
		{
			_objectOption[_index].SetActive(true);
			_labelOptionValue[_index].text = string.Format( "{0} {1} {2}", LocalTextData.GetLocalText(2372), EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._sub2Type), EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._sub2Type, _equipmentBasic._sub2Value, true) );
			_index++;
		}
		if (_equipmentBasic._sub1Type != 0)
		{
			_objectOption[_index].SetActive(true);
			_labelOptionValue[_index].text = string.Format( "{0} {1} {2}", LocalTextData.GetLocalText(2372), EquipmentInfoData.GetEquipOptinLocalText(_equipmentBasic._sub1Type), EquipmentInfoData.GetEquipOptinValueText(_equipmentBasic._sub1Type, _equipmentBasic._sub1Value, true) );
			_index++;
		}

		// Sorting lays out the visible rows after the unused ones are hidden.
		_objectMainOption.SendMessage("Sort");
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  4. OnAnimButtonShow 에니메이션으로 버튼 보여주기
	///   
	public void OnAnimButtonShow ()
	{	
		// Uses the piece code from the last summon; if no resource matches, the buttons stay
		// hidden.
		ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode( _pieceCode );
		if(_resourceBasic == null) {return;}

		_objectMenuButtons.SetActive(true);
		_objectSummonButtonIcon.SendMessage            ("ChangeSpriteByPath", _resourceBasic._imageBigIcon);
		_objectSummonButtonIconUpper.SendMessage       ("ChangeSpriteByPath", _resourceBasic._imageBigIconUpper);
		_objectSummonButtonIconUnder.SendMessage       ("ChangeSpriteByPath", _resourceBasic._imageBigIconUnder);
		// The needed count is cast to int and formatted with group separators, so 1500 shows as
		// "1,500" under an English culture.
		_objectSummonButtonNeedsCount.SendMessage      ("SetText", string.Format("{0:n0}", (int)_resourceBasic._magicValue1));
		
		_objectMenuButtons.SendMessage                 ("Sort");
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  5. OnOkClick 
	///   
	public void OnOkClick ()
	{
		// Ignored when no trigger is set or it is inactive in the hierarchy.
		if(_objectEventTrigger == null)		return;
		if(_objectEventTrigger.activeInHierarchy == false) 		return;
		_objectEventTrigger.SendMessage("OnSummonEffectOkClick");
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  6. OnSummonClick 연속 뽑기.
	///          
	public void OnSummonClick ()
	{
		// Same guard as OnOkClick; the trigger decides what a repeat summon does.
		if(_objectEventTrigger == null)		return;
		if(_objectEventTrigger.activeInHierarchy == false) 		return;
		_objectEventTrigger.SendMessage("OnSummonClick");
	}
}
