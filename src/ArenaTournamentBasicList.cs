/*
 * Defines the XML-bound tournament settings table and its per-round reward rows. After loading,
 * the owner must call SetItemList. For each row it looks up the title text and turns the flat
 * type, code and count fields into win and lose goods lists. Until then every title is empty and
 * every goods list is empty. The scalar settings start with initialiser values that stay in place
 * unless the loaded data sets them.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.Collections.Generic;

/// <summary>
/// One reward row, matched by _index against a win count in ArenaTournamentData; it holds up to two
/// win rewards and two lose rewards as flat type/code/count triples.
/// </summary>
public class ArenaTournamentRewardBasic
{
    public int _index;
    public int _rewardTitleTextCode;
    public int _winRewardType1;
    public int _winRewardCode1;
    public int _winRewardCount1;
    public int _winRewardType2;
    public int _winRewardCode2;
    public int _winRewardCount2;
    
    public int _loseRewardType1;
    public int _loseRewardCode1;
    public int _loseRewardCount1;
    public int _loseRewardType2;
    public int _loseRewardCode2;
    public int _loseRewardCount2;

    /// <summary>
    /// Set by SetLocalText from _rewardTitleTextCode; empty until then.
    /// </summary>
    public string _rewardTitleText = string.Empty;

    /// <summary>
    /// Private and built only by SetRewardGoodsList; callers reach these lists through the getters.
    /// </summary>
    private List<RandomGoodsBasic> _winRewardGoodsList = new List<RandomGoodsBasic>();
    private List<RandomGoodsBasic> _loseRewardGoodsList = new List<RandomGoodsBasic>();

    public void SetLocalText()
    {
        _rewardTitleText = LocalTextData.GetLocalText(_rewardTitleTextCode);
    }

    /// <summary>
    /// A reward type of 0 marks an unused slot and is skipped, so each list gets zero to two
    /// entries. The lists are not cleared first, so each call appends the rewards again.
    /// </summary>
    public void SetRewardGoodsList()
    {
        if( _winRewardType1 != 0)
        {
            RandomGoodsBasic rdg1 = new RandomGoodsBasic();            
            rdg1._type = _winRewardType1;
            rdg1._code = _winRewardCode1;
            rdg1._count = _winRewardCount1;

            _winRewardGoodsList.Add(rdg1);
        }

        if (_winRewardType2 != 0)
        {
            RandomGoodsBasic rdg2 = new RandomGoodsBasic();            
            rdg2._type = _winRewardType2;
            rdg2._code = _winRewardCode2;
            rdg2._count = _winRewardCount2;

            _winRewardGoodsList.Add(rdg2);
        }


        if (_loseRewardType1 != 0)
        {
            RandomGoodsBasic rdg1 = new RandomGoodsBasic();            
            rdg1._type = _loseRewardType1;
            rdg1._code = _loseRewardCode1;
            rdg1._count = _loseRewardCount1;

            _loseRewardGoodsList.Add(rdg1);
        }

        if (_loseRewardType2 != 0)
        {
            RandomGoodsBasic rdg2 = new RandomGoodsBasic();            
            rdg2._type = _loseRewardType2;
            rdg2._code = _loseRewardCode2;
            rdg2._count = _loseRewardCount2;

            _loseRewardGoodsList.Add(rdg2);
        }
    }

    /// <summary>
    /// Returns the live list, not a copy.
    /// </summary>
    public List<RandomGoodsBasic> GetWinRandomGoodsList()
    {
        return _winRewardGoodsList;
    }

    public List<RandomGoodsBasic> GetLoseRewardGoodsList()
    {
        return _loseRewardGoodsList;
    }
}

public class ArenaTournamentBasicList
{
    public int _alarmRepeatSecond = 5;
    public int _battleMapIndex;
    public int _battleReadySecond;  
    public int _battleReadyEnemyCheckSeconds = 10;  
    public int _firstAlramSecond;
    public int _entryStoryCode;
    public int _crowdStoryCode;
    public int _matchInfoRefreshCoolTime = 15;
    /// <summary>
    /// ArenaTournamentData treats a win count equal to this value as the champion, and the reward
    /// row whose _index is one less as the final.
    /// </summary>
    public int _maxWinCount = 8;
    public int _maxObserverCount = 8;

    public string _arenaEntryImagePath = "LobbyBannerGUI1*battle_banner6";
    public string _tournamentEntryImagePath = "LobbyGUI3*worldboss_banner1";
    public string _observerBattleResultImagePath = "LobbyBannerGUI1*battle_banner7";
    public string _observerBattleResultAnimPrefab = "npc54_6";

    [XmlElement(Type = typeof(ArenaTournamentRewardBasic))]
    public List<ArenaTournamentRewardBasic> _itemList;

    /// <summary>
    /// Must run after deserialisation and before titles or goods lists are read;
    /// ArenaTournamentData.LoadXml calls it once per fresh load.
    /// </summary>
    public void SetItemList()
    {
        for (int i = 0, iMax = _itemList.Count; i < iMax; i++)
        {
            _itemList[i].SetLocalText();
            _itemList[i].SetRewardGoodsList();
        }
    }
}
