/*
 * Defines serializable XML shapes for preset battle decks; each deck has a code and a list of
 * character entries that give a code, level, position and sequence.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

[System.Serializable]
public class BattleDeckCharBasic
{
    public int _code;
    public short _level;
    public byte _position;
    public byte _sequence;
}

[System.Serializable]
public class BattleDeckBasic
{
    public int _code;

    [XmlElement(Type = typeof(BattleDeckCharBasic))]
    public List<BattleDeckCharBasic> _deckList;
}

[System.Serializable]
public class BattleDeckBasicList
{
    [XmlElement(Type = typeof(BattleDeckBasic))]
    public List<BattleDeckBasic> _itemList;
}
