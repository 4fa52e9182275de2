/*
 * Builds, per character, a table of skill levels whose rows hold the skill's action number and up
 * to four buffs, then marks how each row differs from the one before it. The constructor collects
 * the rows first. It then walks runs of equal action numbers in item 0, and runs of equal buffs in
 * items 1 to 3. It jumps from run to run with the two private index finders, which return the list
 * count when no later row differs.
 */
using UnityEngine;
using System.Collections.Generic;

public class CharSkillBuffInfoBasic
{
    public int _charUniCode;
    /// <summary>
    /// Each row's _itemList holds five items in fixed order: action number, buffs 1 to 3, then the
    /// slot 4 buff.
    /// </summary>
    private List<CharSkillBuffExtendBasicList> _charSkillBuffExtendBasicList = new List<CharSkillBuffExtendBasicList>();

    public CharSkillBuffInfoBasic(CharBasic _basic)
    {
        _charUniCode = _basic.GetUniqueCode();
        // Comes from the fourth added buff of the skill at index 0 of what GetFindGrowBasic
        // returns for 3. It stays null if any lookup fails, and the same object is shared by every
        // row.
        BuffBasic _reincarnBuffBasic = null;
        CharBasic _findReincarnGrowBasic = CharInfoData.GetFindGrowBasic(_basic, 3);
        if (_findReincarnGrowBasic != null)
        {
            SkillBasic _skillBasic = SkillInfoData.GetSkillBasicByCode(_findReincarnGrowBasic.GetSkillCode(0));
            if (_skillBasic != null)
            {
                _reincarnBuffBasic = BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff4);
            }
        }
        // The level range is inclusive. A level whose skill code finds no skill adds no row, so
        // later rows move down one index.
        for (int i = 0, iMax = _basic._growthInfo._skillGrowMaxLevel + SoulItemInfoData.GetAllMaxAddSkillLevel(); i <= iMax; i++)
        {
            SkillBasic _skillBasic = SkillInfoData.GetSkillBasicByCode(_basic.GetSkillCode(i));
            if (_skillBasic == null)
            {
                continue;
            }
            var _extendBasicList = new List<CharSkillBuffExtendBasic>();
            _extendBasicList.Add(new CharSkillBuffExtendBasic(0, null, _skillBasic._uiActionNum, 0));
            _extendBasicList.Add(new CharSkillBuffExtendBasic(0, BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff1), 0, 0));
            _extendBasicList.Add(new CharSkillBuffExtendBasic(0, BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff2), 0, 0));
            _extendBasicList.Add(new CharSkillBuffExtendBasic(0, BuffInfoData.GetBuffBasicByCode(_skillBasic._addBuff3), 0, 0));
            _extendBasicList.Add(new CharSkillBuffExtendBasic(0, _reincarnBuffBasic, 0, 0));

            _charSkillBuffExtendBasicList.Add(new CharSkillBuffExtendBasicList(_skillBasic, _extendBasicList));
        }

        // Example: action numbers 1,1,2,2,3 mark rows 2 and 4 as AttackUpBuffUp; row 0 is never
        // marked.
        for (int i = 0, iMax = _charSkillBuffExtendBasicList.Count; i < iMax; i = GetSkillActionNumChangeIndex(i))
        {
            int _nextSkillActionNumChangeIndex = GetSkillActionNumChangeIndex(i);
            if (_nextSkillActionNumChangeIndex < _charSkillBuffExtendBasicList.Count)
            {
                _charSkillBuffExtendBasicList[_nextSkillActionNumChangeIndex]._itemList[0]._charSkillBuffUpgradeDataType = CharSkillBuffUpgradeDataType.AttackUpBuffUp;
            }
        }

        // Slot 4 is not visited, so its rows keep the type they were built with.
        for (int _buffProperty = 1; _buffProperty <= 3; _buffProperty++)
        {
            for (int i = 0, iMax = _charSkillBuffExtendBasicList.Count, _nextSkillBuffChangeIndex; i < iMax; i = _nextSkillBuffChangeIndex)
            {
                _nextSkillBuffChangeIndex = GetSkillBuffChangeIndex(_buffProperty, i);
                if (_nextSkillBuffChangeIndex < _charSkillBuffExtendBasicList.Count)
                {
                    // A buff that appears later is previewed. The empty rows before it borrow that
                    // buff, take its row index as unlock level and become BuffDiscover, and the
                    // row where it appears gets BuffDiscoverOpenSlot. Example: buffs null,null,A
                    // give rows 0 and 1 buff A with unlock level 2.
                    if (_charSkillBuffExtendBasicList[i]._itemList[_buffProperty]._buffBasic == null)
                    {
                        for (int k = i; k < _nextSkillBuffChangeIndex; k++)
                        {
                            _charSkillBuffExtendBasicList[k]._itemList[_buffProperty]._unLockLevel = _nextSkillBuffChangeIndex;
                            _charSkillBuffExtendBasicList[k]._itemList[_buffProperty]._buffBasic = _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._buffBasic;
                            _charSkillBuffExtendBasicList[k]._itemList[_buffProperty]._charSkillBuffUpgradeDataType = CharSkillBuffUpgradeDataType.BuffDiscover;
                        }
                        _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._charSkillBuffUpgradeDataType = CharSkillBuffUpgradeDataType.BuffDiscoverOpenSlot;
                    }
                    else if (_charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._buffBasic == null || _charSkillBuffExtendBasicList[i]._itemList[_buffProperty]._buffBasic._buffBigIcon != _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._buffBasic._buffBigIcon)
                    {
                        // Reached when the buff is lost or its big icon differs, which counts as a
                        // new buff; the next branch treats the same icon with another code as an
                        // upgrade.
                        _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._charSkillBuffUpgradeDataType = CharSkillBuffUpgradeDataType.BuffChange;
                    }
                    else if (_charSkillBuffExtendBasicList[i]._itemList[_buffProperty]._buffBasic._code != _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._buffBasic._code)
                    {
                        _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._charSkillBuffUpgradeDataType = CharSkillBuffUpgradeDataType.AttackUpBuffUp;
                    }
                    else
                    {
                        _charSkillBuffExtendBasicList[_nextSkillBuffChangeIndex]._itemList[_buffProperty]._charSkillBuffUpgradeDataType = CharSkillBuffUpgradeDataType.None;
                    }
                }
            }
        }
    }

    private int GetSkillActionNumChangeIndex(int _startIndex)
    {
        for (int i = _startIndex + 1, iMax = _charSkillBuffExtendBasicList.Count; i < iMax; i++)
        {
            if (_charSkillBuffExtendBasicList[i]._itemList[0]._uiActionNum != _charSkillBuffExtendBasicList[_startIndex]._itemList[0]._uiActionNum)
            {
                return i;
            }
        }
        return _charSkillBuffExtendBasicList.Count;
    }

    private int GetSkillBuffChangeIndex(int _pos, int _startIndex)
    {
        for (int i = _startIndex + 1, iMax = _charSkillBuffExtendBasicList.Count; i < iMax; i++)
        {
            // Uses != on the buff objects, so rows whose buffs have equal codes can still differ
            // here; the constructor then labels them None.
            if (_charSkillBuffExtendBasicList[i]._itemList[_pos]._buffBasic != _charSkillBuffExtendBasicList[_startIndex]._itemList[_pos]._buffBasic)
            {
                return i;
            }
        }
        return _charSkillBuffExtendBasicList.Count;
    }

    public CharSkillBuffExtendBasicList GetSkillLevelInfo(int _skillLevel)
    {
        // Takes a row index; at or past the last row it returns null.
        if (_skillLevel >= _charSkillBuffExtendBasicList.Count)
        {
            return null;
        }
        return _charSkillBuffExtendBasicList[_skillLevel];
    }

    public int GetMaxCount()
    {
        return _charSkillBuffExtendBasicList.Count;
    }
}
