/*
 * Keeps the soul item tables and settings as a lazily loaded static store, and holds the player's
 * auto-select choices. SoulItemInfoData loads the basic and growth lists independently on first
 * need, answers lookups by linear scan, and turns a growth row into bonuses on two stat values.
 * SoulItemAutoSelectData keeps working options beside a saved copy. GetAutoSelectInfoData resets
 * the working values from that saved copy on every call, and SaveData writes them to PlayerPrefs
 * per user. IsUseAbleStuff combines both to decide whether one item passes the options for a
 * target item.
 */
using UnityEngine;

using System;
using System.Xml.Serialization;

public class SoulItemAutoSelectData
{
    /// <summary>
    /// Working values, changed by the option setters and the count methods; the _save fields hold
    /// the last saved or loaded copy.
    /// </summary>
    private bool _selectOption1;
    private bool _selectOption2;
    private bool _selectOption3;
    private bool _selectOption4;
    private int _selectLimitCount;
    private bool _saveSelectOption1;
    private bool _saveSelectOption2;
    private bool _saveSelectOption3;
    private bool _saveSelectOption4;
    private int _saveSelectLimitCount;
    public SoulItemAutoSelectData()
	{

	}
    public SoulItemAutoSelectData(int _count, bool _ot1, bool _ot2, bool _ot3, bool _ot4)
    {
        _selectLimitCount = _count;
        _selectOption1 = _ot1;
        _selectOption2 = _ot2;
        _selectOption3 = _ot3;
        _selectOption4 = _ot4;
    }

    /// <summary>
    /// Unknown option types read as false, and SetOptionValue ignores them.
    /// </summary>
    public bool IsOption(SoulItemStuffAutoSelectOptionType _ty)
    {
        switch (_ty)
        {
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP1:
                return _selectOption1;
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP2:
                return _selectOption2;
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP3:
                return _selectOption3;
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP4:
                return _selectOption4;
        }
        return false;
    }
    public void SetOptionValue(SoulItemStuffAutoSelectOptionType _ty, bool _value)
    {
        switch (_ty)
        {
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP1:
                _selectOption1 = _value;
                break;
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP2:
                _selectOption2 = _value;
                break;
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP3:
                _selectOption3 = _value;
                break;
            case SoulItemStuffAutoSelectOptionType.SSASOT_OP4:
                _selectOption4 = _value;
                break;
        }
    }

    /// <summary>
    /// Copies the working values to the saved copy and stores them as count*o1*o2*o3*o4, with
    /// options as 0 or 1. For example, count 15 with options on, off, off, on is stored as
    /// 15*1*0*0*1. The key includes the user index, so each user keeps separate choices.
    /// </summary>
    public void SaveData()
    {
        _saveSelectLimitCount = _selectLimitCount;
        _saveSelectOption1 = _selectOption1;
        _saveSelectOption2 = _selectOption2;
        _saveSelectOption3 = _selectOption3;
        _saveSelectOption4 = _selectOption4;

        System.Text.StringBuilder st = new System.Text.StringBuilder();
        string ctr = "*";
        st.Append(_saveSelectLimitCount).Append(ctr);
        st.Append(Convert.ToInt32(_saveSelectOption1)).Append(ctr);
        st.Append(Convert.ToInt32(_saveSelectOption2)).Append(ctr);
        st.Append(Convert.ToInt32(_saveSelectOption3)).Append(ctr);
        st.Append(Convert.ToInt32(_saveSelectOption4));

        PlayerPrefs.SetString("_soulItemAutoSelectData_" + UserDataManager.UserData.GetUserIndex().ToString(), st.ToString());
        PlayerPrefs.Save();
    }

    public void InitData()
    {
        // A saved count of 0 means nothing has been loaded yet. Settings are then read from
        // PlayerPrefs or, when nothing is stored there, from the growth list defaults.
        if (_saveSelectLimitCount == 0)
        {
            string loadString = PlayerPrefs.GetString("_soulItemAutoSelectData_" + UserDataManager.UserData.GetUserIndex().ToString());
            if (string.IsNullOrEmpty(loadString) == true)
            {
                _saveSelectLimitCount = SoulItemInfoData.GetSoulItemGrowthBasicList()._defaultSelectStuffCount;
                _saveSelectOption1 = Convert.ToBoolean(SoulItemInfoData.GetSoulItemGrowthBasicList()._selectOption1);
                _saveSelectOption2 = Convert.ToBoolean(SoulItemInfoData.GetSoulItemGrowthBasicList()._selectOption2);
                _saveSelectOption3 = Convert.ToBoolean(SoulItemInfoData.GetSoulItemGrowthBasicList()._selectOption3);
                _saveSelectOption4 = Convert.ToBoolean(SoulItemInfoData.GetSoulItemGrowthBasicList()._selectOption4);
            }
            else
            {
                // A stored string with fewer than five fields, or with a field that is not a
                // number, makes the parse throw.
                string[] dataArray = loadString.Split('*');
                int fieldIndex = 0;
                _saveSelectLimitCount = int.Parse(dataArray[fieldIndex++]);
                _saveSelectOption1 = Convert.ToBoolean(int.Parse(dataArray[fieldIndex++]));
                _saveSelectOption2 = Convert.ToBoolean(int.Parse(dataArray[fieldIndex++]));
                _saveSelectOption3 = Convert.ToBoolean(int.Parse(dataArray[fieldIndex++]));
                _saveSelectOption4 = Convert.ToBoolean(int.Parse(dataArray[fieldIndex++]));
            }
        }

        // Always copies the saved values over the working ones, so any change not passed to
        // SaveData is lost on the next call.
        _selectLimitCount = _saveSelectLimitCount;
        _selectOption1 = _saveSelectOption1;
        _selectOption2 = _saveSelectOption2;
        _selectOption3 = _saveSelectOption3;
        _selectOption4 = _saveSelectOption4;
    }
    public bool IsAbleMinusCount()
    {
        if (SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMinCount < _selectLimitCount) return true;
        return false;
    }
    public void MinusCount(int _count)
    {
        // Clamps at the growth list minimum: with minimum 10, count 12 minus 5 gives 10.
        if (IsAbleMinusCount() == false) return;
        _selectLimitCount = Mathf.Max(SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMinCount, _selectLimitCount - _count);
    }
    public bool IsAblePlusCount()
    {
        if (_selectLimitCount < SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMaxCount) return true;
        return false;
    }
    public void PlusCount(int _count)
    {
        // Clamps at the maximum: with maximum 30, count 28 plus 5 gives 30.
        if (IsAblePlusCount() == false) return;
        _selectLimitCount = Mathf.Min(SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMaxCount, _selectLimitCount + _count);
    }
    public int GetLimitCount()
    {
        return _selectLimitCount;
    }
}
public static class SoulItemInfoData  {
    private static SoulItemBasicList _soulItemBasicList;
    private static SoulItemGrowthBasicList _soulItemGrowthBasic;
    private static SoulItemAutoSelectData _soulItemAutoSelectData = null;

    public static void ReGameInit()
    {
        _soulItemBasicList = null;
        _soulItemGrowthBasic = null;
        _soulItemAutoSelectData = null;
    }
    /// <summary>
    /// Each list is loaded under its own null check, so clearing one reloads only that list; item
    /// names are localized right after loading.
    /// </summary>
    private static void LoadXML()
    {
        if (_soulItemBasicList == null)
        {
            _soulItemBasicList = XmlManager.LoadXML("SoulItemBasicList", typeof(SoulItemBasicList)) as SoulItemBasicList;
            _soulItemBasicList.SetLocalText();
        }
        if (_soulItemGrowthBasic == null)
        {
            _soulItemGrowthBasic = XmlManager.LoadXML("SoulItemGrowthBasicList", typeof(SoulItemGrowthBasicList)) as SoulItemGrowthBasicList;
        }
    }

    /// <summary>
    /// These settings getters read fields of SoulItemBasicList, which keep their initializer
    /// defaults when the XML omits them.
    /// </summary>
    public static int GetSixDevilGroupCode()
    {
        LoadXML();
        return _soulItemBasicList._sixDevilCheckGroupCode;
    }
    public static int GetStuffWornningCheckGroupCode()
    {
        LoadXML();
        return _soulItemBasicList._stuffWornningCheckGroupCode;
    }
    public static int GetDrawingFocursGroupCode()
    {
        LoadXML();
        return _soulItemBasicList._drawingFocursGroupCode;
    }
    public static int GetDefaultLockGroupCode()
    {
        LoadXML();
        return _soulItemBasicList._defaultLockGroupCodeValue;
    }
    public static int GetAllMaxAddSkillLevel()
    {
        LoadXML();
        return _soulItemBasicList._allMaxAddSkillLevel;
    }

    /// <summary>
    /// Linear scan returning the first item with that code; a miss is logged and gives null.
    /// </summary>
    public static SoulItemBasic GetSoulItemBasicByCode(int _code)
    {
        LoadXML();
        int listCnt = _soulItemBasicList._itemList.Count;
        for (int i = 0; i < listCnt; i++)
        {
            if (_soulItemBasicList._itemList[i]._code == _code)
            {
                return _soulItemBasicList._itemList[i];
            }
        }
        GameUtil.Log("SoulItemInfoData GetSoulItemBasicByCode null _code : " + _code);
        return null;
    }
    /// <summary>
    /// Matches by growth code. A miss is logged and gives null, which SoulItemBasic treats as no
    /// growth table.
    /// </summary>
    public static SoulItemGrowthIndexBasic GetGrowthIndexBasicByGrowthCode(int _code)
    {
        LoadXML();
        int listCnt = _soulItemGrowthBasic._itemList.Count;
        for (int i = 0; i < listCnt; i++)
        {
            if (_soulItemGrowthBasic._itemList[i]._growthCode == _code)
            {
                return _soulItemGrowthBasic._itemList[i];
            }
        }
        GameUtil.Log("SoulItemInfoData GetGrowthIndexBasicByGrowthIndex null _index : " + _code);
        return null;
    }
    public static string GetBackgroundPathByType(int _type)
    {
        LoadXML();
        // SISS_SLOT1 to SISS_SLOT3 map to weapon, armor and accessory; any other value is logged
        // and gives an empty string. The two methods below follow the same mapping.
        switch ((SoulItemSlotState)_type)
        {
            case SoulItemSlotState.SISS_SLOT1: return _soulItemBasicList._weaponBackgroundPath;
            case SoulItemSlotState.SISS_SLOT2: return _soulItemBasicList._armorBackgroundPath;
            case SoulItemSlotState.SISS_SLOT3: return _soulItemBasicList._accBackgroundPath;
        }
        GameUtil.Log("GetBackgroundPathByType : UnKwon Type : " + _type);
        return string.Empty;
    }
    public static string GetBackgroundMaxPathByType(int _type)
    {
        LoadXML();
        switch ((SoulItemSlotState)_type)
        {
            case SoulItemSlotState.SISS_SLOT1: return _soulItemBasicList._weaponBackgroundMaxPath;
            case SoulItemSlotState.SISS_SLOT2: return _soulItemBasicList._armorBackgroundMaxPath;
            case SoulItemSlotState.SISS_SLOT3: return _soulItemBasicList._accBackgroundMaxPath;
        }
        GameUtil.Log("GetBackgroundPathByType : UnKwon Type : " + _type);
        return string.Empty;
    }
    public static string GetSoulItemTypeTextByType(int _type)
    {
        LoadXML();
        switch ((SoulItemSlotState)_type)
        {
            case SoulItemSlotState.SISS_SLOT1: return _soulItemBasicList._typeText1;
            case SoulItemSlotState.SISS_SLOT2: return _soulItemBasicList._typeText2;
            case SoulItemSlotState.SISS_SLOT3: return _soulItemBasicList._typeText3;
        }
        GameUtil.Log("GetBackgroundPathByType : UnKwon Type : " + _type);
        return string.Empty;
    }
    public static void SetSoulItemStatByExtendData(ref BattleCharStat _slotStatPlus, ref BattleCharStat _slotStatMultiply, SoulItemExtendsData _data)
    {
        // No item, or no growth row for the level, leaves both stats unchanged; otherwise both
        // type and value pairs of the row are applied.
        if (_data.GetBasic() == null) return;
        SoulItemBasic bc = _data.GetBasic();
        SoulItemGrowthBasic gb = bc.GetGrowthBasicByLevel(_data.GetLevel());
        if (gb == null) return;
        SetSoulItemStat(ref _slotStatPlus, ref _slotStatMultiply, gb._type1, gb._value1);
        SetSoulItemStat(ref _slotStatPlus, ref _slotStatMultiply, gb._type2, gb._value2);
    }
    private static void SetSoulItemStat(ref BattleCharStat _slotStatPlus, ref BattleCharStat _slotStatMultiply, int _type, float _value)
    {
        // Flat bonuses, and rates such as critical, dodge and damage reduction, go into the plus
        // stat; only attack rate and health rate go into the multiply stat. Unknown types are
        // ignored. Both stats are passed by ref so the caller's variables receive the changes.
        switch ((EquipmentOptionType)_type)
        {
            case EquipmentOptionType.EOT_SURPPORT: _slotStatPlus.AddSupportValue(_value); break;
            case EquipmentOptionType.EOT_ATTACK_FIX: _slotStatPlus.AddDamageValue(_value); break;
            case EquipmentOptionType.EOT_HEALTH_FIX: _slotStatPlus.AddMaxHealth(_value); break;
            case EquipmentOptionType.EOT_ATTACK_RATE: _slotStatMultiply.AddDamageValue(_value); break;
            case EquipmentOptionType.EOT_HEALTH_RATE: _slotStatMultiply.AddMaxHealth(_value); break;
            case EquipmentOptionType.EOT_CRITICAL_RATE: _slotStatPlus.AddCriticalRate(_value); break;
            case EquipmentOptionType.EOT_CRITICALEFFECT_RATE: _slotStatPlus.AddCriticalEffectRate(_value); break;
            case EquipmentOptionType.EOT_DAMAGE_REDUCE: _slotStatPlus.AddDamageReduce(_value); break;
            case EquipmentOptionType.EOT_DODGE_RATE: _slotStatPlus.AddDodgeRate(_value); break;
        }
    }
    public static SoulItemBasic GetSoulItemBasicByCharUnique(int _charUniqueCode, int _slot)
    {
        LoadXML();
        int cnt = _soulItemBasicList._itemList.Count;
        for (int i = 0; i < cnt; i++)
        {
            if (_soulItemBasicList._itemList[i]._charUniqueCode != _charUniqueCode) continue;
            // A slot of 0 accepts any slot, so the first item for the character in list order is
            // returned; null when none matches.
            if (_slot != 0 && _soulItemBasicList._itemList[i]._slot != _slot) continue;
            return _soulItemBasicList._itemList[i];
        }
        return null;
    }
    public static SoulItemGrowthBasicList GetSoulItemGrowthBasicList()
    {
        LoadXML();
        return _soulItemGrowthBasic;
    }

    public static SoulItemAutoSelectData GetAutoSelectInfoData()
    {
        // Created once until ReGameInit, but InitData runs on every call, so callers always get
        // the saved settings back.
        if (_soulItemAutoSelectData == null) _soulItemAutoSelectData = new SoulItemAutoSelectData();
        _soulItemAutoSelectData.InitData();
        return _soulItemAutoSelectData;
    }

    public static bool IsUseAbleStuff(SoulItemInvenBasic _invenBasic, SoulItemInvenBasic _targetInvenBasic)
    {
        // Items of the same character are accepted only when option 4 is on and both have the same
        // code; the group tests below are never reached for them.
        if (_invenBasic.GetBasic()._charUniqueCode == _targetInvenBasic.GetBasic()._charUniqueCode)
        {
            if (GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP4) == true && _invenBasic.GetCode() == _targetInvenBasic.GetCode())
            {
                return true;
            }
            return false;
        }
        // For other characters, options 1, 2 and 3 accept the candidate when its character group
        // code is 3, 4 or 5 respectively; the target's group is not checked.
        if (GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP1) == true && _invenBasic.GetBasic().GetCharGroupCode() == 3)
        {
            return true;
        }
        if (GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP2) == true && _invenBasic.GetBasic().GetCharGroupCode() == 4)
        {
            return true;
        }
        if (GetAutoSelectInfoData().IsOption(SoulItemStuffAutoSelectOptionType.SSASOT_OP3) == true && _invenBasic.GetBasic().GetCharGroupCode() == 5)
        {
            return true;
        }
        return false;
    }
}
