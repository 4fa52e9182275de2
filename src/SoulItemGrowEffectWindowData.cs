/*
 * Holds data for the soul item growth effect windows, built in one of two forms: a code with three
 * float values, or a list of soul item indices. The getters return whichever fields the chosen
 * constructor set, and the fields the other form uses keep their defaults (0 or null).
 * SoulItemGrowEffectLevelup reads value1 as the starting level, value2 as the EXP held before
 * growth, and value3 as the EXP added.
 */
using System.Collections.Generic;

public class SoulItemGrowEffectWindowData
{
    private int _growWindowType;

    // 강화 팝업창
    private int _soulItemCode;
    private float _value1;
    private float _value2;
    private float _value3;

    // 강화 결과 팝업창
    private List<uint> _soulItemIndexList;

    public SoulItemGrowEffectWindowData(int _type, int _code, float _v1, float _v2, float _v3)
    {
        _growWindowType = _type;
        _soulItemCode = _code;
        _value1 = _v1;
        _value2 = _v2;
        _value3 = _v3;
    }

    public SoulItemGrowEffectWindowData(int _type, List<uint> _soulItemIndexList)
    {
        _growWindowType = _type;
        this._soulItemIndexList = _soulItemIndexList;
    }

    public int GetGrowWindowType()
    {
        return _growWindowType;
    }

    public int GetSoulItemCode()
    {
        return _soulItemCode;
    }

    public float GetValue1()
    {
        return _value1;
    }

    public float GetValue2()
    {
        return _value2;
    }

    public float GetValue3()
    {
        return _value3;
    }

    public List<uint> GetSoulItemIndexList()
    {
        return _soulItemIndexList;
    }
}
