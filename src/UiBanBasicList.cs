/*
 * Holds per-feature campaign-stage limit values from the "UiBanBasicList" XML and caches them in a
 * static field. The list is read on the first GetUiBanBaicList call and kept until ReGameInit
 * clears it.
 */
using System.Collections.Generic;

using System.Xml.Serialization;

public class UiBanBasicList
{
    public int _guildCreateLimitCampaignStage;
    public int _gameSettingLimitCampaignStage;
    public int _shopLimitCampaignStage;
    public int _charInvenLimitCampaignStage;
    public int _pvpLimitCampaignStage;
    public int _challengeLimitCampaignStage;
    public int _userEventLimitCampaignStage;
    public int _hotDealLimitCampaignStage;

    [XmlElement(Type = typeof(UiBanBasic))]
    public List<UiBanBasic> _itemList = null;
}

public static class UIBanData
{
    private static UiBanBasicList _uiBanBasicList = null;

    public static void ReGameInit()
    {
        _uiBanBasicList = null;
    }

    static void LoadXML()
    {
        // A failed load or cast leaves the field null, so the next call tries to load again.
        if (_uiBanBasicList == null)
            _uiBanBasicList = XmlManager.LoadXML("UiBanBasicList", typeof(UiBanBasicList)) as UiBanBasicList;        
    }


    public static UiBanBasicList GetUiBanBaicList()
    {
        LoadXML();
        return _uiBanBasicList;
    }
}
