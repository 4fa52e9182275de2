/*
 * Energy shield that absorbs damage up to a pool. Start registers it with the owner and fills the
 * pool from the first magic value. Update tops the pool up on each matching turn from the second
 * magic value, capped at the maximum. ProcessEnergyGuard spends the pool against incoming damage.
 * Once the pool is empty, IsEndBuff reports the buff as ended. End unregisters it and refreshes
 * the character display if the owner's energy is then zero.
 */
using UnityEngine;

//에너지 보호 버프
public class EnergyGuard : BuffParent
{
    /// <summary>
    /// Remaining absorb pool; it runs from 0 up to _maxEnergyValue.
    /// </summary>
    private float _curEnergyValue = 0;
    private float _maxEnergyValue = 0;

    public EnergyGuard(BuffBasic _b, BattleCharData _o, BattleCharData _c, float _dv, bool _dg, bool _cri)
    :base(_b, _o, _c, _dv, _dg, _cri)
    {

    }

    #region Get,Set method
    public float GetMaxEnergy()
    {
        return _maxEnergyValue;
    }

    public float GetCurrentEnergy()
    {
        return _curEnergyValue;
    }
    #endregion

    #region Virtual method
    public override void Start()
    {
        base.Start();

        _owner.AddEnergyGuard(this);
        
        //데미지 흡수량 설정
        _maxEnergyValue = GameUtil.FloatIssueProcess(GetMagicValue(_basic._magicValue1));
        _curEnergyValue = _maxEnergyValue;
        
        //현재 에너지가 없다면
        if (_owner.GetCurrentEnergy() <= 0)
        {
            //에너지 실드 생성
            GameObject _charObj = _owner.GetCharObject();
            if(_charObj != null)
                _charObj.SendMessage("SetMaxEnergy");
        }
    }

    public override BuffUpdateResult Update(int _turnType)
    {
        // Other turn types return before base.Update, so they neither tick the base turn logic nor
        // regenerate.
        if (_turnType != _basic._turnType)
            return BuffUpdateResult.BUR_NORMAL;

        base.Update(_turnType);

        if (_owner.IsDie())
            return BuffUpdateResult.BUR_NORMAL;

        //회복 에너지 받아옴
        float _correctValue = GetMagicValue(_basic._magicValue2);

        if (_correctValue > 0)
        {
            // Example: with a max of 100, a current value of 30 and regeneration of 90, the pool
            // becomes min(100, 120) = 100. The heal display below shows the uncapped 90.
            _curEnergyValue = Mathf.Min(_maxEnergyValue, _curEnergyValue + GameUtil.FloatIssueProcess(_correctValue));
            
            //힐 연출
            if(GameDamageManager.instance != null)
                GameDamageManager.instance.SetEnergyHeal(_owner.CharTransform.position, _correctValue);

            GameObject _charObj = _owner.GetCharObject();
            if(_charObj != null && _charObj.activeInHierarchy)
                _charObj.SendMessage("SetCurrentHealth", _owner.GetCurrentHealth());
        }

        return BuffUpdateResult.BUR_NORMAL;
    }

    public override void End(bool _effectClear, bool _boneAnimPause, bool _removeAll = false, bool _cancelBuff = false)
    {
        base.End(_effectClear, _boneAnimPause, _removeAll, _cancelBuff);

        _owner.RemoveEnergyGuard(this);

        //보호막이 없어졌다면
        if (_owner.GetCurrentEnergy() == 0)
        {
            //대상정보 갱신
            GameObject _charObj = _owner.GetCharObject();
            if(_charObj != null && _charObj.activeInHierarchy)
                _charObj.SendMessage("SetCurrentHealth", _owner.GetCurrentHealth());
        }
    }

    //버프 종료상태 리턴
    public override bool IsEndBuff()
    {
        // An empty pool ends the buff before its turns run out.
        if (_curEnergyValue <= 0)
            return true;

        return base.IsEndBuff();
    }
    #endregion

    /// <summary>
    /// Returns the damage left over after absorption. Example: a pool of 40 hit for 60 returns 20
    /// and empties the pool. A hit for 25 leaves 15 and returns 0. Damage equal to the pool leaves
    /// 0 and returns 0.
    /// </summary>
    public float ProcessEnergyGuard(float _damage)
    {
        //흡수량보다 클때
        if (_damage > _curEnergyValue)
        {
            _damage -= _curEnergyValue;
            _curEnergyValue = 0;
            return _damage;
        }
        
        _curEnergyValue -= _damage;
        return 0;
    }
}
