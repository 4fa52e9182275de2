/*
 * Carries the parameters for creating a buff: a type, a magic value, a main and a sub BuffBasic,
 * and optionally the character that cast it. A default-constructed instance holds nulls and zeros.
 */
using System.Runtime;
using UnityEngine;

#region battle char skill data
public struct CreateBuffStruct
{
    public int _type;
    public int _magicValue;

    private BuffBasic _buffBasic;
    private BuffBasic _buffSubBasic;

    // 버프 시전자(출혈, 방어율, 최대체력감소 등에서 사용함)
    private BattleCharData _creator;

    /// <summary>
    /// The creator and magic value may be omitted, which leaves them null and 0.
    /// </summary>
    public CreateBuffStruct(int _type, BuffBasic _basic, BuffBasic _subBasic, BattleCharData _creator = null, int _mv = 0)
    {
        this._type = _type;
        _buffBasic = _basic;
        _buffSubBasic = _subBasic;
        this._creator = _creator;
        _magicValue = _mv;
    }
    public int GetMagicValue()
    {
        return _magicValue;
    }
    public BuffBasic GetBuffBasic()
    {
        return _buffBasic;
    }
    public BuffBasic GetBuffSubBasic()
    {
        return _buffSubBasic;
    }
    public BattleCharData GetBuffCreator()
    {
        return _creator;
    }

    /// <summary>
    /// A missing buff reports code 0 instead of throwing, here and in GetBuffSubBasicCode.
    /// </summary>
    public int GetBuffBasicCode()
    {
        if (_buffBasic == null)
        {
            return 0;
        }
        return _buffBasic._code;
    }
    public int GetBuffSubBasicCode()
    {
        if(_buffSubBasic == null)
        {
            return 0;
        }
        return _buffSubBasic._code;
    }
}
#endregion
