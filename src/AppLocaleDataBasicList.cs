using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// Root of the AppLocaleData XML table: the default language and voice, the font names, and the
/// supported languages.
/// </summary>
public class AppLocaleDataBasicList
{
    public int _defaultLanguegeType = 0;
    public int _defaultVoiceType = 0;

    public string _defaultFontName = string.Empty;
    public string _localeFontName1 = string.Empty;
    public string _localeFontName2 = string.Empty;
    public string _localeFontName3 = string.Empty;

    [XmlElement(typeof(AppLocaleDataBasic))]
    public List<AppLocaleDataBasic> _itemList = null;

    public int GetDefaultLanguegeType()
    {
        return _defaultLanguegeType;
    }

    public int GetDefaultVoiceType()
    {
        return _defaultVoiceType;
    }

    public string GetLocaleFontName(LocaleFontType _type)
    {
        switch (_type)
        {
            case LocaleFontType.LFT_FONT1: return _localeFontName1;
            case LocaleFontType.LFT_FONT2: return _localeFontName2;
            case LocaleFontType.LFT_FONT3: return _localeFontName3;
        }
        return _defaultFontName;
    }

    public List<AppLocaleDataBasic> GetSupportLocaleList()
    {
        return _itemList;
    }

    /// <summary>
    /// A language is supported when the table lists it.
    /// </summary>
    public bool IsAbleSupportLocale(LanguegeType _type)
    {
        for (int i = 0, icount = _itemList.Count; i < icount; i++)
        {
            if (_itemList[i]._languegeType == (int)_type)
                return true;
        }
        return false;
    }

    /// <summary>
    /// The file name suffix of the text tables of the current language; empty when the language is
    /// not listed.
    /// </summary>
    public string LocalePath()
    {
        int _type = (int)GameSettingManager.GameSettingData.GetLanguegeType();
        for (int i = 0, icount = _itemList.Count; i < icount; i++)
        {
            if (_itemList[i]._languegeType == _type)
                return _itemList[i]._localePath;
        }
        return string.Empty;
    }
}
