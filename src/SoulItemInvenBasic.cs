/*
 * Holds one owned soul item: its inventory index, the character it is equipped to, a full code
 * that packs a base code with a level, its experience, and a view and lock state byte. SetCode
 * splits the full code, looks up the base data and, for an equipped item, registers the slot with
 * CharInvenManager. AddExpert levels the item by raising the full code one step at a time.
 * SoulItemSortInfoData carries a sort type and direction, and the inventory manager's sort stores
 * each item's score here.
 */
using UnityEngine;

public class SoulItemSortInfoData 
{
    private int _sortType;
    private bool _descending;

    public SoulItemSortInfoData(int _st, bool _isdescending) { _sortType = _st; _descending = _isdescending; }
    public int GetSortType() { return _sortType; }
    public bool IsDescending() { return _descending; }

}

public class SoulItemInvenBasic  {

    private uint _invenIndex;
    private uint _charInvenIndex;
    private int _code;
    private int _level;
    private int _exp;
    private byte _state;

    private long _sortValue;
    private SoulItemBasic _soulItemBasic;

    /// <summary>
    /// _invenIndex and _charInvenIndex are assigned before SetCode because SetCode reads both to
    /// register an equipped item's slot; a zero _ci means unequipped.
    /// </summary>
    public SoulItemInvenBasic(uint _i, int _c, int _ex, uint _ci, byte _st)
    {
        _invenIndex = _i;
        _exp = _ex;
        _charInvenIndex = _ci;
        SetCode(_c);
        _state = _st;
    }
    
    public uint GetIndex() { return _invenIndex; }

    public bool IsUsing() { if (_charInvenIndex != 0) return true; return false; }

    public byte GetState() { return _state; }
    /// <summary>
    /// A request of 1 on an item already in WATCH_LOCK or NEW_LOCK yields NEW_LOCK, so the lock
    /// survives; any other value, or any other current state, is stored as given.
    /// </summary>
    public void SetState(byte _s)
    {
        if (_s == 1)
        {
            if (_state == (byte)eSOUL_ITEM_STATE.WATCH_LOCK)
            {
                _state = (byte)eSOUL_ITEM_STATE.NEW_LOCK;
            }
            else if (_state == (byte)eSOUL_ITEM_STATE.NEW_LOCK)
            {
                _state = (byte)eSOUL_ITEM_STATE.NEW_LOCK;
            }
            else
            {
                _state = _s;
            }
        }
        else
        {
            _state = _s;
        }
    }

    public bool IsLock()
    {
        if (_state == (byte)eSOUL_ITEM_STATE.WATCH_LOCK || _state == (byte)eSOUL_ITEM_STATE.NEW_LOCK)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The full code keeps the level in its last two digits, while GetCode returns the base data's
    /// own code, or 0 when no base data was found.
    /// </summary>
    public int GetFullCode() { return _code; }
    public int GetCode() 
    {
        if (_soulItemBasic == null)
        {
            return 0;
        }
        return _soulItemBasic._code;
    }

    public SoulItemBasic GetBasic() { return _soulItemBasic; }
    public byte GetBasicType() 
    {
        if (_soulItemBasic == null)
        {
            return 0;
        }
        return (byte)_soulItemBasic._slot;
    }

    public long GetSortTotalScore() { return _sortValue; }

    public int GetGroupCode()
    {
        if (_soulItemBasic == null)
        {
            return 0;
        }
        return _soulItemBasic.GetCharGroupCode();
    }

    public int GetLevel() { return _level; }
    public int GetExpert() { return _exp; }
    
    /// <summary>
    /// For example, 12305 gives level 5 and looks up base code 123; if the lookup fails, the level
    /// is still set but no slot is registered.
    /// </summary>
    public void SetCode(int _c) 
    {
        _code = _c;
        _level = _c % 100;
        _soulItemBasic = SoulItemInfoData.GetSoulItemBasicByCode( _code / 100);

        if (_soulItemBasic == null)
        {
            return;
        }

        if (_charInvenIndex != 0)
        {
            CharInvenManager.SetSoulItemSlotItem(_charInvenIndex, _invenIndex, (byte)_soulItemBasic._slot);
        }
    }

    public void SetExpert(int _e) { _exp = _e; }
    public void SetSortTotalScore(long _value) { _sortValue = _value; }

    public bool IsIncludeWarningList()
    {
        if (_soulItemBasic == null)
        {
            return false;
        }

        // Any level above 1 or any stored experience puts the item on the list, as does a group
        // code at or above the configured threshold.
        if(1 < _level || 0 < _exp)
        {
            return true;
        }

        if(SoulItemInfoData.GetStuffWornningCheckGroupCode() <= GetGroupCode())
        {
            return true;
        }
        return false;
    }

    public uint GetUsingCharIndex() { return _charInvenIndex; }
    public void SetUsingCharIndex(uint _charIndex) { _charInvenIndex = _charIndex; }

    /// <summary>
    /// Each pass pays the current level's requirement and adds one to the full code, which raises
    /// the level through SetCode. The loop stops at the first unmet requirement or at the maximum
    /// level. For example, level 3 of 5 with 10 experience gaining 50 has 60, pays 40 to reach
    /// level 4 with 20 left, then stops if level 4 needs 30. The web event check runs only when at
    /// least one level was gained.
    /// </summary>
    public void AddExpert(int _e)
    {
        _exp += _e;
        int Gradeuplimit = 0;
        int _maxlevel = GetBasic().GetMaxLevel();
        int currentlevel = _level;
        for (int i = currentlevel; i <_maxlevel ; i++)
        {          
            int nextLevelNeedExp = GetBasic().GetStuffNextExpValue(i);
            if (_exp >= nextLevelNeedExp)
            {
                if (i < _maxlevel)
                {
                    SetCode( _code + 1);
                    _exp -= nextLevelNeedExp;
                    Gradeuplimit++;
                    if (i >= _maxlevel) { _exp = 0; }
                }

            }
            else
            {
                break;
            }
        }

        if (Gradeuplimit > 0)
        {
            GameUtil.WebEventIssueCheck();
        }
    }

    /// <summary>
    /// 현재 레벨에서 최대 레벨까지 올리기 위해 필요한 총 량
    /// 현재 익스퍼트에서 뺀 값이므로, 레벨은 0이 최대치
    /// </summary>
    public int GetRemainMaxLevelExperience()
    {
        // For requirements of 40 and 30 remaining and 20 experience, this returns 70 - 20 = 50.
        int fulllExpert = 0;

        for (int i = _level; i < GetBasic().GetMaxLevel(); i++)
        {
            fulllExpert += GetBasic().GetStuffNextExpValue(i);
        }

        return Mathf.Max(0, fulllExpert - GetExpert());
    }

    public int GetMissionSuccessValue() 
    {
        if (GetBasic() == null)
        {
            return 0;
        }

        // For example, group code 7 at level 4 gives 704.
        return GetBasic().GetCharGroupCode() * 100 + GetLevel();
    }
}
