/*
 * Looks up mail definitions by code from a table loaded lazily into a static field; ReGameInit
 * clears the field so the next lookup reloads it.
 */
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

public class MailInfoBasic
{
    public int _code;
    public int _itemType;
    public int _itemCode;
    public int _itemCount;
    public int _messageCode;
    public int _continuingHour;
}

public class MailInfoBasicList
{
    [XmlElement(typeof(MailInfoBasic))]
	public List<MailInfoBasic> _itemList;
}

public static class MailInfoData
{
    static MailInfoBasicList _mailInfoBasicList = null;

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public static void ReGameInit()
    {
        _mailInfoBasicList = null;
    }

    /// <summary>
    /// Loads only while the field is null.
    /// </summary>
    static void LoadXML()
    {
        if (_mailInfoBasicList == null)
        {
            _mailInfoBasicList = XmlManager.LoadXML("MailInfoBasicList", typeof(MailInfoBasicList)) as MailInfoBasicList;
        }
    }

    public static MailInfoBasic GetMailData(int _code)
    {
        LoadXML();

        // Returns the first entry with the code, or null when none matches; any later duplicates
        // are never reached.
        for(int i = 0; i < _mailInfoBasicList._itemList.Count; ++i)
        {
            if(_mailInfoBasicList._itemList[i]._code == _code)
            {
                return _mailInfoBasicList._itemList[i];
            }
        }
        return null;
    }
}
