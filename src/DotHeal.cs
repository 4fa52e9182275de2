/*
 * Heals over time: each Update with a matching turn type heals the owner, while alive, by the
 * value computed from magicValue1. A critical roll on the creator's stats can raise the amount.
 */
using UnityEngine;

public class DotHeal : BuffParent
{
	#region Constructor
	public DotHeal( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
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

		float healValue = GetMagicValue( _basic._magicValue1 );

		bool isCritical = false;
		float rValue = PlayRandomManager.GetRandom( 0, 10000 ) / 10000f;
		if( rValue < _creator.GetCriticalRate() )
		{	// 치명타유발
			isCritical = true;
			// A heal of 80 with effect rate 0.5 becomes 120.
			healValue += healValue * _creator.GetCriticalEffectRate();
		}

		// 치료(스탯 추가)
		_owner.SetHealBuff( _creator, isCritical, healValue );

		return BuffUpdateResult.BUR_NORMAL;
	}
}
