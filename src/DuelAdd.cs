/*
 * On Start, records the one or two add-buff codes in the owner's duel add-create list as
 * ADD_CREATE_BUFF entries, together with the creator. End removes the same entries after base End
 * has run. A second code of 0 is treated as absent in both places.
 */
using UnityEngine;

//1:1매칭 대결만 적용
public class DuelAdd : BuffParent
{
    public DuelAdd(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {
    }

    #region Virtual method
    public override void Start()
    {
        base.Start();

        _owner.AddDuelAddCreateBuffList((int)DuelAddCreateBuffType.ADD_CREATE_BUFF, _basic._addBuffCode1, 0, _creator);

        if(_basic._addBuffCode2 != 0)
            _owner.AddDuelAddCreateBuffList((int)DuelAddCreateBuffType.ADD_CREATE_BUFF, _basic._addBuffCode2, 0, _creator);
    }

    public override void End(bool _effectClear, bool _boneAnimPause, bool _removeAll = false, bool _cancelBuff = false)
    {
        base.End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);

        // Removal matches on type, code and 0 only; no creator is passed.
        _owner.RemoveDuelAddCreateBuffList((int)DuelAddCreateBuffType.ADD_CREATE_BUFF, _basic._addBuffCode1, 0);

        if(_basic._addBuffCode2 != 0)
            _owner.RemoveDuelAddCreateBuffList((int)DuelAddCreateBuffType.ADD_CREATE_BUFF, _basic._addBuffCode2, 0);
    }
    #endregion
}
