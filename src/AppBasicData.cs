/*
 * Loads localized patch text and per-region URL settings from XML through XmlManager, and keeps
 * them in static fields until ReGameInit clears them. AppPatchTextData reads a list for the
 * current locale, keyed by numeric code, and fills the '@' placeholder based on the login type.
 * AppURLData reads one list and picks the entry whose group code equals the selected region plus
 * the build type. Every getter reloads the list and re-picks the entry before reading it. Most
 * getters log and return an empty string, false or -1 when no entry was picked.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

/// <summary>
/// One patch text entry read from XML: a numeric code and its text.
/// </summary>
public class AppPatchTextBasic
{
    public int _code = 0;
    public string _text = null;   
}

public class AppPatchTextBasicList
{
    /// <summary>
    /// XmlElement makes each entry a repeated element directly under the list root instead of
    /// nesting them inside a wrapper element.
    /// </summary>
    [XmlElement(typeof(AppPatchTextBasic))]
    public List<AppPatchTextBasic> _itemList = null;
}

public static class AppPatchTextData
{
    /// <summary>
    /// Cached list; null means it has not been loaded yet or was cleared by ReGameInit.
    /// </summary>
    static AppPatchTextBasicList _localTextBasicList = null;

    static private void LoadXML()
    {
        if(_localTextBasicList == null)
        {
            // The current locale path is appended to the file name, so after clearing the cache
            // the next lookup loads the file for the locale then in effect.
            _localTextBasicList = (AppPatchTextBasicList)XmlManager.LoadXML("AppPatchTextBasicList" + AppLocaleData.Data.LocalePath(), typeof(AppPatchTextBasicList));
        }
    }

    static public void ReGameInit()
    {
        _localTextBasicList = null;
    }

    /// <summary>
    /// Linear search where the first entry with a matching code wins, so later duplicates are never
    /// returned. A missing code yields a visible placeholder such as 'AppPatchText None Code : 7'
    /// rather than null.
    /// </summary>
    static public string GetLocalText(int _code)
    {
        LoadXML();

        for (int i = 0; i < _localTextBasicList._itemList.Count; ++i)
        {
            if (_localTextBasicList._itemList[i]._code == _code)
                return _localTextBasicList._itemList[i]._text;
        }

        return ("AppPatchText None Code : " + _code);
    }

    /// <summary>
    /// Replaces every '@' in the text with the localized text for the login type, fetched by its
    /// text code; any other login type just removes the '@'.
    /// </summary>
    public static string GetReplaceTextByPlatformLoginType(PlatformLoginType _type, string _text)
    {
        switch (_type)
        {
            case PlatformLoginType.PLT_GUEST:
                _text = _text.Replace("@", GetLocalText(54));
                break;

            case PlatformLoginType.PLT_GOOGLE:
                _text = _text.Replace("@", GetLocalText(55));
                break;

            case PlatformLoginType.PLT_FACEBOOK:
                _text = _text.Replace("@", GetLocalText(56));
                break;
            case PlatformLoginType.PLT_GAME_CENTER:
                _text = _text.Replace("@", GetLocalText(57));
                break;
            default:
                _text = _text.Replace("@", string.Empty);
                break;
        }
        return _text;
    }
}

/// <summary>
/// Per-group URL and option settings; the field initializers act as defaults when the XML omits an
/// element.
/// </summary>
public class LocaleURLBasic
{
    public int _groupCode = 0;   
    public string _webViewLink = null;
    public string _shopPolicies = null; // 청약철회 등의 정책
    public string _reviewURL = null; // 사용후기
    public string _regionSpecificProduct = string.Empty;    // 지역별 특화 제품 URL

    public string _percentageWebView = "none"; // 웹뷰 배포 퍼센트
    /// <summary>
    /// Holds '*'-separated language numbers; the first one is the fallback used by
    /// GetPlugChannelCodeByLanguegeType.
    /// </summary>
    public string _selectAableChennel = "0"; // 유저에게 T월드 결제 보여주기 구분

    public string _blogURL = "none";

    /// <summary>
    /// The value -1 means secession is not offered, and IsAbleGameSecession tests only for that
    /// value.
    /// </summary>
    public int _gameSecessionDay = -1; // 게임 탈퇴 신청후 재가입 가능 일자
}

public class LocaleURLBasicList
{
    [XmlElement(typeof(LocaleURLBasic))]
    public List<LocaleURLBasic> _itemList = null;
}

public class AppURLData
{
    static LocaleURLBasicList _localeURLBasicList = null;
    /// <summary>
    /// Entry picked by SetURLBasic and read by all the getters below.
    /// </summary>
    static LocaleURLBasic _localeURLBasic = null;

    static public void ReGameInit()
    {
        _localeURLBasicList = null;
        _localeURLBasic = null;
    }

    static private void LoadXML()
    {
        if (_localeURLBasicList == null)
            _localeURLBasicList = (LocaleURLBasicList)XmlManager.LoadXML("LocaleURLBasicList", typeof(LocaleURLBasicList));

        // Runs on every call, even when the list is already cached, so a changed region or build
        // type is picked up by the next getter.
        SetURLBasic();
    }

    static private void SetURLBasic()
    {
        // The group code is a plain sum. For example, region 2 with build type 1 looks for group
        // 3, so different region/build pairs with the same sum share an entry.
        int _groupCode = AppLocaleData.GetSelectRegion() + GameUtil.GetBuildType();

        // First match wins. The previous pick is not cleared, so when nothing matches, the earlier
        // entry stays in place and the warning below fires only if no entry was ever picked.
        for (int i = 0, icount = _localeURLBasicList._itemList.Count; i < icount; i++)
        {
            if (_localeURLBasicList._itemList[i]._groupCode == _groupCode)
            {
                _localeURLBasic = _localeURLBasicList._itemList[i];
                break;
            }
        }

        if (_localeURLBasic == null)
            GameUtil.LogWarning("SetURLBasic is Null !!!!" + _groupCode);
    }

    static public string GetWebViewLinkURL()
    {
        LoadXML();
        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetWebViewLinkURL() _localeURLBasic null ");
            return string.Empty;
        }
        return _localeURLBasic._webViewLink;
    }

    static public string GetShopPolicies()
    {
        LoadXML();

        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetShopPolicies() _localeURLBasic null ");
            return string.Empty;
        }
        return _localeURLBasic._shopPolicies;
    }   

    static public string GetNegativeReviewURL()
    {
        LoadXML();
        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetNegativeReviewURL() _localeURLBasic null ");
            return string.Empty;
        }
        return _localeURLBasic._reviewURL;
    }

    static public string GetSpecificProductURL()
    {
        LoadXML();
        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetSpecificProductURL() _localeURLBasic null ");
            return string.Empty;
        }
        // The value 'none' marks a region without this product and becomes an empty string; any
        // other value, including empty, is returned as stored.
        if (string.IsNullOrEmpty(_localeURLBasic._regionSpecificProduct) == false && _localeURLBasic._regionSpecificProduct == "none")
        {
            GameUtil.Log("GetSpecificProductURL() is none Not Support Region");
            return string.Empty;
        }
        return _localeURLBasic._regionSpecificProduct;
    }

    static public string GetPercentageWebView()
    {
        LoadXML();

        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetNegativeReviewURL() _localeURLBasic null ");
            return string.Empty;
        }

        return _localeURLBasic._percentageWebView;
    }

    /// <summary>
    /// Splits the channel setting on '*' and checks whether the language's numeric value is one of
    /// the parts; if it is not, the first part is parsed as the language to use. For example, with
    /// '1*3' and a language whose value is 2, the lookup falls back to 1. The chosen language then
    /// maps to a two-letter code, with 'KR' for anything unmapped.
    /// </summary>
    static public string GetPlugChannelCodeByLanguegeType(LanguegeType _languegeType)
    {
        LoadXML();

        string[] _splitChannel = _localeURLBasic._selectAableChennel.Split('*');

        bool bFind = false;
        for (int i = 0, icount = _splitChannel.Length; i < icount; i++)
        {
            if (_splitChannel[i] != ((int)_languegeType).ToString())
                continue;

            bFind = true;
            break;
        }

        if(bFind == false)
            _languegeType = (LanguegeType)System.Convert.ToInt32(_splitChannel[0]);

        switch(_languegeType)
        {
            case LanguegeType.KOREAN_DEFAULT:
                return "KR"; 
            case LanguegeType.ENGLISH:
                return "EN";
            case LanguegeType.JAPANESE:
                return "JP";
            case LanguegeType.CHINES_TRADITIONAL:
                return "TW";
            case LanguegeType.THAI:
                return "TH";
        }
        return "KR";
    }   

    static public string GetBlogURL()
    {
        LoadXML();

        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetBlogURL() _localeURLBasic null ");
            return string.Empty;
        }
        return _localeURLBasic._blogURL;
    }
    
    static public bool IsAbleGameSecession()
    {
        LoadXML();

        if (_localeURLBasic == null)
        {
            GameUtil.Log("IsAbleGameSecession() _localeURLBasic null ");
            return false;
        }

        // A login type of -1 is treated as a guest, which cannot secede.
        if (UserDataManager.UserData.GetPlatformLoginType() == -1)
        {
            GameUtil.Log(" IsAbleGameSecession UserType Guest ");
            return false;
        }

        return (_localeURLBasic._gameSecessionDay != -1);
    }

    static public int GetGameSecessionDelayDay()
    {
        LoadXML();
        if (_localeURLBasic == null)
        {
            GameUtil.Log("GetGameSecessionDelayDay() _localeURLBasic null ");
            return -1;
        }
        return _localeURLBasic._gameSecessionDay;
    }

}
