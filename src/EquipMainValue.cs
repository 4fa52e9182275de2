/*
 * Fills an equipment stat panel with up to two main options and a single sub option, then stacks
 * the visible option rows vertically.
 */
using UnityEngine;

public class EquipMainValue : MonoBehaviour
{
	public GameObject[] _objectMain = new GameObject[2];
	public GameObject[] _objectMainIcon = new GameObject[2];
	public UILabel[] _labelMainName = new UILabel[2];
	public UILabel[] _labelMainValue = new UILabel[2];
	public GameObject[] _objectOption;
	public float[] _posYAddValue;
	public float _defaultPosY;
	public GameObject _objectSub = null;
	
	/// <summary>
	/// Indexed by option type, so the array must be longer than the highest type used; type 0 means
	/// no option.
	/// </summary>
	public string[] _iconName = new string[10];

	void SetMainValueByBasic(EquipmentBasic _basic)
	{
		SetMainOption(0, _basic._mainType, _basic._mainValue);
		SetMainOption(1, _basic._mainType2, _basic._mainValue2);
		
		// Only one sub option is shown, and the highest non-zero slot wins: sub3 over sub2, and
		// sub2 over sub1.
		if(_basic._sub3Type != 0)
		{
			SetSubOption(_basic._sub3Type, _basic._sub3Value);
		}
		else if(_basic._sub2Type != 0)
		{
			SetSubOption(_basic._sub2Type, _basic._sub2Value);
		}
		else if(_basic._sub1Type != 0)
		{
			SetSubOption(_basic._sub1Type, _basic._sub1Value);
		}
		else
		{
			_objectSub.SetActive(false);
		}

		ObjectSort();
	}
	
	/// <summary>
	/// _array selects main row 0 or 1; a type of zero hides that row.
	/// </summary>
	void SetMainOption(int _array, int _type, float _value)
	{
		if (_type != 0)
		{
			_objectMain[_array].SetActive(true);
			_objectMainIcon[_array].SendMessage("ChangeSpriteByName", _iconName[_type]);
			_labelMainName[_array].text = EquipmentInfoData.GetEquipOptinLocalText(_type);
			_labelMainValue[_array].text = EquipmentInfoData.GetEquipOptinValueText(_type, _value, true);
		}
		else
		{
			_objectMain[_array].SetActive(false);
		}
	}
	
	void SetSubOption(int _type, float _value)
	{
		_objectSub.SetActive(true);
		_objectSub.SendMessage("SetText", string.Format("{0} {1} {2}",
		                                                LocalTextData.GetLocalText(2372),
		                                                EquipmentInfoData.GetEquipOptinLocalText(_type),
		                                                EquipmentInfoData.GetEquipOptinValueText(_type, _value, true)));
	}
	
	/// <summary>
	/// Starting at _defaultPosY, each active row adds its own offset to a running Y and is placed
	/// there, and hidden rows add nothing. With a default of 0, offsets -20, -30, -25 and row 1
	/// hidden, rows 0 and 2 land at -20 and -45. _posYAddValue needs at least as many entries as
	/// _objectOption.
	/// </summary>
	void ObjectSort()
	{
		float nowPosY = _defaultPosY;
		
		for (int i = 0, length = _objectOption.Length; i < length; ++i)
		{
			if(_objectOption[i].activeSelf == true)
			{
				Transform objectTransform = _objectOption[i].transform;

				nowPosY += _posYAddValue[i];
				
				objectTransform.localPosition = new Vector3(objectTransform.localPosition.x, nowPosY, objectTransform.localPosition.z);
			}
		}
	}
}
