/*
 * Pairs a dictionary tab code with a buff code and character codes, and looks up the buff on
 * demand.
 */
using System;
using System.Collections.Generic;

public class SkillDictionaryBasic
{
    public int _tabNameCodeLink;
    public int _buffCode;

    [System.NonSerialized] 
    public string _buffName;

    [System.Xml.Serialization.XmlElementAttribute(Type = typeof(int))]
    public List<int> _charCodeList;

    [System.NonSerialized]
    private BuffBasic _buffbasic;

    public BuffBasic GetBuffBasic()
    {
        // The lookup is cached, and a null result is looked up again on the next call.
        if (_buffbasic == null)
        {
            _buffbasic = BuffInfoData.GetBuffBasicByCode(_buffCode);
        }

        return _buffbasic;
    }
}
