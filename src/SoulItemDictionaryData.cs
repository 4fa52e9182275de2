/*
 * Static, lazily loaded store for the soul item dictionary and its title list. LoadXML loads the
 * XML, filters and links entries through SetBasic, and picks the title for the lobby button; the
 * getters below each call it first. Title searches go through _titleList in order and stop at the
 * first title that some dictionary entry uses.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SoulItemDictionaryData
{
    private static SoulItemDictionaryBasicList _soulItemBasicList;
    private static NewTitleDictionaryBasic _lobbyNewTitleDictionaryBasic;

    public static void ReGameInit()
    {
        _soulItemBasicList = null;
    }

    private static void LoadXML()
    {
        if (_soulItemBasicList == null)
        {
            _soulItemBasicList = XmlManager.LoadXML("SoulItemDictionaryBasicList", typeof(SoulItemDictionaryBasicList)) as SoulItemDictionaryBasicList;
            _soulItemBasicList.SetBasic();

            SoulItemDictionaryBasic dictionarybasic = null;
            // The lobby title is the first title, in list order, carried by at least one entry
            // left after region filtering.
            for (int i = 0, iMax = _soulItemBasicList._titleList.Count; i < iMax; i++)
            {
                dictionarybasic = _soulItemBasicList._itemList.Find(x => x._titleCode == _soulItemBasicList._titleList[i]._titleCode);
                if (dictionarybasic != null)
                {
                    _lobbyNewTitleDictionaryBasic = _soulItemBasicList._titleList.Find(x => x._titleCode == dictionarybasic._titleCode);
                    break;
                }
            }
        }
    }

    public static List<SoulItemDictionaryBasic> GetSoulItemDictionaryList()
    {
        LoadXML();
        return _soulItemBasicList._itemList;
    }

    public static SoulItemDictionaryBasic GetCharDictionaryByFilterType(int _filterType)
    {
        LoadXML();
        // Returns the first entry with the filter type in list order, or null.
        for (int i = 0, iMax = _soulItemBasicList._itemList.Count; i < iMax; i++)
        {
            if (_soulItemBasicList._itemList[i]._filterType == _filterType)
            {
                return _soulItemBasicList._itemList[i];
            }
        }
        return null;
    }

    public static List<NewTitleDictionaryBasic> GetNewSoulItemDictionaryList()
    {
        LoadXML();
        return _soulItemBasicList._titleList;
    }

    public static NewTitleDictionaryBasic GetNewTitleDictionayBasic(int _tabNumber)
    {
        LoadXML();
        SoulItemDictionaryBasic dictionarybasic = null;
        for (int i = 0, iMax = _soulItemBasicList._titleList.Count; i < iMax; i++)
        {
            // Works like the lobby search, but counts only entries whose filter type equals the
            // tab number; null when no title has such an entry.
            dictionarybasic = _soulItemBasicList._itemList.Find(x => x._titleCode == _soulItemBasicList._titleList[i]._titleCode && x._filterType == _tabNumber);
            if (dictionarybasic != null)
                return _soulItemBasicList._titleList.Find(x => x._titleCode == dictionarybasic._titleCode);
        }

        return null;
    }

    public static NewTitleDictionaryBasic GetDicinaryItemNewSoulItemLabel(SoulItemDictionaryBasic _dicBasic)
    {
        LoadXML();
        // Gives the first title with the entry's title code, or null if there is none.
        return _soulItemBasicList._titleList.Find(x => x._titleCode == _dicBasic._titleCode);
    }

    public static NewTitleDictionaryBasic GetLobbyDictinaryButton()
    {
        LoadXML();
        return _lobbyNewTitleDictionaryBasic;
    }
}
