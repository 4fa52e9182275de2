/*
 * Loads the skill transmission table into a static field on first use and answers queries against
 * it. Every public getter calls LoadXML first, and ReGameInit drops the cache so the next call
 * reloads. Lookups are linear scans over the loaded lists.
 */
using UnityEngine;
using System.Collections.Generic;

public static class CharSkillTransmissionData
{
    static CharSkillTransmissionBasicList _charSkillTransmissionBasicList;

    static void LoadXML()
    {
        if (_charSkillTransmissionBasicList == null)
        {
            // Runs only while the cache is null; the as cast yields null for a result of another
            // type, and then the next call tries again.
            _charSkillTransmissionBasicList = XmlManager.LoadXML("CharSkillTransmissionBasicList", typeof(CharSkillTransmissionBasicList)) as CharSkillTransmissionBasicList;
        }
    }

    public static void ReGameInit()
    {
        _charSkillTransmissionBasicList = null;
    }

    public static List<CharSkillTransmissionBasic> GetCharSkillTransmissionBasicList()
    {
        LoadXML();
        return _charSkillTransmissionBasicList._itemList;
    }

    public static CharSkillTransmissionBasic GetCharSkillTransmissionBasic(int _groupCode)
    {
        LoadXML();

        // Returns the first entry whose _groupCode matches, or null when none does; a later
        // duplicate is never reached.
        int count = _charSkillTransmissionBasicList._itemList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_charSkillTransmissionBasicList._itemList[i]._groupCode == _groupCode)
                return _charSkillTransmissionBasicList._itemList[i];
        }

        return null;
    }

    public static bool IsUseableCharByUnicode(int _uniqueCode)
    {
        LoadXML();
        // Returns false only when _uniqueCode appears in _banList; an empty ban list allows every
        // code.
        int count = _charSkillTransmissionBasicList._banList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_charSkillTransmissionBasicList._banList[i] == _uniqueCode)
                return false;
        }

        return true;
    }

    public static bool IsUseableCharByGroupCode(int _groupCode)
    {
        LoadXML();
        // Uses the same test as GetCharSkillTransmissionBasic but only reports whether a match
        // exists.
        int count = _charSkillTransmissionBasicList._itemList.Count;
        for (int i = 0; i < count; ++i)
        {
            if (_charSkillTransmissionBasicList._itemList[i]._groupCode == _groupCode)
                return true;
        }

        return false;
    }

    public static int GetTransferCount()
    {
        LoadXML();
        return _charSkillTransmissionBasicList._transferSkillCount;
    }

    public static bool IsAbleSkillTransmission()
    {
        LoadXML();
        // Only the exact value 1 enables the feature; 0, 2 or any other number disables it.
        if (_charSkillTransmissionBasicList._useSkillTransmission == 1)
            return true;

        return false;
    }
}
