/*
 * Supplies the new-player bonus values (random box code, character inventory and deck slots) from
 * one XML object. The object is loaded on the first getter call and cached until ReGameInit clears
 * it.
 */
using UnityEngine;
using System.Xml.Serialization;

public class NewbieContents
{
    public int _bonusRandomBoxCode;
    public int _bonusCharInven;
    /// <summary>
    /// Stays 10 when the XML gives no value for this field, because deserialization leaves the
    /// initializer's value in place.
    /// </summary>
    public int _bonusDeckSlot = 10;
 
}

public static class NewbieContentsData
{
    static NewbieContents _newbieContents;

    public static void ReGameInit()
    {
        _newbieContents = null;
    }

    static void LoadXML()
    {
        if (_newbieContents == null)
        {
            _newbieContents = XmlManager.LoadXML("NewbieContents", typeof(NewbieContents)) as NewbieContents;
        }
    }

    public static int GetNewbieRandomBoxCode()
    {
        LoadXML();
        return _newbieContents._bonusRandomBoxCode;
    }

    public static int GetDefaultDeckSlot()
    {
        LoadXML();
        return _newbieContents._bonusDeckSlot;
    }

    public static int GetDefaultCharInven()
    {
        LoadXML();
        return _newbieContents._bonusCharInven;
    }
}
