/*
 * Builds the bottom part of the battle result screen: a title line and a centred row of character
 * icons. SetResult stores the result, sets the title, and then picks which list to build from the
 * battle mode; modes missing from the switch build nothing. All three list builders use the same
 * spacing rule. Each creates one ResultCharIcon prefab per entry of BattlePlayManager.ResultData
 * and drives it through SendMessage. The campaign builder also sends experience totals before
 * asking each icon to animate, so those messages must arrive in that order. An empty list shows
 * the empty message instead.
 */
#region

using UnityEngine;

#endregion

public class ResultBottomObejct : MonoBehaviour
{
    public GameObject               _objectEscortItem;
    public GameObject               _objectCharIconList;
    public UILabel                  _labelBottomTitle;
    public GameObject               _objectEmptyMessage;
    private int                     _modeType;
    /// <summary>
    /// Only the campaign icon list reads this stored result; the other builders read
    /// BattlePlayManager.ResultData directly.
    /// </summary>
    private ResultData              _resultData;
    public float                    _maxCharCount = 12.0f;
    public float                    _minDistance = 8.0f;
    public float                    _maxDistance = 24.0f;
    public float                    _iconDistance = 76.0f;
    public float                    _iconPosY = 12.0f;

    //-------------------------------------------------------
    private void SetResult(ResultData _result)
    {
        _resultData = _result;
        _modeType = BattlePlayManager.GetBattleModeType();

        SetTitle();

        // Reset here so that it appears only when the chosen list builder finds no characters.
        _objectEmptyMessage.SetActive(false);

        //전투 타입
        var _battleModeType = (BattleModeType)_modeType;
        switch (_battleModeType)
        {
            // These modes show no character icons and no escort item.
            case BattleModeType.BATTLE_MODE_NONE:
            case BattleModeType.BATTLE_MODE_SIMULATION:
            case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
                break;
            case BattleModeType.BATTLE_MODE_ESCORT:
                _objectEscortItem.SetActive(true);
                _objectCharIconList.SetActive(true);
                SetCharIconList();
                break;
            case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
            case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
                _objectCharIconList.SetActive(true);
                SetCampaignCharIconList();
                break;
            case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
            case BattleModeType.BATTLE_MODE_ARENA:
            case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
            case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
            case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
            case BattleModeType.BATTLE_MODE_ARENA_FRIENDLY:
            case BattleModeType.BATTLE_MODE_DUEL_PLAY:
            case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
            case BattleModeType.BATTLE_MODE_WORLD_BOSS:
            case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
            case BattleModeType.BATTLE_MODE_PARTY_RAID:
            case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
                _objectCharIconList.SetActive(true);
                SetCharIconList();
                break;
            case BattleModeType.BATTLE_MODE_GUILDWARS:
                _objectCharIconList.SetActive(true);
                SetCharIconList();
                break;
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
                _objectCharIconList.SetActive(true);
                SetObserverCharIconList();
                break;
        }
    }

    private void SetTitle()
    {
        // In arena observer mode the title is text 728 with "@" replaced by the winner's user ID,
        // or text 2239 for a draw. Every other mode always uses text 2239.
        if (BattlePlayManager.IsArenaTournamentObserverMode())
        { 
            var _messageUserID = string.Empty;
            if (ArenaObserverManager.DetachInfoType == 3) // 무승부
            {
                _labelBottomTitle.text = LocalTextData.GetLocalText(2239);
            }

            // DetachInfoType 3 matches neither 1 nor 2, so it also reaches the win-team check
            // below. If that check reports a blue or red win, the user-ID text replaces the text
            // 2239 just set.
            if (ArenaObserverManager.DetachInfoType == 1) //레드팀 approve
            {
                _messageUserID = ArenaObserverManager.RedUserInfo.UserID;
            }
            else if (ArenaObserverManager.DetachInfoType == 2) //블루팀 approve
            {
                _messageUserID = ArenaObserverManager.BlueUserInfo.UserID;
            }
            else // 항복이아닌일반적인 승리조건
            {
                var _winType = BattlePlayManager.GetWinTeam();
                if (_winType == ResultType.RESULT_BLUE_WIN)
                {
                     _messageUserID = ArenaObserverManager.BlueUserInfo.UserID;
                }
                else if (_winType == ResultType.RESULT_RED_WIN)
                {
                     _messageUserID = ArenaObserverManager.RedUserInfo.UserID;
                }
                else if(_winType == ResultType.RESULT_GAME_END)
                {
                    _labelBottomTitle.text = LocalTextData.GetLocalText(2239);
                }
            }

            // When no branch picked a user ID and none set text 2239, the label keeps the text it
            // already had.
            if (!string.IsNullOrEmpty(_messageUserID))
                _labelBottomTitle.text = LocalTextData.GetLocalText(728).Replace("@", _messageUserID);
        }
        else
        {
            _labelBottomTitle.text = LocalTextData.GetLocalText(2239);
        }
    }

    //캐릭터 아이콘 리스트
    private void SetCharIconList()
    {
        var _list = BattlePlayManager.ResultData.GetResultCharDataList();
        var _listCount = _list.Count;
        if (_listCount > 0)
        {
            //거리
            var _distance = ((1f - (_listCount / _maxCharCount)) * _maxDistance);
            if (_distance < _minDistance)
                _distance = _minDistance;

            //아이콘간의 거리는 유지시키자.
            _distance += _iconDistance;

            //생성
            for (var _i = 0; _i < _listCount; _i++)
            {
                var _object = Object.Instantiate(Resources.Load("Prefabs/GameGUI/ResultCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                var _transform = _object.transform;
                _transform.parent = _objectCharIconList.transform;
                // Scale is reset to one after reparenting, because assigning transform.parent
                // keeps the world scale and would otherwise carry the parent's scale into the
                // local scale.
                _transform.localScale = Vector3.one;
                _transform.localPosition = new Vector3(_distance * _i, 0.0f, 0.0f);

                _object.SetActive(true);

                // SendMessage runs the receiver's method immediately, so each icon has its data
                // before the next icon is created.
                _object.SendMessage("SetResultCharData", _list[_i]);
            }

            // Shifts the parent left by half the row width to centre the row: with the defaults,
            // six icons sit 88 apart, span 0 to 440, and the parent moves to -220.
            _objectCharIconList.transform.localPosition = new Vector3(-_distance * 0.5f * (_listCount - 1), 0.0f, 0.0f);
        }
        else
        {
            _objectEmptyMessage.SetActive(true);
        }
    }

    //캐릭터 아이콘 리스트
    private void SetCampaignCharIconList()
    {
        var _list = BattlePlayManager.ResultData.GetResultCharDataList();
        var _listCount = _list.Count;

        if (_listCount > 0)
        {
            //거리
            var _distance = ((1f - (_listCount / _maxCharCount)) * _maxDistance);

            // Number of characters already at max level. When it equals the list count, max-level
            // icons get no divide marker.
            var _totalMaxLevelChar = BattlePlayManager.ResultData.GetTotalMaxLevelChar();

            if (_distance < _minDistance)
                _distance = _minDistance;

            //아이콘간의 거리는 유지시키자.
            _distance += _iconDistance;

            // The bonus shown on each icon is the total character experience minus this base
            // reward, so a total of 150 with a base of 100 shows +50. Any result at or below 0
            // hides the bonus.
            var _defaultExp = GetDefaultExp();
            var _totalExpValue = BattlePlayManager.ResultData.GetTotalCharExp();

            //생성
            for (var _i = 0; _i < _listCount; _i++)
            {
                var _object = Object.Instantiate(Resources.Load("Prefabs/GameGUI/ResultCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                var _transform = _object.transform;
                _transform.parent = _objectCharIconList.transform;
                _transform.localScale = Vector3.one;
                // Campaign icons are raised by _iconPosY, unlike the icons of the other two
                // builders.
                _transform.localPosition = new Vector3(_distance * _i, _iconPosY, 0.0f);

                _object.SetActive(true);

                _object.SendMessage("SetResultCharData", _list[_i]);

                if (_resultData.IsResultWin())
                {
                    var _charData = _list[_i];

                    // Only characters below their growth max level receive experience values. A
                    // max-level character gets the divide marker instead, unless every listed
                    // character is at max level.
                    if (_charData.GetLevel() < _list[_i].GetCharInvenBasic().GetGrowthInfo()._maxLevel)
                    {
                        _object.SendMessage("SetTotalAddExpert", _totalExpValue);
                        _object.SendMessage("SetBonusAddExpert", _totalExpValue - _defaultExp);
                    }
                    else if (_listCount != _totalMaxLevelChar)
                    {
                        _object.SendMessage("OnExpDivice");
                    }

                    // Sent last, after the experience totals, because it starts the gauge
                    // animation that reads them.
                    _object.SendMessage("SetLevelAndExpert");
                }
            }

            _objectCharIconList.transform.localPosition = new Vector3(-_distance * 0.5f * (_listCount - 1), 0.0f, 0.0f);
        }
        else
        {
            _objectEmptyMessage.SetActive(true);
        }
    }

    //캐릭터 아이콘 리스트
    private void SetObserverCharIconList()
    {
        var _list = BattlePlayManager.ResultData.GetResultCharDataList();
        var _listCount = _list.Count;

        if (_listCount > 0)
        {
            //거리
            var _distance = ((1f - (_listCount / _maxCharCount)) * _maxDistance);
            if (_distance < _minDistance)
                _distance = _minDistance;

            //아이콘간의 거리는 유지시키자.
            _distance += _iconDistance;

            //생성
            for (var _i = 0; _i < _listCount; _i++)
            {
                var _object = Object.Instantiate(Resources.Load("Prefabs/GameGUI/ResultCharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

                var _transform = _object.transform;
                _transform.parent = _objectCharIconList.transform;
                _transform.localScale = Vector3.one;
                _transform.localPosition = new Vector3(_distance * _i, 0.0f, 0.0f);

                _object.SetActive(true);

                // Observer icons take their sprite from the design data of the ResultCharData,
                // with no inventory lookup and no experience display.
                _object.SendMessage("SetResultCharDataByObserver", _list[_i]);   
            }

            _objectCharIconList.transform.localPosition = new Vector3(-_distance * 0.5f * (_listCount - 1), 0.0f, 0.0f);
        }
        else
        {
            _objectEmptyMessage.SetActive(true);
        }
    }

    private int GetDefaultExp()
    {
        var _campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
        // Uses the chapter level selected for this campaign's season to choose the reward
        // experience. Campaign battle data must be present, since its fields are read directly.
        var _currentSelectStageLevelValue = UserCampaignManager.GetSelectChapterLevel(_campaignModeBattleBasic._seasonType);

        return _campaignModeBattleBasic.GetRewardCharExp(_currentSelectStageLevelValue);
    }
}
