/*
 * Read-only bundle passed as the single SendMessage argument to each panel's SetAbilltyItemChange,
 * tagged with the section it targets. The constructor caches CharBasic from the battle data, so
 * that data cannot be null.
 */
using UnityEngine;

public class CharAbilltyItemChangeData {

	AbilltyItemChange _abilltyItemType;
	CharBasic _charBasic;
	BattleCharData _charBattleData;
	int _viewerType;
	CharInvenBasic _charInvenBasic;

	public CharAbilltyItemChangeData(
		AbilltyItemChange _t , 
		int _vT , 
		BattleCharData _charData , 
		CharInvenBasic _invenBasic ) {
		_abilltyItemType = _t;
		_viewerType = _vT;
		_charBattleData = _charData;
		_charBasic = _charData.GetChar();
		_charInvenBasic = _invenBasic;
	}
	public int GetViewerType() {
		return _viewerType;
	}
	public CharInvenBasic GetCharInvenBasic() {
		return _charInvenBasic;
	}
	public CharBasic GetCharBasic() {
		return _charBasic;
	}
	public BattleCharData GetCharBattleData() {
		return _charBattleData;
	}
	public AbilltyItemChange GetItemType() {
		return _abilltyItemType;
	}
}
