/*
 * At start, picks follow-up code 1 if this buff was created as a critical and code 2 if not. It
 * then creates that buff on the owner on each Update with a matching turn type, while the owner
 * lives.
 */
using UnityEngine;

public class CriticalBuff : BuffParent
{
	private BuffBasic _addBuff = null;

	#region Constructor
	public CriticalBuff( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		// This is set before base.Start, because an instant buff's Update runs inside base.Start
		// and needs _addBuff ready.
		_addBuff = null;
		if( IsCritical() == true )
		{	// 치명타일 경우
			_addBuff = BuffInfoData.GetBuffBasicByCode( _basic._addBuffCode1 );
		}
		else
		{	// 치명타가 아닐 경우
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
			BattlePlayLibrary.CreateBuffProcess( _creator, _owner, _addBuff, null, 0f, IsDodge(), false, true, false );
		}

		return BuffUpdateResult.BUR_NORMAL;
	}
}
