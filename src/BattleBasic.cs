/*
 * Keeps a battle unit's stat blocks and its skill-driven buff lists, and works out final combat
 * values from them. Each stat getter starts from the total stat, adds the set bonus and flat buff,
 * then scales by the buff multiplier, and most rates are clamped. CreateBuffList sorts up to four
 * skill buffs into timing lists by use type. The Add and Remove pairs let callers add or withdraw
 * entries in one timing list, matched on type, code and sub code. Damage, heal and buff hooks do
 * nothing here and return neutral values, so their behavior comes from subclasses that override
 * them.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleBasic 
{  
    /// <summary>
    /// 능력치
    /// </summary>
    protected BattleCharStat _totalStat;
    protected BattleCharStat _charStat;             //성격에 따라 변하는 캐릭터 자신의 능력치
    protected BattleCharStat _setStat;              //세트 능력치
    protected BattleCharStat _buffStatPlus;         //버프에 의한 추가 능력치
    protected BattleCharStat _buffStatMultiply;     //버프에 의한 승수 능력치
    /// <summary>
    /// Built with zero for all seven constructor arguments, so the slot getters return an object
    /// before any equipment is applied; the other stat fields get no starting value in this class.
    /// </summary>
    protected BattleCharStat _slotStatPlus = new BattleCharStat(0, 0, 0, 0, 0, 0, 0);       //렁난개 장착에 의 능력치
    protected BattleCharStat _slotStatMultiply = new BattleCharStat(0, 0, 0, 0, 0, 0, 0);   //렁난개 장착에 의한 승수 능력치

    protected SkillBasic _skillBasic;

    /// <summary>
    /// Only CreateBuffList fills this list, and only when batch types are not ignored; every Add
    /// method rejects use type 1, so none of them feeds this list.
    /// </summary>
    protected List<CreateBuffStruct> _batchCreateBuffList = new List<CreateBuffStruct>();       //일괄 버프 
    protected List<CreateBuffStruct> _beforeAttackCreateBuffList = new List<CreateBuffStruct>();    //공격전 버프 리스트
    protected List<CreateBuffStruct> _attackCreateBuffList = new List<CreateBuffStruct>();          //공격시 버프 리스트
    protected List<CreateBuffStruct> _beforeWoundedCreateBuffList = new List<CreateBuffStruct>();   //피격전 버프 리스트
    protected List<CreateBuffStruct> _afterWoundedCreateBuffList = new List<CreateBuffStruct>();    //피격후 버프 리스트
    /// <summary>
    /// Only AddDuelAddCreateBuffList fills this list, and it is the only list whose entries record
    /// a creator.
    /// </summary>
    protected List<CreateBuffStruct> _duelAddCreateBuffList = new List<CreateBuffStruct>();    //일기토 추가 버프 리스트

    /// <summary>
    /// 버프 리스트 생성
    /// </summary>
    protected void CreateBuffList(int _charType, bool _ignoreBatchType = false)
    {
        // Without a skill, no list changes.
        if (_skillBasic == null)
            return;

        //버프 리스트 목록 생성
        if (_skillBasic._addBuff1 > 0)
        {
            //1. 추가 버프 정보 가져오기
            BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff1);
            // Routing rule: use type 1 goes to the batch list, use type 2 to the before-attack
            // list, and any other value to the attack list. Each entry pairs the main buff with
            // the sub buff looked up from the matching sub code, with type 0 and no creator.
            if(buffBasic != null && buffBasic._useType == 1)         //버프 일괄 사용
            {
                // When _ignoreBatchType is true, a use-type-1 buff is dropped rather than moved to
                // another list.
                if(!_ignoreBatchType)
                    _batchCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff1), null));
            }
            else if(buffBasic != null && buffBasic._useType == 2)    //공격전 디버프 사용
            {
                _beforeAttackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff1),null));
            }
            else
            {
                _attackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff1),null));
            }
        }

        // Second skill slot, routed with the same rule as the first and paired with _addSubBuff2.
        if (_skillBasic._addBuff2 > 0)
        {
            //1. 추가 버프 정보 가져오기
            BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff2);
            if (buffBasic != null && buffBasic._useType == 1)         //버프 일괄 사용
            {
                if (!_ignoreBatchType)
                    _batchCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff2),null));
            }
            else if (buffBasic != null && buffBasic._useType == 2)    //공격전 디버프 사용
            {
                _beforeAttackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff2),null));
            }
            else
            {
                _attackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff2),null));
            }
        }

        // Third skill slot, same routing, paired with _addSubBuff3.
        if (_skillBasic._addBuff3 > 0)
        {
            //1. 추가 버프 정보 가져오기
            BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff3);
            if (buffBasic != null && buffBasic._useType == 1)         //버프 일괄 사용
            {
                if (!_ignoreBatchType)
                    _batchCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff3),null));
            }
            else if (buffBasic != null && buffBasic._useType == 2)    //공격전 디버프 사용
            {
                _beforeAttackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff3), null));
            }
            else
            {
                _attackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff3),null));
            }
        }

        // Slots are read from 1 to 4, so entries in each list keep slot order. Lists are appended
        // and not reset, so a second call without clearing adds the same entries again.
        if (_skillBasic._addBuff4 > 0)
        {
            //1. 추가 버프 정보 가져오기
            BuffBasic buffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff4);
            if (buffBasic != null && buffBasic._useType == 1)         //버프 일괄 사용
            {
                if (!_ignoreBatchType)
                    _batchCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff4), null));
            }
            else if (buffBasic != null && buffBasic._useType == 2)    //공격전 디버프 사용
            {
                _beforeAttackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff4), null));
            }
            else
            {
                _attackCreateBuffList.Add(new CreateBuffStruct(0, buffBasic, BuffInfoData.GetBuffBasicByCode(_skillBasic._addSubBuff4),null));
            }
        }
    }

    /// <summary>
    /// Resets only the four attack and wounded timing lists; the batch and duel lists keep their
    /// entries.
    /// </summary>
    public void ClearCreateBuffStructBuffList()
    {
        _beforeAttackCreateBuffList.Clear();
        _attackCreateBuffList.Clear();
        _beforeWoundedCreateBuffList.Clear();
        _afterWoundedCreateBuffList.Clear();
    }

    public SkillBasic GetSkill()
    {
        return _skillBasic;
    }

    public int GetSkillType()
    {
        // Reads the type from whichever skill is currently assigned.
        return _skillBasic._type;
    }

    public BattleCharStat GetCharStat()
    {
        return _charStat;
    }

    public BattleCharStat GetTotalStat()
    {
        return _totalStat;
    }

    public BattleCharStat GetBuffStatPlus()
    {
        return _buffStatPlus;
    }

    public BattleCharStat GetBuffStatMultiply()
    {
        return _buffStatMultiply;
    }

    public BattleCharStat GetSlotStatPlus()
    {
        return _slotStatPlus;
    }

    public BattleCharStat GetSlotStatMultiply()
    {
        return _slotStatMultiply;
    }

    public BattleCharStat GetSetStat()
    {
        return _setStat;
    }

    public virtual float GetDamageValue()
    {
        // A unit whose total damage is zero gets zero, so flat buffs cannot give damage to a unit
        // that has none.
        if (_totalStat.GetDamageValue() == 0)
            return 0;

        // Set bonus is a fraction of the total, and the flat buff is added after it. Example:
        // total 100, set 0.1, flat buff 20 gives 100 + 10 + 20 = 130.
        float damageValue = _totalStat.GetDamageValue() + (_totalStat.GetDamageValue() * _setStat.GetDamageValue()) + _buffStatPlus.GetDamageValue();
        // The multiplier scales the summed value and the result is floored at 0. Continuing the
        // example, a limited multiplier of 0.5 gives 130 + 65 = 195.
        return Mathf.Max(0, damageValue + (damageValue * _buffStatMultiply.GetDamageValueByLimit()));
    }

    public virtual float GetSupportValue()
    {
        // Same zero guard as damage: no base support means no support from buffs.
        if (_totalStat.GetSupportValue() == 0)
            return 0;

        float supportValue = _totalStat.GetSupportValue() + (_totalStat.GetSupportValue() * _setStat.GetSupportValue()) + _buffStatPlus.GetSupportValue();
        // Uses the plain multiplier getter rather than a limited one, and is only floored at 0
        // with no upper bound.
        return Mathf.Max(0, supportValue + (supportValue * _buffStatMultiply.GetSupportValue()));
    }
    public virtual float GetMaxHealth()
    {
        // Only the set bonus applies, with no buff terms and no clamp. Example: 1000 with set 0.2
        // gives 1200.
        return _totalStat.GetMaxHealth() + (_totalStat.GetMaxHealth() * _setStat.GetMaxHealth());
    }
    public virtual float GetCurrentHealth()
    {
        // Floors at 0 so overkill damage never reports negative health.
        return Mathf.Max(0, _totalStat.GetCurrentHealth());
    }
    public virtual float GetDodgeRate()
    {
        float dodgeRate = _totalStat.GetDodgeRate() + (_totalStat.GetDodgeRate() * _setStat.GetDodgeRate()) + _buffStatPlus.GetDodgeRate();
        // Kept within 0 to 1. Example: dodge 0.3, set 0.5, flat buff 0.1 gives 0.55; a multiplier
        // of 1.0 makes 1.1, which is clamped to 1.0.
        return Mathf.Min(1.0f, Mathf.Max(0, dodgeRate + (dodgeRate * _buffStatMultiply.GetDodgeRate())));
    }

    public virtual float GetCriticalRate()
    {
        float criticalRate = _totalStat.GetCriticalRate() + (_totalStat.GetCriticalRate() * _setStat.GetCriticalRate()) + _buffStatPlus.GetCriticalRate();
        // Same formula and 0 to 1 clamp as dodge rate.
        return Mathf.Min(1.0f, Mathf.Max(0, criticalRate + (criticalRate * _buffStatMultiply.GetCriticalRate())));
    }

    public virtual float GetCriticalEffectRate()
    {
        float criticalEffectRate = _totalStat.GetCriticalEffectRate() + (_totalStat.GetCriticalEffectRate() * _setStat.GetCriticalEffectRate()) + _buffStatPlus.GetCriticalEffectRate();
        // Only floored at 0, so this value may exceed 1.
        return Mathf.Max(0.0f, criticalEffectRate + (criticalEffectRate * _buffStatMultiply.GetCriticalEffectRate()));
    }

    //받는 데미지 감소
    public virtual float GetDamageReduce()
    {
        float damageReduce = _totalStat.GetDamageReduce() + (_totalStat.GetDamageReduce() * _setStat.GetDamageReduce()) + _buffStatPlus.GetDamageReduce();
        // Combined like the other rates and clamped to 0 to 1.
        return Mathf.Min(1.0f, Mathf.Max(0, damageReduce + (damageReduce * _buffStatMultiply.GetDamageReduce())));
    }

    //보호 체력
    public virtual float GetProtectRate()
    {
        // Comes only from the buff multiplier block, with no base or set contribution.
        return _buffStatMultiply.GetProtectedRate();
    }

    //받는 데미지 감소
    public virtual float GetReciveDamageRate()
    {
        // Also taken straight from the buff multiplier block, without clamping.
        return _buffStatMultiply.GetReciveDamageRate();
    }

    //회피시 데미지 감소 (현재 = 숨고르기 사용하는 버프)
    public virtual float GetDodgeReduceDamageRate()
    {
        // Read from the flat buff block, not the multiplier block.
        return _buffStatPlus.GetDodgeReduceDamageRate();
    }


    public virtual bool IsCurrentUnionAttack()
    {
        // The base unit never reports a union attack.
        return false;
    }

    /// <summary>
    /// Damage, heal and buff hooks below are empty in the base class, so calling them on a plain
    /// BattleBasic changes nothing.
    /// </summary>
    public virtual void SetDamage(BattleCharData _attacker, bool _critical, bool _dodge, float _damage, float _mainDamage)
    {
    }
    public virtual BuffUpdateResult SetDamageBuff(BattleCharData _attacker, int _skillType, bool _critical, bool _dodge, float _damage, float _mainDamage)
    {
        // With no override, damage always reports the normal buff update result.
        return BuffUpdateResult.BUR_NORMAL;
    }
    public virtual void SetHeal(BattleCharData _healer, bool _critical, float _heal)
    {
    }
    public virtual void SetHealBuff(BattleCharData _healer, bool _critical, float _heal)
    {
    }

    public virtual void AddBuff(BuffParent _buff)
    {
    }

    public virtual void UpdateBuff(int _turnType)
    {
    }

    public virtual void ProcessThorns(BattleCharData _attacker, float _damage)
    {
    }

    /// <summary>
    /// Copy action defaults to BCAT_COPY when the caller leaves it out.
    /// </summary>
    public virtual void BuffCancel(int _cancelType, int _cancelCode, List<BuffBasic> _returnList, int _copyActionType = (int)BuffData.BUFF_COPY_ACTION_TYPE.BCAT_COPY)
    {
    }

    public virtual void BuffCopy(int _buffType, List<BuffBasic> _returnList, int _copyActionType)
    {
    }

    public virtual bool IsBuffIgnoreCheck(int _addSubType, int _checkSubType, int _groupCode)
    {
        // By default no buff is treated as ignored.
        return false;
    }

    //이 캐릭터가 생산한 버프의 타입 제거 ex (배틀에서 적이 burn, 바인드)
    public virtual void CreatorUseTypeCancel(BattleCharData _creator, int _useType)
    {
    }

    public List<CreateBuffStruct> GetAttackCreateBuffList()
    {
        return _attackCreateBuffList;
    }
    public void AddAttackCreateBuffList(int _type, int _code, int _subCode, int _buffUseType)
    {
        // Code 0 means there is nothing to add.
        if (_code == 0)
            return;

        BuffBasic cBuffBasic = BuffInfoData.GetBuffBasicByCode(_code);
        // Use-type-1 buffs are refused here, so batch buffs come only from CreateBuffList.
        if (cBuffBasic != null && cBuffBasic._useType == 1)
            return;

        // Debuffs are inserted at index 0, so they come before every earlier entry in list order;
        // other buffs are appended. Two debuffs added in turn end up newest first.
        if (_buffUseType == (int)BuffData.BUFF_USE_TYPE.BUT_DEBUFF)
            _attackCreateBuffList.Insert(0, new CreateBuffStruct(_type, cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode),null));
        else
            _attackCreateBuffList.Add(new CreateBuffStruct(_type, cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode),null));
    }
    public bool RemoveAttackCreateBuffList(int _type, int _code, int _subCode)
    {
        if (_code == 0)
            return false;

        // Removes only the first entry whose type, code and sub code all match, then returns at
        // once, so the index shift after RemoveAt never skips an element. Duplicates need one call
        // each.
        for (int i = 0; i < _attackCreateBuffList.Count; i++)
        {
            if (_attackCreateBuffList[i]._type != _type)
                continue;

            if (_attackCreateBuffList[i].GetBuffBasicCode() != _code)
                continue;

            if (_attackCreateBuffList[i].GetBuffSubBasicCode() != _subCode)
                continue;

            _attackCreateBuffList.RemoveAt(i);
            return true;
        }
        return false;
    }
    public List<CreateBuffStruct> GetBeforeAttackCreateBuffList()
    {
        return _beforeAttackCreateBuffList;
    }
    /// <summary>
    /// Same rules as the attack list: code 0 and use type 1 are ignored, and debuffs go to the
    /// front.
    /// </summary>
    public void AddBeforeAttackCreateBuffList(int _type, int _code,int _subCode, int _buffUseType)
    {
        if (_code == 0)
            return;

        BuffBasic cBuffBasic = BuffInfoData.GetBuffBasicByCode(_code);
        if (cBuffBasic != null && cBuffBasic._useType == 1)
            return;

        if(_buffUseType == (int)BuffData.BUFF_USE_TYPE.BUT_DEBUFF)
            _beforeAttackCreateBuffList.Insert(0, new CreateBuffStruct(_type,cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode),null));
        else
            _beforeAttackCreateBuffList.Add(new CreateBuffStruct(_type, cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode),null));
    }
    public bool RemoveBeforeAttackCreateBuffList(int _type, int _code, int _subCode)
    {
        // Code 0 can never match, so the call reports false without scanning.
        if (_code == 0)
            return false;

        // First-match removal, as in RemoveAttackCreateBuffList.
        for (int i = 0; i < _beforeAttackCreateBuffList.Count; i++)
        {
            if (_beforeAttackCreateBuffList[i]._type != _type)
                continue;

            if (_beforeAttackCreateBuffList[i].GetBuffBasicCode() != _code)
                continue;

            if (_beforeAttackCreateBuffList[i].GetBuffSubBasicCode() != _subCode)
                continue;

            _beforeAttackCreateBuffList.RemoveAt(i);
            return true;
        }
        return false;
    }

    public List<CreateBuffStruct> GetBeforeWoundedCreateBuffList()
    {
        return _beforeWoundedCreateBuffList;
    }
    public void AddBeforeWoundedCreateBuffList(int _type, int _code, int _subCode)
    {
        if (_code == 0)
            return;

        BuffBasic cBuffBasic = BuffInfoData.GetBuffBasicByCode(_code);
        if (cBuffBasic != null && cBuffBasic._useType == 1)
            return;

        // No debuff ordering for wounded lists; entries are always appended.
        _beforeWoundedCreateBuffList.Add(new CreateBuffStruct(_type, cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode),null));
    }
    public bool RemoveBeforeWoundedCreateBuffList(int _type, int _code, int _subCode)
    {
        if (_code == 0)
            return false;

        // Removes the first full match only and returns true; false means nothing matched.
        for (int i = 0; i < _beforeWoundedCreateBuffList.Count; i++)
        {
            if (_beforeWoundedCreateBuffList[i]._type != _type)
                continue;

            if (_beforeWoundedCreateBuffList[i].GetBuffBasicCode() != _code)
                continue;

            if (_beforeWoundedCreateBuffList[i].GetBuffSubBasicCode() != _subCode)
                continue;

            _beforeWoundedCreateBuffList.RemoveAt(i);
            return true;
        }
        return false;
    }
    public List<CreateBuffStruct> GetAfterWoundedCreateBuffList()
    {
        return _afterWoundedCreateBuffList;
    }
    public void AddAfterWoundedCreateBuffList(int _type, int _code, int _subCode, int _mv)
    {
        if (_code == 0)
            return;

        BuffBasic cBuffBasic = BuffInfoData.GetBuffBasicByCode(_code);
        if (cBuffBasic != null && cBuffBasic._useType == 1)
            return;

        // The extra _mv value is passed to the entry constructor; it is the only timing list that
        // passes this argument.
        _afterWoundedCreateBuffList.Add(new CreateBuffStruct(_type, cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode), null, _mv));
    }
    public bool RemoveAfterWoundedCreateBuffList(int _type, int _code, int _subCode)
    {
        if (_code == 0)
            return false;

        // First-match removal, as in the other timing lists.
        for (int i = 0; i < _afterWoundedCreateBuffList.Count; i++)
        {
            if (_afterWoundedCreateBuffList[i]._type != _type)
                continue;

            if (_afterWoundedCreateBuffList[i].GetBuffBasicCode() != _code)
                continue;

            if (_afterWoundedCreateBuffList[i].GetBuffSubBasicCode() != _subCode)
                continue;

            _afterWoundedCreateBuffList.RemoveAt(i);
            return true;
        }
        return false;
    }

    public List<CreateBuffStruct> GetDuelAddCreateBuffList()
    {
        return _duelAddCreateBuffList;
    }

    public void AddDuelAddCreateBuffList(int _type, int _code, int _subCode, BattleCharData _creator)
    {
        if (_code == 0)
            return;

        BuffBasic cBuffBasic = BuffInfoData.GetBuffBasicByCode(_code);
        if (cBuffBasic != null && cBuffBasic._useType == 1)
            return;

        // The creator is stored with the entry, unlike the other lists, which pass null.
        _duelAddCreateBuffList.Add(new CreateBuffStruct(_type, cBuffBasic, BuffInfoData.GetBuffBasicByCode(_subCode), _creator));
    }

    public bool RemoveDuelAddCreateBuffList(int _type, int _code, int _subCode)
    {
        if (_code == 0)
            return false;

        // Matches on type, code and sub code only; the creator is not compared, so entries from
        // different creators with the same keys are interchangeable here.
        for (int i = 0; i < _duelAddCreateBuffList.Count; i++)
        {
            if (_duelAddCreateBuffList[i]._type != _type)
                continue;

            if (_duelAddCreateBuffList[i].GetBuffBasicCode() != _code)
                continue;

            if (_duelAddCreateBuffList[i].GetBuffSubBasicCode() != _subCode)
                continue;

            _duelAddCreateBuffList.RemoveAt(i);
            return true;
        }
        return false;
    }
}
