/*
 * Root of the skill transmission table: two switches that default to 1, a list of banned unique
 * codes, and the entries for each group.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public class CharSkillTransmissionBasicList
{
    public int _useSkillTransmission = 1;

    public int _transferSkillCount = 1;

    /// <summary>
    /// XmlElement makes each repeated element map straight into the list, with no wrapping element.
    /// </summary>
    [XmlElement(typeof(int))]
    public List<int> _banList;

    [XmlElement(typeof(CharSkillTransmissionBasic))]
    public List<CharSkillTransmissionBasic> _itemList;
}
