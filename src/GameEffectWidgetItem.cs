/*
 * Data holder pairing an effect type, name and level with a battle character and a deck set, all
 * set once by the constructor.
 */
using UnityEngine;

public class GameEffectWidgetItem{
	public EffectType _type;
	public string _name;
	public int _level;

	public BattleCharData _battleCahrData;
	public CharDeckSetBasic _deckSetBasic;

	public GameEffectWidgetItem(EffectType _t , string _tName , int _l , BattleCharData _charData, CharDeckSetBasic _b ){
		this._type = _t;
		this._name = _tName;
		this._level = _l;
		this._battleCahrData = _charData;
		this._deckSetBasic = _b;
	}
}
