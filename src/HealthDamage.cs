/*
 * Acts once at start and does not call base.Start, so it is never added to the owner's buff list.
 * It hits the owner only while the creator's health fraction is below magicValue2.
 */
using UnityEngine;

public class HealthDamage : BuffParent
{
	#region Constructor
	public HealthDamage( BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri ) : base( _b, _o, _c, _dv, _dg, _cri )
	{
	}
	#endregion

	// 시작
	public override void Start()
	{
		if( _owner.IsDie() == true )
		{	// 죽었을 경우
			return;
		}

		// For example, 300 of 1000 health gives 0.3, which is below 0.5, so it triggers.
		if( _creator.GetCurrentHealth() / _creator.GetMaxHealth() < _basic._magicValue2 )
		{	// 체력이 수치보다 낮을 경우
			float oriDamage = GetMagicValue( _basic._magicValue1 );
			float truthDamage = oriDamage;

			bool isCritical = false;
			float rValue = PlayRandomManager.GetRandom( 0, 10000 ) / 10000f;
			if( rValue < _creator.GetCriticalRate() )
			{	// 치명타유발
				isCritical = true;
				truthDamage += truthDamage * _creator.GetCriticalEffectRate();
			}

			// 회피시 데미지 감소
			if( IsDodge() == true )
			{
				// Unlike the damage-over-time buff, the dodge cut here applies without any turn
				// check.
				truthDamage -= truthDamage * _owner.GetDodgeReduceDamageRate();
			}

			// 감소율 적용
			if( _basic._subType != (int)BuffSubType.BST_DAMAGE_IGNORE_REDUCE )
			{	// 방무 디버프가 아닌경우
				truthDamage -= truthDamage * _owner.GetDamageReduce();	// 감소율 적용
			}

			// 보호율 적용
			if( _basic._subType == (int)BuffSubType.BST_PROTECT_IGNORE )
			{
				// The damage is clamped at zero after the protection rate, then passed to thorns
				// and to the damage call.
				truthDamage = Mathf.Max( 0, truthDamage * _owner.GetReciveDamageRate() );
			}
			else
			{
				truthDamage = Mathf.Max( 0, truthDamage * _owner.GetProtectRate() );
			}

			// 가시 처리
			_owner.ProcessThorns( _creator, truthDamage );

			// 데미지 처리
			_owner.SetDamageBuff( _creator, _creator.GetSkill()._type, isCritical, false, truthDamage, oriDamage );
			
			// 이팩트 생성
			if( _owner.GetCharObject() != null )
			{
				_owner.GetCharObject().SendMessage( "CreateBuffEffect", _basic );
			}
		}

		// Runs even when no damage was dealt, setting the count to the full duration so IsEndBuff
		// reports the buff as ended unless its turns are infinite.
		_currentTurn = _basic._turn;
	}
}
