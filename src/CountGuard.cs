/*
 * Guard buff that holds a count of hits. Start rounds the first magic value into that count, and
 * each ProcessCountGuard call with true spends one hit. Once the count reaches zero, the guard
 * refuses further hits and the buff reports itself as ended.
 */
using UnityEngine;

//카운트 보호 버프
public class CountGuard : BuffParent
{
    private int _damageCount = 0;

    public CountGuard(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {
    }

    #region Virtual method
    public override void Start()
    {
        base.Start();
        // Mathf.RoundToInt rounds halves to even, so 2.5 gives 2 hits and 3.5 gives 4.
        _damageCount = Mathf.RoundToInt(_basic._magicValue1);
    }

    public override bool ProcessCountGuard(bool _isDecreaseCount)
    {
        // A spent guard returns false and leaves the count unchanged.
        if (_damageCount <= 0)
            return false;

        if(_isDecreaseCount)
            _damageCount--;

        return true;
    }

    public override int GetRemainMagicValue()
    {
        return _damageCount;
    }

    public override bool IsEndBuff()
    {
        if (_damageCount <= 0)
            return true;

        return base.IsEndBuff();
    }
    #endregion
}
