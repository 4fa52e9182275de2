/*
 * Shows how up to two stats of a soul item change between two growth levels. SetBeforeGrowStatInfo
 * stores the earlier data and must run before SetAfterGrowStatInfo. That method fills an icon,
 * value and increase label for each stat slot. A slot whose type is 0 at the later level is
 * hidden.
 */
using UnityEngine;

public class SoulItemGrowStatInfo : MonoBehaviour
{
	public GameObject 	_objectSort1;
	public GameObject 	_objectSort2;
	public GameObject 	_objectStatIcon1;
	public GameObject 	_objectStatIcon2;
	public GameObject 	_objectAfterValue1;
	public GameObject 	_objectAfterValue2;
	public GameObject 	_objectIncreaseValue1;
	public GameObject 	_objectIncreaseValue2;
	public string[]		_statTypeIconName = new string[(int)SoulItemOptionType._SIZE];

	/// <summary>
	/// Only its level is read, against the basic data of the item given later.
	/// </summary>
	private SoulItemExtendsData 	_beforeExtendData;

	// 비교 전 소울아이템 스테이터스 정보를 설정한다.
	void SetBeforeGrowStatInfo( SoulItemExtendsData _soulItemExtendData )
	{
		_beforeExtendData = _soulItemExtendData;
	}
	
	// 비교 후 소울아이템 스테이터스 정보를 설정한다.
	void SetAfterGrowStatInfo( SoulItemExtendsData _soulItemExtendData )
	{
		float fBeforeValue1 = 0.0f;
		float fBeforeValue2 = 0.0f;
		float fAfterValue1 = 0.0f;
		float fAfterValue2 = 0.0f;

		// Both rows come from the later item's growth table, looked up at the earlier and the
		// later level.
		SoulItemGrowthBasic BeforeData = _soulItemExtendData.GetBasic ().GetGrowthBasicByLevel( _beforeExtendData.GetLevel ());
		SoulItemGrowthBasic AfterData = _soulItemExtendData.GetBasic ().GetGrowthBasicByLevel( _soulItemExtendData.GetLevel ());

		string strIncreaseValueText = string.Empty;

		// The type indexes _statTypeIconName, so it must be below SoulItemOptionType._SIZE.
		if( AfterData._type1 != 0 )
		{
			_objectStatIcon1.SetActive(true);
			_objectAfterValue1.SetActive(true);
			_objectIncreaseValue1.SetActive(true);

			_objectStatIcon1.SendMessage("ChangeSpriteByName", _statTypeIconName[AfterData._type1] );
			fBeforeValue1 = BeforeData._value1;
			fAfterValue1 = AfterData._value1;

			_objectAfterValue1.SendMessage( "SetText", EquipmentInfoData.GetEquipOptinValueText( AfterData._type1, fAfterValue1, true ));
			// 증가값
			strIncreaseValueText = (fAfterValue1 == fBeforeValue1) ? string.Empty : string.Format("(▲{0})", EquipmentInfoData.GetEquipOptinValueText ( AfterData._type1, (fAfterValue1-fBeforeValue1), true ));
			_objectIncreaseValue1.SendMessage( "SetText",strIncreaseValueText);
			// Sort is sent after the texts change.
			_objectSort1.SendMessage("Sort");
		}
		else
		{
			_objectStatIcon1.SetActive(false);
			_objectAfterValue1.SetActive(false);
			_objectIncreaseValue1.SetActive(false);
		}
		// Type2 Stat
		if( AfterData._type2 != 0 )
		{
			_objectStatIcon2.SetActive(true);
			_objectAfterValue2.SetActive(true);
			_objectIncreaseValue2.SetActive(true);
			_objectStatIcon2.SendMessage("ChangeSpriteByName", _statTypeIconName[AfterData._type2 ] );
			
			fBeforeValue2 = BeforeData._value2;
			fAfterValue2 = AfterData._value2;

			_objectAfterValue2.SendMessage("SetText", EquipmentInfoData.GetEquipOptinValueText( AfterData._type2, fAfterValue2, true ));

			strIncreaseValueText = (fAfterValue2 == fBeforeValue2) ? string.Empty : string.Format("(▲{0})", EquipmentInfoData.GetEquipOptinValueText ( AfterData._type2, (fAfterValue2-fBeforeValue2), true ));
			_objectIncreaseValue2.SendMessage("SetText", strIncreaseValueText);
			_objectSort2.SendMessage("Sort");
		}
		else
		{
			_objectStatIcon2.SetActive(false);
			_objectAfterValue2.SetActive(false);
			_objectIncreaseValue2.SetActive(false);
		}
	}
	
}
