using UnityEngine;

//폭발 데미지 버프
public class ExplosionDamage : BuffParent
{
    private ExplosionDamageType _explosionDamageType;
    
    /// <summary>
    /// The type picks which of the stat and shield steps run in Update. BuffManager passes it from
    /// the class name.
    /// </summary>
    public ExplosionDamage(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri, ExplosionDamageType _type = ExplosionDamageType.EDT_NORMAL)
        :base(_b, _o, _c, _dv, _dg, _cri)
    {
        _explosionDamageType = _type;
    }

    /// <summary>
    /// This runs only on the turn phase that matches the buff's own turn type. Other phases return
    /// normal without calling base.Update.
    /// </summary>
    public override BuffUpdateResult Update(int _turnType)
    {
        if (_turnType != _basic._turnType)
            return BuffUpdateResult.BUR_NORMAL;

        base.Update(_turnType);

        if (_owner.IsDie())
            return BuffUpdateResult.BUR_NORMAL;

        //폭발 버프수 갯수 체크
        int _checkType = 1;
        if(_basic._subType == (int)BuffSubTypeMagic.BUFFSTM_DEBUFF_EXPLOSION_SWAP_DAMAGE_ADD_BUFF)
            _checkType = 2;

        bool _isCri = false;
        // The damage scales with the number of matching explosion buffs on the owner. For example,
        // a magic value of 100 with 3 matching buffs gives 300. A count of zero gives zero damage.
        float _magicValue = GetMagicValue(_basic._magicValue1) * _owner.GetExplosionBuffCount(_checkType, _basic._explosionCode);
        
        float _damage = _magicValue;
        //스탯에 영향을 받지않는 폭발 데메지는 함수를 벗어나서 처리
        //스탯에 영향을 받지않고 보호막을 무시하는 폭발 데메지는 보호막만 체크
        if (_explosionDamageType != ExplosionDamageType.EDT_STAT_IGNORE)
        {
            // This gives a roll in [0, 1) in steps of 0.0001, compared against the creator's crit
            // rate. So a rate of 0.25 crits on rolls 0.0000 through 0.2499.
            float _ranValue = PlayRandomManager.GetRandom(0, 10000) / 10000f;
            if (_ranValue < _creator.GetCriticalRate()) //크리티컬 발생
            {
                _isCri = true;
                // A crit effect rate of 0.5 turns 300 into 450.
                _damage += _damage * _creator.GetCriticalEffectRate(); //기존 데미지에 증뎀 계수를 곱한값에 다시 기존 데미지를 더한다.
            }

            //회피시 대미지
            if (IsDodge() && _basic._turn == (int)BuffTurnType.BTT_NOW)
                _damage -= _damage * _owner.GetDodgeReduceDamageRate();

            //대미지 경감 체크
            _damage -= _damage * _owner.GetDamageReduce();

            //보호막 체크
            if (_explosionDamageType == ExplosionDamageType.EDT_PROTECT_IGNORE) //폭발 보호막 무시데미지의 경우
                _damage = Mathf.Max(0, _damage * _owner.GetReciveDamageRate());
            else
                _damage = Mathf.Max(0, _damage * _owner.GetProtectRate());
        }

        //시전 했을때만 reflect를 체크한다.
        if (_basic._turn == (int)BuffTurnType.BTT_NOW)
            _owner.ProcessThorns(_creator, _damage);
		
        // The unmodified magic value is passed with the final damage. The stat-ignore type sends
        // the raw value as damage, with no crit.
        return _owner.SetDamageBuff(_creator, _creator.GetSkill()._type, _isCri, false, _damage, _magicValue);
    }
}
