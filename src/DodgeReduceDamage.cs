/*
 * Adds the first magic value to the owner's buff-stat dodge damage reduction rate on Start, and
 * removes the same amount on End. The two calls must stay paired so the rate returns to its prior
 * value. Buffs whose turn is BTT_NOW skip both steps.
 */
using UnityEngine;

//회피시 대미지 경감
public class DodgeReduceDamage : BuffParent
{
    public DodgeReduceDamage(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {
    }

    #region Virtual method
    public override void Start()
    {
        base.Start();

        if (_basic._turn == (int)BuffTurnType.BTT_NOW)
            return;

        BattleCharStat _buffPlus = _owner.GetBuffStatPlus();
        _buffPlus.AddDodgeReduceDamageRate(_basic._magicValue1);
    }

    public override void End(bool _effectClear, bool _boneAnimPause, bool _removeAll = false, bool _cancelBuff = false)
    {
        // For BTT_NOW buffs this return also skips base.End.
        if (_basic._turn == (int)BuffTurnType.BTT_NOW)
            return;
        
        BattleCharStat _buffPlus = _owner.GetBuffStatPlus();
        _buffPlus.RemoveDodgeReduceDamageRate(_basic._magicValue1);

        base.End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);
    }
    #endregion
}
