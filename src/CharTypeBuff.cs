/*
 * At start, picks one of two follow-up buff definitions by comparing the owner's character type
 * with magicValue1. On each Update with a matching turn type, while the owner is alive, it creates
 * the chosen buff on the owner.
 */
using UnityEngine;

public class CharTypeBuff : BuffParent
{
	private BuffBasic _addBuff = null;

	#region Constructor
	public CharTypeBuff( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		// The choice is made before base.Start because, for an instant buff, base.Start calls
		// Update at once and that Update reads _addBuff.
		_addBuff = null;
		if( (int)_basic._magicValue1 == _owner.GetChar()._type )
		{	// 캐릭터 타입이 일치할 경우
			_addBuff = BuffInfoData.GetBuffBasicByCode( _basic._addBuffCode1 );
		}
		else
		{	// 캐릭터 타입이 일치하지 않을 경우
			_addBuff = BuffInfoData.GetBuffBasicByCode( _basic._addBuffCode2 );
		}

		base.Start();
	}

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

		if( _addBuff != null )
		{	// 버프가 있는 경우
			// Passes this buff's dodge flag on, so the follow-up's constructor can shorten its
			// turns the same way.
			BattlePlayLibrary.CreateBuffProcess( _creator, _owner, _addBuff, null, 0f, IsDodge(), false, true, false );
		}

		return BuffUpdateResult.BUR_NORMAL;
	}
}
