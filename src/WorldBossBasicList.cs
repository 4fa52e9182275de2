/*
 * Describes world-boss data read from XML: boss types, bosses, group and point rewards, and
 * point-refresh reward rows. Each list class keeps its rows in _itemList, and the SetLocalText
 * methods turn stored text codes into strings, so the text fields are usable only after those
 * calls. WorldBossBasicList finds a boss by code, and WorldBossPointRefreshBasicList copies its
 * own boss code onto each row. Each refresh row turns its three reward slots into a cached
 * RandomGoodsBasic list.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class WorldBossTypeBasic
{
    public int _bossProgressHelpTextCode;
    public string _bossProgressHelpText;
    public int _bossTypeTextCode;
    public string _bossTypeText;
    /// <summary>
    /// The "none" and numeric initializers act as defaults when the XML leaves an element out,
    /// because XmlSerializer creates the object with these initializers before it reads the
    /// elements.
    /// </summary>
    public float _defaultConstValue = 1.0f;
    public string _bossTypeIconPath = "none";
    public string _scoreBgPrefab = "none";
    public string _resultScoreIconPath = "none";
    public string _bossProgressGaugeIconPath = "none";
    public string _bossProgressGaugeImagePath = "none";
    public string _charBestPlayPointBgPrefab = "none";
    public string _charBestTotalPointBgImage = "none";

    public int _pointWindowDescTextCode;
    /// <summary>
    /// Starts empty and is replaced by WorldBossTypeBasicList.SetLocalText.
    /// </summary>
    public string _pointWindowDescText = string.Empty;

}

public class WorldBossTypeBasicList
{
    [XmlElement(Type = typeof(WorldBossTypeBasic))]
    public List<WorldBossTypeBasic> _itemList = null;

    public void SetLocalText()
    {
        for (int i = 0, iCount = _itemList.Count; i < iCount; ++i)
        {
            _itemList[i]._bossTypeText = LocalTextData.GetLocalText(_itemList[i]._bossTypeTextCode);
            _itemList[i]._bossProgressHelpText = LocalTextData.GetLocalText(_itemList[i]._bossProgressHelpTextCode);
            _itemList[i]._pointWindowDescText = LocalTextData.GetLocalText(_itemList[i]._pointWindowDescTextCode);
        }
    }
}

public class WorldBossBasic
{
    public int _bossCode;
    public int _bossType;
    public int _bossCharCode;
    public int _battleMapIndex;
    public int _battleReadyTip;
    public int _charSelectLimit;
    public int _enableBattleCount;
    public string _idlePrefab = "none";
    public string _completePrefab = "none";
    public string _battleEffectPrefab = "none";
    public string _bossWoundedPrefab = "none";
    public int _autoFormationArrayIndex;
    public int _bossLevelConst;
    public int _rewardGold;
    public int _resultRandomBoxCode;
    public int _finishRandomBoxCode;
    public int _bossStoryCode;
    public int _endRoundLimit;
    public int _toolTipTextCode;
    public int _lobbyTipTextCode;
    public int _infoDescTextCode;
    public int _entranceHelpTextCode;
    public int _entranceTitleTextCode;
    public int _lobbyCompleteTipTextCode;
    public int _lobbyCompleteAlramTextCode;

    /// <summary>
    /// Each string below pairs with the matching TextCode field above and is set by
    /// WorldBossBasicList.SetLocalText.
    /// </summary>
    public string _toolTipText;
    public string _lobbyTipText;
    public string _infoDescText;
    public string _entranceHelpText;
    public string _entranceTitleText;
    public string _lobbyCompleteTipText;
    public string _lobbyCompleteAlramText;

    public string _infoImagePath = "none";
    public string _bannerImagePath = "none";
    public string _completeImagePath = "none";
    public string _battleResultImagePath = "none";
    public string _bossCardImagePath = "none";
}

public class WorldBossGroupRewardBasic
{
    public int _textCode;
    public string _rewardText;
    public int _groupNameTextCode;
    public string _groupNameText;
    public string _groupIconPath = "none";
}

public class WorldBossRewardBasicList
{
    public int _bossCode;
    public int _groupRewardType;
    public int _groupRewardCode;
    public int _completeRewardType;
    public int _completeRewardCode;
    public int _completeRewardCount;
    public int _finishRewardType;
    public int _finishRewardCode;
    public int _finishRewardCount;

    public int _pointRewardType1;
    public int _pointRewardType2;
    public int _pointRewardType3;

    public int _pointRewardCode1;
    public int _pointRewardCode2;
    public int _pointRewardCode3;

    /// <summary>
    /// These are defaults used when the reward XML omits the elements; this class only stores them
    /// and does no grade or point arithmetic itself.
    /// </summary>
    public int _gradeConst = 15000;
    public int _gradeLimit = 160;

    public int _pointRewardBasic1 = 50;
    public int _pointRewardBasic2 = 100;
    public int _pointRewardBasic3 = 150;
    public float _pointRewardConst1 = 0.5f;
    public float _pointRewardConst2 = 0.6f;
    public float _pointRewardConst3 = 0.7f;

    [XmlElement(Type = typeof(WorldBossGroupRewardBasic))]
    public List<WorldBossGroupRewardBasic> _itemList = null;

    public void SetLocalText()
    {
        for (int i = 0, iCount = _itemList.Count; i < iCount; ++i)
        {
            // Each group reward row gets both its reward text and its group name resolved, and the
            // rows keep their codes.
            _itemList[i]._rewardText = LocalTextData.GetLocalText(_itemList[i]._textCode);
            _itemList[i]._groupNameText = LocalTextData.GetLocalText(_itemList[i]._groupNameTextCode);
        }
    }
}

public class WorldBossBasicList
{
    public int _openCampaignStageNum;
    public int _requireCharStar;

    /// <summary>
    /// The _dummy text fields start as "none" and are overwritten by SetLocalText from their codes.
    /// </summary>
    public string _dummyImagePath = "none";
    public int _dummyTitleTextCode;
    public string _dummyTitleText = "none";
    public int _dummyInfoTextCode;
    public string _dummyInfoText = "none";

    [XmlElement(Type = typeof(WorldBossBasic))]
    public List<WorldBossBasic> _itemList = null;

    /// <summary>
    /// Defaults to 1 when the XML has no such element.
    /// </summary>
    public int _openWorldBoss = 1;

    public WorldBossBasic GetWorldBossBasic(int _code)
    {
        // A linear scan returns the first row with the code, so duplicate codes resolve to the
        // earliest row. A miss is logged and returns null, which callers must check.
        for (int i = 0, iCount = _itemList.Count; i < iCount; ++i)
        {
            if (_itemList[i]._bossCode == _code)
            {
                return _itemList[i];
            }
        }

        GameUtil.Log("WorldBoassModeDataBasicList - GetWorldBossModeDataBasic Not Find BossCode : " + _code);
        return null;
    }

    public void SetLocalText()
    {
        for (int i = 0, iCount = _itemList.Count; i < iCount; ++i)
        {
            _itemList[i]._toolTipText = LocalTextData.GetLocalText(_itemList[i]._toolTipTextCode);
            _itemList[i]._lobbyTipText = LocalTextData.GetLocalText(_itemList[i]._lobbyTipTextCode);
            _itemList[i]._infoDescText = LocalTextData.GetLocalText(_itemList[i]._infoDescTextCode);
            _itemList[i]._entranceHelpText = LocalTextData.GetLocalText(_itemList[i]._entranceHelpTextCode);
            _itemList[i]._entranceTitleText = LocalTextData.GetLocalText(_itemList[i]._entranceTitleTextCode);
            _itemList[i]._lobbyCompleteTipText = LocalTextData.GetLocalText(_itemList[i]._lobbyCompleteTipTextCode);
            _itemList[i]._lobbyCompleteAlramText = LocalTextData.GetLocalText(_itemList[i]._lobbyCompleteAlramTextCode);
        }
        // The dummy texts are resolved after the per-boss loop and do not depend on any row.
        _dummyTitleText = LocalTextData.GetLocalText(_dummyTitleTextCode);
        _dummyInfoText = LocalTextData.GetLocalText(_dummyInfoTextCode);
    }
}

public class WorldBossPointRefreshBasic
{
    public int _bossCode;
    public int _index;
    public int _point;

    public int _rewardType1;
    public int _rewardCode1;
    public int _rewardCount1;
    public int _rewardType2;
    public int _rewardCode2;
    public int _rewardCount2;
    public int _rewardType3;
    public int _rewardCode3;
    public int _rewardCount3;

    /// <summary>
    /// Cache built by GetRewardList. Because it is private, XmlSerializer does not read or write
    /// it.
    /// </summary>
    private List<RandomGoodsBasic> _list;

    public List<RandomGoodsBasic> GetRewardList()
    {
        // An empty cached list is rebuilt on each call. For example, with all three types NONE,
        // the method allocates and returns a new empty list every time.
        if (_list == null || _list.Count == 0)
        {
            _list = new List<RandomGoodsBasic>();

            // Slots are tested in the order 1, 2, 3, and any slot whose type is NONE is skipped.
            // For example, types (4, NONE, 7) give a two-item list holding slot 1 and then slot 3.
            if (_rewardType1 != (int)GAME_REWARD_TYPE.NONE)
            {
                RandomGoodsBasic _goodsBasic = new RandomGoodsBasic();
                _goodsBasic._type = _rewardType1;
                _goodsBasic._code = _rewardCode1;
                _goodsBasic._count = _rewardCount1;
                _list.Add(_goodsBasic);
            }
            if (_rewardType2 != (int)GAME_REWARD_TYPE.NONE)
            {
                RandomGoodsBasic _goodsBasic = new RandomGoodsBasic();
                _goodsBasic._type = _rewardType2;
                _goodsBasic._code = _rewardCode2;
                _goodsBasic._count = _rewardCount2;
                _list.Add(_goodsBasic);
            }            
            if (_rewardType3 != (int)GAME_REWARD_TYPE.NONE)
            {
                RandomGoodsBasic _goodsBasic = new RandomGoodsBasic();
                _goodsBasic._type = _rewardType3;
                _goodsBasic._code = _rewardCode3;
                _goodsBasic._count = _rewardCount3;
                _list.Add(_goodsBasic);
            }
        }
        // Returns the cached list itself, so changes a caller makes to it persist into later calls
        // while it stays non-empty.
        return _list;
    }
}

public class WorldBossPointRefreshBasicList
{
    /// <summary>
    /// Set by SetBossCode. Rows read from XML keep their own _bossCode until that call.
    /// </summary>
    public int _bossCode;
    [XmlElement(Type = typeof(WorldBossPointRefreshBasic))]
    public List<WorldBossPointRefreshBasic> _itemList = null;

    /// <summary>
    /// Overwrites _bossCode on the list and on every row, replacing any code the rows carried.
    /// After the call, each row reports the same boss as its list.
    /// </summary>
    public void SetBossCode(int _code)
    {
        _bossCode = _code;
        for (int i = 0, iCount = _itemList.Count; i < iCount; ++i)
        {
            _itemList[i]._bossCode = _bossCode;
        }
    }
}
