/*
 * Runs a turn-based battle between a blue and a red team of BattleCharData lists. Start copies
 * both teams' lists from BattlePlayManager, and PlayDelay hands them to the two grid objects.
 * StartMainTurn checks for an early end, then starts TurnProcess, with a wave banner first in wave
 * mode. TurnProcess lets one side act per iteration, waits for the actions, ticks buffs and
 * chooses the next side or a new phase, and stops once _gamePlayElement._resultType leaves
 * RESULT_NONE. Every step reads and writes that shared play element, and most steps report to
 * sibling components through SendMessage. In wave mode, ProcessWave chains ProcessWaveEnd,
 * WaveDeckSettingProcess and PlayWaveDelay, which starts TurnProcess again with a new red deck.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/**
 * @class GameManager
 * @brief 메인 게임 매니저
 */
public class GameManager : MonoBehaviour
{
    /** @brief 오너 블루그리드 게임오브젝트 */
    public GameObject _objectGridBlue = null;
    /** @brief 오너 블루팀 데이터 리스트 */
    private List<BattleCharData> _blueGridList = null;
    /** @brief 레드 블루그리드 게임오브젝트 */
    public GameObject _objectGridRed = null;
    /** @brief 레드 블루팀 데이터 리스트 */
    private List<BattleCharData> _redGridList = null;
    /** @brief 블루팀 오너 여부 */
    private bool _blueOwner = false;

    /** @brief 메인 위젯 매니저 게임오브젝트 */
    public GameObject _objectWidgetMain = null;
    /** @brief 라운드 위젯 게임오브젝트 */
    public GameObject _objectWidgetRound = null;
    /** @brief 웨이브 위젯 게임오브젝트 */
    public GameObject _objectWidgetWave = null;
    /** @brief 캐릭터 드래그 아이콘 위젯 게임오브젝트 */
    public GameObject _objectWidgetCharGrid = null;
    /** @brief 이펙트 매니저 게임오브젝트 */
    public GameObject _objectTeamEffect = null;
    /** @brief 위 숨길 위치 */
    public Vector3 _topHideVector = Vector3.zero;
    /** @brief 현재 턴에 사용할 케릭터 데이터 */
    private BattleCharData _turnCharData = null;
    /** @brief 현재 턴에 합체공격에 사용될 리스트 */
    private List<BattleCharData> _currentTurnCharList = new List<BattleCharData>();
    /** @brief 현재 턴에 부활한 BattleCharData 리스트 */
    private List<BattleCharData> _currentTurnRevivalCharList = new List<BattleCharData>();
    /** @brief 게임 진행 데이터 */
    GamePlayElement _gamePlayElement = new GamePlayElement(0, 0f);
    /** @brief 합체공격 Delay 초 */
    public float _unionAttackSeconds = 0f;
    /** @brief 합체공격 CutScene Delay 초 */
    public float _unionCutSceneSeconds = 0f;
    /** @brief 게임오버 직전에 기록할 마지막공격자 Transform */
    private Transform _transformLastTarget = null;

    /**
    * @brief Awake 메서드
    */
    void Awake()
    {
        // Awake runs before Start, so the summary manager holds the play element and
        // BattlePlayLibrary is set up for the deck height before CreatePlayData or any turn runs.
        BattleSummaryManager.SetGamePlayElement(_gamePlayElement);
        BattlePlayLibrary.Init(BattlePlayManager.GetDeckHeight());
    }

    /**
    * @brief Start 메서드
    */
    void Start()
    {
        // Fills _blueGridList, _redGridList and _blueOwner, which PlayDelay reads on the next
        // frame.
        CreatePlayData();

        // The coroutine is started by name, so StopAllCoroutines in CloseBattleView can stop it
        // along with every later coroutine.
        StartCoroutine("PlayDelay");
    }

    /**
    * @brief OnDestory 메서드
    */
    void OnDestory()
    {
        StopAllCoroutines();
    }

    /**
	* @brief 애플리케이션 일시중지에 대한 이벤트 처리
	* @param 
	*/
    void OnApplicationPause(bool pause)
    {
        // Acts only on resume (pause is false) and only when BattlePlayManager has flagged the
        // pause; a pause event itself does nothing here.
        if (!pause && BattlePlayManager.IsApplicationPause)
        {
            if (BackButtonChecker.instance)
            {
                BackButtonChecker.instance.OnApplicationPauseEvent();
            }
            UIDisableManager.SetUIOut(false);
        }
    }

    /**
	* @brief 전투 화면 닫음
	* @param 
	*/
    void CloseBattleView()
    {
        // Stops every coroutine this component started, so a running TurnProcess or wave sequence
        // ends without reaching ProcessWave.
        StopAllCoroutines();
    }

    /**
	* @brief 전투 데이터 생성
	* @param 
	*/
    void CreatePlayData()
    {
        // The first-attack flag set here is read again at each new phase and after each party raid
        // wave, so every phase starts on the same side.
        _gamePlayElement._blueTurn = BattlePlayManager.IsBlueFirstAttack();
        _gamePlayElement._simulationSeconds = BattlePlayManager.GetSimulationSeconds();

        BattlePlayData blueData = BattlePlayManager.GetPlayData(TeamType.TEAM_BLUE);
        if (blueData != null)
        {
            _blueGridList = blueData.GetBattleCharDataList();
        }
        else
        {
            // If blue data is missing the method returns before red data and the owner flag are
            // read, so both lists and _blueOwner keep their previous values.
            GameUtil.Log("GameManager : CreatePlayData null Blue");
            return;
        }

        BattlePlayData redData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
        if (redData != null)
        {
            _redGridList = redData.GetBattleCharDataList();
        }
        else
        {
            GameUtil.Log("GameManager : CreatePlayData null Red");
            return;
        }

        // The red grid later receives the negation of this flag, so exactly one grid is marked as
        // owner.
        if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
        {
            _blueOwner = true;
        }
        else
        {
            _blueOwner = false;
        }
    }

    /**
	* @brief PlayDelay 코루틴
	* @param 
	*/
    IEnumerator PlayDelay()
    {
        // Waits one frame before sending grid messages, so grid setup happens after the frame in
        // which Start ran.
        yield return null;

        // Each grid gets the owner flag first, then the slot count taken from the list length,
        // then the list itself.
        _objectGridBlue.SendMessage("SetOwner", _blueOwner);
        _objectGridBlue.SendMessage("CreateBatch", _blueGridList.Count);
        _objectGridBlue.SendMessage("CreateChar", _blueGridList);

        _objectGridRed.SendMessage("SetOwner", !_blueOwner);
        _objectGridRed.SendMessage("CreateBatch", _redGridList.Count);
        _objectGridRed.SendMessage("CreateChar", _redGridList);

        // Polls once per frame until LoadingManager stops reporting a pending level change, so
        // turn setup messages are not sent during loading.
        while (LoadingManager.IsNotChangeLevel())
        {
            yield return null;
        }

        // These messages go to other components on this same GameObject, which receive the two
        // inspector delay values used for union attacks.
        gameObject.SendMessage("SetBattleScriptProcess");
        gameObject.SendMessage("SetUnionAttackSeconds", _unionAttackSeconds);
        gameObject.SendMessage("SetUnionCutSceneSeconds", _unionCutSceneSeconds);

        // The party raid widget is refreshed only when the main widget is already active in the
        // hierarchy; this coroutine does not activate it.
        if (_objectWidgetMain.activeInHierarchy)
        {
            _objectWidgetMain.SendMessage("RefreshPartyRaidWidget");
        }
    }

    /**
	* @brief PlayWaveDelay 코루틴
	* @param 
	*/
    IEnumerator PlayWaveDelay()
    {
        // Runs after a new wave deck is in place. The first yield delays the body by one frame, so
        // a caller that runs more code after StartCoroutine finishes that code first.
        yield return null;

        //게임 매니저와 상관없이 항상 체크 돌린다.
        BattleSummaryManager.SetBattleCharData(TeamType.TEAM_RED);

        // Clears RESULT_WAVE_END, which ProcessWave set, and broadcasts the reset before the end
        // checks run again on the new wave.
        _gamePlayElement._resultType = ResultType.RESULT_NONE;
        gameObject.SendMessage("SetResultType", _gamePlayElement._resultType);

        // If the new wave already meets an end condition, the result is handled there and
        // TurnProcess is not restarted.
        ExceptionGameEndCheck();

        if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
        {
            StartCoroutine("TurnProcess");
        }
    }

    /**
	* @brief StartMainTurn
	* @param 
	*/
    void StartMainTurn()
    {
        // Records the current random seed in the play element before any turn of the main battle
        // is resolved.
        _gamePlayElement._randomSeed = PlayRandomManager.GetRandomSeed();

        //게임 매니저와 상관없이 항상 체크 돌린다.
        BattleSummaryManager.SetBattleCharData(TeamType.TEAM_BLUE);
        BattleSummaryManager.SetBattleCharData(TeamType.TEAM_RED);

        // Can finish the game before the first turn, for example when the owner team starts with
        // no living attacker.
        ExceptionGameEndCheck();

        if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
        {
            // In wave mode the wave banner is shown first and StartWaveProcess starts TurnProcess
            // afterwards; otherwise turns start now.
            if (BattlePlayManager.IsWaveMode())
            {
                StartCoroutine("StartWaveProcess");
            }
            else
            {
                StartCoroutine("TurnProcess");
            }
        }
    }

    /**
	* @brief StartWaveProcess 코루틴
	* @param 
	*/
    IEnumerator StartWaveProcess()
    {
        // Takes the starting wave number from BattlePlayManager; ProcessWaveEnd increments this
        // same field for later waves.
        _gamePlayElement._waveCount = BattlePlayManager.GetWaveCount();

        _objectWidgetWave.SetActive(true);
        _objectWidgetWave.SendMessage("SetWave", _gamePlayElement._waveCount);

        // Waits frame by frame until the wave widget is inactive in the hierarchy, so turns begin
        // only after the banner is gone.
        while (_objectWidgetWave.activeInHierarchy)
        {
            yield return null;
        }

        StartCoroutine("TurnProcess");
    }

    /**
	* @brief TurnProcess 코루틴
	* @param 
	*/
    IEnumerator TurnProcess()
    {
        // Shows the main widget and tells it a turn start is happening, then waits 0.1 seconds
        // before the mode-specific setup.
        _objectWidgetMain.SetActive(true);
        _objectWidgetMain.SendMessage("SetGameManagerTurnStartShow");

        yield return new WaitForSeconds(0.1f);

        // World boss and training modes refresh play points and the point object instead of
        // building the character icon grid; all other modes show the icon grid.
        if (BattlePlayManager.IsWorldBossOrTraing())
        {
            WorldBossManager.CheckPlayPoint();
            // 세력전 Point 갱신
            GameBattlePointManager.instance.SetPointObject(0);
        }
        else
        {
			_objectWidgetCharGrid.SetActive(true);
			_objectWidgetCharGrid.SendMessage("CreateBattleCharIcon");
		}
		// The round banner shows the current phase count; the loop below waits for it to hide
		// before the first turn.
		_objectWidgetRound.SetActive(true);
        _objectWidgetRound.SendMessage("SetRound", _gamePlayElement._phaseCount);

        gameObject.SendMessage("SetBattleTurnStart");

        // The loop exits only through a break after a step has set a result type; ProcessWave then
        // decides between a new wave and the final result.
        while (true)
        {
            // Waits while the round banner is visible. NextTurnAndPhaseCheck reactivates it only
            // on a new phase, so most iterations pass through at once.
            while (_objectWidgetRound.activeInHierarchy)
            {
                yield return null;
            }

            // Pre-increment, so the first turn is reported as turn 1 and every later turn adds
            // one.
            BattleSummaryManager.SetTotalTurnCount(++_gamePlayElement._allTurnCount);

			_objectWidgetMain.SendMessage("SetWidgetStar", _gamePlayElement);

            if (BattlePlayManager.IsDevilCastleMode())
            {
                _objectWidgetMain.SendMessage("SetDevilCastleIcon",
                    new GameWidgetDevilCastleInfo(_gamePlayElement._allTurnCount,
                    true, true, DevilCastleSpecialTermsType.DCSTT_TURN_LIMIT));
            }

			if (_objectWidgetCharGrid.activeInHierarchy)
			{
				_objectWidgetCharGrid.SendMessage("SetCurrentTurn", _gamePlayElement._allTurnCount);
			}

            if (BattlePlayManager.IsWorldBossOrTraing() && _objectWidgetMain.activeInHierarchy)
            {
                _objectWidgetMain.SendMessage("SetCurrentTurn", _gamePlayElement._allTurnCount);
            }

            // The acting side's list goes to CallTurn as owner and the other side's as enemy. The
            // turn index is passed by ref, so the chosen slot is written back into the play
            // element for the next search.
            if (_gamePlayElement._blueTurn)
            {
                float turnSeconds = CallTurn(true, _blueGridList, _redGridList, ref _gamePlayElement._blueTurnIndex);
                // First waits the fixed duration CallTurn computed, then polls each frame until
                // every living character in this turn's union list reports its action complete.
                yield return new WaitForSeconds(turnSeconds);

                while (!IsCurrentTurnCharActionEnd())
                {
                    yield return null;
                }

                // Post-processes every entry in the revival list so far. The call repeats after
                // UpdateBuff over the whole list, which is only cleared at
                // ProcessRevivalCharClear, and each call is followed by a result check.
                ProcessRevivalRemoveBuff();
                if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
                {
                    break;
                }

                // Buffs tick for the side that did not act first, then for the acting side;
                // UpdateBuff first ticks the acting character by one.
                UpdateBuff(_redGridList, _blueGridList);

                ProcessRevivalRemoveBuff();
                if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
                {
                    break;
                }
            }
            else
            {
                // Mirror of the blue branch with the red list as owner and the red turn index
                // passed by ref.
                float turnSeconds = CallTurn(false, _redGridList, _blueGridList, ref _gamePlayElement._redTurnIndex);
                yield return new WaitForSeconds(turnSeconds);

                while (!IsCurrentTurnCharActionEnd())
                {
                    yield return null;
                }

                ProcessRevivalRemoveBuff();
                if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
                {
                    break;
                }

                // Blue ticks first here because blue did not act this turn.
                UpdateBuff(_blueGridList, _redGridList);

                ProcessRevivalRemoveBuff();
                if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
                {
                    break;
                }
            }

            // Resets revival flags after both revival passes, so the next turn starts with an
            // empty revival list.
            ProcessRevivalCharClear();
            if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
            {
                break;
            }

            // Decides which side acts next or starts a new phase; it can also apply the
            // phase-based game-over buffs, which is why the result is checked again after it.
            NextTurnAndPhaseCheck();
            if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
            {
                break;
            }
        }

        // Reached only after a break. ProcessWave acts only on RESULT_GAME_END; wins were already
        // handled by GameEndCheck or ProcessGameResult.
        ProcessWave();
    }

    /**
	* @brief 현재 턴 캐릭터들의 행동 완료 여부
	* @param 
	*/
    bool IsCurrentTurnCharActionEnd()
    {
        // An empty list counts as finished. This happens when CallTurn found no target and
        // returned before adding the turn character.
        if (_currentTurnCharList.Count == 0)
        {
            return true;
        }

        // Dead characters are ignored, and the first living character that has not completed its
        // action makes the result false. Example: the lead is complete and the only union member
        // has died, so the method returns true.
        for (int i = 0; i < _currentTurnCharList.Count; ++i)
        {
            if (_currentTurnCharList[i].IsDie() == true)
            {
                continue;
            }

            if (_currentTurnCharList[i].IsActionComplete() == true)
            {
                continue;
            }

            return false;
        }
        return true;
    }

    /**
	* @brief 현재 페이즈 진행중인 캐릭터 카운트
	* @param 
	*/
    int GetPhaseRemainTurnCount(List<BattleCharData> _gridList)
    {
        // Counts living characters whose stamped phase differs from the current phase. CallTurn
        // stamps each actor, so this counts characters still to act. Example: phase 2 with three
        // living characters, one of them already acted, gives 2.
        int remainCount = 0;
        for (int i = 0; i < _gridList.Count; ++i)
        {
            if (_gridList[i].IsDie())
            {
                continue;
            }

            if (_gridList[i].GetPhaseCount() != _gamePlayElement._phaseCount)
            {
                ++remainCount;
            }
        }
        return remainCount;
    }

    /**
	* @brief 턴 진행시 다음 턴인지 다음 페이즈 인지 체크 한다
	* @param 
	*/
    void NextTurnAndPhaseCheck()
    {
        // Both remaining counts are taken before any branch, so each branch sees the state left by
        // the turn that just finished.
        int redRemainCount = GetPhaseRemainTurnCount(_redGridList);
        int blueRemainCount = GetPhaseRemainTurnCount(_blueGridList);

        // When nobody on either side is left to act, a new phase starts: the phase count goes up
        // and the side that moves first is restored from BattlePlayManager.
        if ((blueRemainCount == 0) && (redRemainCount == 0))
        {
            ++_gamePlayElement._phaseCount;

            // The round banner shown here also pauses TurnProcess at the top of its next iteration
            // until the banner hides.
            if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
            {
                _gamePlayElement._blueTurn = BattlePlayManager.IsBlueFirstAttack();
                _objectWidgetRound.SetActive(true);
                _objectWidgetRound.SendMessage("SetRound", _gamePlayElement._phaseCount);

                if (_objectWidgetCharGrid.activeInHierarchy)
                {
                    _objectWidgetCharGrid.SendMessage("SortSequenceList");
                }

                gameObject.SendMessage("NextPhase");

                // Runs after the phase increment, so the game-over buff rules compare against the
                // new phase number.
                BattleModeGameOverBuff();
            }
        }
        else if (blueRemainCount == 0)
        {
            _gamePlayElement._blueTurn = false;
        }
        else if (redRemainCount == 0)
        {
            _gamePlayElement._blueTurn = true;
        }
        else if (_turnCharData == null || _turnCharData.GetChar() == null || _turnCharData.IsTurnEndNextTurnEnemy())
        {
            if (!BattlePlayManager.IsContinuousTurn())
            {
                _gamePlayElement._blueTurn = !_gamePlayElement._blueTurn;
            }
        }

        // The phase number is sent to the widgets on every call, not only when a new phase starts.
        if (_objectWidgetCharGrid.activeInHierarchy)
        {
            _objectWidgetCharGrid.SendMessage("SetPhase", _gamePlayElement._phaseCount);
        }

        if (BattlePlayManager.IsWorldBossOrTraing() && _objectWidgetMain.activeInHierarchy)
        {
            _objectWidgetMain.SendMessage("SetPhase", _gamePlayElement._phaseCount);
        }
    }

    /**
	* @brief 전투 모드 별로 지정된 페이즈 도달시 페이즈당 지정된 숫자만큼 각 팀에 버프 부여
	* @param 
	*/
    void BattleModeGameOverBuff()
    {
        // Tournament group and top modes use the duel-mode balance values, preliminaries use the
        // arena tournament values, and every other mode, including unlisted ones, uses the general
        // values.
        int battleModeType = BattlePlayManager.GetBattleModeType();
        switch ((BattleModeType)battleModeType)
        {
            // ATS
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_GROUP_WIN:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_GROUP_LOSE:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_TOP_WIN:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_TOP_LOSE:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
                {
                    SetGameOverBuff(
                        CharBalanceData.GetDuelModeGameOverBuffCode(),
                        CharBalanceData.GetDuelModeGameOverSubBuffCode(),
                        CharBalanceData.GetDuelModeGameOverBuffRound(),
                        CharBalanceData.GetDuelModeGameOverBuffFrequency());
                }
                break;
            // FSRC
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_PRELIMINARIES_WIN:
            case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_PRELIMINARIES_LOSE:
                {
                    SetGameOverBuff(
                        CharBalanceData.GetArenaTournamentModeGameOverBuffCode(),
                        CharBalanceData.GetArenaTournamentModeGameOverSubBuffCode(),
                        CharBalanceData.GetArenaTournamentModeGameOverBuffRound(),
                        CharBalanceData.GetArenaTournamentModeGameOverBuffFrequency());
                }
                break;
            case BattleModeType.BATTLE_MODE_NORMAL:
            case BattleModeType.BATTLE_MODE_PARTY_RAID:
            case BattleModeType.BATTLE_MODE_WORLD_BOSS:
            case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
            case BattleModeType.BATTLE_MODE_CAMPAIGN_BATTLE_MODE_NORMAL:
            case BattleModeType.BATTLE_MODE_CAMPAIGN_BATTLE_MODE_ALL_SEASON_1:
            case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
            case BattleModeType.BATTLE_MODE_DEFENCE_TRAINING:
            case BattleModeType.BATTLE_MODE_DEFENCE:
            case BattleModeType.BATTLE_MODE_DEFENCE_ESCORT:
            default:
                {
                    SetGameOverBuff(
                        CharBalanceData.GetGameOverBuffCode(),
                        CharBalanceData.GetGameOverSubBuffCode(),
                        CharBalanceData.GetGameOverBuffRound(),
                        CharBalanceData.GetGameOverBuffFrequency());
                }
                break;
        }
    }

    /**
	* @brief 지정된 턴 도달시 지정된 수치 만큼 각 팀에 버프 부여
	* @param 
       _gameOverBuffCode	각 팀에 부여할 버프 코드
       _gameOverSubBuffCode	각 팀에 부여할 서브 버프 코드
       _gameOverBuffRound	버프 사용 턴
       _gameOverBuffFrequency	버프 숫자
	*/
    void SetGameOverBuff(int _gameOverBuffCode, int _gameOverSubBuffCode, int _gameOverBuffRound, int _gameOverBuffFrequency)
    {
        // 미지정
        if (_gameOverBuffCode == 0)
        {
            return;
        }

        // 미지정
        if (_gameOverBuffRound == 0)
        {
            return;
        }

        // 미지정
        if (_gameOverSubBuffCode == 0)
        {
            return;
        }

        // 음수,0일땐 1라운드 부터, 4라운드부터면 0,1,2,3에 +하려면 4 - 4
        int gameOverBuffRoundSubtraction = _gamePlayElement._phaseCount - _gameOverBuffRound;

        if (gameOverBuffRoundSubtraction < 0)
        {
            return;
        }

        // 버프 숫자 텀 지정
        if (_gameOverBuffFrequency > 0)
        {
            if ((gameOverBuffRoundSubtraction % _gameOverBuffFrequency) != 0)
            {
                return;
            }
        }

        // Both buff definitions must resolve; if either lookup fails, no team receives anything.
        BuffBasic gameOverBuffBasic = BuffInfoData.GetBuffBasicByCode(_gameOverBuffCode);

        if (gameOverBuffBasic == null)
        {
            return;
        }

        BuffBasic gameOverSubBuffBasic = BuffInfoData.GetBuffBasicByCode(_gameOverSubBuffCode);

        if (gameOverSubBuffBasic == null)
        {
            return;
        }

        // Both teams get both buffs, blue first, and the main buff before the sub-buff within each
        // team.
        BattlePlayLibrary.ProcessBuffList(_blueGridList, gameOverBuffBasic);
        BattlePlayLibrary.ProcessBuffList(_blueGridList, gameOverSubBuffBasic);
        BattlePlayLibrary.ProcessBuffList(_redGridList, gameOverBuffBasic);
        BattlePlayLibrary.ProcessBuffList(_redGridList, gameOverSubBuffBasic);
    }

    /**
	* @brief 예외 게임 종료 체크
	* @param 
	*/
    void ExceptionGameEndCheck()
    {
        //게임 예외처리 전용
        //게임 종료 체크의 후순위임
        if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
        {
            // Only the owner team is checked here. If it has no living attacker, the other side
            // wins and this team's escape characters get their end-of-game recovery.
            if (BattlePlayLibrary.GetBattleCharLiveAttackerCount(_blueGridList) == 0)
            {
                _gamePlayElement._resultType = ResultType.RESULT_RED_WIN;
                GameEndRecovryCharEscape(_blueGridList);
            }
        }
        else if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
        {
            if (BattlePlayLibrary.GetBattleCharLiveAttackerCount(_redGridList) == 0)
            {
                _gamePlayElement._resultType = ResultType.RESULT_BLUE_WIN;
                GameEndRecovryCharEscape(_redGridList);
            }
        }

        // With no result yet, the full GameEndCheck runs. Otherwise the result is finalised here,
        // and GameEndCheck is skipped.
        if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
        {
            GameEndCheck();
        }
        else
        {
            // Party raid and tournament observer modes replace a win with RESULT_GAME_END before
            // the result is processed.
            if (BattlePlayManager.IsPartyRaidMode() || BattlePlayManager.IsArenaTournamentObserverMode())
            {
                _gamePlayElement._resultType = ResultType.RESULT_GAME_END;
            }

            ProcessGameResult(true);
        }
    }

    /**
	* @brief 게임 종료 체크
	* @param 
	*/
    void GameEndCheck()
    {
        // Returns at once when a result already exists, so repeated deaths or checks do not
        // process the end twice.
        if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
        {
            return;
        }

        // In escort mode the owner loses as soon as BattlePlayLibrary reports no living escort
        // target among the owner's characters.
        if (BattlePlayManager.IsEscortMode() && !BattlePlayLibrary.IsEscortModeLiveTarget(BattlePlayManager.GetOwnerBattleCharList()))
        {
            if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE)
            {
                _gamePlayElement._resultType = ResultType.RESULT_RED_WIN;
            }
            else if (BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED)
            {
                _gamePlayElement._resultType = ResultType.RESULT_BLUE_WIN;
            }
        }

        if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
        {
            // Blue is checked before red, so if both teams have no living attacker, red is
            // recorded as the winner.
            if (BattlePlayLibrary.GetBattleCharLiveAttackerCount(_blueGridList) == 0)
            {
                _gamePlayElement._resultType = ResultType.RESULT_RED_WIN;
                GameEndRecovryCharEscape(_blueGridList);
            }
            else if (BattlePlayLibrary.GetBattleCharLiveAttackerCount(_redGridList) == 0)
            {
                _gamePlayElement._resultType = ResultType.RESULT_BLUE_WIN;
                GameEndRecovryCharEscape(_redGridList);
            }
            else
            {
                _gamePlayElement._resultType = ResultType.RESULT_NONE;
            }
        }

        if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
        {
            // Party raid turns any result into RESULT_GAME_END. That skips ProcessGameResult here
            // and lets ProcessWave decide whether another wave follows.
            if (BattlePlayManager.IsPartyRaidMode())
            {
                _gamePlayElement._resultType = ResultType.RESULT_GAME_END;
            }

            gameObject.SendMessage("SetResultType", _gamePlayElement._resultType);
        }

        // A win goes straight to ProcessGameResult with its end effect. RESULT_GAME_END only plays
        // the end effect with false; TurnProcess then breaks out and calls ProcessWave.
        if (_gamePlayElement._resultType == ResultType.RESULT_BLUE_WIN ||
            _gamePlayElement._resultType == ResultType.RESULT_RED_WIN)
        {
            ProcessGameResult();
        }
        else if (_gamePlayElement._resultType == ResultType.RESULT_GAME_END)
        {
            gameObject.SendMessage("PlayEndEffect", false);
        }
    }

    /**
	* @brief 게임 종료시 도망 케릭터들 초기화 방어
	* @param _gridList	대상 그리드
	*/
    void GameEndRecovryCharEscape(List<BattleCharData> _gridList)
    {
        // Only living characters with a character whose type is the escape sprite type get the
        // end-of-game recovery; dead or empty slots are skipped.
        for (int i = 0; i < _gridList.Count; ++i)
        {
            if (_gridList[i].IsDie())
            {
                continue;
            }

            if (_gridList[i].GetChar() == null)
            {
                continue;
            }

            if (_gridList[i].GetChar()._type == (int)SpriteType.TYPE_ESCAPE)
            {
                _gridList[i].SetGameEndRecovryCharEscape();
            }
        }

        // World boss and training modes re-check play points whenever a team is finalised through
        // this method.
        if (BattlePlayManager.IsWorldBossOrTraing())
        {
            WorldBossManager.CheckPlayPoint();
        }
    }

    /**
	* @brief 게임 결과
	* @param _isEndEffect		END 이펙트 출력 여부	
	*/
    void ProcessGameResult(bool _isEndEffect = true)
    {
        // Records the winner before any message is sent, so receivers of the messages below can
        // read it from BattlePlayManager.
        BattlePlayManager.SetWinteam(_gamePlayElement);
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            _objectWidgetMain.SendMessage("SetResult", BattlePlayManager.IsOwnerWin());
        }

        // Turn count, result type and owner death count are sent before SetGameEnd, which gets the
        // end-effect flag last.
        gameObject.SendMessage("SetAllTurnCount", _gamePlayElement._allTurnCount);
        gameObject.SendMessage("SetResultType", _gamePlayElement._resultType);
        gameObject.SendMessage("SetOwnerTeamDieCount", _gamePlayElement._ownerTeamDieCount);
        gameObject.SendMessage("SetGameEnd", _isEndEffect);
    }

    /**
	* @brief 버프 업데이트
	* @param 
	*/
    void UpdateBuff(List<BattleCharData> _firstGridList, List<BattleCharData> _secondGridList)
    {
        // The acting character ticks by one first, and only if it is still alive.
        if (_turnCharData != null && !_turnCharData.IsDie())
        {
            _turnCharData.UpdateBuff(1);
        }

        // Each team's tick runs only while no result is set, so once a step has set a result no
        // more buffs tick and no tooltip refresh is sent.
        if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
        {
            BattlePlayLibrary.BattleCharUpdateBuff(_firstGridList);
        }

        if (_gamePlayElement._resultType == ResultType.RESULT_NONE)
        {
            BattlePlayLibrary.BattleCharUpdateBuff(_secondGridList);
        }

        if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
        {
            return;
        }

        //버프 갱신이 Show 전이면 일정이 다르기 때문에...
        gameObject.SendMessage("OnBattleStartCharTooltipUpdate");
    }

    /**
	* @brief 턴 콜
	* @param 
	*/
    float CallTurn(bool _blueTurn, List<BattleCharData> _ownerGridList, List<BattleCharData> _enemyGridList, ref int _turnIndex)
    {
        // Clearing first means an early return leaves the list empty, which
        // IsCurrentTurnCharActionEnd treats as finished.
        _currentTurnCharList.Clear();

        // The search starts from the previous index of this side; the returned slot becomes the
        // actor and is written back through the ref parameter.
        _turnIndex = BattlePlayLibrary.SearchSequenceTurnChar(_ownerGridList, _turnIndex);
        _turnCharData = _ownerGridList[_turnIndex];

        SkillBasic turnSkill = _turnCharData.GetSkill();
        // Stamping the current phase marks this character as having acted, which
        // GetPhaseRemainTurnCount relies on.
        _turnCharData.SetPhaseCount(_gamePlayElement._phaseCount);

        int unionAttackSequence = 0;    // 합체공격 순서 초기화

        _turnCharData.SetActionComplete(false);
        _turnCharData.SetPrevUnionChar(null);
        // The lead takes union sequence 0, and the counter moves to 1 for the first union partner.
        _turnCharData.SetCurrentUnionSequence(unionAttackSequence++);

        // 1. 선택된 캐릭터의 타겟을 잡는다.
        List<BattleCharData> charTarget = BattlePlayLibrary.CallTurnTargetList(_turnCharData, _ownerGridList, _enemyGridList, _turnIndex);
        // With no target the turn does nothing: an end check runs, and a duration of 0 is
        // returned, so TurnProcess waits only one frame before moving on.
        if (charTarget == null || charTarget.Count <= 0)
        {
            // 타겟을 못잡았으므로 예외로 게임 종료 체크
            GameEndCheck();
            GameUtil.Log("Call Turn None Target List");
            return 0f;
        }

        float turnSeconds = 0f;

        // A passed turn uses the pass duration, a turn without skill use uses the cooldown effect
        // duration, and otherwise the skill's own turn time applies.
        if (BattlePlayLibrary.IsTurnPass(_turnCharData))
        {
            turnSeconds = CharBalanceData.GetTurnPassSeconds();
        }
        else if (!_turnCharData.IsTurnSkillUse())
        {
            turnSeconds = CharBalanceData.GetCoolTimeEffectSeconds();
        }
        else
        {
            turnSeconds = turnSkill.GetTurnSeconds();
        }

        // The character object gets the lead's duration before union partners can lengthen the
        // returned value.
        if (_turnCharData.GetCharObject() && _turnCharData.GetCharObject().activeInHierarchy)
        {
            _turnCharData.GetCharObject().SendMessage("SetActiveSeconds", turnSeconds);
        }

        // Adds the lead and any union partners to _currentTurnCharList and returns the lengthened
        // duration that TurnProcess waits for.
        turnSeconds = CallTurnSetUnionCharList(turnSeconds, unionAttackSequence); // 합체공격 정보 셋팅

        // 2. OwnerData를 설정한다.
        gameObject.SendMessage("SetOwnerData", _turnCharData);

        // 합체 공격자리스트
        gameObject.SendMessage("SetUnionCharList", _currentTurnCharList);

        // 3. 타겟 유저 정보를 설정 한다.
        gameObject.SendMessage("StartTurn", charTarget);

        // 턴 캐릭터 연출용
        _transformLastTarget = charTarget[0].CharTransform;

        // The icon grid and the world boss main widget only hear about the actor when they are
        // active in the hierarchy.
        if (_objectWidgetCharGrid.activeInHierarchy)
        {
            _objectWidgetCharGrid.SendMessage("SetTurnChar", _turnCharData);
        }

        if (BattlePlayManager.IsWorldBossOrTraing() && _objectWidgetMain.activeInHierarchy)
        {
            _objectWidgetMain.SendMessage("SetTurnChar", _turnCharData);
        }

        return turnSeconds;
    }

    /**
 	* @brief CallTurnSetUnionCharList: 합체 공격정보 셋팅
 	* @param _skillTurnSeconds	스킬 턴이벤트 시간	
 	* @param _unionAttackSequence	합체 공격 순서
 	* @return float	합체 공격이 반영된 턴 시간
 	*/
    float CallTurnSetUnionCharList(float _skillTurnSeconds, int _unionAttackSequence)
    {
        // 1. 현재 턴 코드를 합체공격 만들기 리스트에 넣어준다.
        _currentTurnCharList.Add(_turnCharData);
        // Stays zero when no partner joins, so the lead's own duration is returned unchanged.
        float turnPlusTime = 0f;

        // 2. 합체공격 처리 하기.
        if (_turnCharData.IsUnionBubbleSuccess() && !_turnCharData.IsBuffSubType(10))
        {
            List<BattleCharData> unionCharList = _turnCharData.GetUnionCharList();
            if (unionCharList.Count > 0)
            {
                BattleCharData prevUnionCharData = _turnCharData;
                // Partners that are null, dead, carrying buff sub type 10, or without a skill are
                // skipped without using a sequence number.
                for (int i = 0; i < unionCharList.Count; ++i)
                {
                    BattleCharData unionCharData = unionCharList[i];
                    if (unionCharData == null)
                    {
                        continue;
                    }

                    if (unionCharData.IsDie())
                    {
                        continue;
                    }

                    if (unionCharData.IsBuffSubType(10))
                    {
                        continue;
                    }

                    SkillBasic skillBasic = unionCharData.GetSkill();
                    if (skillBasic == null)
                    {
                        continue;
                    }

                    float unionSkillTurnSeconds = 0f;

                    // The pass check uses the partner, but the cooldown branch follows the lead's
                    // skill-use flag.
                    if (BattlePlayLibrary.IsTurnPass(unionCharData))
                    {
                        unionSkillTurnSeconds = CharBalanceData.GetTurnPassSeconds();
                    }
                    else if (!_turnCharData.IsTurnSkillUse())
                    {
                        unionSkillTurnSeconds = CharBalanceData.GetCoolTimeEffectSeconds();
                    }
                    else
                    {
                        unionSkillTurnSeconds = skillBasic.GetTurnSeconds();
                    }

                    // The turn takes the longest skill duration among lead and partners rather
                    // than their sum.
                    if (_skillTurnSeconds < unionSkillTurnSeconds)
                    {
                        _skillTurnSeconds = unionSkillTurnSeconds;
                    }

                    // The cut-scene delay is added once for the first joining partner, and each
                    // partner then adds one attack delay. Example: lead 2.0s, partners 2.5s and
                    // 1.5s, cut-scene 1.0s, attack 0.5s gives 2.5 + 1.0 + 0.5 + 0.5 = 4.5s.
                    if (turnPlusTime == 0f)
                    {
                        turnPlusTime = _unionCutSceneSeconds;
                    }

                    turnPlusTime += _unionAttackSeconds;

                    _currentTurnCharList.Add(unionCharData);

                    unionCharData.SetActionComplete(false);
                    // Each partner points at the one that joined before it, starting from the
                    // lead, so the union forms a chain in sequence order 1, 2, and so on.
                    unionCharData.SetPrevUnionChar(prevUnionCharData);
                    unionCharData.SetCurrentUnionSequence(_unionAttackSequence++);

                    prevUnionCharData = unionCharData; // 바로 전 합체 캐릭터 정보로 셋팅 해준다.
                }
            }
        }

        return _skillTurnSeconds + turnPlusTime;
    }

    /// <summary>
    /// Refreshes character tooltips whenever a character's action ends, with the same message
    /// UpdateBuff sends.
    /// </summary>
    private void SetActionEndEvent(BattleCharData _battleCharData)
    {
        //버프 갱신이 Show 전이면 일정이 다르기 때문에...
        gameObject.SendMessage("OnBattleStartCharTooltipUpdate");
    }

    /**
	* @brief 누군가 죽었을 때 처리
	* @param _battleCharData	죽은 유닛 정보
	*/
    void SetDieCharEvent(BattleCharData _battleCharData)
    {
        // Deaths after the result is decided are ignored, so on-death buffs and counters stop
        // changing after the end.
        if (_gamePlayElement._resultType != ResultType.RESULT_NONE)
        {
            return;
        }

        // Every living character on both sides reacts to the death before any counter or end check
        // runs.
        ProcessOtherDiedAddBuff(_battleCharData);

        gameObject.SendMessage("SetLastDied", _battleCharData.CharTransform);

        // 플레이어 쪽이 데스 했을 때만 데스 카운트에 누적한다.
        if (BattlePlayManager.GetOwnerTeam() == _battleCharData.GetTeam())
        {
            if (_battleCharData.GetTeam() == TeamType.TEAM_BLUE)
            {
                if (!_battleCharData.IsBattleCharByFriend() &&
                    !_battleCharData.IsBattleCharByEscort())
                {
                    ++_gamePlayElement._ownerTeamDieCount;

                    if (_objectWidgetMain.activeInHierarchy)
                    {
                        _objectWidgetMain.SendMessage("SetWidgetStar", _gamePlayElement);
                        // The devil castle death icon is updated only when the owner is blue; a
                        // red owner updates the star widget only.
                        _objectWidgetMain.SendMessage("SetDevilCastleIcon",
                            new GameWidgetDevilCastleInfo(_gamePlayElement._ownerTeamDieCount,
                            true, true, DevilCastleSpecialTermsType.DCSTT_DEATH_LIMIT));
                    }
                }
            }
            else if (_battleCharData.GetTeam() == TeamType.TEAM_RED)
            {
                if (!_battleCharData.IsBattleCharByFriend() &&
                    !_battleCharData.IsBattleCharByEscort())
                {
                    ++_gamePlayElement._ownerTeamDieCount;

                    if (_objectWidgetMain.activeInHierarchy)
                    {
                        _objectWidgetMain.SendMessage("SetWidgetStar", _gamePlayElement);
                    }
                }
            }
        }

        if (_objectWidgetCharGrid.activeInHierarchy)
        {
            _objectWidgetCharGrid.SendMessage("SetDieChar", _battleCharData);
        }

        if (_objectTeamEffect.activeInHierarchy)
        {
            _objectTeamEffect.SendMessage("SetEffectUpdateByBattleCharData", _battleCharData);
        }

        // The mode-specific round limit is checked before the general end check; if it sets a
        // result, GameEndCheck returns at once.
        BattleModeGameEndCheck();
        GameEndCheck();
    }

    void BattleModeGameEndCheck()
    {
        BattleModeType battleModeType = (BattleModeType)BattlePlayManager.GetBattleModeType();
        switch (battleModeType)
        {
            case BattleModeType.BATTLE_MODE_WORLD_BOSS:
                {
                    // A world boss battle ends as a red win once the phase count reaches the
                    // boss's round limit on red's turn. Example: with limit 10, red's first turn
                    // after phase 10 begins ends the battle.
                    int limitRound = WorldBossData.GetLimitBattleRound(WorldBossManager.BossInfo.BossCode);
                    if (_gamePlayElement._phaseCount >= limitRound && !_gamePlayElement._blueTurn)
                    {
                        _gamePlayElement._resultType = ResultType.RESULT_RED_WIN;
                        BattlePlayManager.SetWinteam(_gamePlayElement);
                        {
                            // The last target stored by CallTurn is sent as the last death, so the
                            // end presentation can use it even though no one died.
                            gameObject.SendMessage("SetLastDied", _transformLastTarget);
                            gameObject.SendMessage("SetResultType", _gamePlayElement._resultType);
                            gameObject.SendMessage("SetGameEnd", true);
                        }
                    }
                }
                break;
            case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
                {
                    // Training reads its round limit from the world boss basic data; the rule and
                    // end messages match the world boss case.
                    int limitRound = BattlePlayManager.GetWorldBossBasic()._endRoundLimit;
                    if (_gamePlayElement._phaseCount >= limitRound && !_gamePlayElement._blueTurn)
                    {
                        _gamePlayElement._resultType = ResultType.RESULT_RED_WIN;
                        BattlePlayManager.SetWinteam(_gamePlayElement);
                        {
                            gameObject.SendMessage("SetLastDied", _transformLastTarget);
                            gameObject.SendMessage("SetResultType", _gamePlayElement._resultType);
                            gameObject.SendMessage("SetGameEnd", true);
                        }
                    }
                }
                break;
        }
    }

    /**
    * @brief AddRevivalChar: 부활한 캐릭 처리 추가
    * @param _revivalBattleCharData	부활 캐릭터 
    */
    void AddRevivalChar(BattleCharData _revivalBattleCharData)
    {
        // A character is recorded at most once per turn, however many revival events arrive for
        // it.
        if (_currentTurnRevivalCharList.Contains(_revivalBattleCharData))
        {
            return;
        }

        _currentTurnRevivalCharList.Add(_revivalBattleCharData);
    }

    /**
    * @brief ProcessRevivalRemoveBuff: 부활한 캐릭 처리
    */
    void ProcessRevivalRemoveBuff()
    {
        if (_currentTurnRevivalCharList.Count > BattleMilliSecNumberAttribute._NUMBER_0)
        {
            // The count is read once before the loop, so entries added during PostProcessRevival
            // are not visited in this pass.
            for (int i = 0, max = _currentTurnRevivalCharList.Count; i < max; ++i)
            {
                _currentTurnRevivalCharList[i].PostProcessRevival();
            }
        }
    }

    /**
    * @brief ProcessRevivalCharClear: 부활한 캐릭 리스트 클리어 
    */
    void ProcessRevivalCharClear()
    {
        if (_currentTurnRevivalCharList.Count > BattleMilliSecNumberAttribute._NUMBER_0)
        {
            for (int i = 0, max = _currentTurnRevivalCharList.Count; i < max; ++i)
            {
                // Flags are reset on every recorded character before the list is cleared.
                _currentTurnRevivalCharList[i].IsProcessDiedAdd = false;
                _currentTurnRevivalCharList[i].SetCurrentTurnRevival(BattleCharDataRevivalState.BCDTRS_NONE);
            }
            _currentTurnRevivalCharList.Clear();
        }
    }

    /**
    * @brief ProcessOtherDiedAddBuff: 죽은 유닛에 대한 처리 
    * @param _dieCharData	죽은 유닛 정보 
    */
    void ProcessOtherDiedAddBuff(BattleCharData _dieCharData)
    {
        // Blue reacts before red; characters that are dead or have no character are skipped.
        for (int i = 0, max = _blueGridList.Count; i < max; ++i)
        {
            BattleCharData blueChar = _blueGridList[i];
            if (blueChar.GetChar() == null || blueChar.IsDie()) continue;
            blueChar.ProcessOtherDiedAddBuff(_dieCharData);
        }

        for (int i = 0, max = _redGridList.Count; i < max; ++i)
        {
            BattleCharData redChar = _redGridList[i];
            if (redChar.GetChar() == null || redChar.IsDie()) continue;
            redChar.ProcessOtherDiedAddBuff(_dieCharData);
        }
    }

    /**
	* @brief CheckNextWave : 다음 웨이브 체크
	* @param 
	*/
    bool CheckNextWave()
    {
        // Only party raid has more waves. A missing party inventory or one that reports its last
        // wave returns false.
        if (BattlePlayManager.IsPartyRaidMode())
        {
            PartyInvenBasic refPartyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
            if (refPartyInvenBasic == null)
            {
                return false;
            }

            if (refPartyInvenBasic.IsEndWave())
            {
                return false;
            }

            return true;
        }

        return false;
    }

    /**
	* @brief 웨이브 처리
	* @param 
	*/
    void ProcessWave()
    {
        // Only RESULT_GAME_END is handled; every other result returns without change.
        if (_gamePlayElement._resultType != ResultType.RESULT_GAME_END)
        {
            return;
        }

        // A next wave or a simulation wave is possible only while blue still has a living
        // attacker.
        if (BattlePlayLibrary.GetBattleCharLiveAttackerCount(_blueGridList) != 0)
        {
            // Marking RESULT_WAVE_END before the coroutine starts keeps the result away from
            // RESULT_NONE until PlayWaveDelay resets it.
            if (BattlePlayManager.IsWaveMode() && CheckNextWave())
            {
                _gamePlayElement._resultType = ResultType.RESULT_WAVE_END;
                StartCoroutine("ProcessWaveEnd");
                return;
            }

            // Simulation mode loads the next simulation wave instead of finishing the battle.
            if (BattlePlayManager.IsSimulationMode())
            {
                _gamePlayElement._resultType = ResultType.RESULT_WAVE_END;
                SetSimulationWave();
                return;
            }
        }
        else
        {
            // Blue has no attacker left, so blue's escape characters are recovered, and red's too
            // if red is also wiped out; the final result follows.
            GameEndRecovryCharEscape(_blueGridList);
            if (BattlePlayLibrary.GetBattleCharLiveAttackerCount(_redGridList) == 0)
            {
                GameEndRecovryCharEscape(_redGridList);
            }
        }

        // Reached whenever no further wave starts. The result is finalised without the end effect.
        ProcessGameResult(false);
    }

    /**
	* @brief ProcessWaveEnd : 웨이브 몬스터 초기화 코루틴
	* @param 
	*/
    IEnumerator ProcessWaveEnd()
    {
        gameObject.SendMessage("OnCloseBattleStartCharDataTooltip");

        // Both turn indices go back to -1 and the first-attack side is restored, so the next wave
        // starts its sequence searches over.
        _gamePlayElement._blueTurnIndex = -1;
        _gamePlayElement._redTurnIndex = -1;
        _gamePlayElement._blueTurn = BattlePlayManager.IsBlueFirstAttack();
        // Phase and wave both advance, and the party inventory is told the new wave number.
        _gamePlayElement._phaseCount += 1;
        _gamePlayElement._waveCount += 1;

        PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
        partyInvenBasic.CurrentWave = _gamePlayElement._waveCount;

        List<BattleCharData> battleCharDataList = BattlePlayManager.GetEnemyBattleCharList();
        for (int i = 0; i < battleCharDataList.Count; ++i)
        {
            // Enemy characters without an object are skipped, and only active objects get
            // SetDeckOut.
            if (battleCharDataList[i].GetCharObject() == null)
            {
                continue;
            }

            if (battleCharDataList[i].GetCharObject().activeInHierarchy)
            {
                battleCharDataList[i].GetCharObject().SendMessage("SetDeckOut");
            }
        }

        partyInvenBasic.CheckPlayBossBGM();

        _objectWidgetWave.SetActive(true);
        _objectWidgetWave.SendMessage("SetWave", _gamePlayElement._waveCount);

        // Waits until the wave banner is inactive before placing the new deck.
        while (_objectWidgetWave.activeInHierarchy)
        {
            yield return null;
        }

        StartCoroutine("WaveDeckSettingProcess");
    }

    /**
	* @brief WaveDeckSettingProcess : 웨이브 덱 연출
	* @param 
	*/
    IEnumerator WaveDeckSettingProcess()
    {
        PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
        if (partyInvenBasic == null)
        {
            // Without a party inventory the sequence stops here, and neither the deck setup nor
            // the next turn loop starts.
            yield break;
        }

        float delaySec = 0.3f;

        List<SimpleBattleData> redSimpleDataList = partyInvenBasic.GetDeckSimpleDataList(0);
        // Deck entries are placed in ascending sequence order.
        redSimpleDataList.Sort(delegate (SimpleBattleData x, SimpleBattleData y)
        {
            return x._sequence.CompareTo(y._sequence);
        });

        BattlePlayData redPlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);

        List<BattleCharData> battleCharDataList = redPlayData.GetBattleCharDataList();
        // The red list is re-initialised and 18 empty entries are appended, then the grid is
        // toggled off and on, which runs its disable and enable handlers before CreateChar.
        redPlayData.InitBattleCharList();
        for (int i = BattleMilliSecNumberAttribute._NUMBER_0, max = 18; i < max; ++i)
        {
            battleCharDataList.Add(new BattleCharData());
        }

        _objectGridRed.SetActive(false);
        _objectGridRed.SetActive(true);
        _objectGridRed.SendMessage("CreateChar", battleCharDataList);

        // One character is placed every 0.3 seconds. Example: four deck entries take about 1.2
        // seconds before the ready step.
        for (int i = 0, max = redSimpleDataList.Count; i < max; ++i)
        {
            if (i < redSimpleDataList.Count)
            {
                SetWaveDeckSetting(redSimpleDataList[i]);
                yield return new WaitForSeconds(delaySec);
            }
        }

        // Readiness is set up before PlayWaveDelay, which resets the result and restarts
        // TurnProcess.
        SetWaveBattleReadyEnd();
        StartCoroutine("PlayWaveDelay");
    }

    /**
	* @brief SetWaveBattleReadyEnd : 웨이브 턴 관련 초기화
	* @param 
	*/
    void SetWaveBattleReadyEnd()
    {
        BattlePlayData redPlayData = BattlePlayManager.GetEnemyPlayData();
        if (redPlayData != null)
        {
            List<BattleCharData> gridList = redPlayData.GetBattleCharDataList();
            // Entries without a character or without a character object are skipped; the others
            // get each visual reset message in the order shown.
            for (int i = 0; i < gridList.Count; ++i)
            {
                if (gridList[i].GetChar() == null)
                {
                    continue;
                }

                if (gridList[i].GetCharObject() == null)
                {
                    continue;
                }

                gridList[i].GetCharObject().SendMessage("SetHealthShow");
                gridList[i].GetCharObject().SendMessage("SetMaxHealth");
                gridList[i].GetCharObject().SendMessage("SetSequenceHide");
                gridList[i].GetCharObject().SendMessage("SetSelectingHide");
                gridList[i].GetCharObject().SendMessage("SetCostHide");
                gridList[i].GetCharObject().SendMessage("SetCharDisabledHide");
                gridList[i].GetCharObject().SendMessage("InactiveObject");
            }
        }

        //배치 차단을 너무 빨리 끊어준다면, 화살표 안보이면서 턴까지 돌아감 막기 위해서
        _objectGridRed.SendMessage("OnDeckGridFormationHide");
    }

    /**
	* @brief SetWaveDeckSetting : 웨이브 덱 세팅 연출
	* @param 	_battleData  배틀 데이터
	*/
    void SetWaveDeckSetting(SimpleBattleData _battleData)
    {
        BattlePlayData redPlayData = BattlePlayManager.GetPlayData(TeamType.TEAM_RED);
        // The data for the slot is set before the grid plays the deck-in at that position, and the
        // team set effects are refreshed after each placement.
        redPlayData.SetWaveDeckChar(_battleData);
        _objectGridRed.SendMessage("OnOwnerCharDeckIn", _battleData._position);
        _objectTeamEffect.SendMessage("UpdateSetEffectList", redPlayData.GetTeam());
    }

    /**
	* @brief SetSimulationWave : 시뮬레이션 웨이브 셋
	* @param 	
	*/
    void SetSimulationWave()
    {
        // The wave counter is advanced first and then used to look up that wave's simulation
        // entries; with no entries, nothing else is started here.
        ++BattlePlayManager.CurrentWave;

        List<SimulationBasic> simulationBasicList = SimulationData.GetSimulationBasicList(false, BattlePlayManager.CurrentWave);
        if (simulationBasicList.Count > 0)
        {
            BattlePlayManager.SetPlayDataBySimulation(TeamType.TEAM_RED, simulationBasicList);
            // PlayWaveDelay yields before its body runs, so the result reset and phase changes
            // below finish first.
            StartCoroutine("PlayWaveDelay");

            _gamePlayElement._resultType = ResultType.RESULT_NONE;
            // Every red entry is stamped with the current phase, then the phase goes up, so the
            // new phase begins for both sides.
            for (int i = 0, max = _redGridList.Count; i < max; ++i)
            {
                _redGridList[i].SetPhaseCount(_gamePlayElement._phaseCount);
            }
            _gamePlayElement._phaseCount += 1;

            _objectWidgetCharGrid.SendMessage("CreateBattleCharIcon");
        }
    }
}
