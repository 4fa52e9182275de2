/*
 * Each Update with a matching turn type heals the owner using the damage value given at creation,
 * while the owner lives and a creator is set.
 */
using UnityEngine;

public class HealAbsorb : BuffParent
{
	#region Constructor
	public HealAbsorb( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 업데이트
	public override BuffUpdateResult Update( int _turnType )
	{
		if( _turnType != _basic._turnType )
		{	// 같지 않을 때
			return BuffUpdateResult.BUR_NORMAL;
		}

		base.Update( _turnType );

		if( _owner.IsDie() == true )
		{	// 죽었을 경우
			return BuffUpdateResult.BUR_NORMAL;
		}

		if( _creator == null )
		{	// 시적자가 죽었을 경우
			return BuffUpdateResult.BUR_NORMAL;
		}

		// 치료(스탯 추가)
		_owner.SetHealBuff( _creator, false, ( _damageValue ) * GetMagicValue( _basic._magicValue1 ) );

		return BuffUpdateResult.BUR_NORMAL;
	}
}
