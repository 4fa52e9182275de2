/*
 * Applies one or two follow-up buffs from the creator to the owner each time OtherDiedAddBuff is
 * called with a team. The buff data can limit firing to the owner's own team or to other teams. It
 * counts how many times it has fired and reports that count as its remaining value. End scans the
 * owner's buff list, then ends and removes every buff created by the owner whose code matches
 * either follow-up code.
 */
using UnityEngine;
using System.Collections.Generic;

//전투 중 아군이나 적군 또는 다른이가 사망시 대상에게 버프 적용
public class OtherDiedAdd : BuffParent
{
    /// <summary>
    /// Number of times the follow-up buffs were applied; GetRemainMagicValue returns it.
    /// </summary>
    private int _addBuffCount = 0;

    public OtherDiedAdd(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {
    }

    #region Virtual method
    public override void OtherDiedAddBuff(TeamType _teamType)
    {
        if (_owner.IsDie())
            return;

        //팀 타입 체크
        if(_basic._checkTargetType != (int)BuffCheckTargetType.BBCT_NONE)
        {
            //상대팀이 사망시
            if(_basic._checkTargetType == (int)BuffCheckTargetType.BBCT_ENEMY && _owner.GetTeam() == _teamType)
                return;

            //자신의 팀이 사망시
            if(_basic._checkTargetType == (int)BuffCheckTargetType.BBCT_SELF && _owner.GetTeam() != _teamType)
                return;
        }


        BattlePlayLibrary.CreateBuffProcess(_creator, _owner, 
                                            BuffInfoData.GetBuffBasicByCode(_basic._addBuffCode1), 
                                            null, 0, false, false, true);

        // A second code of 0 means there is no second buff.
        if(_basic._addBuffCode2 != 0)
        {
            BattlePlayLibrary.CreateBuffProcess(_creator, _owner, 
                                                BuffInfoData.GetBuffBasicByCode(_basic._addBuffCode2),
                                                null, 0, false, false, true);
        }

        // Counted only when the buffs were applied, not for skipped or dead-owner calls.
        _addBuffCount++;
    }

    public override int GetRemainMagicValue()
    {
        return _addBuffCount;
    }

    public override void End(bool _effectClear, bool _boneAnimPause, bool _removeAll = false, bool _cancelBuff = false)
    {
        base.End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);
        
        // Removals are made through the list returned by GetBuffList while it is being scanned.
        List<BuffParent> _removeBuffList = _owner.GetBuffList();

        int _addBuffCode1 = _basic._addBuffCode1;
        int _addBuffCode2 = _basic._addBuffCode2;

        int _size = 0;
        // The index advances only when an entry is kept. After a removal, the next entry slides
        // into the same index and is checked on the next pass.
        while (_size < _removeBuffList.Count)
        {
            // Only buffs whose creator is the owner are candidates.
            if (_owner != _removeBuffList[_size].GetBuffCreator())
            {
                ++_size;
                continue;
            }

            int _buffCode = _removeBuffList[_size].GetBuffBasic()._code;

            //1차 체크
            if(_addBuffCode1 == _buffCode)
            {
                _removeBuffList[_size].End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);
                
                //1번에 하나 제거, 더 이상 체크될 수 없으므로 break
                if(_removeBuffList.Count <= _size) break;
                // Remove deletes the first occurrence of this buff object.
                _removeBuffList.Remove(_removeBuffList[_size]);
            }
            else if(_addBuffCode2 != 0 && _addBuffCode2 == _buffCode) //2차 체크가 됐으면서 2차 버프 타입이 동일하다면
            {
                _removeBuffList[_size].End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);
                
                if(_removeBuffList.Count <= _size) break;
                _removeBuffList.Remove(_removeBuffList[_size]);
            }
            else
                ++_size;
        }
    }
    #endregion
}
