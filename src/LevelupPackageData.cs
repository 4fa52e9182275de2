/*
 * Loads two level-up package tables on demand and resolves their item name codes into localized
 * text. LevelupPackageData keeps each table in a static field. Every public getter first calls
 * LoadXML, which loads any table that is still null and then runs SetLocalText over its entries,
 * so names are filled in before callers see them. ReGameInit nulls both fields, which forces a
 * fresh load and text lookup on the next getter call. LevelupGridItemBasic is a separate flat
 * record that carries one reward together with its button type and state.
 */
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

public class LevelupPackageBasic
{
    public int _index;
    public int _requireUserLevel;
    public int _freeItemType;
    public int _freeItemCode;
    public int _freeItemCount;
    public int _freeItemNameStringCode;
    public string _freeItemNameString = string.Empty;
    public int _cashItemType;
    public int _cashItemCode;
    public int _cashItemCount;
    public int _cashItemNameStringCode;
    public string _cashItemNameString = string.Empty;
    
    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public void SetLocalText()
    {
        // A code of zero means no name, so the empty default is kept instead of calling the text
        // lookup, which returns a placeholder for codes it cannot find.
        if (_freeItemNameStringCode != 0)
        {
            _freeItemNameString = LocalTextData.GetLocalText(_freeItemNameStringCode);
        }

        if (_cashItemNameStringCode != 0)
        {
            _cashItemNameString = LocalTextData.GetLocalText(_cashItemNameStringCode);
        }
    }
}

public class LevelupGridItemBasic
{
    /// <summary>
    /// Copies each argument into its matching field; _rewardViewCount is not set here and stays 0.
    /// </summary>
    public LevelupGridItemBasic(int _idx, LevelupPackageRewardButtonType _btnType, LevelupPackageRewardButtonState _btnState, 
                                 int _level, int _type, int _code, int _count, string _itemName)
    {
        _index = _idx;
        _buttonType = _btnType;
        _buttonState = _btnState;
        _requireLevel = _level;
        _rewardType = _type;
        _rewardCode = _code;
        _rewardCount = _count;
        _rewardItemName = _itemName;
    }

    public int _index;

    public int _requireLevel;
    
    public int _rewardType;
    public int _rewardCode;
    public int _rewardCount;
    public string _rewardItemName;
    public int _rewardViewCount;

    public LevelupPackageRewardButtonType _buttonType;
    public LevelupPackageRewardButtonState _buttonState;
}

public class LevelupPackageBasicList
{
    [XmlElement(typeof(LevelupPackageBasic))]
    public List<LevelupPackageBasic> _itemList;

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public void SetLocalText()
    {
        // Fills in the names for each entry, in list order.
        for (int i = 0, iend = _itemList.Count; i < iend; ++i)
        {
            _itemList[i].SetLocalText();
        }
    }
}

public static class LevelupPackageData
{
    /// <summary>
    /// Null means the table is not loaded yet; LoadXML fills it from the first package table.
    /// </summary>
    static LevelupPackageBasicList _firstLevelupPackageBasicList = null;
    static LevelupPackageBasicList _secondLevelupPackageBasicList = null;
    
    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public static void ReGameInit()
    {
        // Clearing both fields makes the next getter reload both tables and redo the text lookup.
        _firstLevelupPackageBasicList = null;
        _secondLevelupPackageBasicList = null;
    }

    /// <summary>
    /// Returns the cached list itself, not a copy, so every caller shares the loaded entries.
    /// FPT_LEVELUP1 selects the first table and FPT_LEVELUP2 the second. Any other type, or a table
    /// still null after loading, is logged and yields null.
    /// </summary>
    public static List<LevelupPackageBasic> GetBasicList(FestivalPackageType _type)
    {
        LoadXML();

        if (_type == FestivalPackageType.FPT_LEVELUP1)
        {
            if (_firstLevelupPackageBasicList != null)
                return _firstLevelupPackageBasicList._itemList;
            else
                GameUtil.Log("LevelupPackageData - GetBasicList() _firstLevelupPackageBasicList is null");
        }
        else if (_type == FestivalPackageType.FPT_LEVELUP2)
        {
            if (_secondLevelupPackageBasicList != null)
                return _secondLevelupPackageBasicList._itemList;
            else
                GameUtil.Log("LevelupPackageData - GetBasicList() _secondLevelupPackageBasicList is null");
        }
        else
        {
            GameUtil.Log("LevelupPackageData - GetBasicList() Invaild PackageIndex");
        }

        return null;
    }

    /// <summary>
    /// Uses the same selection as GetBasicList but returns the entry count. It gives 0 for any
    /// other package type or a null table, and logs nothing.
    /// </summary>
    public static int GetLevelUpPackageCount(FestivalPackageType _type)
    {
        LoadXML();

        if (_type == FestivalPackageType.FPT_LEVELUP1)
        {
            if (_firstLevelupPackageBasicList != null)
                return _firstLevelupPackageBasicList._itemList.Count;
        }
        else if (_type == FestivalPackageType.FPT_LEVELUP2)
        {
            if (_secondLevelupPackageBasicList != null)
                return _secondLevelupPackageBasicList._itemList.Count;
        }

        return 0;
    }

    //---------------------------------------------------------------------------------------//
    // Private Functions
    //---------------------------------------------------------------------------------------//
    static void LoadXML()
    {
        // Each table is checked on its own, so only the tables that are still null get loaded.
        if (_firstLevelupPackageBasicList == null)
        {
            // The as cast yields null if the loader returns a different type.
            _firstLevelupPackageBasicList = XmlManager.LoadXML("LevelupPackageBasicList1", typeof(LevelupPackageBasicList)) as LevelupPackageBasicList;
            // Runs only on a fresh load, so names are looked up once per load; this needs the cast
            // above to have produced a list object.
            _firstLevelupPackageBasicList.SetLocalText();
        }

        if (_secondLevelupPackageBasicList == null)
        {
            _secondLevelupPackageBasicList = XmlManager.LoadXML("LevelupPackageBasicList2", typeof(LevelupPackageBasicList)) as LevelupPackageBasicList;
            _secondLevelupPackageBasicList.SetLocalText();
        }
    }
}
