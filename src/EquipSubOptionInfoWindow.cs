/*
 * Lists the first sub option of each main item in a rune parsing code group, one icon/name/value
 * row per group entry in order. A call with the same parsing code as the stored group returns at
 * once, so rows are rebuilt only when the group changes.
 */
using UnityEngine;

public class EquipSubOptionInfoWindow : MonoBehaviour {

	public System.Collections.Generic.List<GameObject> _objectIconList;
	public System.Collections.Generic.List<UILabel> _labelName;
	public System.Collections.Generic.List<UILabel> _labelValue;

	private RuneParsingCodeGroupBasic _basic;
	
	public string[] _iconName = new string[(int)EquipSubOptionType.ESOT_MAX];
	
	void SetSubOptionInfoWinidow(RuneParsingCodeGroupBasic _runeParsingCodeGroupBasic)
	{
		if( _basic != null && _basic._parsingCode == _runeParsingCodeGroupBasic._parsingCode )
			return;

		_basic = _runeParsingCodeGroupBasic;

		GameUtil.Log ("SetSubOptionInfoWinidow RuneParsingCodeGroupBasic : " + _runeParsingCodeGroupBasic._parsingCode );

		System.Collections.Generic.List<int> _groupList = _basic.GetGroupList();
		
		// Rows match the group list by index, so all three UI lists need at least as many entries
		// as the group. An entry whose main definition is missing is logged, and its row is left
		// unchanged.
		for( int i = 0, max = _groupList.Count; i < max; ++i )
		{
			EquipMainBasic _mainBasic = EquipmentInfoData.GetEquipMainBasicByCode(_groupList[i]);
			
			if(_mainBasic == null )
			{
				GameUtil.Log ("EquipMainBasic null " + _groupList[i]);
				continue;
			}

			_objectIconList[i].SendMessage(	"ChangeSpriteByName", _iconName[_mainBasic._subOption1Type] );
			_labelName[i].text = EquipmentInfoData.GetEquipOptinLocalText (_mainBasic._subOption1Type );
			_labelValue[i].text = EquipmentInfoData.GetEquipOptinValueText (_mainBasic._subOption1Type , _mainBasic._subOption1Value, true );
		}
	}
}
