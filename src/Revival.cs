/*
 * Revive is called with incoming damage. When that damage would bring the owner to zero health or
 * below, the buff marks the owner as revived this turn and clears buffs through
 * SetRevivalRemoveBuffList. It then sets health to a fraction of maximum and applies one or two
 * follow-up buffs that the owner creates on itself, and returns true.
 */
using UnityEngine;

//죽었을때 부활
public class Revival : BuffParent
{
    public Revival(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {

    }

    #region Virtual method
    public override bool Revive(float _damage)
    {
        //죽지 않는다면 리턴
        if (_owner.GetCurrentHealth() - _damage > 0)
            return false;
        
        //체력회복 적용
        _owner.SetCurrentTurnRevival(BattleCharDataRevivalState.BCDTRS_REVIVAL);
        _owner.SetRevivalRemoveBuffList();
        //이전 체력 대신 부활 체력회복으로 설정
        _owner.GetTotalStat().SetCurrentHealth(Mathf.Min(_owner.GetMaxHealth(), _owner.GetMaxHealth() * _basic._magicValue1));

        // Created after the health reset, with the owner as both creator and target.
        BattlePlayLibrary.CreateBuffProcess(_owner, _owner, 
                                            BuffInfoData.GetBuffBasicByCode(_basic._addBuffCode1), 
                                            null, 0, false, false, true);

        // A second code of 0 means there is no second buff.
        if(_basic._addBuffCode2 != 0)
        {
            BattlePlayLibrary.CreateBuffProcess(_owner, _owner,
                                                BuffInfoData.GetBuffBasicByCode(_basic._addBuffCode2),
                                                null, 0, false, false, true);
        }

        return true;
    }
    #endregion
}
