/*
 * Runs the post-battle result screen as a sequence of steps, each reported back to the object in
 * _objectGameResultStepManager through SetGameResultStep. SetResult hides every button and shows
 * the reward panel and map. OnResultWinProcess may play a campaign end-of-story talk before
 * reporting GRSM_LARGE_TALK_E, and StartMainQuest may show a cleared main-quest stamp before
 * reporting GRSM_MAIN_QUEST_E. StartButtonActive starts one per-mode coroutine that waits 0.3
 * seconds, shows that mode's buttons and reports GRSM_RSULTWINDOW_BUTTON_E. The click handlers
 * then return to the lobby, retry or re-match. OnMsgOk picks its action from _windowMessageType,
 * which the code sets before it opens a message box that names this gameObject.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ResultWindow : MonoBehaviour 
{
    /// <summary>
    /// Receives SetGameResultStep with the step that just finished, once after the talk phase, once
    /// after the main-quest phase and once after the buttons are shown.
    /// </summary>
    public GameObject _objectGameResultStepManager = null;
    public GameObject _objectMap = null;
    public GameObject _objectOk = null;
    public GameObject _objectRetry = null;
    public GameObject _objectBigOk = null;
    public GameObject _objectReward = null;
    public GameObject _objectInfoButton = null;
    public GameObject _objectHomeButton = null;
    public GameObject _objectEscortButtonList = null;
    public GameObject _objectCampaignButtonList = null;
    public GameObject _objectSpecialModeButtonList = null;
    public GameObject _objectCampaignStageStarter = null;
    public GameObject _objectSpecialModeBattleStater = null;
    public GameObject _objectDevilCastleButtonList = null;
    public GameObject _objectDevilCastleModeBattleStarter = null;
    public GameObject _objectWorldBossModeButtonList = null;
    public GameObject _objectWorldBossModeBattleStarter = null;
    public GameObject _objectArenaModeButtonList = null;
    public GameObject _objectDuelModeButtonList = null;
    public GameObject _objectDuelBattleStart = null;
    public GameObject _objectTutorialButton = null;
    /// <summary>
    /// SetResult deactivates every entry. A null array is skipped, but each element is
    /// dereferenced, so no entry may be null.
    /// </summary>
    public GameObject[] _objectInActiveList = null;
    public GameObject _objectBattleScriptWindow = null;
    public GameObject _objectLargeTalkWindow = null;
    public Transform _transformMainCamera = null;

    public GameObject _objectMenuPanel = null;
    public GameObject _objectChapterModal = null;
    public GameObject _objectChapterTabContian = null;
    public GameObject _objectChapterTabWindow = null;
    public GameObject _objectMsgBox = null;
    public GameObject _objectCurrencyUseMessageBox = null;
    public GameObject _objectBuffButton = null;
    public GameObject _objectGuildPostButton = null;
    public GameObject _objectMainQuestWindow = null;
    public GameObject _objectArenaMacthingWindow = null;
    /// <summary>
    /// Found by name on the first click in OnClickBattleLog and cached here. If the lookup fails,
    /// it stays null and the next click tries again.
    /// </summary>
    GameObject _objectBattleLog = null;

    /// <summary>
    /// Saved when the duel sword purchase box is opened, so that OnMsgOk later buys the same goods
    /// the box described.
    /// </summary>
    GoodsDataBasic _duelSwordGoodsBasic = null;         // 듀얼 소드 구매정보ㅅ
    GoodsDataBasic _newStarDuelSwordGoodsBasic = null;  // 신성 듀얼 소드 구매정보

    /// <summary>
    /// Holds the last step value passed to SetGameResultStep. UpdateBuff compares it as an int and
    /// does nothing while it is below GRSM_EXP_GAGE_E.
    /// </summary>
    int _resultState = (int)GameResultStepManagerState.GRSM_RESULTWINDOW_MOVIE_E;
    /// <summary>
    /// Chooses the branch OnMsgOk takes. It is set just before a message box is opened with this
    /// gameObject, and no code in this class resets it to RMT_NONE, so an older value can still be
    /// in place for a later box.
    /// </summary>
    ResultMessageType _windowMessageType = ResultMessageType.RMT_NONE;
    ResultData _resultData = null;
    /// <summary>
    /// _currentSeason, _currentLevel and _currentStage are only filled in by ResultCampaign.
    /// OnClickRetryStage and the chapter modal calls read them, so they hold their defaults in any
    /// other mode.
    /// </summary>
    int _currentSeason = (int)SeasonType.ST_1;
    int _currentLevel = 0;
    int _currentStage = 0;
    /// <summary>
    /// Filled by ResultWinProcess and read by OnCompleteFadeIn after the fade finishes, so it must
    /// keep its value across that callback.
    /// </summary>
    List<StoryTalkDataBasic> _talkDataList = null;

    /// <summary>
    /// Audio clip name played by StartButtonActive when the buttons slide in.
    /// </summary>
    public string _buttonSlideSound;

    /// <summary>
    /// Runs on every enable, so the home button's visibility is checked again each time the window
    /// is shown: hidden for arena tournament play and tournament observing, shown for everything
    /// else.
    /// </summary>
    void OnEnable()
    {
        if( true == BattlePlayManager.IsArenaTournamentMode() || true == BattlePlayManager.IsArenaTournamentObserverMode() )
        {
            _objectHomeButton.SetActive( false );
        }
        else
        {
            _objectHomeButton.SetActive( true );
        }   
    }

    void OnDestroy()
    {
        // Halts any per-mode coroutine that is still waiting out its 0.3 second delay.
        StopAllCoroutines();
    }

    void SetGameResultStep(int _state)
    {
        _resultState = _state;
    }

    /// <summary>
    /// Resets the screen before the result is shown. Every button group starts hidden, and the
    /// later per-mode coroutines turn on only the buttons their mode needs.
    /// </summary>
    void SetResult(ResultData _result)
    {
        _resultData = _result;
        _objectOk.SetActive(false);
        _objectRetry.SetActive(false);
        _objectBigOk.SetActive(false);
        _objectReward.SetActive(false);
        _objectInfoButton.SetActive(false);
        _objectMenuPanel.SetActive(false);
        _objectGuildPostButton.SetActive( false );

        // The reward panel ends up active even though it was switched off a few lines above. It is
        // then given the result to display.
        _objectReward.SetActive(true);
        _objectReward.SendMessage("SetResult", _resultData);

        //inActive 시켜줄 오브젝트 들
        if(_objectInActiveList != null)
        {
            for(int i=0; i<_objectInActiveList.Length; i++)
            {
                _objectInActiveList[i].SetActive(false);
            }
        }

        // Unity's object bool test, so a window with no map assigned skips the background
        // entirely.
        if(_objectMap)
        {
            _objectMap.SetActive(true);
            // The map sprite path comes from the battle's background map index, so it shows the
            // same map that was fought on.
            _objectMap.SendMessage("ChangeSpriteByPath", BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
            // The fade runs from fully transparent white to opaque white.
            _objectMap.SendMessage("StartFadeEffect", new ColorFadeData(new Color(1f, 1f, 1f, 0f), 0f, new Color(1f, 1f, 1f, 1f), 0.5f));
        }
    }

    void OnResultWinProcess()
    {
        StartCoroutine("ResultWinProcess");
    }

    /// <summary>
    /// The end talk is played only when every check passes: campaign mode, the battle index equals
    /// the season's story stage, story data exists, its end talk is not yet cleared, and the talk
    /// list is non-empty. If any check fails, the step is reported at once.
    /// </summary>
    IEnumerator ResultWinProcess()
    {    
        // ================================ 시네마틱 토크 시작
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
        {
            CampaignModeBattleBasic campaignBasic = BattlePlayManager.GetCampaignModeBattleBasic();

            if(campaignBasic._index == UserCampaignManager.GetCampaignStoryStage(campaignBasic._seasonType))
            {
                StoryDataBasic storyDataBasic = StoryData.GetStoryDataBasicByCode(campaignBasic._storyDataListCode);

                if( storyDataBasic != null && 
                    UserCampaignManager.IsLargeTalkClear(campaignBasic._seasonType, storyDataBasic._endTalkStartCode) == false)
                {
                    _talkDataList = storyDataBasic.GetEndTalkList();

                    if( _talkDataList != null && 0 < _talkDataList.Count)
                    {
                        // The talk is marked cleared before the repeat check. During battle repeat
                        // it is therefore recorded as cleared even though it is never shown.
                        UserCampaignManager.AddLargeTalkClear(campaignBasic._seasonType, storyDataBasic._endTalkStartCode, false, false);

                        // 반복감시면 패스
                        if( BattleRepeatManager.IsBattleRepeat() == false )
                        {
                            // The coroutine ends here without reporting a step. The report comes
                            // later, when the talk window calls OnCompleteLargeTalkStep.
                            BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(OnCompleteFadeIn));

                            // ================================ 여기서 빠져나간다 캐뉴마틱 토크 코루틴이다.
                            yield break;
                        }
                    }
                }
            }
        }
        // Reached on every path except the one that fades into the talk.
        OnCompleteLargeTalkStep();
    }

    void OnCompleteFadeIn()
    {
        _objectLargeTalkWindow.SetActive(true);
        // Passes this gameObject and the method name "OnCompleteLargeTalkStep" so the talk window
        // can report completion back by name.
        _objectLargeTalkWindow.SendMessage("SetTalkValue", new LargeTalkValue(_talkDataList, gameObject, "OnCompleteLargeTalkStep", true, false));
    }

    void OnCompleteLargeTalkStep()
    {
        _objectGameResultStepManager.SendMessage("SetGameResultStep", (int)GameResultStepManagerState.GRSM_LARGE_TALK_E);
    }

    /// <summary>
    /// Takes the mission the helper marks as newly inserted and then clears it on the helper. Only
    /// a mission in MIS_CLEAR state opens the quest window. Other missions are logged, and the step
    /// is reported at once.
    /// </summary>
    void StartMainQuest()
    {
        // ================================ 메인퀘스트 체크
        MissionInvenBasic resultMission = null;

        if(MainQuestHelper.instance != null)
        {
            resultMission = MainQuestHelper.instance.GetNewInsertMission();

            MainQuestHelper.instance.SetMissionInvenBasic(null);
        }
        
        if(resultMission != null)
        {
            if(resultMission.GetMissionInvenState() == MissionInvenState.MIS_CLEAR)
            {
                _objectMainQuestWindow.SetActive(true);
                _objectMainQuestWindow.SendMessage("SetStempAnim", true);
                _objectMainQuestWindow.SendMessage("SetMissionInvenBasic", resultMission);
                // The window is given this object and the close function name, so closing it calls
                // OnCompleteMainQuestStep here.
                _objectMainQuestWindow.SendMessage("SetEventTrigger", gameObject);
                _objectMainQuestWindow.SendMessage("SetCloseFuction", "OnCompleteMainQuestStep");
            }
            else
            {
                BugCheckManager.WritingMainQuestMissionLog(resultMission);

                OnCompleteMainQuestStep();
            }
        }
        else
        {
            OnCompleteMainQuestStep();
        }
    }

    /// <summary>
    /// When IsNotChangeLevel is true the step is not reported, so the step manager does not move
    /// past the main-quest phase.
    /// </summary>
    void OnCompleteMainQuestStep()
    {
        // 화면이 뭔가 바뀌어 버렸다.
        if(LoadingManager.IsNotChangeLevel() == true)
        {
            return;
        }

        _objectGameResultStepManager.SendMessage("SetGameResultStep", (int)GameResultStepManagerState.GRSM_MAIN_QUEST_E);
    }

    // 해당 함수는 GameResultStepManager에서 진입하는 방법으로만 호출됩니다.
    void StartButtonActive()
    {
        // Each case starts its coroutine by name. For example, BATTLE_MODE_RUNE_DUNGEON starts
        // ResultSpecialDungeon, and any mode not listed falls to ResultSetRewardWindow.
        GameUtil.PlayAudio(SoundType.ST_EFFECT, _buttonSlideSound);

        switch((BattleModeType)BattlePlayManager.GetBattleModeType())
        {
            case BattleModeType.BATTLE_MODE_ARENA:
                StartCoroutine("ResultArena");
                break;
            case BattleModeType.BATTLE_MODE_ARENA_FRIENDLY:
                StartCoroutine("ResultArenaFriendly");
                break;
            case BattleModeType.BATTLE_MODE_ESCORT:
                StartCoroutine("ResultEscort");
                break;
            case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
            case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
                StartCoroutine("ResultSetRewardWindow");
                break;
            case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
            case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
                StartCoroutine("ResultCampaign");
                break;
            case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
            case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
            case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
                StartCoroutine("ResultSpecialDungeon");
                break;
            case BattleModeType.BATTLE_MODE_DUEL_PLAY:
                StartCoroutine("ResultDuel");
                break;
            case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
                StartCoroutine("ResultDevilCastle");
                break;
            case BattleModeType.BATTLE_MODE_GUILDWARS:
                StartCoroutine("ResultGuildwar");
                break;
            case BattleModeType.BATTLE_MODE_WORLD_BOSS:
                StartCoroutine("ResultWorldBoss");
                break;
            case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
                StartCoroutine("ResultWorldBossTraining");
                break;
            case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
                StartCoroutine("ResultNewStarDuel");
                break;
            case BattleModeType.BATTLE_MODE_PARTY_RAID:
                StartCoroutine("ResultPartyRaid");
                break;
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT:
                StartCoroutine("ResultArenaTournament");
                break;
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
                StartCoroutine("ResultArenaObserver");
                break;

            default:
                StartCoroutine("ResultSetRewardWindow");
                break;
        }
    }

    // 영토확장, 뱅가드 - 긍지
    IEnumerator ResultSetRewardWindow()
    {
        yield return new WaitForSeconds(0.3f);

        if (BattlePlayManager.IsEscortMode() == true || BattlePlayManager.IsTerritorialExpansion() == true)
            _objectBigOk.SetActive(true);
        else
        {
            _objectOk.SetActive(true);
            _objectRetry.SetActive(true);
        }

        if( BattlePlayManager.IsGuildWar() )
        {
            _objectGuildPostButton.SetActive( true );
        }

        ResultEventAfterObjectActive();
    }

    // 카발이미숑
    IEnumerator ResultEscort()
    {
        yield return new WaitForSeconds(0.3f);
        _objectEscortButtonList.SetActive(true);
        _objectEscortButtonList.SendMessage("SetEscortResultButton", _resultData.IsResultWin());
        ResultEventAfterObjectActive();
    }

    // 캠팽인
    IEnumerator ResultCampaign()
    {
        yield return new WaitForSeconds(0.3f);
        _objectCampaignButtonList.SetActive(true);
        _objectCampaignButtonList.SendMessage("SetCampaignResultButton", _resultData.IsResultWin());

        // 선택 챕터변경
        CampaignModeBattleBasic campaignBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();

        _currentSeason = campaignBattleBasic._seasonType;
        _currentLevel = (int)UserCampaignManager.GetSelectChapterLevel(_currentSeason);
        _currentStage = BattlePlayManager.GetCampaignModeBattleBasicStageNumber();
        
        ResultEventAfterObjectActive();

        // UpdateBuff is called only by the campaign, duel, new-star duel and rune dungeon results.
        UpdateBuff();
    }

    IEnumerator ResultArena()
    {
        yield return new WaitForSeconds(0.3f);

        _objectArenaModeButtonList.SetActive(true);

        ResultEventAfterObjectActive();
    }

    IEnumerator ResultArenaFriendly()
    {
        yield return new WaitForSeconds(0.3f);
        _objectBigOk.SetActive( true );
        ResultEventAfterObjectActive();
    }

    IEnumerator ResultArenaTournament()
    {
        yield return new WaitForSeconds(0.3f);
        _objectBigOk.SetActive( true );
        ResultEventAfterObjectActive();
    }


    IEnumerator ResultArenaObserver()
    {
        yield return new WaitForSeconds(0.3f);
        _objectBigOk.SetActive( true );
        ResultEventAfterObjectActive();
    }

    // 듀얼모드
    IEnumerator ResultDuel()
    {
        yield return new WaitForSeconds(0.3f);

        DuelBattleStartButtonState duelModeState = DuelBattleStartButtonState.NONE;

        if(GlobalDateManager.GetDuelWeekState() == 0)
        {
            // 휴식중입니다.
            duelModeState = DuelBattleStartButtonState.DBSBS_BREAK_TIME;
        }

        _objectDuelModeButtonList.SetActive(true);
        _objectDuelBattleStart.SendMessage("SetButton", duelModeState);

        ResultEventAfterObjectActive();

        UpdateBuff();
    }

    // 던젼
    IEnumerator ResultSpecialDungeon()
    {
        yield return new WaitForSeconds(0.3f);
        _objectSpecialModeButtonList.SetActive(true);
        ResultEventAfterObjectActive();

        // The buff button is refreshed only in rune dungeon mode, not in the growth or event
        // dungeons that share this coroutine.
        if(BattlePlayManager.IsSpecialRuneMode() == true)
        {
            UpdateBuff();
        }
    }
    
    // 악마의성
    IEnumerator ResultDevilCastle()
    {
        yield return new WaitForSeconds(0.3f);
        _objectDevilCastleButtonList.SetActive(true);
        ResultEventAfterObjectActive();
    }

    IEnumerator ResultGuildwar()
    {
        yield return new WaitForSeconds(0.3f);
        _objectBigOk.SetActive(true);
        ResultEventAfterObjectActive();
    }

    // 월드 보스
    IEnumerator ResultWorldBoss()
    {
        yield return new WaitForSeconds(0.3f);
        _objectWorldBossModeButtonList.SetActive(true);
        ResultEventAfterObjectActive();

        if(WorldBossManager.BattleClearMsgType == WorldBossBattleClearMsgType.WBBCMT_MISSION_COMPLETE)
        {
            if(FindObjectManager.instance)
            {
                // Passes null as the message box object. This leaves _windowMessageType unchanged,
                // unlike the timeout branch below.
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2752),
                                                                null,
                                                                MsgBoxType.MSG_SHADOW_OK,
                                                                0f,
                                                                MsgCommandType.MCT_NONE,
                                                                string.Empty,
                                                                string.Empty,
                                                                "GUI1*textbar_char1"));
            }
        }
        else if(WorldBossManager.BattleClearMsgType == WorldBossBattleClearMsgType.WBBCMT_TIMEOUT)
        {
            if(FindObjectManager.instance)
            {
                // Set before the box opens, so that if OnMsgOk is received it takes the lobby path
                // through OnClickHomeButton.
                _windowMessageType = ResultMessageType.RMT_MOVE_LOBBY;
                
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(4002),
                                                                            gameObject,
                                                                            MsgBoxType.MSG_SHADOW_OK,
                                                                            0f,
                                                                            MsgCommandType.MCT_NONE,
                                                                            string.Empty,
                                                                            string.Empty,
                                                                            "GUI1*textbar_char1"));
            }
        }
    }

    // 월드 보스 훈련
    IEnumerator ResultWorldBossTraining()
    {
        yield return new WaitForSeconds(0.3f);
        _objectWorldBossModeButtonList.SetActive(true);
        ResultEventAfterObjectActive();
    }


    // 신성 듀얼모드
    IEnumerator ResultNewStarDuel()
    {
        yield return new WaitForSeconds(0.3f);

        DuelBattleStartButtonState duelModeState = DuelBattleStartButtonState.NONE;

        if(GlobalDateManager.GetNewStarDuelWeekState() == 0)
        {
            // 휴식중입니다.
            duelModeState = DuelBattleStartButtonState.DBSBS_BREAK_TIME;
        }

        _objectDuelModeButtonList.SetActive(true);
        _objectDuelBattleStart.SendMessage("SetButton", duelModeState);

        ResultEventAfterObjectActive();

        UpdateBuff();
    }

    IEnumerator ResultPartyRaid()
    {
        yield return new WaitForSeconds(0.3f);
        _objectBigOk.SetActive(true);
        ResultEventAfterObjectActive();
    }

    /// <summary>
    /// Shows the buff button when at least one exp buff source is counted. A win counts once if the
    /// exp rate for the earned star count is above 1.0. Event, usable item and week boost counts
    /// are added to that. For example, a win at rate 1.2 plus one item buff gives 2, so the button
    /// is shown; a total of 0 hides it.
    /// </summary>
    void UpdateBuff()
    {        
        // Until the step manager has reached the exp gauge step, the button is left as it is.
        if(_resultState < (int)GameResultStepManagerState.GRSM_EXP_GAGE_E)
        {
            return;
        }

        int buffCount = 0;

        if( _resultData.IsResultWin() == true && CharBalanceData.GetBalanceBasicList().GetResultExpRate(BattlePlayManager.GetResultStar()) > 1.0)
        {
            buffCount++;
        }

        buffCount += EventDateManager.GetEventCountByEventType(3, (int)EventTypeCodeData.ET_EXPORE_POWER_BUFF);
        buffCount += UseItemInvenManager.GetBuffCount((int)UsableItemType.UIT_EXP_BUFF30);
        buffCount += WeekBoostData.GetWeekBoostTotalCountByHappenDay(WeekBoostData.CrrentWeek);

        if(buffCount > 0)
        {
            _objectBuffButton.SetActive(true);
            _objectBuffButton.SendMessage("UpdateBuff");
        }
        else
        {
            _objectBuffButton.SetActive(false);
        }
    }

    /// <summary>
    /// The order is: info button and menu panel, then OnShowProcess, then the tutorial button, and
    /// the step report last. The step manager therefore advances only after everything is visible.
    /// </summary>
    void ResultEventAfterObjectActive()
    {
        _objectInfoButton.SetActive(true);
        _objectMenuPanel.SetActive(true);

        // SendMessage on its own gameObject reaches every component on it that has OnShowProcess.
        // With Unity's default options, an error is logged if none does.
        gameObject.SendMessage("OnShowProcess");

        SetTutorial();

        _objectGameResultStepManager.SendMessage("SetGameResultStep", (int)GameResultStepManagerState.GRSM_RSULTWINDOW_BUTTON_E);
    }

    /// <summary>
    /// The tutorial group number depends only on win or loss (34 or 39), never on the battle mode.
    /// </summary>
    void SetTutorial()
    {
        int setTutorialGroupCode = 0;

        if (_resultData.IsResultWin() == true)
        {
            // 승리했을 경우.
            setTutorialGroupCode = 34;
        }
        else
        {
            // 패배했을 경우.
            setTutorialGroupCode = 39;
        }

        _objectTutorialButton.SetActive(true);
        _objectTutorialButton.SendMessage("SetGroupNumber", setTutorialGroupCode);
    }

    // 돌아가이씨
    public void OnClickOk()
    {
        if(BattlePlayManager.IsSpecialTotalMode() == true)
        {
            LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_SPECIAL);
        }

        if(BattlePlayManager.IsArenaTournamentMode() == true || BattlePlayManager.IsArenaTournamentObserverMode() == true)
        {
            LobbyDefaultWindow.SetDefaultWindow( LobbyWindowType.LWT_ARENA_TOURNAMENT );
        }

        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadLobbyScene));
    }

    // 로비 다시하이씨
    public void OnClickRetry()
    {
        
    }

    /// <summary>
    /// The UI disable state is reset before the lobby load starts. The empty string is passed as
    /// the second load argument.
    /// </summary>
    void LoadLobbyScene()
    {
        UIDisableManager.SetLobbyMoveInitionliaze();

        LoadingManager.LoadLevelAsync((int)LevelType.LT_LOBBY_SCENE, string.Empty);
    }

    // 챕터 넘어가기
    public void OnClickNextStage()
    {
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() == true && BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
        {
            CampaignModeBattleBasic currentCampaignBasic = BattlePlayManager.GetCampaignModeBattleBasic();
            CampaignModeBattleBasic nextCampaignBasic = null;

            if(currentCampaignBasic != null)
            {
                // If the current battle is null, the next one stays null and so does the fallback.
                // The message is still shown, but the check below skips opening the modal.
                nextCampaignBasic = CampaignModeData.Data(currentCampaignBasic._seasonType).GetCampaignBattleBasicByIndex(currentCampaignBasic._index + 1);
            }

            if(nextCampaignBasic == null)
            {
                nextCampaignBasic = currentCampaignBasic;

                if(FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1214), 
                                                                                null, 
                                                                                MsgBoxType.MSG_SHADOW_OK, 
                                                                                0f, 
                                                                                MsgCommandType.MCT_NONE,
                                                                                string.Empty,
                                                                                string.Empty,
                                                                                "GUI1*textbar_char1"));
                }
            }

            if(nextCampaignBasic != null)
            {
                UserCampaignManager.SetSelectChapterNumber(nextCampaignBasic._seasonType, nextCampaignBasic._chapterIndex);
                _objectChapterModal.SetActive(true);
                // Passes _currentLevel, which only ResultCampaign fills in.
                _objectChapterTabWindow.SendMessage("OnFixedSelect", _currentLevel);
                _objectChapterTabContian.SendMessage("SetTargetStageByBasic", nextCampaignBasic);
            }
        }
    }

    /// <summary>
    /// Like OnClickNextStage, but it always opens the chapter modal on the battle that was just
    /// played.
    /// </summary>
    public void OnClickSelectChapter()
    {
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
        {
            CampaignModeBattleBasic currentCampaignBasic = BattlePlayManager.GetCampaignModeBattleBasic();

            if(currentCampaignBasic != null)
            {
                UserCampaignManager.SetSelectChapterNumber(currentCampaignBasic._seasonType, currentCampaignBasic._chapterIndex);
                _objectChapterModal.SetActive(true);
                _objectChapterTabWindow.SendMessage("OnFixedSelect", _currentLevel);
                _objectChapterTabContian.SendMessage("SetTargetStageByBasic", currentCampaignBasic);
            }
        }
    }

    // 돌아가이씨. (이 함수가 백버튼과 동일한 기능)
    public void OnClickBackButton()
    {
        if(BattleRepeatManager.IsBattleRepeat() == true)
        {
            BattleRepeatManager.Initialize();
        }

        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadLobbyScene));
    }

    /// <summary>
    /// Same as OnClickBackButton, but it first sets the lobby default window to LWT_NONE. OnMsgOk's
    /// lobby path comes here.
    /// </summary>
    public void OnClickHomeButton()
    {
        if(BattleRepeatManager.IsBattleRepeat() == true)
        {
            BattleRepeatManager.Initialize();
        }

        LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);

        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadLobbyScene));
    }

    // 재탐색 버튼
    public void OnClickDuelReSerch()
    {    
        if(BattlePlayManager.IsNewStarDuelPlayMode() == true)
        {
            OnClickNewStarDuelReSerch();
            return;
        }

        if(DuelModeManager.IsMatchSyncDelay() == true)
        {
            return;
        }

        if(GlobalDateManager.GetDuelWeekState() == 0)
        {
            if(FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2377), 
                                                                null, 
                                                                MsgBoxType.MSG_SHADOW_OK, 
                                                                0f, 
                                                                MsgCommandType.MCT_NONE,
                                                                string.Empty,
                                                                string.Empty,
                                                                "GUI1*textbar_char1"));
            }
            return;
        }

        if(IsCheckDuelSwordAbleBattle(DuelModeData.GetData()._duelSwordPoint) == false)
        {
            // 재화가 부족하면,  메세지 박스가 오픈 될것이므로 종료한다.
            return;
        }

        // The inventory limit is checked only when the manager instance exists; without it, the
        // check is skipped.
        if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
        {
            return;
        }

        // 매칭요청을한다.
        WebServerModule.instance.Request(new OwnerDuelModeStartRequest(gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteDuelBattleStart)));
    }
    
    /// <summary>
    /// Mirrors OnClickDuelReSerch, using the new-star duel data, text codes and request.
    /// </summary>
    void OnClickNewStarDuelReSerch()
    {    
        if(NewStarDuelManager.IsMatchSyncDelay() == true)
        {
            return;
        }

        if(GlobalDateManager.GetNewStarDuelWeekState() == 0)
        {
            if(FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2862), 
                                                                null, 
                                                                MsgBoxType.MSG_SHADOW_OK, 
                                                                0f, 
                                                                MsgCommandType.MCT_NONE,
                                                                string.Empty,
                                                                string.Empty,
                                                                "GUI1*textbar_char1"));
            }
            return;
        }

        if(IsCheckNewStarDuelSwordAbleBattle(NewStarDuelData.GetData()._newStarDuelSwordPoint) == false)
        {
            // 재화가 부족하면,  메세지 박스가 오픈 될것이므로 종료한다.
            return;
        }

        if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
        {
            return;
        }

        // 매칭요청을한다.
        WebServerModule.instance.Request(new OwnerNewStarDuelStartRequest(gameObject, new WebRequestBasic.RequestCompleteDelegate(OnCompleteNewStarDuelBattleStart)));
    }

    // 재탐색 버튼
    public void OnClickArenaReMatch()
    {
        if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
        {
            return;
        }

        _objectArenaMacthingWindow.SetActive(true);
        _objectArenaMacthingWindow.SendMessage("StartArenaMatching");
    }

    /// <summary>
    /// Returns true when the owned duel swords are at least the amount needed. Otherwise it returns
    /// false after opening a box: a plain notice when no shop goods exist, or a purchase box for
    /// the goods.
    /// </summary>
    bool IsCheckDuelSwordAbleBattle(int _needDuelSword)
    {
        // 듀얼소드가 부족한지 체크
        if(UserDataManager.UserData.GetDuelSword() < _needDuelSword)
        {
            _duelSwordGoodsBasic = ShopGoodsData.GetDuelSwordGoodsDataBasic();

            if(_duelSwordGoodsBasic == null)
            {
                if(FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2342)));
                }
                return false;
            }
            
            // In the text, "$" becomes the price currency name and buy count, for example "<name>
            // 50". "@" becomes the duel sword currency name and the maximum duel sword count.
            string content = LocalTextData.GetLocalText(2362);

            // The int buy type is narrowed to a byte before the enum cast, so values outside 0 to
            // 255 wrap around.
            ElementType currencyType = (ElementType)(byte)_duelSwordGoodsBasic._buyType;
            int currencyCode = _duelSwordGoodsBasic._buyCode;
            int currencyCount = _duelSwordGoodsBasic._buyCount;

            // Set before the box opens so that OnMsgOk treats a confirm as a duel sword purchase.
            _windowMessageType = ResultMessageType.RMT_BUY_DUELSWORD_CHARGE;

            content = content.Replace("$", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(_duelSwordGoodsBasic._buyType), currencyCount.ToString()));
            content = content.Replace("@", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB((int)ElementType.ET_DUELSWORD), DuelModeData.GetData()._maxDuelSword));

            if(FindObjectManager.instance != null)
            {
                // This gameObject is passed as the box's object. The two trailing numbers are
                // passed through unchanged.
                FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(content, 
                                                                                               currencyType,
                                                                                               currencyCode, 
                                                                                               currencyCount, 
                                                                                               gameObject, 
                                                                                               2166, 
                                                                                               1693));
                            
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same flow as IsCheckDuelSwordAbleBattle, using new-star goods and text. It sets the same
    /// message type, and OnMsgOk tells the two apart by the current battle mode.
    /// </summary>
    bool IsCheckNewStarDuelSwordAbleBattle(int _needNewStarDuelSword)
    {
        // 신성 듀얼소드가 부족한지 체크
        if(UserDataManager.UserData.GetNewStarDuelSword() < _needNewStarDuelSword)
        {
            _newStarDuelSwordGoodsBasic = ShopGoodsData.GetNewStarDuelSwordGoodsDataBasic();

            if(_newStarDuelSwordGoodsBasic == null)
            {
                if(FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2851)));
                }
                return false;
            }
            
            string content = LocalTextData.GetLocalText(2850);

            ElementType currencyType = (ElementType)(byte)_newStarDuelSwordGoodsBasic._buyType;
            int currencyCode = _newStarDuelSwordGoodsBasic._buyCode;
            int currencyCount = _newStarDuelSwordGoodsBasic._buyCount;

            _windowMessageType = ResultMessageType.RMT_BUY_DUELSWORD_CHARGE;

            content = content.Replace("$", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(_newStarDuelSwordGoodsBasic._buyType), currencyCount.ToString()));
            content = content.Replace("@", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB((int)ElementType.ET_NEW_STAR_DUEL_SWORD), NewStarDuelData.GetData()._maxNewStarDuelSword));

            if(FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(content, 
                                                                                               currencyType,
                                                                                               currencyCode, 
                                                                                               currencyCount, 
                                                                                               gameObject, 
                                                                                               2166, 
                                                                                               1693));
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Resets BattlePlayManager, then sets the duel map, the mode and the duel play data, starts
    /// the battle, and fades into the battle scene.
    /// </summary>
    void OnCompleteDuelBattleStart()
    {
        BattlePlayManager.Initialize();
        BattlePlayManager.SetBackgroundMapIndex(DuelModeData.GetData()._duelBattleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_PLAY, true);
        BattlePlayManager.SetPlayDataByDuel();
        BattlePlayManager.StartBattle();
        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadBattleViewScene));
    }

    /// <summary>
    /// Same sequence as OnCompleteDuelBattleStart, using the new-star duel map, mode and play data.
    /// </summary>
    void OnCompleteNewStarDuelBattleStart()
    {
        BattlePlayManager.Initialize();
        BattlePlayManager.SetBackgroundMapIndex(NewStarDuelData.GetData()._newStarDuelBattleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY, true);
        BattlePlayManager.SetPlayDataByNewStarDuel();
        BattlePlayManager.StartBattle();
        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(LoadBattleViewScene));
    }
    // 챕터 다시하기
    public void OnClickRetryStage()
    {
        if(BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
        {
            if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
            {
                return;
            }

            int number = _currentStage;

            // Restores the chapter level captured in ResultCampaign before asking the stage
            // starter to prepare the battle with that stage number.
            UserCampaignManager.SetSelectChapterLevel(_currentSeason, (StageLevelValue)_currentLevel);
            _objectCampaignStageStarter.SendMessage("StageBattleReady", CampaignModeData.Data(_currentSeason).GetCampaignBattleBasicByNumber(number));
        }
        else if(BattlePlayManager.IsEscortMode() == true)
        {
            EscortBattlePointBasic pointBasic = EscortBattleInfoData.GetPointBasicByIndex(EscortBattleManager.GetProgressStage());
            if(pointBasic == null)
            {
                return;
            }

            int createCurrencyType = EscortBattleInfoData.Info._escortTargetRevivalGoodsType;
            string currencyType = LocalTextData.GetCurrencyNameNoneBB(createCurrencyType);
            // The revival cost is the base count plus the create value times a constant, truncated
            // toward zero. For example, 100 + (int)(3 * 1.5) = 104.
            int createCurrencyCount = EscortBattleInfoData.Info._escortTargetRevivalGoodsCount + (int)(EscortBattleManager.GetCreateValue() * EscortBattleInfoData.Info._escortTargetRevivalGoodsConstant);

            string content = LocalTextData.GetLocalText(1332);
            content = content.Replace("$", createCurrencyCount.ToString());
            content = content.Replace("@", pointBasic._name);

            // _windowMessageType is not set here, so OnMsgOk reaches its escort path only when the
            // type holds neither of the other two values.
            _objectCurrencyUseMessageBox.SetActive(true);
            _objectCurrencyUseMessageBox.SendMessage("SetMessageBox", 
                new CurrencyUseMessageBoxData(currencyType + " " + content,
                (ElementType)(byte)createCurrencyType, 
                0,
                createCurrencyCount, 
                gameObject, 
                1334, 
                10034));
        }
        else if(BattlePlayManager.IsSpecialTotalMode() == true)
        {
            if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
            {
                return;
            }

            BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(OnFadeInCompleteSpecialStart));
        }
        else if(BattlePlayManager.IsDuelBattlePlayMode() == true)
        {
            OnClickDuelReSerch();
        }
        else if(BattlePlayManager.IsNewStarDuelPlayMode() == true)
        {
            OnClickNewStarDuelReSerch();
        }
        else if(BattlePlayManager.IsDevilCastleMode() == true)
        {
            if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
            {
                return;
            }

            BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(OnFadeInCompleteDevilCastleStart));
        }
        else if(BattlePlayManager.IsWorldBossMode() == true)
        {
            // With no time left, the box is opened with RMT_MOVE_LOBBY, so confirming it sends the
            // player home.
            if(WorldBossManager.RemainSeconds <= 0)
            {
                if(FindObjectManager.instance)
                {
                    _windowMessageType = ResultMessageType.RMT_MOVE_LOBBY;
                
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(4001),
                                                                                gameObject,
                                                                                MsgBoxType.MSG_SHADOW_OK,
                                                                                0f,
                                                                                MsgCommandType.MCT_NONE,
                                                                                string.Empty,
                                                                                string.Empty,
                                                                                "GUI1*textbar_char1"));
                }
                return;
            }
            
            if(WorldBossManager.BossInfo.IsMissionComplete() == true)
            {
                if(FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2751)));
                }
                return;
            }

            if(InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
            {
                return;
            }

            BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(OnFadeInCompleteWorldBossStart));
        }
        else if(BattlePlayManager.IsWorldBossTrainingMode() == true)
        {
            BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(OnFadeInCompleteWorldBossTriningStart));
        }
    }

    void OnFadeInCompleteSpecialStart()
    {
        _objectSpecialModeBattleStater.SendMessage("SetSpecialModeBattleReady", BattlePlayManager.GetSpecialModeBattleBasic());
    }

    void OnFadeInCompleteDevilCastleStart()
    {
        _objectDevilCastleModeBattleStarter.SendMessage("SetBattleReady", BattlePlayManager.GetDevilCastleModeBasic());
    }

    /// <summary>
    /// The world boss point counters are zeroed before a new run is prepared. Training does the
    /// same.
    /// </summary>
    void OnFadeInCompleteWorldBossStart()
    {
        WorldBossManager.DefaultPoint = 0;
        WorldBossManager.PlayPoint = 0;

        _objectWorldBossModeBattleStarter.SendMessage("SetBattleReady", BattlePlayManager.GetWorldBossBasic());
    }

    void OnFadeInCompleteWorldBossTriningStart()
    {
        WorldBossManager.DefaultPoint = 0;
        WorldBossManager.PlayPoint = 0;

        _objectWorldBossModeBattleStarter.SendMessage("SetBattleReadyByTraining", BattlePlayManager.GetWorldBossBasic());
    }

    /// <summary>
    /// Handles confirmation in three ways. A duel sword purchase picks the goods by the current
    /// mode. If the player has less currency than the price, a shop box opens on the gold or
    /// jewelry tab, for example a price of 30 jewelry with 20 owned. Otherwise a purchase request
    /// is sent. RMT_MOVE_LOBBY goes home. Any other type pays for the escort retry.
    /// </summary>
    void OnMsgOk()
    {
        if( _windowMessageType == ResultMessageType.RMT_BUY_DUELSWORD_CHARGE )
        {
            GoodsDataBasic goodsBasic = null;

            if(BattlePlayManager.IsDuelBattlePlayMode() == true)
            {
                goodsBasic = _duelSwordGoodsBasic;
            }
            else if(BattlePlayManager.IsNewStarDuelPlayMode() == true)
            {
                goodsBasic = _newStarDuelSwordGoodsBasic;
            }

            // If neither duel mode is active, or no goods were saved, the confirm does nothing.
            if(goodsBasic == null)
            {
                return;
            }

            if(UserDataManager.UserData.GetCurrencyCountByElementType(goodsBasic._buyType) < goodsBasic._buyCount)
            {
                ShopTabType tabType = ShopTabType.STT_AP;

                switch((ElementType)(byte)goodsBasic._buyType)
                {
                    case ElementType.ET_GOLD:
                        tabType = ShopTabType.STY_GOLD;
                        break;
                    case ElementType.ET_JEWELRY:
                        tabType = ShopTabType.STY_JEWELRY;
                        break;
                    // Only gold and jewelry have a shop tab. Any other price currency shows an
                    // error box and stops.
                    default:
                        if(FindObjectManager.instance != null)
                        {
                            FindObjectManager.instance.SetMessageBox(new MessageBoxData("상점 이동 잘못된 접근 : " + ((ElementType)(byte)goodsBasic._buyType).ToString()));
                        }
                        return;
                }

                if(FindObjectManager.instance != null)
                {
                    FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(tabType, false));
                }
            }
            else
            {
                PurchaseManager.Instance.OnRequest(new ShopRequestData(0, ShopType.ST_NORMAL, goodsBasic, null));
            }
            return;
        }

        if( _windowMessageType == ResultMessageType.RMT_MOVE_LOBBY )
        {
            OnClickHomeButton();
            return;
        }

        // Uses the same cost formula as OnClickRetryStage, so it checks the same amount the box
        // showed.
        int createCurrencyCount = EscortBattleInfoData.Info._escortTargetRevivalGoodsCount + (int)(EscortBattleManager.GetCreateValue() * EscortBattleInfoData.Info._escortTargetRevivalGoodsConstant);
        int createCurrencyType = EscortBattleInfoData.Info._escortTargetRevivalGoodsType;
        int currencyCount = UserDataManager.UserData.GetCurrencyCountByElementType(createCurrencyType);

        // 돈가지고 있는지 확인 소비예정
        if (currencyCount < createCurrencyCount)
        {
            // A shortfall shows a lack-of-currency message on the window's own message box, set to
            // close on a timer, and no request is sent.
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetCurrencyMentLack(createCurrencyType),
                                                                      null,
                                                                      MsgBoxType.MSG_TIMECLOSE,
                                                                      1f,
                                                                      MsgCommandType.MCT_NONE,
                                                                      string.Empty,
                                                                      string.Empty,
                                                                      "GUI1*textbar_char1"));
            return;
        }

        // 돈을 가져가..
        WebServerModule.instance.Request(new EscortBattleRetry(_objectMsgBox, new WebRequestBasic.RequestCompleteDelegate(StartEscortBattleReady)));                
    }

    void OnMsgX()
    {
    }

    public void StartEscortBattleReady()
    {
        BlackScene.instance.SetFadeIn(new BlackScene.FadeCompleteDelegate(EscortBattleReadyFadeInComplete));
    }

    /// <summary>
    /// Looks up the current escort point again. If none is found, it returns without starting a
    /// battle or loading a scene.
    /// </summary>
    void EscortBattleReadyFadeInComplete()
    {
        EscortBattlePointBasic pointBasic = EscortBattleInfoData.GetPointBasicByIndex(EscortBattleManager.GetProgressStage());
        if(pointBasic == null)
        {
            return;
        }

        BattlePlayManager.SetBackgroundMapIndex(pointBasic._battleMapIndex);
        BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_ESCORT, true);
        BattlePlayManager.SetPlayDataByEscort(pointBasic);

        // Seeds the play random from the escort seed plus the progress stage. For example, seed
        // 1000 at stage 3 gives 1003, and the same seed and stage always give the same value.
        PlayRandomManager.CreateRandom(EscortBattleManager.GetRandomSeed() + EscortBattleManager.GetProgressStage());

        // Unlike the duel callbacks, no BattlePlayManager.Initialize runs before the escort data
        // is set. The scene load also runs directly, because this is already a fade callback.
        BattlePlayManager.StartBattle();

        LoadBattleViewScene();
    }

    public void OnClickBattleLog()
    {
        if( null == _objectBattleLog )
        {
            _objectBattleLog = FindObjectManager.instance.GetObject( "BattleLogWindow - Modal" );
        }

        if( null != _objectBattleLog )
        {
            _objectBattleLog.SetActive( true );
        }
    }

    /// <summary>
    /// Loads the battle view scene and passes the map's UI path as the second argument.
    /// </summary>
    void LoadBattleViewScene()
    {
        GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
    
        LoadingManager.LoadLevelAsync((int)LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
    }

    /// <summary>
    /// StartFailNotEnough, StartFailMatch and StartFailClose each pass a repeat stop state and a
    /// text code. StartFailClose picks the code by duel mode and does nothing when neither duel
    /// mode is active.
    /// </summary>
    void StartFailNotEnough()
    {
        DuelStartFailMessage(BattleRepeatState.BRS_STOP_MOVEMENT, 2342);
    }

    void StartFailMatch()
    {
        DuelStartFailMessage(BattleRepeatState.BRS_STOP_FAIL_DUEL_MATCH, 2343);
    }

    void StartFailClose()
    {
        if(BattlePlayManager.IsDuelBattlePlayMode() == true)
        {
            DuelStartFailMessage(BattleRepeatState.BRS_STOP_DUNGEON_CLOSE, 2377);
        }
        else if(BattlePlayManager.IsNewStarDuelPlayMode() == true)
        {
            DuelStartFailMessage(BattleRepeatState.BRS_STOP_DUNGEON_CLOSE, 2862);
        }
    }

    /// <summary>
    /// During battle repeat, the repeat alarm is refreshed if active, the repeat window opens with
    /// the stop state, and repeat is ended. Outside repeat, only a message with the text code is
    /// shown. Nothing happens without FindObjectManager.
    /// </summary>
    void DuelStartFailMessage(BattleRepeatState _state, int _msgCode)
    {
        if(FindObjectManager.instance != null)
        {
            if(BattleRepeatManager.IsBattleRepeat() == true)
            {
                GameObject objectBattleRepeatAlarm = FindObjectManager.instance.GetObject("BattleRepeatAlarm");
                if(objectBattleRepeatAlarm != null && objectBattleRepeatAlarm.activeInHierarchy == true)
                {
                    objectBattleRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
                }

                GameObject objectBattleRepeatWindow = FindObjectManager.instance.GetObject("BattleRepeatWindow");
                if(objectBattleRepeatWindow != null)
                {
                    objectBattleRepeatWindow.SetActive(true);
                    objectBattleRepeatWindow.SendMessage("SetBattleRepeatWindow", _state);
                }
                
                BattleRepeatManager.Initialize();
            }
            else
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(_msgCode)));
            }
        }
    }

    /// <summary>
    /// The three values OnMsgOk can branch on: no pending action, a duel sword purchase, or a move
    /// to the lobby.
    /// </summary>
    enum ResultMessageType
    {
        RMT_NONE,
        RMT_BUY_DUELSWORD_CHARGE,
        RMT_MOVE_LOBBY,
    }
}
