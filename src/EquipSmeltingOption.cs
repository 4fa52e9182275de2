/*
 * Fills a smelting option panel from an EquipmentBasic. It shows up to two main option rows, each
 * with icon, localized name and formatted value, and hides a row whose type is none. It then shows
 * at most one sub option line. SetEquipSmeltingOption runs SetMainOption for both slots, picks the
 * single sub option, and finally asks this object to re-sort its layout.
 */
using UnityEngine;

public class EquipSmeltingOption : MonoBehaviour {
	public GameObject _objectSub;

	public GameObject[] _objectMain = new GameObject[2];

	public GameObject[] _objectMainIcon = new GameObject[2];
	public UILabel[] _labelMainName = new UILabel[2];
	public UILabel[] _labelMainValue = new UILabel[2];
	
	/// <summary>
	/// Icon sprite names are indexed directly by option type value, so there must be an entry for
	/// every type below ESOT_MAX.
	/// </summary>
	public string[] _iconName = new string[(int)EquipSubOptionType.ESOT_MAX];

	void SetEquipSmeltingOption( EquipmentBasic _basic )
	{
		SetMainOption((int)EquipSubOptionIndex.ESOI_MAIN1, _basic._mainType, _basic._mainValue );
		SetMainOption((int)EquipSubOptionIndex.ESOI_MAIN2, _basic._mainType2, _basic._mainValue2 );

		// Only one sub option is shown: the third if set, else the second, else the first. If all
		// three are none, the sub line is hidden.
		if( _basic._sub3Type != (int)EquipSubOptionType.ESOT_NONE )
			SetSubOption ( _basic._sub3Type, _basic._sub3Value  );
		else if( _basic._sub2Type != (int)EquipSubOptionType.ESOT_NONE )
			SetSubOption ( _basic._sub2Type, _basic._sub2Value  );
		else if( _basic._sub1Type != (int)EquipSubOptionType.ESOT_NONE )
			SetSubOption ( _basic._sub1Type, _basic._sub1Value  );
		else
			_objectSub.SetActive(false);

		// Sent last, after every row has been toggled, so any Sort handler sees the final
		// visibility.
		gameObject.SendMessage("Sort");
	}

	void SetMainOption( int _array, int _type, float _value )
	{
		// A main type equal to STATE_NONE hides that slot instead of filling it.
		if( _type != (int)EquipmentStateType.STATE_NONE )
		{
			_objectMain[_array].SetActive(true);
			_objectMainIcon[_array].SendMessage("ChangeSpriteByName", _iconName[_type] );
			_labelMainName[_array].text = EquipmentInfoData.GetEquipOptinLocalText (_type );
			_labelMainValue[_array].text = EquipmentInfoData.GetEquipOptinValueText (_type, _value, true );
		}
		else
		{
			_objectMain[_array].SetActive(false);
		}
	}

	void SetSubOption( int _type, float _value )
	{
		_objectSub.SetActive(true);
		// The sub line is a single string made of local text 2372, the option name and the
		// formatted value, separated by spaces.
		_objectSub.SendMessage("SetText", string.Format("{0} {1} {2}", LocalTextData.GetLocalText (2372), EquipmentInfoData.GetEquipOptinLocalText (_type), EquipmentInfoData.GetEquipOptinValueText (_type, _value, true ) )  );
	}

}
