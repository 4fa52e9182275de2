/*
 * Reflects damage: ProcessThorns scales the incoming value by the computed value, may crit using
 * the owner's stats, reduces it by the attacker's stats and damages the attacker.
 */
using UnityEngine;

public class Thorns : BuffParent
{
	#region Constructor
	public Thorns( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 가시 처리
	public void ProcessThorns( BattleCharData _attacker, float _value )
	{
		// Incoming 100 with a computed value of 0.2 gives 20.
		float oriDamage = _value * GetMagicValue( _basic._magicValue1 );
		float truthDamage = oriDamage;

		// 치명타
		bool isCritical = false;
		float rValue = PlayRandomManager.GetRandom( 0, 10000 ) / 10000f;
		// The critical chance uses the owner's rates, while the reduction and protection use the
		// attacker's.
		if( rValue < _owner.GetCriticalRate() )
		{	// 치명타유발
			isCritical = true;
			truthDamage += truthDamage * _owner.GetCriticalEffectRate();
		}

		// 감소율 적용
		truthDamage -= truthDamage * _attacker.GetDamageReduce();	// 감소율 적용

		// 보호율 적용
		truthDamage = Mathf.Max( 0, truthDamage * _attacker.GetProtectRate() );

		// 데미지 처리
		_attacker.SetDamageBuff( _owner, (int)SkillType.ST_SKILL_DEFAULT, isCritical, false, truthDamage, oriDamage );
	}
}
