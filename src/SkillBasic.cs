/*
 * Holds skill rows and their visual design rows as serializable data, and resolves the links
 * between them on demand. A skill finds its design through SkillInfoData by design code and caches
 * it. A costume can swap in another design without touching that cache. SkillDesignBasic keeps a
 * second set of effect names for the red team, and each ByTeam getter falls back to the normal
 * name when the red one is "none".
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

[System.Serializable]
public class SkillBasic
{
    public int _code;
    public int _type;
    public int _subType;
    public int _designCode;
    public int _nameCode;
    public int _searchType = 1;
    public int _actionType;
    public int _actionTypeValue;
    public int _uiActionNum = 1;
    public int _repeatCount;
    public int _addBuff1;
    public int _addSubBuff1;
    public int _addBuff2;
    public int _addSubBuff2;
    public int _addBuff3;
    public int _addSubBuff3;
    public int _addBuff4;
    public int _addSubBuff4;

    public int _coolTimeCount;
    /// <summary>
    /// Run-time cache filled by Design; not part of the serialized data.
    /// </summary>
    [NonSerialized]
    private SkillDesignBasic _skillDesignBasic;
    public float _battleValueMultiply = 1f;

    /// <summary>
    /// Not part of the data; SkillBasicList.SetLocalText fills it.
    /// </summary>
    [NonSerialized]
    public string _name;
    public int _isBoss;

    /// <summary>
    /// Looks the design up on first use and keeps it. While the lookup keeps failing, it retries
    /// and logs on every access.
    /// </summary>
    private SkillDesignBasic Design
    {
        get
        {
            if (_skillDesignBasic == null)
                _skillDesignBasic = SkillInfoData.GetSkillDesignBasic(_designCode);
            if (_skillDesignBasic == null)
                GameUtil.Log("SkillCode " + _code + " DesignCode " + _designCode);
            return _skillDesignBasic;
        }
    }

    /// <summary>
    /// A costume design code of 0, or one equal to _designCode, gives the cached design; any other
    /// code is looked up on every call and not cached.
    /// </summary>
    public SkillDesignBasic GetSkillDesignBasic(int _costumeCode = 0)
    {
        int _skillDesignCodeByCostumeCode = CostumeData.GetSkillDesignCodeByCostumeCode(_costumeCode);
        if (_skillDesignCodeByCostumeCode != 0)
        {
            if (_skillDesignCodeByCostumeCode != _designCode)
            {
                return SkillInfoData.GetSkillDesignBasic(_skillDesignCodeByCostumeCode);
            }
            else
            {
                return Design;
            }
        }
        else
        {
            return Design;
        }
    }

    /// <summary>
    /// Sums the three camera phase times and the phase 3 end time. With the field defaults
    /// 0.5+0.5+0.5+0, that is 1.5 seconds. A design must be found for this to work.
    /// </summary>
    public float GetTurnSeconds()
    {
        return Design._cameraActionSec1 + Design._cameraActionSec2 + Design._cameraActionSec3 + Design._cameraActionSec3End;
    }

    [NonSerialized]
    private List<BuffBasic> _addBuffList;
    /// <summary>
    /// Built once from the four buff codes in order, so entry n holds buff n; later changes to the
    /// codes do not reach the cached list.
    /// </summary>
    public List<BuffBasic> GetAddBuffList()
    {
        if (_addBuffList == null)
        {
            _addBuffList = new List<BuffBasic>();
            _addBuffList.Add(BuffInfoData.GetBuffBasicByCode(_addBuff1));
            _addBuffList.Add(BuffInfoData.GetBuffBasicByCode(_addBuff2));
            _addBuffList.Add(BuffInfoData.GetBuffBasicByCode(_addBuff3));
            _addBuffList.Add(BuffInfoData.GetBuffBasicByCode(_addBuff4));
        }
        return _addBuffList;
    }
}

[System.Serializable]
public class SkillBasicList
{
    /// <summary>
    /// Each SkillBasic is read as its own XML element under the list.
    /// </summary>
    [XmlElement(Type = typeof(SkillBasic))]
    public List<SkillBasic> _itemList;

    /// <summary>
    /// Fills each skill's non-serialized name from the localized text table by its name code.
    /// </summary>
    public void SetLocalText()
    {
        for (int i = 0; i < _itemList.Count; i++)
            _itemList[i]._name = SkillInfoData.GetLocalText(_itemList[i]._nameCode);
    }
}

[System.Serializable]
public class SkillDesignBasic
{
    public int _designCode;
    public string _projectilesName = "Projectiles";
    public int _projectilesType;
    /// <summary>
    /// Offsets and colors are stored as '*'-separated number strings.
    /// </summary>
    public string _projectilesOffset = "84*136*0";
    public float _repeatIntervalSec;
    public string _coolTimeEffect = "none";

    public float _cameraActionSec3End;

    public string _cameraOffset1 = "0*136*0";
    public float _cameraActionSec1 = 0.5f;

    public int _cameraTarget2 = 1;
    public string _cameraOffset2 = "0*136*0";
    public float _cameraActionSec2 = 0.5f;

    public int _cameraTarget3 = 1;
    public string _cameraOffset3 = "0*136*0";
    public float _cameraActionSec3 = 0.5f;
    public float _cameraActionSec3Attack = 0.4f;
    
    public string _actionEffectColor1 = "1*0*0*0";
    public float _actionEffectColor1Sec = 0.5f;
    public float _actionEffectColor1InSec = 0.1f;
    public float _actionEffectColor1OutSec = 0.1f;
    public string _actionEffect1 = "none";
    public string _actionSound1 = "none";

    public string _actionEffectColor2 = "0*1*0*0";
    public float _actionEffectColor2Sec = 0.5f;
    public float _actionEffectColor2InSec = 0.1f;
    public float _actionEffectColor2OutSec = 0.1f;
    public string _actionOffset2 = "-84*0*0";
    public string _actionEffect2 = "none";
    public string _actionSound2 = "none";

    public string _actionEffectColor3 = "0*0*0*0";
    public float _actionEffectColor3Sec;
    public float _actionEffectColor3InSec;
    public float _actionEffectColor3OutSec;
    public string _actionEffect3 = "none";
    public string _actionSound3 = "none";

    public string _targetEffectColor1 = "0*0*0*0";
    public float _targetEffectColor1Sec;
    public float _targetEffectColor1InSec;
    public float _targetEffectColor1OutSec;
    public string _targetAnim1 = "none";
    public string _targetEffect1 = "none";
    public string _targetSound1 = "none";

    //R
    public string _projectilesNameR = "Projectiles";
    public string _coolTimeEffectR = "none";
    public string _actionEffect1R = "none";
    public string _actionEffect2R = "none";
    public string _actionEffect3R = "none";

    /// <summary>
    /// The red-team name wins only for TEAM_RED and only when it is not "none". Since
    /// _projectilesNameR defaults to "Projectiles", red projectiles use that default unless the
    /// data sets it.
    /// </summary>
    public string GetProjectilesNameByTeam(TeamType _teamType)
    {
        if (_teamType == TeamType.TEAM_RED && _projectilesNameR != "none")
        {
            return _projectilesNameR;
        }
        else
        {
            return _projectilesName;
        }
    }

    public string GetActionEffect1ByTeam(TeamType _teamType)
    {
        if (_teamType == TeamType.TEAM_RED && _actionEffect1R != "none")
        {
            return _actionEffect1R;
        }
        else
        {
            return _actionEffect1;
        }
    }

    public string GetActionEffect2ByTeam(TeamType _teamType)
    {
        if (_teamType == TeamType.TEAM_RED && _actionEffect2R != "none")
        {
            return _actionEffect2R;
        }
        else
        {
            return _actionEffect2;
        }
    }

    public string GetActionEffect3ByTeam(TeamType _teamType)
    {
        if (_teamType == TeamType.TEAM_RED && _actionEffect3R != "none")
        {
            return _actionEffect3R;
        }
        else
        {
            return _actionEffect3;
        }
    }
}

[System.Serializable]
public class SkillDesignBasicList
{
    [XmlElement(Type = typeof(SkillDesignBasic))]
    public List<SkillDesignBasic> _itemList;
}
