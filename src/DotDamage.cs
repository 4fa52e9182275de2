/*
 * Deals damage over time: each Update with a matching turn type advances the base turn count,
 * computes damage from magicValue1 and applies it to the owner as coming from the creator. Unlike
 * most Update overrides here, it returns the owner's damage result.
 */
using UnityEngine;

public class DotDamage : BuffParent
{
	#region Constructor
	public DotDamage( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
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

		bool isCritical = false;

		float oriDamage = GetMagicValue( _basic._magicValue1 );
		float truthDamage = oriDamage;

		// The ignore-all subtype skips the critical, dodge, reduction and protection steps and
		// applies the raw value.
		if( _basic._subType != (int)BuffSubType.BST_DOT_DAMAGE_IGNORE_ALL )
		{
			// 치명타
			float rValue = PlayRandomManager.GetRandom( 0, 10000 ) / 10000f;
			if( rValue < _creator.GetCriticalRate() )
			{	// 치명타유발
				isCritical = true;
				// A critical adds damage times the creator's effect rate: 100 with rate 0.5
				// becomes 150.
				truthDamage += truthDamage * _creator.GetCriticalEffectRate();
			}

			// 회피시 데미지 감소
			if( IsDodge() == true && _basic._turn == 0 )
			{
				// The dodge cut applies only to an instant buff.
				truthDamage -= truthDamage * _owner.GetDodgeReduceDamageRate();
			}

			// 감소율 적용
			if( _basic._subType != (int)BuffSubType.BST_DAMAGE_IGNORE_REDUCE )
			{	// 방무 디버프가 아닌경우
				// With a reduce of 0.2, 150 becomes 120.
				truthDamage -= truthDamage * _owner.GetDamageReduce();	// 감소율 적용
			}

			// 보호율 적용
			if( _basic._subType == (int)BuffSubType.BST_PROTECT_IGNORE )
			{
				// The protect-ignore subtype uses the received-damage rate instead of the protect
				// rate. Both results are clamped at zero.
				truthDamage = Mathf.Max( 0, truthDamage * _owner.GetReciveDamageRate() );
			}
			else
			{
				truthDamage = Mathf.Max( 0, truthDamage * _owner.GetProtectRate() );
			}
		}
		
		
		// 가시 처리
		if( _basic._turn == 0 )
		{
			// Only an instant buff triggers thorns, with the final damage.
			_owner.ProcessThorns( _creator, truthDamage );
		}

		// 데미지 처리
		return _owner.SetDamageBuff( _creator, _creator.GetSkill()._type, isCritical, false, truthDamage, oriDamage );
	}
}
