/*
 * Resolves the player's service region and the matching server endpoints, and swaps UI fonts for
 * locale-specific ones. Region and IP tables are loaded lazily from XML into static fields.
 * SetIPBasic picks a region (the user's explicit choice, otherwise GetGroupCode's search by nation
 * code) and then the IP entry with that group code. GetRequestURL and GetBundleURL read that entry
 * afterwards, so SetIPBasic must run first. The application identifier decides whether the build
 * is global, which steers region choice and distribute URLs. Fonts are cached in four slots filled
 * from bundles with a Resources fallback.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml.Serialization;

public static class AppLocaleData
{
    private static AppLocaleDataBasicList _appLocaleDataBasicList = null;

    private static LocaleRegionBasicList _localeRegionBasicList = null;
    private static LocaleIPBasicList _localeIPBasicList = null;
    /// <summary>
    /// Current endpoint entry set by SetIPBasic; it stays null until a group code has matched.
    /// </summary>
    private static LocaleIPBasic _localeIPBasic = null;

    private static UnityEngine.Font _defaultFont = null;
    private static UnityEngine.Font _localeFont1 = null;
    private static UnityEngine.Font _localeFont2 = null;
    private static UnityEngine.Font _localeFont3 = null;

    /// <summary>
    /// These names are matched against a font's name in the second pass of ConversionFont.
    /// </summary>
    public static string _defaultFontName = "NotoSansKR-Black";
    public static string _localeFontName1 = "TmonMonsori.otf";
    public static string _localeFontName2 = "Deutsch";
    public static string _localeFontName3 = "NanumMyungjo - ExtraBold";
    
    /// <summary>
    /// The value -1 means the user made no explicit choice, so SetIPBasic falls back to
    /// GetGroupCode.
    /// </summary>
    private static int _userSelectRegion = -1;
    private static int _userSelectLanguegeType = -1;
    public static int GetUserSelectRegion() { return _userSelectRegion; }
    public static void SetUserSelectRegion(int _region) { _userSelectRegion = _region; }    
    public static int GetUserSelectLanguege() { return _userSelectLanguegeType; }
    public static void SetUserSelectLanguege(int _type) { _userSelectLanguegeType = _type; }

    /// <summary>
    /// Region actually in use, set by SetIPBasic and reset to 0 by ReGameInit; AppURLData adds the
    /// build type to it to form its group code.
    /// </summary>
    private static int _selectTargetRegion = 0;
    public static int GetSelectRegion() { return _selectTargetRegion; }
    public static string GetCurrentTargetRegionName()
    {
        return GetRegionString(_userSelectRegion);
    }

    /// <summary>
    /// Loads the locale table on first access; if the load yields null, the next access tries
    /// again.
    /// </summary>
    public static AppLocaleDataBasicList Data
    {
        get
        {
            if (_appLocaleDataBasicList == null)
                _appLocaleDataBasicList = (AppLocaleDataBasicList)XmlManager.LoadXML("AppLocaleData", typeof(AppLocaleDataBasicList));

            return _appLocaleDataBasicList;
        }
    }

    /// <summary>
    /// Loads each of the IP and region tables only once. Methods that read these tables without
    /// calling this depend on an earlier caller having loaded them.
    /// </summary>
    static private void LoadXML()
    {
        if (_localeIPBasicList == null)
            _localeIPBasicList = (LocaleIPBasicList)XmlManager.LoadXML("LocaleIPBasicList", typeof(LocaleIPBasicList));

        if (_localeRegionBasicList == null)
            _localeRegionBasicList = (LocaleRegionBasicList)XmlManager.LoadXML("LocaleRegionBasicList", typeof(LocaleRegionBasicList));    
    }

    public static void LoadLastConnectRegion()
    {
        // The saved region comes from PlayerPrefs, which returns 0 when the key was never saved. A
        // value of 0 makes GetGroupCode detect the region from the nation code of the current game
        // language.
        SetIPBasic(GetLanguegeTypeByBribevel(GameSettingManager.GameSettingData.GetLanguegeType()), UnityEngine.PlayerPrefs.GetInt("_LoadLastConnectRegion"));        
    }

    public static void SaveLastConnectRegion(int _region)
    {           
        UnityEngine.PlayerPrefs.SetInt("_LoadLastConnectRegion", _region);
        UnityEngine.PlayerPrefs.Save();
    }
    
    /// <summary>
    /// Clears the font slots so SetFontAfterAppPatchComplete reloads them, and resets the active
    /// region. The loaded tables, the current IP entry and the user's selections stay as they are.
    /// </summary>
    public static void ReGameInit()
    {
        _defaultFont = null;
        _localeFont1 = null;
        _localeFont2 = null;
        _localeFont3 = null;

        _selectTargetRegion = 0;        
    }

    /// <summary>
    /// Loads only the default font, from built-in Resources. Because later loading skips filled
    /// slots, a font set here is kept by SetFontAfterAppPatchComplete unless ReGameInit clears it
    /// first.
    /// </summary>
    public static void SetDefaultFontInfo()
    {
        if (Data == null)
        {
            GameUtil.Log("_appLocaleDataBasicList null Exception SetFontInfo");
            return;
        }

        if (_defaultFont == null)
        {
            string _fontName = Data.GetLocaleFontName(LocaleFontType.LFT_DEFAULT);
            _defaultFont = Resources.Load("Fonts/" + _fontName) as UnityEngine.Font;
        }
    }

    public static void SetFontAfterAppPatchComplete()
    {
        // 리로드 시켜서 다운로드 받은 폰트 데이터로 연결시킴
        if (_defaultFont == null)
        {
            string _fontName = Data.GetLocaleFontName(LocaleFontType.LFT_DEFAULT);
            // Each slot tries the downloaded font bundle first and falls back to the built-in
            // Resources copy under 'Fonts/'; slots that are already filled are left untouched.
            _defaultFont = ResourceManager.Load(BundleType.Font, _fontName) as UnityEngine.Font;

            if (_defaultFont == null)
                _defaultFont = Resources.Load("Fonts/" + _fontName) as UnityEngine.Font;
        }

        if (_localeFont1 == null)
        {
            string _fontName = Data.GetLocaleFontName(LocaleFontType.LFT_FONT1);
            _localeFont1 = ResourceManager.Load(BundleType.Font, _fontName) as UnityEngine.Font;

            if (_localeFont1 == null)
                _localeFont1 = Resources.Load("Fonts/" + _fontName) as UnityEngine.Font;
        }

        if (_localeFont2 == null)
        {
            string _fontName = Data.GetLocaleFontName(LocaleFontType.LFT_FONT2);
            _localeFont2 = ResourceManager.Load(BundleType.Font, _fontName) as UnityEngine.Font;

            if (_localeFont2 == null)
                _localeFont2 = Resources.Load("Fonts/" + _fontName) as UnityEngine.Font;
        }

        if (_localeFont3 == null)
        {
            string _fontName = Data.GetLocaleFontName(LocaleFontType.LFT_FONT3);
            _localeFont3 = ResourceManager.Load(BundleType.Font, _fontName) as UnityEngine.Font;

            if (_localeFont3 == null)
                _localeFont3 = Resources.Load("Fonts/" + _fontName) as UnityEngine.Font;
        }
    }

    /// <summary>
    /// Maps a font to the cached font of the same name, first by the cached fonts' own names and
    /// then by the configured name strings. A font that matches neither is returned unchanged, with
    /// a warning only when the monitor's log level is above Error. A null font yields the default
    /// slot, which may itself be null.
    /// </summary>
    public static UnityEngine.Font ConversionFont(UnityEngine.Font _baseFont)
    {
        if (_baseFont == null)
        {
            Debug.LogWarning("!Exception ConversionFont is null! return defaultFont!!!");
            return _defaultFont;
        }

        if (_defaultFont != null && _defaultFont.name == _baseFont.name)
            return _defaultFont;

        if (_localeFont1 != null && _localeFont1.name == _baseFont.name)
            return _localeFont1;

        if (_localeFont2 != null && _localeFont2.name == _baseFont.name)
            return _localeFont2;

        if (_localeFont3 != null && _localeFont3.name == _baseFont.name)
            return _localeFont3;
                
        if (_defaultFont != null && _defaultFontName == _baseFont.name)
        {
            _baseFont = _defaultFont;
        }
        else if (_localeFont1 != null && _localeFontName1 == _baseFont.name)
        {
            _baseFont = _localeFont1;
        }
        else if (_localeFont2 != null && _localeFontName2 == _baseFont.name)
        {
            _baseFont = _localeFont2;
        }
        else if (_localeFont3 != null && _localeFontName3 == _baseFont.name)
        {
            _baseFont = _localeFont3;
        }
        else if (AppMonitor.instance && AppMonitor.instance.GetCurrentLevel() > LogLevel.Error)
        {
            Debug.LogWarning("ConversionFont fail  FontName : " + _baseFont.name);
        }

        return _baseFont;
    }
    
    /// <summary>
    /// Returns the localized title text for each listed language; any other type gets a fixed
    /// English fallback string.
    /// </summary>
    public static string GetLocaleTitleText(LanguegeType _type)
    {
        switch(_type)
        {
            case LanguegeType.KOREAN_DEFAULT:
                return LocalTextData.GetLocalText(1064);
            case LanguegeType.ENGLISH:
                return LocalTextData.GetLocalText(1065);
            case LanguegeType.CHINESE:
                return LocalTextData.GetLocalText(1066);
            case LanguegeType.JAPANESE:
                return LocalTextData.GetLocalText(1067);
            case LanguegeType.CHINES_TRADITIONAL:
                return LocalTextData.GetLocalText(1068);
            case LanguegeType.THAI:
                return LocalTextData.GetLocalText(1069);
        }
        return "Not Support Locale";
    }

    public static string GetBuildIdenti() 
    {
        if (IsGlobal())
            return "GL";
        
        return "KR";
    }

    public static bool IsKORBuild()
    {
        return (IsGlobal() == false);
    }

    //identifier
    public static bool IsGlobal()
    {
        // The application identifier alone decides global versus Korean: the build is global when
        // it contains the substring 'global', compared case-sensitively.
        if (UnityEngine.Application.identifier.Contains("global"))
            return true;
        return false;
    }

    // 1:1 문의
    public static bool IsEmailCustomerCenter(string _checkContries)
    {
        if (IsGlobal())
        {
            for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
            {
                if (_localeRegionBasicList._itemList[i].IsGlobalRegion() == false)
                    continue;
                
                if (_localeRegionBasicList._itemList[i].IsUsableRegion() == false)
                    continue;

                if (_localeRegionBasicList._itemList[i]._region != GetSelectRegion())
                    continue;

                if (_localeRegionBasicList._itemList[i]._countries.Contains(_checkContries))
                    return true;
            }
        }

        return false;
    }

    public static string GetDistributeURL()
    {
        return GetDistributeURLByType((BuildType)GameUtil.GetBuildType());
    }

    /// <summary>
    /// Picks the URL field for the build type within the global or Korean set; types other than
    /// live and the two DQ types fall through to the local field.
    /// </summary>
    public static string GetDistributeURLByType(BuildType _buildType)
    {
        LoadXML();
        if (IsGlobal())
        {
            switch (_buildType)
            {
                case BuildType.BT_LIVE: return _localeIPBasicList._distributeURL_GLOBAL_LIVE;
                case BuildType.BT_DQ1: return _localeIPBasicList._distributeURL_GLOBAL_DQ1;
                case BuildType.BT_DQ2: return _localeIPBasicList._distributeURL_GLOBAL_DQ2;
                default: return _localeIPBasicList._distributeURL_GLOBAL_LOCAL;
            }
        }
        else if (IsKORBuild())
        {
            switch (_buildType)
            {
                case BuildType.BT_LIVE: return _localeIPBasicList._distributeURL_LIVE;
                case BuildType.BT_DQ1: return _localeIPBasicList._distributeURL_DQ1;
                case BuildType.BT_DQ2: return _localeIPBasicList._distributeURL_DQ2;
                default: return _localeIPBasicList._distributeURL_LOCAL;
            }
        }
        else
        {
            switch (_buildType)
            {
                case BuildType.BT_LIVE: return _localeIPBasicList._distributeURL_All_LIVE;
                case BuildType.BT_DQ1: return _localeIPBasicList._distributeURL_All_DQ1;
                case BuildType.BT_DQ2: return _localeIPBasicList._distributeURL_All_DQ2;
                default: return _localeIPBasicList._distributeURL_All_LOCAL;
            }
        }
    }
    
    /// <summary>
    /// Korean builds ignore both arguments and return the first non-global region in the table, or
    /// 0 if there is none. Otherwise an explicit target region is kept only if it appears in the
    /// region table and has an IP entry. Failing that, the nation code picks the first global
    /// usable region that lists it, then the first that lists 'EN', then the first global usable
    /// region at all. With an empty nation code and no valid target, the result is 0.
    /// </summary>
    static private int GetGroupCode(string _localeStr, int _targetRegion)
    {
        GameUtil.Log("GetGroupCode Reg_nation: " + _localeStr + " TargetRegion" + _targetRegion);

        int _returnRegion = 0;

        if (IsKORBuild())
        {
            // TW버전의 경우 회원가입시 선택된 리젼 값이 1이 아닐 경우(Google, Apple Guest는 1로 고정)
            // 1이 아닌 다른 리젼값이 넘어올 수 있으므로 강제로 1로 변경 한다.
            // 어처피 KR버전의 경우도 리젼값은 항상 1이기 때문에 처음에 리젼값을 하드코딩 해서 리턴한다.
            for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
            {
                if (_localeRegionBasicList._itemList[i].IsGlobalRegion() == false)
                    return _localeRegionBasicList._itemList[i]._region;
            }

            GameUtil.Log("AppLocaleData GetGroupCode ReturnValue : " + _returnRegion);
            return _returnRegion;
        }
        
        // 유저가 직접 리젼을 지정했는경우
        if (_targetRegion != 0)
        {
            for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
            {
                if (_localeRegionBasicList._itemList[i]._region == _targetRegion)
                {
                    _returnRegion = _targetRegion;
                    break;
                }
            }

            // A region that is in the table but has no matching IP entry is discarded, so the
            // auto-detection below runs instead.
            if (GetIpBasicByGroupCode(_returnRegion) == null)
            {
                _returnRegion = 0;
            }

        }

        // 유저지정 리젼정보가 유효하지 않음
        if (_returnRegion == 0)
        {
            if (string.IsNullOrEmpty(_localeStr))
            {
                GameUtil.Log("AppLocalData GetGroupCode _localeStr null");
            }
            else
            {
                for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
                {
                    if (_localeRegionBasicList._itemList[i].IsGlobalRegion() == false)
                        continue;

                    if (_localeRegionBasicList._itemList[i].IsUsableRegion() == false)
                        continue;

                    if (_localeRegionBasicList._itemList[i]._countries.Contains(_localeStr))
                    {
                        _returnRegion = _localeRegionBasicList._itemList[i]._region;
                        GameUtil.Log("AutoSelectRegion : " + _returnRegion);
                        break;
                    }
                }

                // Second tier: fall back to a global usable region that lists 'EN'.
                if (_returnRegion == 0)
                {
                    for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
                    {
                        if (_localeRegionBasicList._itemList[i].IsGlobalRegion() == false)
                            continue;

                        if (_localeRegionBasicList._itemList[i].IsUsableRegion() == false)
                            continue;

                        if (_localeRegionBasicList._itemList[i]._countries.Contains("EN"))
                        {
                            _returnRegion = _localeRegionBasicList._itemList[i]._region;
                            break;
                        }
                    }

                    if (_returnRegion == 0)
                    {
                        // 다 실패하면 그냥 하나 아무거나 넣는다.
                        for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
                        {
                            if (_localeRegionBasicList._itemList[i].IsGlobalRegion() == false)
                                continue;

                            if (_localeRegionBasicList._itemList[i].IsUsableRegion() == false)
                                continue;

                            _returnRegion = _localeRegionBasicList._itemList[i]._region;
                            break;
                        }
                    }
                }
            }
        }

        GameUtil.Log("AppLocaleData GetGroupCode ReturnValue : " + _returnRegion);
        return _returnRegion;
    }

    /// <summary>
    /// Replaces the loaded IP entries wholesale; loading first ensures the list object exists. The
    /// current entry and active region are not re-picked, so SetIPBasic must run again before the
    /// new entries take effect.
    /// </summary>
    static public void ChangeIpBasicList(List<LocaleIPBasic> _basicList)
    {
        LoadXML();
        _localeIPBasicList._itemList = _basicList;
    }

    /// <summary>
    /// Returns the first global usable region whose country list contains the nation code, or -1
    /// for an empty code or no match. Unlike GetGroupCode, there is no 'EN' or any-region fallback.
    /// </summary>
    static public int GetNewbieUserRegion(string _reg_nation)
    {
        if (string.IsNullOrEmpty(_reg_nation))
        {
            GameUtil.LogWarning("GetNewbieUserRegion Null Nation info");
            return -1;
        }

        for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
        {
            if (_localeRegionBasicList._itemList[i].IsGlobalRegion() == false)
                continue;

            if (_localeRegionBasicList._itemList[i].IsUsableRegion() == false)
                continue;

            if (_localeRegionBasicList._itemList[i]._countries.Contains(_reg_nation))
                return _localeRegionBasicList._itemList[i]._region;                
        }

        return -1;
    }

    /// <summary>
    /// An explicit user region always wins over the passed region, which is only compared and
    /// logged. The crash reporter is notified before the IP entry is looked up. If no entry has the
    /// chosen group code, the previous entry stays in place and only a failure log is written.
    /// </summary>
    static public void SetIPBasic(string _localeStr, int _selectRegion)
    {
        LoadXML();

        if (GetUserSelectRegion() != -1)
        {
            _selectTargetRegion = GetUserSelectRegion();
            if (_selectTargetRegion != _selectRegion)
            {
                Debug.Log("Not Match Region User : " + _selectTargetRegion + " pp : " + _selectRegion);
            }
        }
        else
        {
            _selectTargetRegion = GetGroupCode(_localeStr, _selectRegion);
        }

        if (CrashReporterManager.instance != null) // 값이 변경되어있음을 각각 매니저들에게 알린다.
            CrashReporterManager.instance.ChangeServiceServer();

        for (int i = 0, icount = _localeIPBasicList._itemList.Count; i < icount; i++)
        {
            if (_localeIPBasicList._itemList[i]._groupCode == _selectTargetRegion)
            {
                _localeIPBasic = _localeIPBasicList._itemList[i];
                break;
            }
        }

        if (_localeIPBasic != null)
            GameUtil.Log("On Set Complete IpAddress : " + _localeIPBasic._groupCode);
        else
            GameUtil.Log("Fail SetIPBasic _localeStr : " + _localeStr + "  _selectRegion : " + _selectTargetRegion);

    }

    /// <summary>
    /// Returns the first entry with the group code, or null if there is none; the IP table must
    /// already be loaded.
    /// </summary>
    static public LocaleIPBasic GetIpBasicByGroupCode(int _groupCode)
    {
        for (int i = 0, icount = _localeIPBasicList._itemList.Count; i < icount; i++)
        {
            if (_localeIPBasicList._itemList[i]._groupCode == _groupCode)
                return _localeIPBasicList._itemList[i];
        }

        return null;
    }
    
    static public string GetRequestURL()
    {
        if (_localeIPBasic == null)
        {
            GameUtil.Log("GetRequestURL() _localeIPBasic null ");
            return string.Empty;
        }
        return _localeIPBasic._requestURL;
    }
    
    static public string GetBundleURL()
    {
        if (_localeIPBasic == null)
        {
            GameUtil.Log("GetBundleURL() _localeIPBasic null ");
            return string.Empty;
        }
        return _localeIPBasic._bundleURL;
    }

    /// <summary>
    /// Returns the localized region name through the region's text code, or an empty string when
    /// the region is not in the table.
    /// </summary>
    static public string GetRegionString(int _region)
    {
        for (int i = 0, icount = _localeRegionBasicList._itemList.Count; i < icount; i++)
        {
            if (_localeRegionBasicList._itemList[i]._region == _region)
                return LocalTextData.GetLocalText(_localeRegionBasicList._itemList[i]._textCode);
        }

        GameUtil.Log("NotFound GetRegionString : " + _region);

        return string.Empty;
    }

    static public LocaleRegionBasicList GetLocaleGroupBasicList()
    {
        LoadXML();
        return _localeRegionBasicList;
    }

    /// <summary>
    /// Returns the nation code of the first locale entry for the language, or an empty string,
    /// which GetGroupCode treats as having no nation.
    /// </summary>
    static public string GetLanguegeTypeByBribevel(LanguegeType _languegeType)
    {
        LoadXML();
        for (int i = 0, icount = Data._itemList.Count; i < icount; i++)
        {
            if (Data._itemList[i]._languegeType == (int)_languegeType)
            {
                return Data._itemList[i]._nationCode;
            }
        }
     
        return string.Empty;
    }

    /// <summary>
    /// Returns the locale code for the language, falling back first to the default language's entry
    /// and then to the literal 'ko_KR'.
    /// </summary>
    static public string ConvertLanguegeTypeByBribevelLocale(LanguegeType _type)
    {
        LoadXML();
        for (int i = 0, icount = Data._itemList.Count; i < icount; i++)
        {
            if (Data._itemList[i]._languegeType == (int)_type)
            {
                return Data._itemList[i]._localeCode;                
            }
        }

        GameUtil.Log("NotFind LanguegeType : " + _type);

        for (int i = 0, icount = Data._itemList.Count; i < icount; i++)
        {
            if (Data._itemList[i]._languegeType == Data.GetDefaultLanguegeType())
            {
                return Data._itemList[i]._localeCode;                
            }
        }

        return "ko_KR";
    }

    /// <summary>
    /// Splits the input on '-' and, when that does not give exactly two parts, on '_'. A match
    /// needs at least two parts and an entry whose locale code equals the input exactly. For
    /// example, 'en-US' splits into 'en' and 'US' and matches only an entry stored as 'en-US', not
    /// 'en_US'. Anything else returns the default language type.
    /// </summary>
    static public LanguegeType ConvertBribevelLocaleByLanguegeType(string _locale)
    {
        LoadXML();

        int _languegeIndex = 0;
        int _countryIndex = 1;
        
        string[] _splitString = _locale.Split('-');
        if (_splitString.Length != 2)
            _splitString = _locale.Split('_');

        if (_splitString.Length > _countryIndex)
        {
            for (int i = 0, icount = Data._itemList.Count; i < icount; i++)
            {                
                // 국가 코드와 국가 단위로 대조하여 리턴값 찾기
                if(Data._itemList[i]._localeCode == _locale)
                    if (Data._itemList[i]._localeCode.Contains(_splitString[_countryIndex]))
                        if (Data._itemList[i]._localeCode.Contains(_splitString[_languegeIndex]))
                        {
                            return (LanguegeType)Data._itemList[i]._languegeType;
                        }                
            }

        }

        GameUtil.Log("NotFind LocaleType : " + _locale);
        return (LanguegeType)Data.GetDefaultLanguegeType();
    }

    /// <summary>
    /// A build type counts as runnable when its distribute URL is neither empty nor the marker
    /// 'none'.
    /// </summary>
    static public bool IsAbleExcute(BuildType _type)
    {
        string _URL = GetDistributeURLByType(_type);
        if (string.IsNullOrEmpty(_URL) == false && _URL != "none")
            return true;

        return false;
    }

    /// <summary>
    /// True only when the IP table's custom-IP flag is exactly 1.
    /// </summary>
    static public bool IsUseCustomIp()
    {
        LoadXML();
        return _localeIPBasicList._editorCustomIp == 1;
    }
}
