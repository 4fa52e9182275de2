/*
 * Deals one-off damage to the owner on Start when the owner's health fraction is below the second
 * magic value. Damage starts from the scaled first magic value. A critical roll against the
 * creator's rate may raise it, dodge reduction and damage reduction may cut it, and a shield rate
 * then scales it. Thorns and the damage itself are applied last. Unlike most buffs here,
 * base.Start is not called.
 */
using UnityEngine;

//대상이 일정체력 이하일때 대미지
public class EnemyHealthDamage : BuffParent
{
    public EnemyHealthDamage(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
        : base(_b, _o, _c, _dv, _dg, _cri)
    {
    }

    public override void Start()
    {
        if (_owner.IsDie())
            return;

        // Example: 300 of 1000 health gives 0.3, so with a second magic value of 0.5 the damage
        // runs; at 0.3 or above it does not.
        if (_owner.GetCurrentHealth() / _owner.GetMaxHealth() < _basic._magicValue2)
        {
            float _magicValue = GetMagicValue(_basic._magicValue1);

            float _damage = _magicValue;
            bool _isCri = false;
            // Dividing the roll by 10000 turns it into a fraction to compare with the critical
            // rate. Example: a rate of 0.25 with an effect of 0.5 turns 100 damage into 150.
            float _ranValue = PlayRandomManager.GetRandom(0, 10000) / 10000f;
            if (_ranValue < _creator.GetCriticalRate()) //크리티컬 발생
            {
                _isCri = true;
                _damage += _damage * _creator.GetCriticalEffectRate(); //기존 데미지에 증뎀 계수를 곱한값에 다시 기존 데미지를 더한다.
            }

            //회피시 대미지
            if (IsDodge())
                _damage -= _damage * _owner.GetDodgeReduceDamageRate();

            //대미지 경감 체크
            if (_basic._subType != (int)BuffSubTypeMagic.BUFFSTM_DEBUFF_IGNORE_STAT_ENEMY_HP_DAMAGE)
                _damage -= _damage * _owner.GetDamageReduce();

            //보호막 체크
            if (_basic._subType == (int)BuffSubTypeMagic.BUFFSTM_DEBUFF_IGNORE_PROTECT_ENEMY_HP_DAMAGE) //폭발 보호막 무시데미지의 경우
                _damage = Mathf.Max(0, _damage * _owner.GetReciveDamageRate());
            else
                _damage = Mathf.Max(0, _damage * _owner.GetProtectRate());

            _owner.ProcessThorns(_creator, _damage);
            _owner.SetDamageBuff(_creator, _creator.GetSkill()._type, _isCri, false, _damage, _magicValue);
            
            //버프연출
            if(_owner.GetCharObject())
                _owner.GetCharObject().SendMessage("CreateBuffEffect", _basic);
        }

        // Reached even when the health check fails, but not when the owner is dead.
        _currentTurn = _basic._turn;
    }
}
