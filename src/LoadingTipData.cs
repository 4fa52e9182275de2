/*
 * Picks loading-screen content at random from data tables: a tip filtered by mode and campaign
 * stage, a lobby loading entry with its NPC script text, and a first-entry loading path. The tip
 * and lobby tables are cached in static fields that LoadXML fills. The lobby entries get their
 * script text from StoryData right after loading. The first-entry table is loaded anew on every
 * call and is not cached. ReGameInit clears both cached tables.
 */
using System.Collections.Generic;

using System.Xml;
using System.Xml.Serialization;

public class LoadingTipBasic
{
    public int _modeType;
    public int _loadCampaignMin;
    public int _loadCampaignMax;
    public int _helpCode;
    public string _prefabs;
}

public class LoadingTipBasicList
{
    [XmlElement(typeof(LoadingTipBasic))]
    public List<LoadingTipBasic> _itemList;
}

public class LobbyLoadingBasic
{
    public int _charCode;
    public int _npcScriptCode;
    public string _npcScripte;
    /// <summary>
    /// Stays "none" when the loaded data gives no value for it.
    /// </summary>
    public string _npcPrefabs = "none";
}

public class LobbyLoadingBasicList
{
    [XmlElement(typeof(LobbyLoadingBasic))]
    public List<LobbyLoadingBasic> _itemList;

    public void SetNpcScripte()
    {
        for(int i = 0, iend = _itemList.Count; i < iend; ++i)
        {
            // Replaces each entry's script text with the story text looked up by its script code.
            _itemList[i]._npcScripte = StoryData.GetStroyDataListText(_itemList[i]._npcScriptCode);
        }
    }
}

public class FirstEntryLoadingBasic
{
    public string _path;
}

public class FirstEntryLoadingBasicList
{
    [XmlElement(typeof(FirstEntryLoadingBasic))]
    public List<FirstEntryLoadingBasic> _itemList;
}

public static class LoadingTipData
{
    static LoadingTipBasicList _loadingTipBasicList = null;
    static LobbyLoadingBasicList _lobbyLoadingBasicList = null;

    //---------------------------------------------------------------------------------------//
    // Public Functions
    //---------------------------------------------------------------------------------------//
    public static void ReGameInit()
    {
        _loadingTipBasicList = null;
        _lobbyLoadingBasicList = null;
    }

    //---------------------------------------------------------------------------------------//
    // Private Functions
    //---------------------------------------------------------------------------------------//
    static void LoadXML()
    {
        // Each table loads lazily and on its own; a field nulled by ReGameInit triggers a reload
        // here.
        if (_loadingTipBasicList == null)
        {
            _loadingTipBasicList = XmlManager.LoadXML("LoadingTipBasicList", typeof(LoadingTipBasicList)) as LoadingTipBasicList;
        }

        if (_lobbyLoadingBasicList == null)
        {
            _lobbyLoadingBasicList = XmlManager.LoadXML("LobbyLoadingBasicList", typeof(LobbyLoadingBasicList)) as LobbyLoadingBasicList;
            // Script text is resolved once per load, before any caller reads the entries.
            _lobbyLoadingBasicList.SetNpcScripte();
        }
    }

    public static LoadingTipBasic GetTipMent(int _modeType, int _campaignStageNum)
    {
        // Mode 27 is treated as mode 21 before filtering, so both modes draw from the same tips.
        if (_modeType == 27)
        {
            _modeType = 21;
        }

        LoadXML();

        List<LoadingTipBasic> loadingBasicList = new List<LoadingTipBasic>();

        for (int i = 0; i < _loadingTipBasicList._itemList.Count; ++i)
        {
            // A tip with mode type 0 matches every mode; any other tip needs an exact mode match.
            if (_loadingTipBasicList._itemList[i]._modeType != 0 && _loadingTipBasicList._itemList[i]._modeType != _modeType)
                continue;

            // Both bounds are inclusive: a tip with min 3 and max 5 is shown for stages 3, 4 and
            // 5.
            if( _campaignStageNum >= _loadingTipBasicList._itemList[i]._loadCampaignMin && _campaignStageNum <= _loadingTipBasicList._itemList[i]._loadCampaignMax )
		    {
			    loadingBasicList.Add( _loadingTipBasicList._itemList[i] );
		    }
        }

        // With no candidates, an index of 0 fails the check below and the method returns null.
        int randomIndex = GameUtil.GetRandomRange(0, loadingBasicList.Count);
        
        if (randomIndex < loadingBasicList.Count)
        {
            return loadingBasicList[randomIndex];
        }

        return null;
    }

    public static LobbyLoadingBasic GetLoadingImageBasicRandom()
    {
        LoadXML();

        // Logs and returns null on an empty lobby table instead of drawing an index.
        if(_lobbyLoadingBasicList._itemList.Count == 0)
        {
            GameUtil.Log("LoadingTipData < LobbyLoadingBasic Count = 0");
            return null;
        }

        int randomIndex = GameUtil.GetRandomRange(0, _lobbyLoadingBasicList._itemList.Count);
        return _lobbyLoadingBasicList._itemList[randomIndex];
    }

    public static string GetRandomFirstEntryLoadingPathName()
    {
        // Reads the table on every call with no caching, and expects the loader to return this
        // type with a list filled in.
        FirstEntryLoadingBasicList firstEntryLoadingBasicList = XmlManager.LoadXML("FirstEntryLoadingBasicList", typeof(FirstEntryLoadingBasicList)) as FirstEntryLoadingBasicList;
        
        if(firstEntryLoadingBasicList._itemList.Count == 0)
        {
            GameUtil.Log("LoadingTipData GetFirstEntryLoadingPrefabsName FirstEntryLoadingBasicList count = 0");
        }
        else
        {
            int randomIndex = GameUtil.GetRandomRange(0, firstEntryLoadingBasicList._itemList.Count);
            
            UnityEngine.Debug.Log(randomIndex);
            UnityEngine.Debug.Log(firstEntryLoadingBasicList._itemList[randomIndex]._path);
            // Returns the chosen path; an empty table falls through to string.Empty after the log.
            return firstEntryLoadingBasicList._itemList[randomIndex]._path;
        }

        return string.Empty;
    }
}
