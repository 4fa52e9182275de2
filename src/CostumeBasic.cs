/*
 * Costume entries read from XML that resolve their design, skill design and display names when
 * first needed and cache them in private fields. GetCostumeName builds its name lazily.
 * CostumeBasicList.SetInitalize overwrites each entry's _costumeSubName with the local text for
 * its _costumeSubNameCode.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class CostumeBasic
{
    public int _costumeCode;

    public int _charUniqueCode;

    public int _charDesignCode;

    public int _skilleDesignCode;

    public int _salesType;

    public string _gradeImagePath = "none";

    public string _costumeIconPath = string.Empty;

    public int _limitGrowthValue;

    public int _titleCode;

    /// <summary>
    /// Private, so XmlSerializer skips it whatever the attribute says; only GetCostumeName fills
    /// it.
    /// </summary>
    [System.NonSerialized]
    private string _costumeName = string.Empty;

    /// <summary>
    /// NonSerialized does not keep XmlSerializer from reading this public field; Initalize
    /// overwrites it either way.
    /// </summary>
    [System.NonSerialized]
    public string _costumeSubName = string.Empty;

    public int _costumeNameCode;

    public int _costumeSubNameCode;

    public int _package;

    public int _buyType;

    public int _buyCode;

    public int _buyCount;

    public int _showType;
    private CharDesignBasic _charDesignBasic;
    public CharDesignBasic GetCharDesignBasic()
    {
        // The result is cached after the first non-null lookup; a null result is looked up again
        // on the next call.
        if (_charDesignBasic == null)
        {
            _charDesignBasic = CharInfoData.GetCharDesignBasic(_charDesignCode);
        }

        return _charDesignBasic;
    }

    private SkillDesignBasic _skillDesignBasic;
    public SkillDesignBasic GetSkillDesignBasic()
    {
        if (_skillDesignBasic == null)
        {
            _skillDesignBasic = SkillInfoData.GetSkillDesignBasic(_skilleDesignCode);
        }

        return _skillDesignBasic;
    }

    /// <summary>
    /// 코스츔의 이름을 구함
    /// "스펙이름\n캐릭터이름"
    /// </summary>
    /// <returns></returns>
    public string GetCostumeName()
    {
        // Built once, from the local text for _costumeNameCode, a newline, then the character's
        // _name; if no character matches _charUniqueCode, it stays empty and the lookup is retried
        // on the next call.
        if (string.IsNullOrEmpty(_costumeName) == true)
        {
            CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode(_charUniqueCode);
            if (charBasic != null)
            {
                _costumeName = string.Format("{0}\n{1}", SkillInfoData.GetLocalText(_costumeNameCode), charBasic._name);
            }
        }

        return _costumeName;
    }

    public void Initalize()
    {
        _costumeSubName = LocalTextData.GetLocalText(_costumeSubNameCode);
    }
}

public class CostumeBasicList
{
    [XmlElement(typeof(int))]
    public List<int> _placeType;

    [XmlElement(typeof(CostumeBasic))]
    public List<CostumeBasic> _itemList;

    [XmlElement(typeof(int))]
    public int _costumeShopOpen;

    public void SetInitalize()
    {
        // max is read once, so the list must keep its length while every entry is initialized in
        // order.
        for(int i = 0, max = _itemList.Count; i < max; ++i)
        {
            _itemList[i].Initalize();
        }
    }

}
