/*
 * Serves localized strings by numeric code and filters nicknames and chat text against block
 * lists. Three tables live in static fields: the locale text table, whose name is built from the
 * current locale path; a nickname block list that is upper-cased at load; and a chat block list.
 * Each lookup or check calls LoadXML first, so tables load lazily, and ReGameInit forces a full
 * reload. The currency helpers map an element type to a fixed text code and go through
 * GetLocalText.
 */
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

[System.Serializable]
public class LocalTextBasic
{
    public int _code;
    public string _text;
}

[System.Serializable]
public class LocalTextBasicList
{
    [XmlElement(typeof(LocalTextBasic))]
    public List<LocalTextBasic> _itemList;

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public void AllChangeToUpper()
    {
        // Upper-cases each entry in place; every entry's text must be non-null, because ToUpper is
        // called on it.
        for (int i = 0; i < _itemList.Count; ++i)
        {
            _itemList[i]._text = _itemList[i]._text.ToUpper();
        }
    }
}

public static class LocalTextData
{
    /// <summary>
    /// The table name depends on the locale path at load time, so a later locale change takes
    /// effect only after ReGameInit clears this field.
    /// </summary>
    static LocalTextBasicList _localTextBasicList = null;
    /// <summary>
    /// Stored upper-cased so that IsNickBlockCheck can compare it against an upper-cased name.
    /// </summary>
    static LocalTextBasicList _nickNameBlockList = null;
    static LocalTextBasicList _chatMentBlockList = null;

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public static void ReGameInit()
    {
        _localTextBasicList = null;
        _nickNameBlockList = null;
        _chatMentBlockList = null;
    }

    //---------------------------------------------------------------------------------------//
    // Private Functions
    //---------------------------------------------------------------------------------------//
    static void LoadXML()
    {
		if (_localTextBasicList == null)
        {
            // Appends the locale path to the base name, so each locale reads its own table.
            _localTextBasicList = BinManager.LoadBIN("LocalTextBasicList" + AppLocaleData.Data.LocalePath(), typeof(LocalTextBasicList), false) as LocalTextBasicList;
        }

        if (_nickNameBlockList == null)
        {
            _nickNameBlockList = BinManager.LoadBIN("NickNameBlockList", typeof(LocalTextBasicList), false) as LocalTextBasicList;
            // Upper-casing once at load lets every nickname check use a plain Contains without
            // extra case handling.
            _nickNameBlockList.AllChangeToUpper();
        }

        if (_chatMentBlockList == null)
        {
            _chatMentBlockList = BinManager.LoadBIN("ChatMentBlockList", typeof(LocalTextBasicList), false) as LocalTextBasicList;
        }
    }

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//

    // Local Text
    public static string GetLocalText(int _code)
    {
        LoadXML();

        // In these builds, or in the global locale, two specific codes resolve to an empty string
        // before the table is searched.
        if( GameUtil.IsBuildDQ1() || GameUtil.IsBuildDQ2() || 
            AppLocaleData.IsGlobal() )
        {
            if( _code == 2145 || _code == 2258 )
                return string.Empty;
        }

        // A linear scan that returns the first entry with a matching code, so duplicate codes
        // resolve to the earliest entry.
        for (int i = 0; i < _localTextBasicList._itemList.Count; ++i)
        {
            if (_localTextBasicList._itemList[i]._code == _code)
            {
                return _localTextBasicList._itemList[i]._text;
            }
        }
        // A missing code does not fail: code 5, for example, gives "LocalText None Code : 5".
        return "LocalText None Code : "+_code.ToString();
    }

    // Local Text by eTextCode
    public static string GetLocalText(eTextCode _code)
    {
        // Casts the enum to its integer value and uses the same lookup.
        return GetLocalText((int)_code);
    }

    // Currency
    public static string GetCurrencyName(int _elementType)
    {
        // The argument is narrowed to a byte before the enum cast, so only its low 8 bits choose
        // the case; 257 maps the same as 1.
        switch ((ElementType)(byte)_elementType)
        {
            case ElementType.ET_GOLD             : return GetLocalText(11101);
            case ElementType.ET_JEWELRY          : return GetLocalText(11102);
            case ElementType.ET_ENERGY           : return GetLocalText(11103);
            case ElementType.ET_MOVEMENT         : return GetLocalText(11104);
            case ElementType.ET_ESCORTSTONE      : return GetLocalText(11105);
            case ElementType.ET_MEDAL            : return GetLocalText(11106);
            case ElementType.ET_HONORPOINT       : return GetLocalText(11107);
            case ElementType.ET_DUELSWORD        : return GetLocalText(11108);
            case ElementType.ET_ARENASWORD       : return GetLocalText(11110);
            case ElementType.ET_EXP              : return GetLocalText(11109);
            case ElementType.ET_NEWSTAR_DUELSWORD: return GetLocalText(11111);
            case ElementType.ET_MONSTER_HORN     : return GetLocalText(11112);
            case ElementType.ET_EX_ACHIEVEMENT_SCORE: return GetLocalText(1935);
        }
        // Types with no currency text give an empty string.
        return string.Empty;
    }

    /// <summary>
    /// Drops the first 8 and the last 3 characters, so it expects text wrapped in fixed-length
    /// markup. A 20-character string returns characters 8 through 16. Text of exactly 11 characters
    /// gives an empty string, and shorter text throws.
    /// </summary>
    public static string CutBBCodeToString(string _text)
    {
        string temp = _text.Substring(8);

        temp = temp.Substring(0, temp.Length - 3);

        return temp;
    }

    /// <summary>
    /// Uses the same currency-to-code mapping as GetCurrencyName, without the achievement score
    /// case, and strips the markup from each text.
    /// </summary>
    public static string GetCurrencyNameNoneBB(int _elementType)
    {
        switch ((ElementType)(byte)_elementType)
        {
            case ElementType.ET_GOLD: return CutBBCodeToString(GetLocalText(11101));
            case ElementType.ET_JEWELRY: return CutBBCodeToString(GetLocalText(11102));
            case ElementType.ET_ENERGY: return CutBBCodeToString(GetLocalText(11103));
            case ElementType.ET_MOVEMENT: return CutBBCodeToString(GetLocalText(11104));
            case ElementType.ET_ESCORTSTONE: return CutBBCodeToString(GetLocalText(11105));
            case ElementType.ET_MEDAL: return CutBBCodeToString(GetLocalText(11106));
            case ElementType.ET_HONORPOINT: return CutBBCodeToString(GetLocalText(11107));
            case ElementType.ET_DUELSWORD: return CutBBCodeToString(GetLocalText(11108));
            case ElementType.ET_ARENASWORD: return CutBBCodeToString(GetLocalText(11110));
            case ElementType.ET_EXP: return CutBBCodeToString(GetLocalText(11109));
            case ElementType.ET_NEWSTAR_DUELSWORD: return CutBBCodeToString(GetLocalText(11111));
            case ElementType.ET_MONSTER_HORN: return CutBBCodeToString(GetLocalText(11112));
        }
        return string.Empty;
    }

    /// <summary>
    /// Only these types map to a shortage message; all others give an empty string.
    /// </summary>
    public static string GetCurrencyMentLack(int _elementType)
    {
        switch ((ElementType)(byte)_elementType)
        {
            case ElementType.ET_GOLD            : return GetLocalText(21);
            case ElementType.ET_JEWELRY         : return GetLocalText(170);
            case ElementType.ET_ESCORTSTONE     : return GetLocalText(196);
            case ElementType.ET_MEDAL           : return GetLocalText(293);
            case ElementType.ET_HONORPOINT      : return GetLocalText(1367);
            case ElementType.ET_CASH            : return GetLocalText(1496);
        }
        return string.Empty;
    }

    // Block
    public static bool IsNickBlockCheck(string _id)
    {
        LoadXML();

        // Upper-casing the input matches the list that was upper-cased at load, which makes the
        // check case-insensitive.
        var tempId = _id.ToUpper();

        for (int i = 0; i < _nickNameBlockList._itemList.Count; ++i)
        {
            // This is a substring match: a name that contains any blocked entry anywhere is
            // rejected, and an empty entry would match every name.
            if (tempId.Contains(_nickNameBlockList._itemList[i]._text))
            {
                return true;
            }
        }
        return false;
    }

    public static string CheckChatText(string _text)
    {
        LoadXML();

        // Null or empty text comes back unchanged.
        if (string.IsNullOrEmpty(_text))
        {
            return _text;
        }

        for (int i = 0; i < _chatMentBlockList._itemList.Count; ++i)
        {
            // Empty entries are skipped with a warning that gives the entry's 1-based position,
            // because string.Replace rejects an empty search string.
            if (string.IsNullOrEmpty(_chatMentBlockList._itemList[i]._text))
            {
                UnityEngine.Debug.LogWarning("ChatMentBlockList CheckChatText EmptyText : " + (i + 1));
                continue;
            }

            // Each blocked phrase becomes two asterisks whatever its length. Entries apply in list
            // order, so later entries see text already changed by earlier ones, and the match is
            // case-sensitive.
            _text = _text.Replace(_chatMentBlockList._itemList[i]._text, "**");
        }
        return _text;
    }

    /// <summary>
    /// Picks the text for the login platform; any other type leaves an empty string.
    /// </summary>
    public static string RepleaceStringByPlatformLoginType(PlatformLoginType _type, string _targetText)
    {
        string attachString = string.Empty;

        if (_type == PlatformLoginType.PLT_FACEBOOK)
        {
            attachString = GetLocalText(2477);
        }
        else if (_type == PlatformLoginType.PLT_GOOGLE)
        {
            attachString = GetLocalText(2476);
        }
        else if( _type == PlatformLoginType.PLT_GAME_CENTER )
        {
            attachString = GetLocalText(2478);
        }
        else
        {
            attachString = string.Empty;
        }

        // Replaces every "@" in the template, so "Log in with @" gets the platform text inserted,
        // or loses the @ for other types.
        _targetText = _targetText.Replace("@", attachString);

        return _targetText;
    }
}
