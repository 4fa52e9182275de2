/*
 * Holds the XML-bound list of tournament steps, each pairing a step number with a minute value;
 * ArenaTournamentData searches it by step.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

public class ArenaTournamentStepBasic
{
    public int _step;
    public int _minute;
}

public class ArenaTournamentStepBasicList
{
    [XmlElement(Type = typeof(ArenaTournamentStepBasic))]
    public List<ArenaTournamentStepBasic> _itemList;
}
