/*
 * Previews what smelting yields for one equipment item at three random-option tiers, one tier at a
 * time. SetEquipSmeltingPreviewWindow stores the equipment, sets the title and opens on the first
 * tier. The minus and plus handlers move one tier within RAN1 to RAN3, then SetEquipLevelType
 * rebuilds every grade row. It then calls SetButtonState, which sets the "+N" level label and
 * enables or disables the two step buttons. _equipmentBasic and _selectRanOptionIndex are the only
 * state these methods share.
 */
using UnityEngine;

///
///  class : EquipmentSmeltingPreviewWindow
///
public class EquipmentSmeltingPreviewWindow : MonoBehaviour
{
	/// public
    public UILabel         _labelTitle;

	public GameObject      _objectMinusButton;
	public GameObject      _objectPlusButton;
	public UILabel         _labelEquipLevel;

	/// <summary>
	/// Slot i is cast to EquipSubOptionGrade when its row is built, so the slot order must follow
	/// that enum; null slots are skipped.
	/// </summary>
	public GameObject[]    _objectGradeItemList         = new GameObject[7];
	
	/// private, protected
	private EquipmentBasic            _equipmentBasic       = null;
	/// <summary>
	/// MAX matches no case in the click handlers, so before equipment is set a click falls through
	/// to SetEquipLevelType, which returns at its null check.
	/// </summary>
	private EquipRanOptionIndex       _selectRanOptionIndex = EquipRanOptionIndex.MAX;

	///////////////////////////////////////////////////////////////////////////
	///
	///  1. SetEquipSmeltingPreviewWindow 장비 세팅.
	///      
    void SetEquipSmeltingPreviewWindow (EquipmentBasic _basic)
    {
		_equipmentBasic = _basic;
        // Title is the equipment name, a space, then localized text 2583.
        _labelTitle.text        = string.Format("{0} {1}", _equipmentBasic._mainBasic._name, LocalTextData.GetLocalText(2583));

        SetEquipLevelType(EquipRanOptionIndex.EROI_RAN1);
    }

	///////////////////////////////////////////////////////////////////////////
	///
	///  5. OnClickMinus : 장비 정보 낮추기 - 영혼석은 별개 정보임.
	///      
	public void OnClickMinus ()
	{
		switch(_selectRanOptionIndex)
		{
		// At the lowest tier minus does nothing, so no rows are rebuilt.
		case EquipRanOptionIndex.EROI_RAN1:return;
		case EquipRanOptionIndex.EROI_RAN2:	_selectRanOptionIndex = EquipRanOptionIndex.EROI_RAN1;	break;
		case EquipRanOptionIndex.EROI_RAN3:	_selectRanOptionIndex = EquipRanOptionIndex.EROI_RAN2;	break;
		}

		SetEquipLevelType(_selectRanOptionIndex);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  6. OnClickPlus : 장비 정보 높은거 - 영혼석은 별개 정보임.
	///      
	public void OnClickPlus ()
	{
		switch(_selectRanOptionIndex)
		{
		case EquipRanOptionIndex.EROI_RAN1:	_selectRanOptionIndex = EquipRanOptionIndex.EROI_RAN2;	break;
		case EquipRanOptionIndex.EROI_RAN2:	_selectRanOptionIndex = EquipRanOptionIndex.EROI_RAN3;	break;
		// At the highest tier plus does nothing, mirroring the RAN1 case in OnClickMinus.
		case EquipRanOptionIndex.EROI_RAN3:return;
		}

		SetEquipLevelType(_selectRanOptionIndex);
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  7. SetEquipLevelType : 장비 옵션 정보 갱신하기.
	///      
	void SetEquipLevelType (EquipRanOptionIndex _type)
	{
		// Without equipment no row data can be built, and the selected tier is left unchanged.
		if (_equipmentBasic == null)
			return;

		_selectRanOptionIndex = _type;

		for (int i=0, count=_objectGradeItemList.Length; i < count; i++) {
			if(_objectGradeItemList[i] == null) continue;
			EquipSmeltingReviewOptionGradeItemData _gradeOption = new
				EquipSmeltingReviewOptionGradeItemData(_equipmentBasic._mainBasic, (EquipSubOptionGrade)i, _selectRanOptionIndex);
			// Each row gets its own data object carrying the main basic, its grade (the slot
			// index) and the current tier.
			_objectGradeItemList[i].SendMessage("SetReviewInfoData", _gradeOption);
		}

		SetButtonState();
	}

	///////////////////////////////////////////////////////////////////////////
	///
	///  8. SetButtonState : 버튼 상태 설정하기.
	///      
	void SetButtonState ()
	{
		int _setLevel = 0;
		switch(_selectRanOptionIndex)
		{
		// The tier maps to the displayed level: RAN1 shows +3, RAN2 +6 and RAN3 +9. The end tiers
		// disable the button whose click would return early.
		case EquipRanOptionIndex.EROI_RAN1:	_setLevel = 3; _objectMinusButton.SendMessage("SetButtonEnable", false); _objectPlusButton.SendMessage("SetButtonEnable", true);  break;
		case EquipRanOptionIndex.EROI_RAN2:	_setLevel = 6; _objectMinusButton.SendMessage("SetButtonEnable", true);  _objectPlusButton.SendMessage("SetButtonEnable", true);  break;
		case EquipRanOptionIndex.EROI_RAN3:	_setLevel = 9; _objectMinusButton.SendMessage("SetButtonEnable", true);  _objectPlusButton.SendMessage("SetButtonEnable", false); break;
		}

		_labelEquipLevel.text = string.Format("+{0}", _setLevel);
	}

}
