/// <summary>
/// Packs a soul item and its level into one int as code*100 + level: 12345 means item 123 at level
/// 45, and 0 means empty, with no item and level 0. The int constructor splits a full code back
/// with /100 and %100, so only levels 0 to 99 round-trip. As a struct it is copied on assignment,
/// so SetExtendsData and Clear change only the copy they are called on.
/// </summary>
public struct SoulItemExtendsData
{
    private int _fullCode;
    private int _level;
    private SoulItemBasic _soulItemBasic;

    public SoulItemExtendsData(int _fullCode)
    {
        this._fullCode = _fullCode;
        if (_fullCode == 0)
        {
            _soulItemBasic = null;
            _level = 0;
        }
        else
        {
            _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode(_fullCode / 100);
            _level = _fullCode % 100;
        }
    }

    public SoulItemExtendsData(SoulItemBasic _basic, int _lv)
    {
        _level = _lv;
        _soulItemBasic = _basic;
        _fullCode = _soulItemBasic._code * 100 + _level;
    }

    public void SetExtendsData(SoulItemBasic _basic, int _lv)
    {
        _level = _lv;
        _soulItemBasic = _basic;
        _fullCode = _soulItemBasic._code * 100 + _level;
    }

    public int GetLevel()
    {
        return _level;
    }

    public int GetCode()
    {
        if (_soulItemBasic == null)
            return 0;

        return _soulItemBasic._code;
    }

    public SoulItemBasic GetBasic()
    {
        return _soulItemBasic;
    }

    public int GetFullCode()
    {
        return _fullCode;
    }

    public void Clear()
    {
        _fullCode = 0;
        _level = 0;
        _soulItemBasic = null;
    }
}
