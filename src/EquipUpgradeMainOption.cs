using UnityEngine;

public class EquipUpgradeMainOption : MonoBehaviour
{
	private void SetMainOption(EquipmentBasic _equipmentBasic)
	{
		this._basic = _equipmentBasic;
		int num = 0;
		// Slot 0 always holds the first main stat. Slot 1 is shown only when _mainType2 is
		// non-zero.
		this.SetMainOptionInfo(num, this._basic._mainType);
		this._labelCurrentValue[num].text = EquipmentInfoData.GetEquipOptinValueText(this._basic._mainType, this._basic._mainValue, true);
		num = 1;
		if (this._basic._mainType2 != 0)
		{
			this.SetMainOptionInfo(num, this._basic._mainType2);
			this._labelCurrentValue[num].text = EquipmentInfoData.GetEquipOptinValueText(this._basic._mainType2, this._basic._mainValue2, true);
		}
		else
		{
			this.DisableOption(num);
		}
		int num2 = 0;
		int num3 = 0;
		// Fills in the lowest and highest sub codes that the next grade can roll, used for the
		// preview range.
		EquipmentInfoData.GetNextGradeSubCode(this._basic._subBasic._powerGrade, this._basic._subBasic.GetEquipRandomOptions(), ref num2, ref num3);
		this.SetMinMaxValue(num2, num3);
		// With two main stats, the first row moves to _duelPos to make room for the second.
		if (this._basic._mainType2 != 0)
		{
			Transform transform = this._objectCurrentMain[0].transform;
			transform.localPosition = this._duelPos;
			transform = this._objectNextMain[0].transform;
			transform.localPosition = this._duelPos;
		}
		else
		{
			Transform transform2 = this._objectCurrentMain[0].transform;
			transform2.localPosition = Vector3.zero;
			transform2 = this._objectNextMain[0].transform;
			transform2.localPosition = Vector3.zero;
		}
	}

	private void SetMainOptionInfo(int _array, int _mainType)
	{
		this._objectCurrentMain[_array].SetActive(true);
		this._objectNextMain[_array].SetActive(true);
		this._objectCurrentIcon[_array].SendMessage("ChangeSpriteByName", this._iconName[_mainType]);
		this._objectNextIcon[_array].SendMessage("ChangeSpriteByName", this._iconName[_mainType]);
		string equipOptinLocalText = EquipmentInfoData.GetEquipOptinLocalText(_mainType);
		this._labelCurrentName[_array].text = equipOptinLocalText;
		this._labelNextName[_array].text = equipOptinLocalText;
	}

	private void DisableOption(int _array)
	{
		this._objectCurrentMain[_array].SetActive(false);
		this._objectNextMain[_array].SetActive(false);
	}

	private void SetMinMaxValue(int _minCode, int _maxCode)
	{
		EquipSubBasic equipSubBasicByCode = EquipmentInfoData.GetEquipSubBasicByCode(_minCode);
		EquipSubBasic equipSubBasicByCode2 = EquipmentInfoData.GetEquipSubBasicByCode(_maxCode);
		float mainValue = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN1, equipSubBasicByCode._mainOptionRate);
		float mainValue2 = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN1, equipSubBasicByCode2._mainOptionRate);
		this.SetNextValue(0, this._basic._mainType, mainValue, mainValue2, this._basic._mainValue);
		if (this._basic._mainType2 != 0)
		{
			mainValue = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN2, equipSubBasicByCode._mainOptionRate);
			mainValue2 = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN2, equipSubBasicByCode2._mainOptionRate);
			this.SetNextValue(1, this._basic._mainType2, mainValue, mainValue2, this._basic._mainValue2);
		}
	}

	/// <summary>
	/// If min equals max, only one next value and its gain are shown. Otherwise the range is shown.
	/// For example, current 100 and next 110 to 120 shows the gain as 10~20.
	/// </summary>
	private void SetNextValue(int _arry, int _type, float _min, float _max, float _mainValue)
	{
		string text = string.Empty;
		if (_min == _max)
		{
			this._labelNextMinValue[_arry].gameObject.SetActive(false);
			text = EquipmentInfoData.GetEquipOptinValueText(_type, _max - _mainValue, true);
		}
		else
		{
			this._labelNextMinValue[_arry].gameObject.SetActive(true);
			this._labelNextMinValue[_arry].text = string.Format("{0} ~", EquipmentInfoData.GetEquipOptinValueText(_type, _min, true));
			string str = "~";
			string equipOptinValueText = EquipmentInfoData.GetEquipOptinValueText(_type, _min - _mainValue, true);
			string equipOptinValueText2 = EquipmentInfoData.GetEquipOptinValueText(_type, _max - _mainValue, true);
			text = text + equipOptinValueText + str + equipOptinValueText2;
		}
		this._labelNextMaxValue[_arry].text = string.Format(" {0}", EquipmentInfoData.GetEquipOptinValueText(_type, _max, true));
		this._labelUpgradeValue[_arry].text = string.Format("(▲{0})", text);
		this._objectNextMain[_arry].SendMessage("Sort");
	}

	public Vector3 _duelPos;

	public GameObject[] _objectCurrentMain;

	public GameObject[] _objectCurrentIcon;

	public UILabel[] _labelCurrentName;

	public UILabel[] _labelCurrentValue;

	public GameObject[] _objectNextMain;

	public GameObject[] _objectNextIcon;

	public UILabel[] _labelNextName;

	public UILabel[] _labelNextMinValue;

	public UILabel[] _labelNextMaxValue;

	public UILabel[] _labelUpgradeValue;

	private EquipmentBasic _basic;

	public string[] _iconName = new string[10];
}
