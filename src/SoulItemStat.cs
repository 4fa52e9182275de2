/*
 * Fills up to two stat rows of a soul item growth entry. Each row shows when its option type is
 * not NONE and its value is non-zero, with an icon picked from _iconName by option type, a
 * localised option name and a formatted value. A null entry hides both rows. A Sort message then
 * goes to _objectMainSort when one is assigned.
 */
using UnityEngine;

public class SoulItemStat : MonoBehaviour 
{
	public GameObject _objectMainSort;
	public UISprite _mainStatSprite1;
	public UISprite _mainStatSprite2;
	
	public UILabel _labelMainStatName1;
	public UILabel _labelMainStatName2;

	public GameObject[] _object = new GameObject[2];
	public UILabel[] _labelValue = new UILabel[2];

	/// <summary>
	/// Indexed directly by option type, so each type used must be below the array length, 10 by
	/// default.
	/// </summary>
	public string[] _iconName = new string[10];

	private void SetSoulItemStatInfo(SoulItemGrowthBasic _growthBasic)
	{
		// Both rows are hidden first, so a null entry leaves nothing shown.
		for(int i = 0, max = _object.Length ; i < max ; ++i)
		{
			_object[i].SetActive(false);
		}
		
		if(_growthBasic == null)
		{
			return;
		}

		if(_growthBasic._type1 != (int)EquipOptionData.NONE 
		&& _growthBasic._value1 != 0)
		{ 
			_object[0].SetActive(true);

			_mainStatSprite1.spriteName = _iconName[_growthBasic._type1];

			// The name labels are optional and skipped when not assigned.
			if(_labelMainStatName1)
			{
				_labelMainStatName1.text = EquipmentInfoData.GetEquipOptinLocalText(_growthBasic._type1);
			}

			_labelValue[0].text = EquipmentInfoData.GetEquipOptinValueText(_growthBasic._type1, _growthBasic._value1, true);
		}
		else
		{
			_object[0].SetActive(false);
		}

		if(_growthBasic._type2 != (int)EquipOptionData.NONE 
		&& _growthBasic._value2 != 0)
		{ 
			_object[1].SetActive(true);

			_mainStatSprite2.spriteName = _iconName[_growthBasic._type2];

			if(_labelMainStatName2)
			{
				_labelMainStatName2.text = EquipmentInfoData.GetEquipOptinLocalText(_growthBasic._type2);
			}

			_labelValue[1].text = EquipmentInfoData.GetEquipOptinValueText(_growthBasic._type2, _growthBasic._value2, true);
		}	
		else
		{
			_object[1].SetActive(false);
		}
	
		if(_objectMainSort != null)
		{
			_objectMainSort.SendMessage("Sort");
		}
	}
}
