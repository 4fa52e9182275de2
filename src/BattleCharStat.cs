/*
 * Holds a battle character's combat numbers and the rules for changing them. Most stats are plain
 * running sums changed by Add methods. The damage value keeps a copy clamped to the balance
 * limits. The protect rate is recomputed as the product of every active BuffProtect, and dodge
 * damage reduction is capped only when read. Limits are read from CharBalanceData at each
 * recompute.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleCharStat
{
    // 데미지값 : 기본, 버프, 장비, 특수능력 등을 합한 수치
    private float _damageValue;
    // 데미지값 제한 수치
    private float _damageValueByLimit;
    // 보조값 : 기본, 버프, 장비, 특수능력 등을 합한 수치
    private float _supportValue;
    // 최대체력 : 장비 등을 합한 수치
    private float _maxHealth;
    // 현재체력 : 자신이 가지고 있는 체력
    private float _currentHealth;
    // 회피 : 데미지를 받을때 체크
    private float _dodgeRate;
    // 크리티컬 : 데미지를 줄때 체크
    private float _criticalRate;
    // 크리티컬 배율
    private float _criticalEffectRate;
    // 데미지감소 : 데미지를 받을때 수치 감소
    private float _damageReduce;
    // 방어율 : 방어율에 따른 최대체력 변화를 저장하는 변수
    private float _protectedRate;
    // 방어율 : 방어율에 따른 최대체력 변화 버프를 리스트
    private List<BuffProtect> _protectedValueList = new List<BuffProtect>();
    // 회피시 데미지 경감 비율
    private float _dodgeReduceDamageRate;

    public BattleCharStat(float _dv, float _sv, float _mh, float _dr, float _cr, float _cer, float _r)
    {
        _damageValue = _dv;
        _supportValue = _sv;
        // Only max health goes through GameUtil.FloatIssueProcess; current health starts at the
        // raw value passed in.
        _maxHealth = GameUtil.FloatIssueProcess(_mh);
        _currentHealth = _mh;
        _dodgeRate = _dr;
        _criticalRate = _cr;
        _criticalEffectRate = _cer;
        _damageReduce = _r;
        // 1 is the neutral factor for the protect-rate product.
        _protectedRate = 1f;
        _dodgeReduceDamageRate = CharBalanceData.GetDodgeReduceDamage();
        CheckDamageValueByLimit();
    }

    // 초기화
    public void Initialize()
    {
        _damageValue = 0f;
        _supportValue = 0f;
        _maxHealth = 0f;
        _currentHealth = 0f;
        // The clamped copy is zeroed here, not recomputed; it is clamped again the next time
        // AddDamageValue runs.
        _damageValueByLimit = 0f;
        _dodgeRate = 0f;
        _criticalRate = 0f;
        _criticalEffectRate = 0f;
        _damageReduce = 0f;
        _protectedValueList.Clear();
        _protectedRate = 1f;
        _dodgeReduceDamageRate = CharBalanceData.GetDodgeReduceDamage();
    }

    // 공격값
    public float GetValueByCharType(int _type)
    {
        // Type 4 uses the support value; every other type uses the unclamped damage value.
        if (_type == 4)
        {
            return _supportValue;
        }
        else
        {
            return _damageValue;
        }
    }
    public float GetDamageValue()
    {
        return _damageValue;
    }
    public float GetDamageValueByLimit()
    {
        return _damageValueByLimit;
    }
    public void AddDamageValue(float _value)
    {
        _damageValue += _value;
        CheckDamageValueByLimit();
    } 
    private void CheckDamageValueByLimit()
    {
        // Clamps the damage value into [min, max]: with limits 10 and 100, a value of 150 gives
        // 100 and 5 gives 10.
        _damageValueByLimit = Mathf.Max(CharBalanceData.GetBalanceBasicList()._damageValueMinLimit, Mathf.Min(CharBalanceData.GetBalanceBasicList()._damageValueMaxLimit, _damageValue));
    }

    // 보조값
    public float GetSupportValue()
    {
        return _supportValue;
    }
    public void AddSupportValue(float _value)
    {
        // Unlike the damage value, the support value has no clamped copy.
        _supportValue += _value;
    }

    // 최대체력
    public float GetMaxHealth()
    {
        return _maxHealth;
    }
    public void AddMaxHealth(float _value)
    {
        _maxHealth += _value;
    }
    public void SetMaxHealth(float _value)
    {
        _maxHealth = _value;
    }

    // 현재체력
    public float GetCurrentHealth()
    {
        return _currentHealth;
    }
    public void AddCurrentHealth(float _value)
    {
        _currentHealth += _value;
    }
    public void SetCurrentHealth(float _value)
    {
        _currentHealth = _value;
    }

    // 회피
    public float GetDodgeRate()
    {
        return _dodgeRate;
    }
    public void AddDodgeRate(float _value)
    {
        _dodgeRate += _value;
    }

    // 크리티컬
    public float GetCriticalRate()
    {
        return _criticalRate;
    }
    public void AddCriticalRate(float _value)
    {
        _criticalRate += _value;
    }

    // 크리티컬 배율
    public float GetCriticalEffectRate()
    {
        return _criticalEffectRate;
    }
    public void AddCriticalEffectRate(float _value)
    {
        _criticalEffectRate += _value;
    }

    // 데미지감소
    public float GetDamageReduce()
    {
        return _damageReduce;
    }
    public void AddDamageReduce(float _value)
    {
        _damageReduce += _value;
    }

    // 방어율
    public float GetProtectedRate()
    {
        return _protectedRate;
    }
    public void AddProtectedRate(BuffProtect _value)
    {
        _protectedValueList.Add(_value);
        // Rebuilt from the full list each time, so adds and removes stay exact: rates 0.5 and 0.8
        // give 0.4.
        _protectedRate = 1f;
        for (int i = 0; i < _protectedValueList.Count; i++)
        {
            _protectedRate *= _protectedValueList[i].GetProtectedRate();
        }

        // Max makes _protectRateMaxLimit a floor: with a limit of 0.5, the product 0.4 becomes
        // 0.5, while 0.6 stays 0.6.
        _protectedRate = Mathf.Max(CharBalanceData.GetBalanceBasicList()._protectRateMaxLimit, _protectedRate);
    }
    public void RemoveProtectedRate(BuffProtect _value)
    {
        // List.Remove drops only the first matching entry. A buff that is not in the list leaves
        // it unchanged, but the rate is still recomputed.
        _protectedValueList.Remove(_value);
        _protectedRate = 1f;
        for (int i = 0; i < _protectedValueList.Count; i++)
        {
            _protectedRate *= _protectedValueList[i].GetProtectedRate();
        }

        _protectedRate = Mathf.Max(CharBalanceData.GetBalanceBasicList()._protectRateMaxLimit, _protectedRate);
    }

    // 받는 데미지 증폭량 체크
    public float GetReciveDamageRate()
    {
        float _rateValue = 1f;
        for (int i = 0; i < _protectedValueList.Count; i++)
        {
            // Only amplifying entries above 1 count: rates 1.2, 0.5 and 1.5 give 1.8.
            if (_protectedValueList[i].GetProtectedRate() > 1f)
            {
                _rateValue *= _protectedValueList[i].GetProtectedRate();
            }
        }

        return _rateValue;
    }
    // 회피시 경감데미지 체크
    public float GetDodgeReduceDamageRate()
    {
        // Capped at 1 only on read, so the stored sum may exceed 1 and Add and Remove cancel
        // exactly.
        return Mathf.Min(1f, _dodgeReduceDamageRate);
    }
    public void AddDodgeReduceDamageRate(float _value)
    {
        _dodgeReduceDamageRate += _value;
    }
    public void RemoveDodgeReduceDamageRate(float _value)
    {
        _dodgeReduceDamageRate -= _value;
    }
}
