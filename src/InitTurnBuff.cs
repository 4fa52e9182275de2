/*
 * On each Update with a matching turn type, while the owner lives, resets the turn counts of all
 * the owner's buffs of this buff's type, passing the dodge flag.
 */
using UnityEngine;

public class InitTurnBuff : BuffParent
{
	#region Constructor
	public InitTurnBuff( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 업데이트
	public override BuffUpdateResult Update( int _turnType )
	{
		if( _turnType != _basic._turnType )
		{	// 턴타입이 다를 경우
			return BuffUpdateResult.BUR_NORMAL;
		}

		base.Update( _turnType );

		if( _owner.IsDie() == true )
		{	// 죽었을 경우
			return BuffUpdateResult.BUR_NORMAL;
		}

		// 턴 횟수 초기화 처리
		_owner.InitAllBuffTurn( _basic._type, IsDodge() );

		return BuffUpdateResult.BUR_NORMAL;
	}
}
