using UnityEngine;
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

public class NewStarDuelTierBasic
{
    public int _index;
    public int _tierRank;
    public int _tierRating;
    public int _rewardHonorValue;
    public int _resultRandomBoxCode;

    public int _tierNameCode;
    public string _tierName;
    public string _tierIconPath;
    public string _tierEffectPrefabs;

    public int _rewardType1;
    public int _rewardCode1;
    public int _rewardCount1;

    public int _rewardType2;
    public int _rewardCode2;
    public int _rewardCount2;

    public int _rewardType3;
    public int _rewardCode3;
    public int _rewardCount3;

    public int _rewardType4;
    public int _rewardCode4;
    public int _rewardCount4;

    //주간 보상 표시를 위한 아이템 리스트
    public List<RandomGoodsBasic> _weekGoodsList = new List<RandomGoodsBasic>();
    //전투 보상 표시를 위한 아이템 리스트
    public List<RandomGoodsBasic> _battleGoodsList = new List<RandomGoodsBasic>();

    public NewStarDuelTierBasic()
    { }
    
    /// <summary>
    /// Builds the display lists from the four weekly reward slots and the battle box and honor
    /// values; a zero type or value skips that entry. It appends without clearing, so it must run
    /// once per load.
    /// </summary>
    public void SetRewardGoodsList()
    {
        if (_rewardType1 != 0)
        {
            RandomGoodsBasic goods = new RandomGoodsBasic();
            goods._type = _rewardType1;
            goods._code = _rewardCode1;
            goods._count = _rewardCount1;
            _weekGoodsList.Add(goods);
        }

        if (_rewardType2 != 0)
        {
            RandomGoodsBasic goods = new RandomGoodsBasic();
            goods._type = _rewardType2;
            goods._code = _rewardCode2;
            goods._count = _rewardCount2;
            _weekGoodsList.Add(goods);
        }

        if (_rewardType3 != 0)
        {
            RandomGoodsBasic goods = new RandomGoodsBasic();
            goods._type = _rewardType3;
            goods._code = _rewardCode3;
            goods._count = _rewardCount3;
            _weekGoodsList.Add(goods);
        }

        if (_rewardType4 != 0)
        {
            RandomGoodsBasic goods = new RandomGoodsBasic();
            goods._type = _rewardType4;
            goods._code = _rewardCode4;
            goods._count = _rewardCount4;
            _weekGoodsList.Add(goods);
        }


        if (_resultRandomBoxCode != 0)
        {
            RandomGoodsBasic goods = new RandomGoodsBasic();
            goods._code = _resultRandomBoxCode;
            goods._count = 1;
            // The battle box is always shown with a count of 1, and the honor entry uses code 0
            // because only its count matters.
            goods._type = (int)RandomGoodType.BOX;
            _battleGoodsList.Add(goods);
        }

        if (_rewardHonorValue != 0)
        {
            RandomGoodsBasic goods = new RandomGoodsBasic();
            goods._type = (int)RandomGoodType.DUEL_POINT;
            goods._count = _rewardHonorValue;
            goods._code = 0;
            _battleGoodsList.Add(goods);
        }
    }

    /// <summary>
    /// 주간 보상 목록 가져 오기
    /// </summary>
    /// <returns></returns>
    public List<RandomGoodsBasic> GetWeekRandomGoodsList()
    {
        return _weekGoodsList;
    }

    /// <summary>
    /// 전투 보상 보너스 randombox, 명예 보상 목록 가져 오기
    /// </summary>
    /// <returns></returns>
    public List<RandomGoodsBasic> GetBattleRewardGoodsList()
    {
        return _battleGoodsList;
    }
}

public class NewStarDuelBattleTierBasicList
{
    [XmlElement(Type = typeof(NewStarDuelTierBasic))]
    public List<NewStarDuelTierBasic> _itemList;

    public NewStarDuelBattleTierBasicList()
    {
    }

    public void SetLocalText()
    {
        for (int i = 0, max = _itemList.Count; i < max; i++)
        {
            _itemList[i]._tierName = LocalTextData.GetLocalText(_itemList[i]._tierNameCode);
        }
    }
}

public class NewStarDuelBattleModeData
{
    public int _openNewStarDuelMode = 1;    
    public int _briefingNpcTalkCode;

    public int _newStarDuelSwordReduceMin;          // 신성 결투 Sword Min값
    public int _maxNewStarDuelSword;                // 신성 결투 Sword Max값

    public int _newStarDuelSwordPoint;              // 신성 결투 점수 획득 값
      
    public int _newStarDuelBattleMapIndex;          //신성 결투에 사용하는 맵 인덱스

    public int _winElok;                            //승리시 획득 Elok값
    public int _loseElok;                           //패배시 획득 Elok값    
    public int _newStarDuelPlayLimitCampaignStage;  //신성 결투가 충족될 인연오름 진행 최소 단계     
    
    /// <summary>
    /// The initializers 4, 4 and 6 apply only when the XML omits these elements.
    /// </summary>
    public int _charLimitGroupCode = 4;                //신성 결투 3성 제한 값    
    public int _charLimitCountGroupCode = 4;           //신성 결투 덱 구성 제한 카운트 값
    public int _charLimitCountGroupCodeMaxUse = 6;     //신성 결투 덱 구성 제한 카운트 초과 시 사용하는 제한 값

    public int _eloStartRating;                    //신성 결투 Elo 시작값

    public int _matchingRatingRange;            //신성 결투 매치 Elok값
    public int _uiMoveHonorShop = 1;
    public int _replayLimitTime;                //다시하기 제한 시간

    public int _battleMemberCount;

    public int _dummyTitleTextCode;             //신성 결투에서 사용할 더미 이름 텍스트 코드
    public int _dummyInfoTextCode;              //신성 결투에서 사용할 더미 업적 텍스트 코드
    public string _dummyTitleText;              //신성 결투에서 사용할 더미 이름 텍스트
    public string _dummyInfoText;               //신성 결투에서 사용할 더미 업적 텍스트
   
    public NewStarDuelBattleModeData()
    {
    }

    public void SetLocalText()
    {
        _dummyTitleText = LocalTextData.GetLocalText(_dummyTitleTextCode);
        _dummyInfoText = LocalTextData.GetLocalText(_dummyInfoTextCode);
    }
}

public static class NewStarDuelData
{
    static NewStarDuelBattleModeData _duelModeData;
    static NewStarDuelBattleTierBasicList _tierBasicList;

    public static void ReGameInit()
    {
        _duelModeData = null;
        _tierBasicList = null;
    }

    public static NewStarDuelBattleModeData GetData()
    {
        LoadXML();

        return _duelModeData;
    }

    public static List<NewStarDuelTierBasic> GetTierBasicList()
    {
        LoadXML();

        if(_tierBasicList != null)
        {
            return _tierBasicList._itemList;
        }

        GameUtil.LogWarning("NewStarDuelData - GetTierBasicList() TierBasicList is null");
        return null;
    }

    /// <summary>
    /// 전달받은 예정 순위와 Rating에 해당하는 Basic 반환
    /// </summary>
    /// <param name="_rank">아직 정해지지 않은 순위는 0</param>
    /// <param name="_rating"></param>
    /// <returns></returns>
    public static NewStarDuelTierBasic GetTierBasic(int _rank, int _rating)
    {
        LoadXML();

        int maxCount = _tierBasicList._itemList.Count;

        for (int i = 0; i < maxCount; i++)
        {
            int rank = _tierBasicList._itemList[i]._tierRank;

            //받아온 순위와 Xml 순위 비교, 순위는 순서로 되어 있음
            if (rank != 0 && _rank > rank)
                continue;

            // 받아온 Rating과 Xml Rating 비교
            if (_rating < _tierBasicList._itemList[i]._tierRating)
                continue;
          
            // 예외처리 : rank 0인 경우 위에 continue 처리되지만 마지막 인덱스의 rank가 0 이면 index가 0인 basic을 반환 받게 된다.
            if(_rank == 0 && _rank != rank)
                continue;

            return _tierBasicList._itemList[i];
        }

        GameUtil.Log("Exception Xml Return LastBasic");
        if (_tierBasicList._itemList.Count != 0)
            return _tierBasicList._itemList[maxCount - 1];
        else
            GameUtil.Log("Error _duelBattleTierBasicList._itemList.Count " + _tierBasicList._itemList.Count);

        return null;
    }

    public static NewStarDuelTierBasic GetTierBasicByIndex(int _index)
    {
        LoadXML();

        if(_tierBasicList != null)
        {
            int iCount = _tierBasicList._itemList.Count;
            for (int i = 0; i < iCount; i++)
            {
                if (_tierBasicList._itemList[i]._index != _index)
                    continue;

                return _tierBasicList._itemList[i];
            }

            GameUtil.Log("NewStarDuelData GetTierBasicByIndex Not Found Index : " + _index);
            return null;
        }

        GameUtil.Log("NewStarDuelData GetTierBasicByIndex _tierBasicList is null");
        return null;
    }

    /// <summary>
    /// Mode data and the tier list load separately. Each tier's reward lists are built only on the
    /// first load, which keeps SetRewardGoodsList from adding duplicates.
    /// </summary>
    static void LoadXML()
    {
        if (_duelModeData == null)
        {
            _duelModeData = XmlManager.LoadXML("NewStarDuelBattleModeData", typeof(NewStarDuelBattleModeData)) as NewStarDuelBattleModeData;
            _duelModeData.SetLocalText();
        }
        if (_tierBasicList == null)
        {
            _tierBasicList = XmlManager.LoadXML("NewStarDuelBattleTierBasicList", typeof(NewStarDuelBattleTierBasicList)) as NewStarDuelBattleTierBasicList;
            _tierBasicList.SetLocalText();
            for (int i = 0, max = _tierBasicList._itemList.Count; i < max; i++)
            {
                _tierBasicList._itemList[i].SetRewardGoodsList();
            }
        }
    }
}
