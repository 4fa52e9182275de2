/*
 * Shows the current value of up to two main options and the range they can reach at the next
 * grade. SetMainOption receives the equipment by message and fills the name and icon rows. It then
 * gets the min and max sub codes for the next grade and turns their option rates into main values,
 * which SetNextValue shows as a range and a gain.
 */
using UnityEngine;

public class EquipUpgradeMainOption : MonoBehaviour
{
	private void SetMainOption(EquipmentBasic _equipmentBasic)
	{
		this._basic = _equipmentBasic;
		int slotIndex = 0;
		// Slot 0 is always filled. Slot 1 is filled only when _mainType2 is non-zero and is hidden
		// otherwise.
		this.SetMainOptionInfo(slotIndex, this._basic._mainType);
		this._labelCurrentValue[slotIndex].text = EquipmentInfoData.GetEquipOptinValueText(this._basic._mainType, this._basic._mainValue, true);
		slotIndex = 1;
		if (this._basic._mainType2 != 0)
		{
			this.SetMainOptionInfo(slotIndex, this._basic._mainType2);
			this._labelCurrentValue[slotIndex].text = EquipmentInfoData.GetEquipOptinValueText(this._basic._mainType2, this._basic._mainValue2, true);
		}
		else
		{
			this.DisableOption(slotIndex);
		}
		int minSubCode = 0;
		int maxSubCode = 0;
		// Writes the min and max sub codes for the next grade through the two ref arguments.
		EquipmentInfoData.GetNextGradeSubCode(this._basic._subBasic._powerGrade, this._basic._subBasic.GetEquipRandomOptions(), ref minSubCode, ref maxSubCode);
		this.SetMinMaxValue(minSubCode, maxSubCode);
		// With a second option, the first row moves to _duelPos; otherwise it sits at zero.
		if (this._basic._mainType2 != 0)
		{
			Transform rowTransform = this._objectCurrentMain[0].transform;
			rowTransform.localPosition = this._duelPos;
			rowTransform = this._objectNextMain[0].transform;
			rowTransform.localPosition = this._duelPos;
		}
		else
		{
			Transform rowTransform = this._objectCurrentMain[0].transform;
			rowTransform.localPosition = Vector3.zero;
			rowTransform = this._objectNextMain[0].transform;
			rowTransform.localPosition = Vector3.zero;
		}
	}

	private void SetMainOptionInfo(int _array, int _mainType)
	{
		this._objectCurrentMain[_array].SetActive(true);
		this._objectNextMain[_array].SetActive(true);
		// The main type indexes _iconName directly, so it must lie within that array.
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

	/// <summary>
	/// The same min and max rates are applied to both main options, each through its own option
	/// index.
	/// </summary>
	private void SetMinMaxValue(int _minCode, int _maxCode)
	{
		EquipSubBasic minSubBasic = EquipmentInfoData.GetEquipSubBasicByCode(_minCode);
		EquipSubBasic maxSubBasic = EquipmentInfoData.GetEquipSubBasicByCode(_maxCode);
		float minValue = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN1, minSubBasic._mainOptionRate);
		float maxValue = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN1, maxSubBasic._mainOptionRate);
		this.SetNextValue(0, this._basic._mainType, minValue, maxValue, this._basic._mainValue);
		if (this._basic._mainType2 != 0)
		{
			minValue = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN2, minSubBasic._mainOptionRate);
			maxValue = this._basic._mainBasic.GetMainValue(EquipSubOptionIndex.ESOI_MAIN2, maxSubBasic._mainOptionRate);
			this.SetNextValue(1, this._basic._mainType2, minValue, maxValue, this._basic._mainValue2);
		}
	}

	/// <summary>
	/// Equal min and max hide the min label and show one gain. Otherwise the min label reads "min
	/// ~" and the gain reads "minGain~maxGain". For example, a current value of 100 with a range of
	/// 110 to 120 gives gains of 10 and 20, each formatted by GetEquipOptinValueText.
	/// </summary>
	private void SetNextValue(int _arry, int _type, float _min, float _max, float _mainValue)
	{
		string gainText = string.Empty;
		if (_min == _max)
		{
			this._labelNextMinValue[_arry].gameObject.SetActive(false);
			gainText = EquipmentInfoData.GetEquipOptinValueText(_type, _max - _mainValue, true);
		}
		else
		{
			this._labelNextMinValue[_arry].gameObject.SetActive(true);
			this._labelNextMinValue[_arry].text = string.Format("{0} ~", EquipmentInfoData.GetEquipOptinValueText(_type, _min, true));
			string separator = "~";
			string minGainText = EquipmentInfoData.GetEquipOptinValueText(_type, _min - _mainValue, true);
			string maxGainText = EquipmentInfoData.GetEquipOptinValueText(_type, _max - _mainValue, true);
			gainText = gainText + minGainText + separator + maxGainText;
		}
		this._labelNextMaxValue[_arry].text = string.Format(" {0}", EquipmentInfoData.GetEquipOptinValueText(_type, _max, true));
		this._labelUpgradeValue[_arry].text = string.Format("(▲{0})", gainText);
		// Sorts the row again so it lays out after its labels change.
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
