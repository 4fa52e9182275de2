/*
 * Sets up the battle HUD's title area and buttons for the current battle mode, then passes battle
 * events on to child widgets through Unity's SendMessage. Awake picks one title layout per mode
 * and caches the main title's position. The turn-start calls show the buttons and apply the saved
 * battle speed, and SetShow starts a coroutine that moves the title off screen while any watched
 * overlay is active. The other methods receive messages and forward enable, disable, turn and
 * phase updates to the world boss, party raid and skill-ban widgets, each only while that widget
 * is active in the hierarchy.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 전투 위젯 전반 컨트롤 클래스
/// </summary>
public class GameWidgetMain : MonoBehaviour
{
    // 위젯
    public GameObject _objectWorldBossWidget;
    public GameObject _objectPartyRaidWidget;

    // 타이틀
    public GameObject[] _objectActivCheckList;
    public GameObject _objectTitleVS;
    public GameObject _objectDuelMatchTitle;
    public GameObject _objectTitleBackground;
    public UILabel _labelBlueID;
    public UILabel _labelRedID;
    public UILabel _labelModeName;
    public GameObject _objectMainTitle;

    // 버튼
    public GameObject _objectPauseWindow;
    public GameObject _objectChatButton;
    public GameObject _objectReviewPostButton;
    public GameObject _objectPauseButton;
    public GameObject _objectSpeedButton;
    public GameObject _objectGuildPostButton;
    public GameObject _objectDisableButton;
    public GameObject _objectSkillBanButton;
    public GameObject _objectCircleEffect;

    // 색상
    public Color _enemyTeamColorTop;
    public Color _enemyTeamColorBot;

    // 전투 정보
    BattlePlayData _bluePlayData;
    BattlePlayData _redPlayData;

    /// <summary>
    /// Layout position captured in Awake and restored by CheckMainTitle after it has moved the
    /// title off screen.
    /// </summary>
    Vector3 _mainTitlePosition;
    Transform _transformMainTitle;

    /// <summary>
    /// The mode checks run in order and the first match wins, so a battle that more than one check
    /// accepts gets the earlier layout. The VS and duel titles start hidden and the background
    /// starts shown; only the chosen branch changes them.
    /// </summary>
    void Awake()
    {
        _objectTitleVS.SetActive(false);
        _objectDuelMatchTitle.SetActive(false);
        _objectTitleBackground.SetActive(true);

        // 모드별로 ID 표시 다르게 함
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
            _labelModeName.gameObject.SetActive(true);
            // The stage name is looked up by the last stage level the user played in this campaign
            // season.
            _labelModeName.text = campaignModeBattleBasic.
                GetBattleStageName((StageLevelValue)UserCampaignManager.GetLastPlayStageLevel(campaignModeBattleBasic._seasonType));
        }
        else if (BattlePlayManager.IsSpecialTotalMode())
        {
            SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
            _labelModeName.gameObject.SetActive(true);
            _labelModeName.text = specialModeBattleBasic.GetBattleStageName(SpecialModeManager.GetCurrentModeType());
        }
        else if (BattlePlayManager.IsDevilCastleMode())
        {
            DevilCastleModeBasic devilCastleModeBasic = BattlePlayManager.GetDevilCastleModeBasic();
            _labelModeName.gameObject.SetActive(true);
            _labelModeName.text = devilCastleModeBasic.GetBattleStageName();
        }
        else if (BattlePlayManager.IsWorldBossOrTraing())
        {
            WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
            _labelModeName.gameObject.SetActive(true);
            _labelModeName.text = worldBossBasic._entranceTitleText;
        }
        else if (BattlePlayManager.IsPartyRaidMode())
        {
            // Deactivated here so that StartBattleWidget can tell, through activeInHierarchy, that
            // the party raid title still has to be filled in.
            _objectMainTitle.SetActive(false);
            // 파티 레이드 타이틀은 StartBattleWidget에서 설정함
        }
        else if (BattlePlayManager.IsDuelBattlePlayMode() ||
            BattlePlayManager.IsDuelBattleHistoryMode() ||
            BattlePlayManager.IsNewStarDuelPlayMode() ||
            BattlePlayManager.IsNewStarDuelHistoryMode())
        {
            _labelModeName.gameObject.SetActive(false);
            _objectDuelMatchTitle.SetActive(true);
            _objectTitleBackground.SetActive(false);
        }
        else
        {
            _labelModeName.gameObject.SetActive(false);
            _objectTitleVS.SetActive(true);

            _bluePlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
            _redPlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);

            _labelBlueID.text = _bluePlayData.GetID();
            _labelRedID.text = _redPlayData.GetID();

            // 다른 종류의 전투에서는 플레이어 ID 컬러 다르게 설정
            if (!BattlePlayManager.IsArenaHistory())
            {
                if (BattlePlayManager.IsArenaTournamentObserverMode())
                {
                    _labelRedID.gradientTop = _enemyTeamColorTop;
                    _labelRedID.gradientBottom = _enemyTeamColorBot;
                }
                else
                {
                    if (BattlePlayManager.GetOwnerTeam() != _bluePlayData.GetTeam())
                    {
                        _labelBlueID.gradientTop = _enemyTeamColorTop;
                        _labelBlueID.gradientBottom = _enemyTeamColorBot;
                    }
                    else
                    {
                        _labelRedID.gradientTop = _enemyTeamColorTop;
                        _labelRedID.gradientBottom = _enemyTeamColorBot;
                    }
                }
            }
        }

        // Runs for every mode, including party raid where the title was just deactivated, so
        // CheckMainTitle always has a position to restore.
        _transformMainTitle = _objectMainTitle.transform;
        _mainTitlePosition = _transformMainTitle.localPosition;
    }

    /// <summary>
    /// Duel and arena battles run BattleTurnReady before BattleTurnStart, and BattleTurnStart then
    /// hides the review and guild post buttons that Ready turned on. Other modes skip Ready and
    /// send SetShow with zero delay to every component on this GameObject, which reaches SetShow
    /// here.
    /// </summary>
    void SetGameManagerTurnStartShow()
    {
        if (BattlePlayManager.IsDuelBattlePlayMode() ||
             BattlePlayManager.IsDuelBattleHistoryMode() ||
             BattlePlayManager.IsNewStarDuelPlayMode() ||
             BattlePlayManager.IsNewStarDuelHistoryMode() ||
             BattlePlayManager.IsArena() ||
             BattlePlayManager.IsArenaHistory())
        {
            BattleTurnReady();
            BattleTurnStart();
        }
        else
        {
            BattleTurnStart();

            gameObject.SendMessage("SetShow", 0.0f);
        }
    }

    /// <summary>
    /// Sends SetHide to this GameObject's components, except in duel and arena battles, which
    /// return before the call.
    /// </summary>
    void SetReadyExtendBattleStartProcessHide()
    {
        // 결투장/신성 결투장은 별도로 처리
        if (BattlePlayManager.IsDuelBattlePlayMode() ||
             BattlePlayManager.IsDuelBattleHistoryMode() ||
             BattlePlayManager.IsNewStarDuelPlayMode() ||
             BattlePlayManager.IsNewStarDuelHistoryMode() ||
             BattlePlayManager.IsArena() ||
             BattlePlayManager.IsArenaHistory())
            return;

        gameObject.SendMessage("SetHide");
    }

    /// <summary>
    /// The delay argument is not used; the title check is the only work done.
    /// </summary>
    void SetShow(float _delaySeconds)
    {
        CheckAbleMainTitle();
    }

    /// <summary>
    /// Only the speed button and the world boss widget are told to hide, and each only while it is
    /// active in the hierarchy.
    /// </summary>
    void SetHide()
    {
        if (_objectSpeedButton.activeInHierarchy)
            _objectSpeedButton.SendMessage("SetHide");

        if (_objectWorldBossWidget.activeInHierarchy)
            _objectWorldBossWidget.SendMessage("SetHide");
    }

    void CheckAbleMainTitle()
    {
        StartCoroutine("CheckMainTitle");
    }

    IEnumerator CheckMainTitle()
    {
        // Waits one frame so that overlays activated in the same frame as SetShow are counted.
        yield return null;

        for (int i = 0; i < _objectActivCheckList.Length; i++)
        {
            if (_objectActivCheckList[i].activeSelf)
            {
                // 화면에서 사라짐
                _transformMainTitle.localPosition = new Vector3(10000f, 0f);

                // 파티 레이드
                if (_objectPartyRaidWidget.activeInHierarchy)
                    _objectPartyRaidWidget.SendMessage("DisableWidget", GameUtil.ParseInt((int)ContainType.CT_CUTIN));

                yield break;
            }
        }

        // 원래 위치로
        _transformMainTitle.localPosition = _mainTitlePosition;

        // 파티 레이드
        if (_objectPartyRaidWidget.activeInHierarchy)
            _objectPartyRaidWidget.SendMessage("EnableWidget", GameUtil.ParseInt((int)ContainType.CT_CUTIN));
    }

    /// <summary>
    /// Outside arena the pause, chat and disable buttons are shown. The review post button appears
    /// only outside guild war, and the guild post button only in guild war.
    /// </summary>
    void BattleTurnReady()
    {
        if (!BattlePlayManager.IsArena())
            _objectPauseButton.SetActive(true);

        _objectChatButton.SetActive(!BattlePlayManager.IsArena());
        _objectDisableButton.SetActive(!BattlePlayManager.IsArena());
        _objectReviewPostButton.SetActive(!BattlePlayManager.IsGuildWar());
        _objectGuildPostButton.SetActive(BattlePlayManager.IsGuildWar());
    }

    /// <summary>
    /// Hides both post buttons and any active skill-ban button, then shows pause and, outside
    /// arena, chat and disable. Arena tournament mode applies the stored speed rate straight to
    /// Time.timeScale with no speed button. Every other mode shows the speed button and checks the
    /// stored speed on it.
    /// </summary>
    void BattleTurnStart()
    {
        _objectReviewPostButton.SetActive(false);
        _objectGuildPostButton.SetActive(false);

        if (_objectSkillBanButton != null && _objectSkillBanButton.activeInHierarchy)
            _objectSkillBanButton.SetActive(false);

        _objectChatButton.SetActive(!BattlePlayManager.IsArena());
        _objectDisableButton.SetActive(!BattlePlayManager.IsArena());
        _objectPauseButton.SetActive(true);

        if (BattlePlayManager.IsArenaTournamentMode())
        {
            Time.timeScale = UserDataManager.UserBattleSetting.GetBattleSpeedRate();
        }
        else
        {
            _objectSpeedButton.SetActive(true);
            _objectSpeedButton.SendMessage("SetShow", 0.0f);
            _objectSpeedButton.SendMessage("SetCheck", (GameSpeedValue)UserDataManager.UserBattleSetting.GetBattleSpeed());
        }
    }

    /// <summary>
    /// World boss and party raid battles tell their widget to start. For party raid the title is
    /// filled only while it is still hidden from Awake, as "dungeon name - level text". If the
    /// party data or its battle entry is missing, the label is set to an empty string.
    /// </summary>
    void StartBattleWidget()
    {
        if (BattlePlayManager.IsWorldBossOrTraing())
        {
            if (_objectWorldBossWidget.activeInHierarchy)
                _objectWorldBossWidget.SendMessage("StartWorldBossBattle");
        }
        else if (BattlePlayManager.IsPartyRaidMode())
        {
            if (_objectPartyRaidWidget.activeInHierarchy)
                _objectPartyRaidWidget.SendMessage("StartBattle");

            // 파티 레이드 타이틀 및 파티 정보 갱신 타이밍 맞춰서 작업함
            if (!_objectMainTitle.activeInHierarchy)
            {
                _objectMainTitle.SetActive(true);
                System.Text.StringBuilder sb = new System.Text.StringBuilder();
                PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();

                if (partyInvenBasic != null)
                {
                    PartyRaidBattleBasic battleBasic = PartyRaidData.GetPartyRaidBattleBasicByIndex(partyInvenBasic.DungeonIndex);
                    if (battleBasic != null)
                    {
                        int levelStrCode = PartyRaidData.GetDungeonLevelTextCode(partyInvenBasic.DungeonLevel);
                        sb.Append(battleBasic._dungeonNameText)
                          .Append(" - ")
                          .Append(LocalTextData.GetLocalText(levelStrCode));
                    }
                }

                _labelModeName.text = sb.ToString();
            }
        }
    }

    /// <summary>
    /// Forwards the container type to both mode widgets and slides the skill-ban button into view;
    /// DisableWidget does the same in reverse and slides it out.
    /// </summary>
    void EnableWidget(int _containType)
    {
        if (_objectWorldBossWidget.activeInHierarchy)
            _objectWorldBossWidget.SendMessage("EnableWidget", GameUtil.ParseInt(_containType));

        if (_objectPartyRaidWidget.activeInHierarchy)
            _objectPartyRaidWidget.SendMessage("EnableWidget", GameUtil.ParseInt(_containType));

        // 스킬 창 금지
        if (_objectSkillBanButton != null && _objectSkillBanButton.activeInHierarchy)
            _objectSkillBanButton.SendMessage("MoveScreenIn");
    }

    void DisableWidget(int _containType)
    {
        if (_objectWorldBossWidget.activeInHierarchy)
            _objectWorldBossWidget.SendMessage("DisableWidget", GameUtil.ParseInt(_containType));

        if (_objectPartyRaidWidget.activeInHierarchy)
            _objectPartyRaidWidget.SendMessage("DisableWidget", GameUtil.ParseInt(_containType));

        //  스킬 창 금지
        if (_objectSkillBanButton != null && _objectSkillBanButton.activeInHierarchy)
            _objectSkillBanButton.SendMessage("MoveScreenOut");
    }

    /// <summary>
    /// Turn, phase and turn-count updates go only to the world boss widget.
    /// </summary>
    void SetTurnChar(BattleCharData _data)
    {
        if (_objectWorldBossWidget.activeInHierarchy)
            _objectWorldBossWidget.SendMessage("SetTurnChar", _data);
    }

    void SetPhase(int _phase)
    {
        if (_objectWorldBossWidget.activeInHierarchy)
            _objectWorldBossWidget.SendMessage("SetPhase", _phase);
    }

    void SetCurrentTurn(int _turnCount)
    {
        if (_objectWorldBossWidget.activeInHierarchy)
            _objectWorldBossWidget.SendMessage("SetCurrentTurn", _turnCount);
    }

    public void OnPauseButtonClick()
    {
        _objectPauseWindow.SetActive(true);
    }

    /// <summary>
    /// 게임 속도 버튼 클릭 이벤트
    /// </summary>
    public void OnGameSpeedButtonClick(GameSpeedValue _gameSpeedValue)
    {
        // The speed is stored first and its rate read back afterwards, so the time scale always
        // matches the saved setting.
        UserDataManager.UserBattleSetting.SetBattleSpeed(_gameSpeedValue);
        Time.timeScale = UserDataManager.UserBattleSetting.GetBattleSpeedRate();
    }

    void RefreshPartyRaidWidget()
    {
        if (_objectPartyRaidWidget.activeInHierarchy)
            _objectPartyRaidWidget.SendMessage("RefreshWidget");
    }

    void CheckPartyRaidStartButton()
    {
        if (_objectPartyRaidWidget.activeInHierarchy)
            _objectPartyRaidWidget.SendMessage("SetStartButton");
    }

    public void OnClickDisableButton()
    {
        // The toggle works only while the play state is at or before BPS_READY in enum order; in
        // later states the click does nothing.
        if (BattlePlayManager.GetBattlePlayStateType() > BattlePlayStateType.BPS_READY)
            return;

        UIDisableManager.SetUIOut(!UIDisableManager.IsUIOut());
    }
}
