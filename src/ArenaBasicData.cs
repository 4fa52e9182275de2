/*
 * Data classes for arena settings, tiers, modes and emoticons, read from XML by the serializer;
 * field initializers act as defaults for elements the XML omits. Text codes become display strings
 * only when SetLocalTextCode or SetTierName is called, so the string fields stay empty or null
 * until then. ArenaBattleInfoBasic also computes the Elo rating change for a match, and
 * ArenaEmoticonBasicList looks up emoticons by a one-based index.
 */
using System.Xml.Serialization;
using System.Collections.Generic;
using UnityEngine;

public class ArenaBattleInfoBasic
{
    public int _modeOpen = 0;
    public int _npcNameCode = 0;

    public int _registerBeforeNpcHelpTextCode = 0;
    public int _registerAfterNpcHelpTextCode = 0;
    
    public int _toolTipTextCode = 0;

    public int _winPoint = 0;
    public int _losePoint = 0;
    public int _minPointLimit = 0;
    public int _matchingNoLimitRating = 0;    
    public int _arenaPlayLimitCampaignStage = 0;
    public int _eloStartRating = 0;
    public int _maxRankCount = 0;
    public int _arenaEnergyPoint = 0; // AI battle entry cost in arena swords

    // 추가 사항
    public string _npcPrefab = "none";
    public int _storyCode = 9070; // 해당 아레나 스토리가 없으면 기본값으로 세팅한다
    public int _minRegisterCharCount = 9;
    public int _maxRegisterCharCount = 15;
    public int _matchingRatingRange = 50;
    public int _matchingRatingIncrease = 50;
    
    public int _matchingTryCount = 7;
    public int _friendlyMatchWaitLimitSeconds = 60;
    public int _friendlyMatchInviteSeconds = 10;
    
    public string _npcName = string.Empty;
    public string _registerBeforeNpcHelpText = string.Empty;
    public string _registerAfterNpcHelpText = string.Empty;
    public string _toolTipText = string.Empty;

    /// <summary>
    /// Fills the four display strings from their text codes; until this runs, the strings keep
    /// their empty defaults.
    /// </summary>
    public void SetLocalTextCode()
    {
        _npcName = LocalTextData.GetLocalText(_npcNameCode);
        _registerBeforeNpcHelpText = LocalTextData.GetLocalText(_registerBeforeNpcHelpTextCode);
        _registerAfterNpcHelpText = LocalTextData.GetLocalText(_registerAfterNpcHelpTextCode);
        _toolTipText = LocalTextData.GetLocalText(_toolTipTextCode);
    }    

    public int GetArenaLimitCampaignStage()
    {
        return _arenaPlayLimitCampaignStage;
    }

    /// <summary>
    /// Elo update: the winner's expected score is 1 / (10^((loseR - winR) / 400) + 1), and the
    /// result is k times one minus that, truncated toward zero. Equal ratings of 1000 with k 32
    /// give 0.5 * 32 = 16. A winner at 1000 beating a player at 1400 gives (1 - 1/11) * 32 = 29.09,
    /// which truncates to 29.
    /// </summary>
    public int GetIncreaseRating(int _winR, int _loseR, int _elok)
    {
        float _base = 1; // 하드코드
        float _baseRatingDiff = 400; // 하드코드
        float _diff = _loseR - _winR;
        float _elop = _diff / _baseRatingDiff;

        float _baseElo = 10; // 하드코드
        int _resultDamp = (int)((_base - _base / (Mathf.Pow(_baseElo, _elop) + _base)) * _elok);

        return _resultDamp;
    }
}

public class ArenaBattleTierBasic
{
    public int _index = 0;
    public int _tierRank = 0;
    public int _tierRating = 0;
    public int _tierNameCode = 0;
    public string _tierIcon = null;
    public int _resultDailyGold = 0;
    public int _resultDailyHonor = 0;
    public int _resultDailyJewelry = 0;
    
    public string _tierName = null;

    // 아레나 주간 및 연관된 아이템 리스트
    public List<RandomGoodsBasic> _weekGoodsList = new List<RandomGoodsBasic>();
    public List<RandomGoodsBasic> _battleGoodsList = new List<RandomGoodsBasic>();
    public List<RandomGoodsBasic> _dailyBattleGoodsList = new List<RandomGoodsBasic>();

    /// <summary>
    /// Resolves the tier name from its text code; until this runs, _tierName stays null.
    /// </summary>
    public void SetTierName()
    {
        _tierName = LocalTextData.GetLocalText(_tierNameCode);
    }

    public List<RandomGoodsBasic> GetWeekRandomGoodsList()
    {
        return _weekGoodsList;
    }
}

public class ArenaBattleTierBasicList
{
    [XmlElement(typeof(ArenaBattleTierBasic))]
    public List<ArenaBattleTierBasic> _itemList = null;

    /// <summary>
    /// Defaults to 2 when the XML has no such element.
    /// </summary>
    public int _resultDailyRewardCount = 2;
}

// 아레나 모드 
public class ArenaBattleModeBasic
{
    public int _possibleCount = 0; // 입장 가능 횟수 0 : 무제한
}

public class ArenaBattleModeBasicList
{
    public int _battleMemberCount = 0;

    public int _turnMilliSecond = 0;
    public int _arenaBattleMapIndex = 0; // bg
    public int _formationType = 0; // 포메이션
    public int _turnAlertSecond = 0; // 알림 초
    public int _autoStateChangeMilliSecond = 5000; // UI가 특정 상태에서 멈출 수 있게할 안전장치

    [XmlElement(typeof(ArenaBattleModeBasic))]
    public List<ArenaBattleModeBasic> _itemList = null;
}

public class ArenaEmoticonBasic
{
    public int _index = 0;
    public string _prefabName = null;
}

public class ArenaEmoticonBasicList
{
    [XmlElement(typeof(ArenaEmoticonBasic))]
    public List<ArenaEmoticonBasic> _itemList = null;
    
    public int _emoticonUseCoolTime = 3; // 서버 응답만 기다리지 말고, 코드상 강제 쿨타임 들어가도록

    // 코드 인덱스 0 : 미사용
    
    public ArenaEmoticonBasic GetEmoticonBasic(int _index)
    {
        // The index is one-based because 0 means unused: index 1 returns the first element and
        // index Count returns the last. An index of 0, a negative index or one past Count logs a
        // warning and returns null.
        if (_index <= 0 || _index > _itemList.Count)
        {
            GameUtil.LogWarning("Out of Range Index : " + _index);
            return null;
        }

        return _itemList[_index - 1];
    }

    public int GetEmoticonCoolTime()
    {
        return _emoticonUseCoolTime;
    }
}
