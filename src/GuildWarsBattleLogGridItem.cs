/*
 * Fills one battle log row for a guild member, either from the scrolling log list
 * (SetGuildwarBattleHistoryBasic) or from the battle end result window
 * (SetGuildwarBattleHistoryBasicByBattleEndResult). Both paths show the member's guild position,
 * name, one slot per attack info object and the summed points. They then load the leader character
 * icon, which may come from guild member data, a cached player info card or a server request. The
 * event trigger given by the list is used to open the member's player info card on click.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class GuildWarsBattleLogGridItem : MonoBehaviour
{
    public GameObject _objectSort;
    public UILabel _labelName;
    public Color[] _teamColor;
    public GameObject _objectGuildPosition;
    public GameObject[] _objectAttackInfos;
    public GameObject _objectTotalScore;
    public GameObject _objectInfoButton;
    public Vector3 _masterPos;
    public Vector3 _memberPos;
    /// <summary>
    /// Local placement and scale applied to the lazily created character icon under this row.
    /// </summary>
    public Vector3 _iconPos = new Vector3(-278, 0, 0);
    public Vector3 _iconScale = new Vector3(0.6f, 0.6f, 1);
    GameObject _objectEventTrigger;
    GuildwarBattleHistoryBasic _basic;
    GameObject _objectCharIcon;

    void CreateIcon()
    {
        if (_objectCharIcon == null)
        {
            // Created only on the first call; later calls reuse the same icon object.
            _objectCharIcon = Instantiate(Resources.Load("Prefabs/Icon/CharSimpleIcon")) as GameObject;
            Transform _transform = _objectCharIcon.transform;
            _transform.parent = transform;
            _transform.localPosition = _iconPos;
            _transform.localScale = _iconScale;
            _transform.localRotation = Quaternion.identity;
        }
    }

    public void OnClickUserInfo()
    {
        // Clicks do nothing until SetEventTrigger has been called, and also while the trigger
        // object is inactive.
        if (_objectEventTrigger != null && _objectEventTrigger.activeSelf)
        {
            _objectEventTrigger.SendMessage("ShowPlayerInfoCardByGuildWar", _basic._ownerIndex);
        }
    }

    void SetEventTrigger(GameObject _eventTrigger)
    {
        _objectEventTrigger = _eventTrigger;
    }

    void SetGuildwarBattleHistoryBasic(GuildwarBattleHistoryBasic _guildwarBattleHistoryBasic)
    {
        _objectInfoButton.SetActive(true);
        _basic = _guildwarBattleHistoryBasic;

        // A row belongs to my team when its guild index matches the player's guild; the name color
        // and the attack entry flags follow from this.
        bool _isMyTeam = _basic._guildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex();
        GuildMemberPosition _position = _guildwarBattleHistoryBasic.GetMemberPosition();

        // Masters and sub masters get a position caption and the _masterPos layout, while every
        // other position hides the caption and uses _memberPos.
        switch (_position)
        {
            case GuildMemberPosition.GMP_MASTER:
                _objectGuildPosition.SetActive(true);
                _objectGuildPosition.SendMessage("SetText", LocalTextData.GetLocalText(3005));
                _objectSort.transform.localPosition = _masterPos;
                break;

            case GuildMemberPosition.GMP_SUB_MASTER:
                _objectGuildPosition.SetActive(true);
                _objectGuildPosition.SendMessage("SetText", LocalTextData.GetLocalText(3006));
                _objectSort.transform.localPosition = _masterPos;
                break;

            default:
                _objectGuildPosition.SetActive(false);
                _objectSort.transform.localPosition = _memberPos;
                break;
        }

        GuildWarCastleBasic _castleBasic = GuildwarMapManager.GetUserObject(_basic._guildIndex, _basic._ownerIndex);

        if (_castleBasic != null)
        {
            // Defender castles are labeled "objectIndex.ownerId"; any other type shows only the
            // owner id.
            if (_castleBasic._castleType == (int)GuildWarCastleType.GWCT_DEFENDER )
            {
                _labelName.text = string.Format("{0}.{1}", _basic._objectIndex.ToString(), _basic._ownerId);
            }
            else
            {
                _labelName.text = _basic._ownerId;
            }
        }
        else
        {
            // With no castle found, the name label keeps its previous text, while color, attacks
            // and icon are still updated.
            GameUtil.Log("GuildWarsCastleLogGridItem Error  not Found CastleBasic!! " + _basic._guildIndex.ToString() + " " + _basic._ownerIndex );
        }

        _labelName.color = _isMyTeam ? _teamColor[0] : _teamColor[1];

        List<GuildwarBattleHistory> _historyList = _basic.GetHistory();

        int _totalPoint = 0;
        // Slots past the history length get NoData. For example, 3 slots and 2 entries fill slots
        // 1 and 2 and mark slot 3 empty, and only filled slots add to the total.
        for (int i = 0; i < _objectAttackInfos.Length; ++i)
        {
            if (i < _historyList.Count)
            {
                _totalPoint += _historyList[i]._point;
                // The team flag is inverted here, so on my team's row each attack entry gets
                // _teamColor[1] of the attack info, and on an enemy row index 0.
                _objectAttackInfos[i].SendMessage("SetData", new GuildWarsAttackInfo(!_isMyTeam, i + 1, _historyList[i]._enemyObjectIndex, _historyList[i]._point, _historyList[i]._enemyId));
            }
            else
            {
                _objectAttackInfos[i].SendMessage("NoData", i + 1);
            }
        }

        _objectTotalScore.SendMessage("SetText", string.Format("+{0}", _totalPoint.ToString()));
        _objectSort.SendMessage("Sort");

        SetLeaderItemInfo();
    }

    /// <summary>
    /// The icon is hidden first, so it stays hidden if no leader data is found or while the server
    /// request has not returned.
    /// </summary>
    void SetLeaderItemInfo()
    {
        CreateIcon();
        _objectCharIcon.SetActive(false);

        GuildMemberBasic _member = _basic.GetHistoryGuildMemberBasic();
        // A null member falls back to the player info card: when IsSync returns true the user data
        // is requested from the server, otherwise the card's cached leader data is used.
        if (_member == null)
        {
            GameUtil.Log("Exception Member Expelled or Secession Find GamePlayerInfoCardBasic");
            GamePlayerInfoCardBasic _infoCard = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_basic._ownerIndex);
            if (_infoCard.IsSync())
            {
                WebServerModule.instance.Request(new OtherUserDataRequest(_basic._ownerIndex, OnCompleteUserDataRequest));
            }
            else
            {
                SetLeaderCharData(_infoCard.GetLeaderCharData());
            }
        }
        else
        {
            if (_member.GetPlayerInfoData() != null)
            {
                SetLeaderCharData(_member.GetPlayerInfoData().GetLeaderCharData());
            }
            else
            {
                GameUtil.Log("SetLeaderItemInfo SettingFail LeaderCharData");
            }
        }
    }

    /// <summary>
    /// Callback of the user data request; it reads the card again by the owner index of the row's
    /// current entry.
    /// </summary>
    void OnCompleteUserDataRequest()
    {
        GamePlayerInfoCardBasic _infoCard = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_basic._ownerIndex);
        SetLeaderCharData(_infoCard.GetLeaderCharData());
    }

    void SetLeaderCharData(SimpleBattleData _leaderCharData)
    {
        CharBasic _charBasic = _leaderCharData.GetCharBasic();

        // Without a character basic the icon stays hidden.
        if (_charBasic == null)
        {
            return;
        }

        _objectCharIcon.SetActive(true);
        // The costume code selects the design whose UI icon name is shown.
        _objectCharIcon.SendMessage("SetCharPath", _charBasic.GetCharDesignBasic(_leaderCharData._costumeCode)._uiIconImageName);
        _objectCharIcon.SendMessage("SetStar", _charBasic);
        _objectCharIcon.SendMessage("SetCharType", _charBasic._type);
        _objectCharIcon.SendMessage("SetFrame", _leaderCharData._magicValue1);
        _objectCharIcon.SendMessage("SetLevelByData", new IconLevelData(_leaderCharData._level, _charBasic._growthInfo._maxLevel));
    }

    /// <summary>
    /// End result variant: it always uses _teamColor[0] for the name, passes false to every attack
    /// info, skips the castle lookup for the name and does not send Sort.
    /// </summary>
    void SetGuildwarBattleHistoryBasicByBattleEndResult(GuildwarBattleHistoryBasic _guildwarBattleHistoryBasic)
    {
        _basic = _guildwarBattleHistoryBasic;

        _objectGuildPosition.SetActive(false);

        GuildMemberPosition _position = _basic.GetMemberPosition();

        switch (_position)
        {
            case GuildMemberPosition.GMP_MASTER:
                _objectGuildPosition.SetActive(true);
                _objectGuildPosition.SendMessage("SetText", LocalTextData.GetLocalText(3005));
                _objectSort.transform.localPosition = _masterPos;
                break;

            case GuildMemberPosition.GMP_SUB_MASTER:
                _objectGuildPosition.SetActive(true);
                _objectGuildPosition.SendMessage("SetText", LocalTextData.GetLocalText(3006));
                _objectSort.transform.localPosition = _masterPos;
                break;

            default:
                _objectGuildPosition.SetActive(false);
                _objectSort.transform.localPosition = _memberPos;
                break;
        }

        _labelName.text = _basic._ownerId;
        _labelName.color = _teamColor[0];

        List<GuildwarBattleHistory> _historyList = _basic.GetHistory();

        int _totalPoint = 0;
        for (int i = 0; i < _objectAttackInfos.Length; ++i)
        {
            if (i < _historyList.Count)
            {
                _totalPoint += _historyList[i]._point;
                _objectAttackInfos[i].SendMessage("SetData", new GuildWarsAttackInfo(false, i + 1, _historyList[i]._enemyObjectIndex, _historyList[i]._point, _historyList[i]._enemyId));
            }
            else
            {
                _objectAttackInfos[i].SendMessage("NoData", i + 1);
            }
        }

        _objectTotalScore.SendMessage("SetText", string.Format("+{0}", _totalPoint.ToString()));
        SetLeaderItemInfo();
    }
}
