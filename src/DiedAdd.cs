/*
 * Registers itself with its creator on Start and unregisters on End. While registered, each
 * DiedAddBuff call applies one or two follow-up buffs from the creator to the owner. The follow-up
 * buffs are named by the add-buff codes in the buff data.
 */
using UnityEngine;

//전투 중 사망할 시 대상에게 버프 적용
public class DiedAdd : BuffParent
{
    public DiedAdd(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {
    }

    #region Virtual method
    public override void Start()
    {
        base.Start();
        _creator.AddDiedAddBuff(this);
    }

    public override void DiedAddBuff()
    {
        // A dead owner gets no follow-up buffs.
        if (_owner.IsDie())
            return;

        BattlePlayLibrary.CreateBuffProcess(_creator, _owner, 
                                            BuffInfoData.GetBuffBasicByCode(_basic._addBuffCode1),
                                            null, 0, false, false, true);

        // A second code of 0 means there is no second buff. The first code is applied without any
        // such check.
        if(_basic._addBuffCode2 != 0)
        {
            BattlePlayLibrary.CreateBuffProcess(_creator, _owner, 
                                            BuffInfoData.GetBuffBasicByCode(_basic._addBuffCode2),
                                            null, 0, false, false, true);
        }
    }

    public override void End(bool _effectClear, bool _boneAnimPause, bool _removeAll = false, bool _cancelBuff = false)
    {
        // Unregisters before base End runs, so the creator no longer holds this buff while it is
        // being torn down.
        _creator.RemoveDiedAddBuff(this);
        base.End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);
    }
    #endregion
}
