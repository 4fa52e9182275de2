using UnityEngine;

/// <summary>
/// Adds a stat bonus on Start, stacks more each tick, and removes the running total on End.
/// </summary>
public class StatBuff : BuffParent
{
	/// <summary>
	/// Running total added to the owner's buff stats; End subtracts exactly this so the stats
	/// return to their base.
	/// </summary>
	private float _statValue = 0f;

	#region Constructor
	public StatBuff( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		base.Start();

		if( _owner.IsDie() == true )
		{	// 죽었을 경우
			return;
		}

		// Instant stat changes are not applied, since nothing would ever take them back.
		if( _basic._turn == 0 )
		{	// 즉발인 경우 -> 무시
			return;
		}

		// 능력치 가져오기
		_statValue = GetMagicValue( _basic._magicValue1 );

		// 버프 능력치 가져오기
		BattleCharStat plusStat = _owner.GetBuffStatPlus();
		BattleCharStat multiplyStat = _owner.GetBuffStatMultiply();

		// Damage value goes to the multiply table, all other stats to the plus table; subtypes not
		// listed add nothing.
		switch( _basic._subType )
		{	// 하위타입별
			case (int)BuffSubType.BST_STAT_DAMAGE_VALUE_MULTIPLY:
				multiplyStat.AddDamageValue( _statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_SUPPORT_VALUE_PLUS:
				plusStat.AddSupportValue( _statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_CIRTICAL_RATE_PLUS:
				plusStat.AddCriticalRate( _statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_CRITICAL_EFFECT_RATE_PLUS:
				plusStat.AddCriticalEffectRate( _statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_DODGE_PLUS:
				plusStat.AddDodgeRate( _statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_REDUCE_PLUS:
				plusStat.AddDamageReduce( _statValue );	// 능력치 추가
				break;
			// The all-stats subtype adds the same value to every stat, so one number must suit
			// both the multiply and plus tables.
			case (int)BuffSubType.BST_STAT_ALL:
				multiplyStat.AddDamageValue( _statValue );	// 능력치 추가
				multiplyStat.AddSupportValue( _statValue );	// 능력치 추가
				plusStat.AddCriticalRate( _statValue );	// 능력치 추가
				plusStat.AddCriticalEffectRate( _statValue );	// 능력치 추가
				plusStat.AddDodgeRate( _statValue );	// 능력치 추가
				plusStat.AddDamageReduce( _statValue );	// 능력치 추가
				break;
		}
	}

	// 업데이트
	public override BuffUpdateResult Update( int _turnType )
	{
		if( _turnType != _basic._turnType )
		{	// 같지 않을 때
			return BuffUpdateResult.BUR_NORMAL;
		}

		// 기본 업데이트
		base.Update( _turnType );

		if( _owner.IsDie() == true )
		{	// 죽었을 경우
			return BuffUpdateResult.BUR_NORMAL;
		}


		// 능력치 가져오기
		float tempDamage = GetMagicValue( _basic._magicValue2 );

		// 버프 능력치 가져오기
		BattleCharStat plusStat = _owner.GetBuffStatPlus();
		BattleCharStat multiplyStat = _owner.GetBuffStatMultiply();

		switch( _basic._subType )
		{	// 하위타입별
			case (int)BuffSubType.BST_STAT_DAMAGE_VALUE_MULTIPLY:
				multiplyStat.AddDamageValue( tempDamage );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_SUPPORT_VALUE_PLUS:
				plusStat.AddSupportValue( tempDamage );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_CIRTICAL_RATE_PLUS:
				plusStat.AddCriticalRate( tempDamage );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_CRITICAL_EFFECT_RATE_PLUS:
				plusStat.AddCriticalEffectRate( tempDamage );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_DODGE_PLUS:
				plusStat.AddDodgeRate( tempDamage );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_REDUCE_PLUS:
				plusStat.AddDamageReduce( tempDamage );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_ALL:
				multiplyStat.AddDamageValue( tempDamage );	// 능력치 추가
				multiplyStat.AddSupportValue( tempDamage );	// 능력치 추가
				plusStat.AddCriticalRate( tempDamage );	// 능력치 추가
				plusStat.AddCriticalEffectRate( tempDamage );	// 능력치 추가
				plusStat.AddDodgeRate( tempDamage );	// 능력치 추가
				plusStat.AddDamageReduce( tempDamage );	// 능력치 추가
				break;
		}

		// Keeps the total in step with what was added so End can undo every tick, e.g. 0.1 at
		// start plus two ticks of 0.05 removes 0.2.
		_statValue += tempDamage;

		return BuffUpdateResult.BUR_NORMAL;
	}

	// 종료
	public override void End( bool _effectClear, bool _boneAnimPause, bool _removeAll, bool _cancelBuff )
	{
		// Mirrors Start: an instant form added nothing, so there is nothing to remove and base
		// cleanup is skipped too.
		if( _basic._turn == 0 )
		{	// 즉발인 경우 -> 무시
			return;
		}

		// 버프 능력치 가져오기
		BattleCharStat plusStat = _owner.GetBuffStatPlus();
		BattleCharStat multiplyStat = _owner.GetBuffStatMultiply();

		switch( _basic._subType )
		{	// 하위타입별
			case (int)BuffSubType.BST_STAT_DAMAGE_VALUE_MULTIPLY:
				multiplyStat.AddDamageValue( -_statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_SUPPORT_VALUE_PLUS:
				plusStat.AddSupportValue( -_statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_CIRTICAL_RATE_PLUS:
				plusStat.AddCriticalRate( -_statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_CRITICAL_EFFECT_RATE_PLUS:
				plusStat.AddCriticalEffectRate( -_statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_DODGE_PLUS:
				plusStat.AddDodgeRate( -_statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_REDUCE_PLUS:
				plusStat.AddDamageReduce( -_statValue );	// 능력치 추가
				break;
			case (int)BuffSubType.BST_STAT_ALL:
				multiplyStat.AddDamageValue( -_statValue );	// 능력치 추가
				multiplyStat.AddSupportValue( -_statValue );	// 능력치 추가
				plusStat.AddCriticalRate( -_statValue );	// 능력치 추가
				plusStat.AddCriticalEffectRate( -_statValue );	// 능력치 추가
				plusStat.AddDodgeRate( -_statValue );	// 능력치 추가
				plusStat.AddDamageReduce( -_statValue );	// 능력치 추가
				break;
		}


		base.End( _effectClear, _boneAnimPause, _removeAll, _cancelBuff );
	}
}
