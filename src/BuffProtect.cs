/*
 * While it lasts, keeps a protection rate and registers itself in the owner's multiply stats. End
 * unregisters it, so the rate counts only while the buff is active.
 */
using UnityEngine;

public class BuffProtect : BuffParent
{
	private float _protectedRate = 0f;

	#region Constructor
	public BuffProtect( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		base.Start();
		if( _basic._turn == 0 )
		{	// 즉발인 경우 -> 무시
			return;
		}

		// The rate is one minus the computed value, so a value of 0.3 gives 0.7. GetMagicValue may
		// first scale magicValue1 by a stat.
		_protectedRate = 1f - GetMagicValue( _basic._magicValue1 );

		// 버프 능력치 가져오기
		BattleCharStat multiplyStat = _owner.GetBuffStatMultiply();
		multiplyStat.AddProtectedRate( this );
	}

	// 종료
	public override void End( bool _effectClear, bool _boneAnimPause, bool _removeAll, bool _cancelBuff )
	{
		// An instant buff was never registered, so nothing is removed, and the base End would skip
		// it anyway.
		if( _basic._turn == 0 )
		{	// 즉발인 경우 -> 무시
			return;
		}

		// 버프 능력치 가져오기
		BattleCharStat multiplyStat = _owner.GetBuffStatMultiply();
		multiplyStat.RemoveProtectedRate( this );

		base.End( _effectClear, _boneAnimPause, _removeAll, _cancelBuff );
	}

	// 보호율 반환
	public float GetProtectedRate()
	{
		return _protectedRate;
	}
}
