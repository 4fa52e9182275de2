/*
 * Plain data holders that link a skill to its buff upgrade entries. CharSkillBuffExtendBasicList
 * groups the entries under one SkillBasic and keeps a reference to the given list rather than a
 * copy.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

public class CharSkillBuffExtendBasic
{
    public CharSkillBuffUpgradeDataType _charSkillBuffUpgradeDataType;

    public int _uiActionNum;

    public int _unLockLevel;

    public BuffBasic _buffBasic;

    public CharSkillBuffExtendBasic(int _type, BuffBasic _basic, int _actionNum, int _unLockLv = 0)
    {
        // The int is cast to the enum without a range check, so any value is stored as given; the
        // unlock level is 0 when the caller omits it.
        _charSkillBuffUpgradeDataType = (CharSkillBuffUpgradeDataType)_type;
        _buffBasic = _basic;
        _uiActionNum = _actionNum;
        _unLockLevel = _unLockLv;
    }
}

public class CharSkillBuffExtendBasicList
{
    public SkillBasic _skillBasic;

    public List<CharSkillBuffExtendBasic> _itemList;

    public CharSkillBuffExtendBasicList(SkillBasic _basic, List<CharSkillBuffExtendBasic> _list)
    {
        _skillBasic = _basic;
        _itemList = _list;
    }
}
