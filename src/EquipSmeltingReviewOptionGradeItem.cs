/*
 * Shows a preview row for one option grade of a smelted item: a grade icon plus one or two main
 * options whose values are computed for that grade. The data struct bundles the main item
 * definition, the grade and the random option slot. The component looks up the sub definition for
 * the grade and passes the chosen slot's value into EquipMainBasic.GetRandomOptionValue for each
 * main option.
 */
using UnityEngine;

public struct EquipSmeltingReviewOptionGradeItemData
{
	public EquipMainBasic _equipMainBasic;
	public EquipSubOptionGrade _optionGrade;
	public EquipRanOptionIndex _ranOptionIndex;

	public EquipSmeltingReviewOptionGradeItemData( EquipMainBasic _equipMainBasic, EquipSubOptionGrade _optionGrade, EquipRanOptionIndex _currentEquipRanOptionIndex )
	{
		this._equipMainBasic = _equipMainBasic;
		this._optionGrade = _optionGrade;
		_ranOptionIndex = _currentEquipRanOptionIndex;
	}

	/// <summary>
	/// Repeats the grade value three times as digits, e.g. grade 3 gives 300 + 30 + 3 = 333, which
	/// SetReviewInfoData uses as the sub definition code.
	/// </summary>
	public int GetSubCode()
	{
		int _itemGrade = (int)_optionGrade ;

		return (_itemGrade * 100) + (_itemGrade * 10) + _itemGrade;
	}
}

public class EquipSmeltingReviewOptionGradeItem : MonoBehaviour {

	public GameObject _objectGradIcon;
	public GameObject _objectOptionIcon1;
	public GameObject _objectOptionIcon2;

	public GameObject _objectOptionTextName1;
	public GameObject _objectOptionTextName2;
	public GameObject _objectOptionTextValue1;
	public GameObject _objectOptionTextValue2;

	private EquipSmeltingReviewOptionGradeItemData _infoData;

	/// <summary>
	/// Looked up only while null, so once set it is kept for every later SetReviewInfoData call on
	/// this item.
	/// </summary>
	private EquipSubBasic _equipSubBasic;

	public string[] _iconName = new string[(int)EquipSubOptionType.ESOT_MAX];
	
	void SetReviewInfoData( EquipSmeltingReviewOptionGradeItemData _data)
	{
		_infoData = _data;

		_objectGradIcon.SendMessage("SetIconGrade", (int)_infoData._optionGrade );

		if( _equipSubBasic == null )
		{
			_equipSubBasic = EquipmentInfoData.GetEquipSubBasicByCode( _infoData.GetSubCode() );
			
			// On a failed lookup the grade icon is already updated, but the option rows keep their
			// previous state.
			if( _equipSubBasic == null )
			{
				GameUtil.Log ("SetEquipmentBasic null");
				return;
			}
		}

		// A second main option type other than none shows both rows. Both values are derived from
		// the same random option slot value.
		if( _infoData._equipMainBasic._mainOptionType2 != (int)EquipMainOptionType.EMOT_NONE )
		{
			_objectOptionIcon1.SetActive(true);
			_objectOptionIcon2.SetActive(true);
			
			_objectOptionTextName1.SetActive(true);
			_objectOptionTextName2.SetActive(true);
			_objectOptionTextValue1.SetActive(true);
			_objectOptionTextValue2.SetActive(true);

			SetStateInfoIcon( _infoData._equipMainBasic._mainOptionType, _infoData._equipMainBasic.GetRandomOptionValue( EquipSubOptionIndex.ESOI_MAIN1, _equipSubBasic.GetOptionValueByArray((int)_infoData._ranOptionIndex)) , _objectOptionIcon1, _objectOptionTextName1, _objectOptionTextValue1 );
			SetStateInfoIcon( _infoData._equipMainBasic._mainOptionType2, _infoData._equipMainBasic.GetRandomOptionValue( EquipSubOptionIndex.ESOI_MAIN2, _equipSubBasic.GetOptionValueByArray((int)_infoData._ranOptionIndex)), _objectOptionIcon2, _objectOptionTextName2, _objectOptionTextValue2 );
		}
		else
		{
			_objectOptionIcon1.SetActive(true);
			_objectOptionIcon2.SetActive(false);
			
			_objectOptionTextName1.SetActive(true);
			_objectOptionTextName2.SetActive(false);
			// With one main option, the name uses slot 1 but the value is written to the slot-2
			// value object, which is the value object left active.
			_objectOptionTextValue1.SetActive(false);
			_objectOptionTextValue2.SetActive(true);

			SetStateInfoIcon( _infoData._equipMainBasic._mainOptionType, _infoData._equipMainBasic.GetRandomOptionValue( EquipSubOptionIndex.ESOI_MAIN1 ,_equipSubBasic.GetOptionValueByArray((int)_infoData._ranOptionIndex)), _objectOptionIcon1, _objectOptionTextName1, _objectOptionTextValue2 );
		}

	}

	void SetStateInfoIcon( int _type, float _value , GameObject _objectIcon, GameObject _objectName, GameObject _objectValue )
	{
		// _type indexes _iconName directly, so it must be below ESOT_MAX.
		_objectIcon.SendMessage("ChangeSpriteByName", _iconName[_type] );
		_objectName.SendMessage ("SetText", EquipmentInfoData.GetEquipOptinLocalText (_type ));
		_objectValue.SendMessage ("SetText", EquipmentInfoData.GetEquipOptinValueText (_type, _value, true ));
	}

}
