/*
 * On each matching turn, heals the owner by the scaled first magic value times the number of
 * matching explosion buffs on the owner. A critical roll against the creator's rate can raise the
 * heal. No dodge, reduction or shield steps apply.
 */
using UnityEngine;

//폭발 힐 버프
public class ExplosionHeal : BuffParent
{
    public ExplosionHeal(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
        :base(_b, _o, _c, _dv, _dg, _cri)
    {

    }

    public override BuffUpdateResult Update(int _turnType)
    {
        if (_turnType != _basic._turnType)
            return BuffUpdateResult.BUR_NORMAL;

        base.Update(_turnType);

        if (_owner.IsDie())
            return BuffUpdateResult.BUR_NORMAL;

        //폭발 버프수 갯수 체크
        int _checkType = (int)ExplosionBuffCheckType.EBCT_DEBUFF;
        // Debuffs are counted by default, and buffs are counted for the swap-heal subtype.
        if(_basic._subType == (int)BuffSubTypeMagic.BUFFSTM_BUFF_EXPLOSION_SWAP_HEAL_ADD_BUFF)
            _checkType = (int)ExplosionBuffCheckType.EBCT_BUFF;

        // Example: a value of 50 with 3 matching buffs gives 150, and a critical with an effect of
        // 0.5 makes it 225. With no matching buffs the heal is 0.
        float _magicValue = GetMagicValue(_basic._magicValue1) * _owner.GetExplosionBuffCount(_checkType, _basic._explosionCode);
        bool _isCri = false;
        float _ranValue = PlayRandomManager.GetRandom(0, 10000) / 10000f;
        if (_ranValue < _creator.GetCriticalRate()) //크리티컬 발생
        {
            _isCri = true;
            _magicValue += _magicValue * _creator.GetCriticalEffectRate(); //기존 데미지에 증뎀 계수를 곱한값에 다시 기존 데미지를 더한다.
        }

        _owner.SetHealBuff(_creator, _isCri, _magicValue);
        return BuffUpdateResult.BUR_NORMAL;
    }
}
