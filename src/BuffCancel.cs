/*
 * When started, asks the owner to cancel buffs by this buff's subtype and group code, passing no
 * result list.
 */
using UnityEngine;

public class BuffCancel : BuffParent
{
	#region Constructor
	public BuffCancel( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		base.Start();
		_owner.BuffCancel( _basic._subType, _basic._groupCode, null, 0 );
	}
}
