/*
 * Shows one equipped rune of a character: its icon, main grade, up to three option lines, and
 * sub-grade icons. Otherwise it shows an empty placeholder. The grid cell sends the management
 * type and slot state first and then SetRuneSlot. The slot state picks which of the character's
 * two slots to read, and the management type decides whether a click opens the rune viewer.
 */
using UnityEngine;

public class CharInventoryRuneSlotInfo : MonoBehaviour {

	public GameObject _objectEmpty;
	public GameObject _objectRuneInfo;
	public GameObject _objectRuneMainGradeIcon;
	public GameObject[] _objectRuneOptionInfoArray;
	public GameObject[] _objectRuneSubGradeSimpleIconArray;

	public Vector3 _iconPos;
	public Vector3 _iconScale;

	public uint _eventTriggerIndex;

	public float _distanceHeight = 10.0f;

	EquipmentBasic _equipBasic;
	GameObject _objectEquipIcon;
	CharInvenBasic _charInvenBasic;

	int _runeSlotState;
	int _managementType;

	/// <summary>
	/// Opens the rune viewer for this slot, only in normal management mode, with the rune code, the
	/// slot state and a battle copy of the character.
	/// </summary>
	public void OnClickRuneInfo() {
		if(_charInvenBasic == null)
			return;
		if(_managementType != (int)InvenManagementType.IMT_NONE)
			return;

		if(FindObjectManager.instance != null)
			FindObjectManager.instance.SetViewer(new ViewerCardInfo((int)InvenType.IT_RUNE, _equipBasic._code, _runeSlotState, _charInvenBasic.GetIndex(), 0, new BattleCharData(GameUtil.ConvertSimpleByCharInven(_charInvenBasic)), null, "OnCompleteClose"));
	}
	
	void SetEmpty() {
		_equipBasic = null;

		_objectEmpty.SetActive(true);
		_objectRuneInfo.SetActive(false);
	}

	void SetManagementType(int _managementType) {
		this._managementType = _managementType;
	}

	void SetRuneSlotState(int _runeSlotState) {
		this._runeSlotState = _runeSlotState;
	}

	/// <summary>
	/// Slot state FIRST reads GetSlot1 and SECOND reads GetSlot2. Any other state leaves the code
	/// at 0. If the code resolves to no equipment, the slot shows as empty.
	/// </summary>
	void SetRuneSlot(CharInvenBasic _charInvenBasic) {
		_objectEmpty.SetActive(false);
		this._charInvenBasic = _charInvenBasic;

		int _equipCode = 0;
		switch(_runeSlotState) {
		case (int)RuneSlotInfoEnum.FIRST:	_equipCode = _charInvenBasic.GetSlot1();	break;
		case (int)RuneSlotInfoEnum.SECOND:	_equipCode = _charInvenBasic.GetSlot2();	break;
		}

		_equipBasic = EquipmentInfoData.GetEquipmentByCode(_equipCode);

		if(_equipBasic == null) {
			SetEmpty();
			return;
		}

		_objectRuneInfo.SetActive(true);

		// The equipment icon is created once and reused on later calls.
		CreateEquipIcon();
		if(_objectEquipIcon != null) {
			_objectEquipIcon.SetActive(true);
			_objectEquipIcon.SendMessage("SetEquipmentBasic", _equipBasic);
			_objectEquipIcon.SendMessage("SetEquipmentGrade");
			_objectEquipIcon.SendMessage("IsActiveStar", false);

			_objectRuneMainGradeIcon.SendMessage("SetIconGrade", _equipBasic._mainBasic._basicGrade);
		}

		SetRuneOption();
		SetSubGrade();
	}

	/// <summary>
	/// Fills option lines from index 0 in the order main, second main, first sub, skipping any that
	/// are NONE. The option type is sent before the value, because the line indexes its icon path
	/// by type.
	/// </summary>
	void SetRuneOption() {
		int _index = 0;

		if(_equipBasic._mainType != (int)RuneOptionTarget.NONE) {
			_objectRuneOptionInfoArray[_index].SetActive(true);
			_objectRuneOptionInfoArray[_index].SendMessage("SetType", GameUtil.ParseInt(0));
			_objectRuneOptionInfoArray[_index].SendMessage("SetOptionType", _equipBasic._mainType);
			_objectRuneOptionInfoArray[_index++].SendMessage("SetOptionValue", _equipBasic._mainValue);
		}

		if(_equipBasic._mainType2 != (int)RuneOptionTarget.NONE) {
			_objectRuneOptionInfoArray[_index].SetActive(true);
			_objectRuneOptionInfoArray[_index].SendMessage("SetType", GameUtil.ParseInt(0));
			_objectRuneOptionInfoArray[_index].SendMessage("SetOptionType", _equipBasic._mainType2);
			_objectRuneOptionInfoArray[_index++].SendMessage("SetOptionValue", _equipBasic._mainValue2);
		}

		if(_equipBasic._sub1Type != (int)RuneOptionTarget.NONE) {
			_objectRuneOptionInfoArray[_index].SetActive(true);
			_objectRuneOptionInfoArray[_index].SendMessage("SetType", GameUtil.ParseInt(1));
			_objectRuneOptionInfoArray[_index].SendMessage("SetOptionType", _equipBasic._sub1Type);
			_objectRuneOptionInfoArray[_index++].SendMessage("SetOptionValue", _equipBasic._sub1Value);
		}

		// Centres the shown lines around y = 0 with a spacing of 2 × _distanceHeight. For example,
		// with 3 lines and a distance of 10, the base is 20 and the lines go at 20, 0 and -20.
		// With a single line, it sits at 0.
		float _baseHeight = ((_index - 1) * _distanceHeight);
		for(int i=0, max=_index; i < max; ++i)
			_objectRuneOptionInfoArray[i].SendMessage("SetHeight", _baseHeight - ((i * _distanceHeight) * 2));

		// Hides the option lines that were not used this time, so options left over from a
		// previously shown rune disappear.
		for(int i=_index, max=_objectRuneOptionInfoArray.Length; i < max; ++i)
			_objectRuneOptionInfoArray[i].SetActive(false);
	}

	void SetSubGrade() {
		for(int i=0, max=_objectRuneSubGradeSimpleIconArray.Length; i < max; ++i) {
			_objectRuneSubGradeSimpleIconArray[i].SetActive(true);
			// Each sub-grade icon gets its own position as its random option index, so icon i
			// shows option i of the rune.
			_objectRuneSubGradeSimpleIconArray[i].SendMessage("SetRandomOptionIndex", i);
			_objectRuneSubGradeSimpleIconArray[i].SendMessage("SetEquipmentBasic", _equipBasic);
		}
	}

	void CreateEquipIcon() {
		if(_objectEquipIcon == null) {
			_objectEquipIcon = Instantiate(Resources.Load("Prefabs/Icon/EquipIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
			Transform _tempTransform = _objectEquipIcon.transform;
			_tempTransform.parent = _objectRuneInfo.transform;
			_tempTransform.localScale = _iconScale;
			_tempTransform.localPosition = _iconPos;
			_tempTransform.SendMessage("OnColliderEnabled", false);

			_objectEquipIcon.SetActive(false);
		}
	}
}
