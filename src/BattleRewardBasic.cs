/*
 * Holds one battle reward as public fields: a type, a code, a count, equipment data and two extra
 * integers, all set through the constructor.
 */
using UnityEngine;



public class BattleRewardBasic {
	public int _eType;
	public int _code;
	public int _count;
	public int _magicValue1;
	public int _magicValue2;
	public EquipmentBasic _equipBasic;

	public BattleRewardBasic( int _eType, int _code, int _count, EquipmentBasic _equipBasic, int _magicValue1, int _magicValue2 ) {
		this._eType = _eType;
		this._code = _code;
		this._count = _count;
		this._equipBasic = _equipBasic;
		this._magicValue1 = _magicValue1;
		this._magicValue2 = _magicValue2;
	}
}
