/*
 * Runs the post-battle result screen as a chain of steps in a fixed order: a story script, the
 * star animation, then arena tier or level-up handling, the reward window, reward icons, win talk,
 * new chapter and season popups, the main quest notice, the result buttons and a repeat-battle
 * check. SetGameResultStep records each state and starts StartGameResultStep, which notifies the
 * result window and runs that state's case. A "_S" case either chains straight to the next state
 * or starts a coroutine or another window that later sets the matching "_E" state.
 * BattleResultStar and BattleResultReward store the star count and result data. Several steps read
 * these values, so they have to be set first.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class GameResultStepManager : MonoBehaviour
{
    /// <summary>
    /// Fade overlay, used only on the territorial-history path before returning to the lobby.
    /// </summary>
    public GameObject _objectFadeOut;
    public GameObject _objectBattleScriptWindow;
    public GameObject _objectLargeTalkWindow;
    public Transform _transformMainCamera = null;
    public Transform _transformPanel30 = null;
    public Transform _transformBattleResultAniStar = null;
    public Transform _transformBattleResultAniChar = null;
    public GameObject _objectResultWindow = null;
    public GameObject _objectResultResward = null;
    public GameObject _objectBattleRepeatAlarm = null;
    /// <summary>
    /// Objects hidden by OnInActiveObject; only entries that are currently active are switched off.
    /// </summary>
    public GameObject[] _objectInActiveArray;

    /// <summary>
    /// The current step. SetGameResultStep compares against it to ignore a repeated request for the
    /// same state.
    /// </summary>
    private GameResultStepManagerState _stepState;
    /// <summary>
    /// Tier-change effect object. It is null unless assigned elsewhere; while it is null,
    /// StartBattleResultArena moves straight on to GRSM_TIER_CHANGE_E.
    /// </summary>
    private GameObject _objectTierEffect = null;
    /// <summary>
    /// Battle result supplied through BattleResultReward. The reward and arena steps poll until it
    /// is non-null, and later steps call IsResultWin on it.
    /// </summary>
    private ResultData _resultData;
    /// <summary>
    /// Star count from BattleResultStar, passed into ResultStarProcess when GRSM_RESULT_STAR_S
    /// starts.
    /// </summary>
    private int _resultStar;

    void Awake()
    {
        // Clearing the result here makes StartBattleResultReward and StartBattleResultArena wait
        // until BattleResultReward has supplied fresh data.
        _resultData = null;
        _resultStar = 0;
    }

    /// <summary>
    /// Hides every listed object that is currently active, along with both result-animation
    /// anchors, so star and illustration children under them also disappear.
    /// </summary>
    void OnInActiveObject()
    {
        for (int i = 0; i < _objectInActiveArray.Length; i++)
        {
            if (_objectInActiveArray[i].activeSelf)
                _objectInActiveArray[i].SetActive(false);
        }
        _transformBattleResultAniStar.gameObject.SetActive(false);
        _transformBattleResultAniChar.gameObject.SetActive(false);
    }

    /// <summary>
    /// Asking for the state that is already current does nothing, so a step cannot restart itself.
    /// The state is stored at once, but its work only begins after the coroutine's one-frame wait.
    /// </summary>
    void SetGameResultStep(GameResultStepManagerState _state)
    {
        if (_stepState == _state)
            return;

        _stepState = _state;

        // Started by name with one argument. Each step runs in a new coroutine, and the coroutine
        // that requested it simply runs on to its own break.
        StartCoroutine("StartGameResultStep", _stepState);
    }

    IEnumerator StartGameResultStep(GameResultStepManagerState _state)
    {
        // Waits one frame, then drops the step entirely if LoadingManager.IsNotChangeLevel()
        // returns true.
        yield return null;
        if (LoadingManager.IsNotChangeLevel())
            yield break;

        // Passes every step to the result window as an int, but only while that window is active
        // in the hierarchy.
        if (_objectResultWindow != null && _objectResultWindow.activeInHierarchy)
            _objectResultWindow.SendMessage("SetGameResultStep", (int)_state);

        switch (_state)
        {
            case GameResultStepManagerState.GRSM_BATTLE_SCRIPT_S:
                StartCoroutine("StartBattleResultScript");
                break;
            // Each "_E" case like this one links straight to the next "_S" state.
            case GameResultStepManagerState.GRSM_BATTLE_SCRIPT_E:
                SetGameResultStep(GameResultStepManagerState.GRSM_RESULT_STAR_S);
                break;
            case GameResultStepManagerState.GRSM_RESULT_STAR_S:
                StartCoroutine("ResultStarProcess", _resultStar);
                break;
            // Territorial history goes back to the lobby and skips every later step. Arena battles
            // go to the tier step, and all other modes go to the level-up step.
            case GameResultStepManagerState.GRSM_RESULT_STAR_E:
                if (BattlePlayManager.IsTerritorialHistory())
                {
                    _objectFadeOut.SetActive(true);
                    // Sets a transparent white, then fades it to opaque white over 0.5 s. The wait
                    // below matches that fade before the black-scene fade loads the lobby.
                    _objectFadeOut.SendMessage("SetColor", new Color(1.0f, 1.0f, 1.0f, 0.0f));
                    _objectFadeOut.SendMessage("StartFadeEffect", new ColorFadeData(new Color(1.0f, 1.0f, 1.0f, 0.0f), 0.0f, new Color(1.0f, 1.0f, 1.0f, 1.0f), 0.5f));
                    yield return new WaitForSeconds(0.5f);
                    BlackScene.instance.SetFadeIn(LoadLobby);
                }
                else if (BattlePlayManager.IsArenaBattleMode())
                {
                    SetGameResultStep(GameResultStepManagerState.GRSM_TIER_CHANGE_S);
                }
                else
                {
                    SetGameResultStep(GameResultStepManagerState.GRSM_USER_LEVEL_UP_S);
                }
                break;
            case GameResultStepManagerState.GRSM_USER_LEVEL_UP_S:
                StartCoroutine("StartBattleResultReward");
                break;
            case GameResultStepManagerState.GRSM_USER_LEVEL_UP_E:
                SetGameResultStep(GameResultStepManagerState.GRSM_RANDOMBOX_USE_S);
                break;
            case GameResultStepManagerState.GRSM_TIER_CHANGE_S:
                StartCoroutine("StartBattleResultArena");
                break;
            case GameResultStepManagerState.GRSM_TIER_CHANGE_E:
                if (_objectTierEffect != null)
                    Destroy(_objectTierEffect, 0.1f);
                SetGameResultStep(GameResultStepManagerState.GRSM_RANDOMBOX_USE_S);
                break;
            // Shows the result window and hands it the stored result. This case starts nothing
            // that advances, so GRSM_RANDOMBOX_USE_E has to be set later through
            // SetGameResultStep.
            case GameResultStepManagerState.GRSM_RANDOMBOX_USE_S:
                _objectResultWindow.SetActive(true);
                _objectResultWindow.SendMessage("SetResult", _resultData);
                break;
            case GameResultStepManagerState.GRSM_RANDOMBOX_USE_E:
                SetGameResultStep(GameResultStepManagerState.GRSM_RESULT_ICON_S);
                break;
            case GameResultStepManagerState.GRSM_RESULT_ICON_S:
                // The win music plays for a win, or whenever the battle-end check is true even
                // without a win. Every other result gets the lose music.
                if (_resultData.IsResultWin() || BattlePlayManager.IsGameResultBattleEnd())
                    GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._battleResultWinBGM);
                else
                    GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._battleResultLoseBGM);

                _objectResultResward.SendMessage("SetRewardIconList");
                break;
            case GameResultStepManagerState.GRSM_RESULT_ICON_E:
                // A win pauses 0.5 s and then goes through the large talk and the chapter and
                // season popups. A loss jumps straight to the main quest step.
                if (_resultData.IsResultWin())
                {
                    yield return new WaitForSeconds(0.5f);
                    SetGameResultStep(GameResultStepManagerState.GRSM_LARGE_TALK_S);
                }
                else
                    SetGameResultStep(GameResultStepManagerState.GRSM_MAIN_QUEST_S);
                break;
            case GameResultStepManagerState.GRSM_LARGE_TALK_S:
                _objectResultWindow.SendMessage("OnResultWinProcess");
                break;
            case GameResultStepManagerState.GRSM_LARGE_TALK_E:
                SetGameResultStep(GameResultStepManagerState.GRSM_NEW_CHAPTER_NORMAL);
                break;
            // Shown only outside repeat battles in campaign modes. The loop checks indices 0 and 1
            // and handles the first non-zero new-chapter flag. For example, if index 0 is 0 and
            // index 1 holds a chapter index, only index 1 is shown.
            case GameResultStepManagerState.GRSM_NEW_CHAPTER_NORMAL:
                if (!BattleRepeatManager.IsBattleRepeat() && BattlePlayManager.IsCampaignBattleModeAllSeason())
                {
                    for (int _index = 0; _index < 2; ++_index)
                    {
                        if (UserCampaignManager.GetCampaignNewChapter(_index) != 0)
                        {
                            CampaignModeChapterBasic _chapterBasic = CampaignModeData.Data(_index).GetChapterBasicbyIndex(UserCampaignManager.GetCampaignNewChapter(_index));
                            // The flag is cleared before the popup is attempted. It stays cleared
                            // even if the chapter lookup returns null or the message box is
                            // missing.
                            UserCampaignManager.SetCampaignNewChapter(_index, 0);
                            if (_chapterBasic != null && FindObjectManager.instance != null)
                            {
                                GameObject _objectMessageBox = FindObjectManager.instance.GetObject("NewChapterMessageBox");
                                if (_objectMessageBox != null)
                                {
                                    _objectMessageBox.SetActive(true);
                                    _objectMessageBox.SendMessage("SetMessageBox", new NewChapterMessageBoxData(_chapterBasic, StageLevelValue.SLV_LEVEL1));
                                }

                                // The box gets 0.3 s to open, then the step waits until the box is
                                // closed or destroyed before moving on.
                                yield return new WaitForSeconds(0.3f);

                                while (_objectMessageBox != null && _objectMessageBox.activeInHierarchy)
                                    yield return null;
                            }

                            // Leaves the index loop after the first flagged entry, so at most one
                            // popup is shown per step.
                            break;
                        }
                    }
                }
                SetGameResultStep(GameResultStepManagerState.GRSM_NEW_CHAPTER_HARD);
                break;
            // Same flow as the normal chapter, using the hard-chapter flags and SLV_LEVEL2.
            case GameResultStepManagerState.GRSM_NEW_CHAPTER_HARD:
                if (!BattleRepeatManager.IsBattleRepeat() && BattlePlayManager.IsCampaignBattleModeAllSeason())
                {
                    for (int _index = 0; _index < 2; ++_index)
                    {
                        if (UserCampaignManager.GetCampaignNewChapterHard(_index) != 0)
                        {
                            CampaignModeChapterBasic _chapterBasic = CampaignModeData.Data(_index).GetChapterBasicbyIndex(UserCampaignManager.GetCampaignNewChapterHard(_index));
                            UserCampaignManager.SetCampaignNewChapterHard(_index, 0);
                            if (_chapterBasic != null && FindObjectManager.instance != null)
                            {
                                GameObject _objectMessageBox = FindObjectManager.instance.GetObject("NewChapterMessageBox");
                                if (_objectMessageBox != null)
                                {
                                    _objectMessageBox.SetActive(true);
                                    _objectMessageBox.SendMessage("SetMessageBox", new NewChapterMessageBoxData(_chapterBasic, StageLevelValue.SLV_LEVEL2));
                                }

                                yield return new WaitForSeconds(0.3f);

                                while (_objectMessageBox != null && _objectMessageBox.activeInHierarchy)
                                    yield return null;
                            }

                            break;
                        }
                    }
                }
                SetGameResultStep(GameResultStepManagerState.GRSM_NEW_SEASON);
                break;
            // Same flow again for a new season. It shows the season's first chapter with
            // SLV_LEVEL_MAX.
            case GameResultStepManagerState.GRSM_NEW_SEASON:
                if (!BattleRepeatManager.IsBattleRepeat() && BattlePlayManager.IsCampaignBattleModeAllSeason())
                {
                    for (int _index = 0; _index < 2; ++_index)
                    {
                        if (UserCampaignManager.GetCampaignNewSeason(_index) != 0)
                        {
                            CampaignModeChapterBasic _chapterBasic = CampaignModeData.Data(_index).GetChapterBasicbyFirst();
                            UserCampaignManager.SetCampaignNewSeason(_index, 0);
                            if (_chapterBasic != null && FindObjectManager.instance != null)
                            {
                                GameObject _objectMessageBox = FindObjectManager.instance.GetObject("NewChapterMessageBox");
                                if (_objectMessageBox != null)
                                {
                                    _objectMessageBox.SetActive(true);
                                    _objectMessageBox.SendMessage("SetMessageBox", new NewChapterMessageBoxData(_chapterBasic, StageLevelValue.SLV_LEVEL_MAX));
                                }

                                yield return new WaitForSeconds(0.3f);

                                while (_objectMessageBox != null && _objectMessageBox.activeInHierarchy)
                                    yield return null;
                            }

                            break;
                        }
                    }
                }
                SetGameResultStep(GameResultStepManagerState.GRSM_MAIN_QUEST_S);
                break;
            case GameResultStepManagerState.GRSM_MAIN_QUEST_S:
                // The main quest notice appears only outside repeat battles and only when the
                // quest alarm switch is on. Otherwise the step ends immediately.
                if (!BattleRepeatManager.IsBattleRepeat() && GameSettingManager.GameSettingData.IsSwitchOption(GameSettingSwitchType.GGST_QUEST_ALARM))
                    _objectResultWindow.SendMessage("StartMainQuest");
                else
                    SetGameResultStep(GameResultStepManagerState.GRSM_MAIN_QUEST_E);
                break;
            case GameResultStepManagerState.GRSM_MAIN_QUEST_E:
                SetGameResultStep(GameResultStepManagerState.GRSM_RSULTWINDOW_BUTTON_S);
                break;
            case GameResultStepManagerState.GRSM_RSULTWINDOW_BUTTON_S:
                _objectResultWindow.SendMessage("StartButtonActive");
                break;
            case GameResultStepManagerState.GRSM_RSULTWINDOW_BUTTON_E:
                // Resets the escape timer and marks the battle play state as result-end before the
                // repeat check runs.
                BackButtonChecker.instance.InitEscapeTime();
                BattlePlayManager.SetBattlePlayStateType(BattlePlayStateType.BPST_BATTLE_RESULT_END);

                SetGameResultStep(GameResultStepManagerState.GRSM_BATTLE_REPEAT_CHECK);
                break;
            case GameResultStepManagerState.GRSM_BATTLE_REPEAT_CHECK:
                {
                    BattleRepeatState _battleRepeatState = BattleRepeatManager.GetStateCheckAbleNextBattle();
                    switch (_battleRepeatState)
                    {
                        // No repeat window for these states; the mission and alarm checks below
                        // still run.
                        case BattleRepeatState.NONE:
                        case BattleRepeatState.BRS_ING:
                            break;
                        case BattleRepeatState.BRS_CANCLE_RESERVATION:
                        case BattleRepeatState.BRS_STOP_CANCLE:
                        case BattleRepeatState.BRS_STOP_MOVEMENT:
                        case BattleRepeatState.BRS_STOP_INVEN:
                        case BattleRepeatState.BRS_STOP_REPEAT_DONE:
                        case BattleRepeatState.BRS_STOP_LOSE:
                        case BattleRepeatState.BRS_STOP_DUNGEON_CLOSE:
                        case BattleRepeatState.BRS_STOP_MAX_LEVEL_ONE:
                        case BattleRepeatState.BRS_STOP_MAX_LEVEL_ALL:
                            // When an end-app-quit value of 1 is set, the quit coroutine starts
                            // and the repeat manager is reset. yield break then skips the window,
                            // mission and alarm handling below.
                            if(BattleRepeatManager.GetEndAppQuit() == 1)
                            {
                                StartCoroutine("BattleRepatEndAppQuitProcess");
                                BattleRepeatManager.Initialize();
                                yield break;
                            }

                            if (FindObjectManager.instance != null)
                            {
                                GameObject _objectBattleRepeatWindow = FindObjectManager.instance.GetObject("BattleRepeatWindow");
                                // Switching the window off first makes the SetActive(true) a real
                                // activation, even when the window was already visible.
                                if (_objectBattleRepeatWindow.activeSelf)
                                    _objectBattleRepeatWindow.SetActive(false);

                                _objectBattleRepeatWindow.SetActive(true);
                                _objectBattleRepeatWindow.SendMessage("SetBattleRepeatWindow", _battleRepeatState);
                            }
                            break;
                    }

                    // A newly inserted main mission is only processed when no repeat battle is
                    // active.
                    if (!BattleRepeatManager.IsBattleRepeat())
                    {
                        if (MainQuestHelper.instance.GetNewInsertMission() != null)
                            MainQuestHelper.instance.WaitActiveQuestProcess();
                    }
                    if (_objectBattleRepeatAlarm != null && _objectBattleRepeatAlarm.activeInHierarchy)
                        _objectBattleRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
                        
                }

                break;
        }
    }

    /// <summary>
    /// Shows the win or lose story script when IsScriptStep finds one and no repeat battle is
    /// running, then waits for the script window to close. If nothing was shown and the window is
    /// already inactive, the wait passes at once.
    /// </summary>
    IEnumerator StartBattleResultScript()
    {
        int _sStep = 0;
        int _eStep = 0;

        // IsScriptStep runs before the repeat check. Its small-talk-clear side effect therefore
        // also happens during repeat battles.
        if (IsScriptStep(ref _sStep, ref _eStep) && !BattleRepeatManager.IsBattleRepeat())
        {
            _objectBattleScriptWindow.SetActive(true);
            _objectBattleScriptWindow.SendMessage("SetUpBattleScript", BattleScriptData.GetBattleScriptBasicListByStep(_sStep, _eStep));
        }

        while (_objectBattleScriptWindow.activeSelf)
            yield return null;

        SetGameResultStep(GameResultStepManagerState.GRSM_BATTLE_SCRIPT_E);
    }

    /// <summary>
    /// Fills the script step range through the ref parameters and returns true when a result script
    /// applies. In campaign modes the battle must be the current story stage. A win script also
    /// needs a start step above 0 that has not been cleared; it is marked cleared here, so it plays
    /// once. A lose script only needs a start step above 0, so it can play on every loss. In escort
    /// mode a red-team win uses the one lose-script step as both start and end. Any other case
    /// returns false and leaves the range untouched.
    /// </summary>
    bool IsScriptStep(ref int _sStep, ref int _eStep)
    {
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            CampaignModeBattleBasic _campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
            if (_campaignModeBattleBasic != null)
            {
                if (BattlePlayManager.GetWinTeam() == ResultType.RESULT_BLUE_WIN)
                {
                    if (_campaignModeBattleBasic._index == UserCampaignManager.GetCampaignStoryStage(_campaignModeBattleBasic._seasonType))
                    {
                        if (_campaignModeBattleBasic._winScriptStartStep > 0 &&
                            !UserCampaignManager.IsSmallTalkClear(_campaignModeBattleBasic._seasonType, _campaignModeBattleBasic._winScriptStartStep))
                        {
                            UserCampaignManager.AddSmallTalkClear(_campaignModeBattleBasic._seasonType, _campaignModeBattleBasic._winScriptStartStep, false);
                            _sStep = _campaignModeBattleBasic._winScriptStartStep;
                            _eStep = _campaignModeBattleBasic._winScriptEndStep;
                            return true;
                        }
                    }
                }
                else
                {
                    if (_campaignModeBattleBasic._index == UserCampaignManager.GetCampaignStoryStage(_campaignModeBattleBasic._seasonType))
                    {
                        if (_campaignModeBattleBasic._loseScriptStartStep > 0)
                        {
                            _sStep = _campaignModeBattleBasic._loseScriptStartStep;
                            _eStep = _campaignModeBattleBasic._loseScriptEndStep;
                            return true;
                        }
                    }
                }
            }
        }
        else if (BattlePlayManager.IsEscortMode())
        {
            if (BattlePlayManager.GetWinTeam() == ResultType.RESULT_RED_WIN)
            {
                _sStep = EscortBattleInfoData.Info._escortBattleLoseScript;
                _eStep = EscortBattleInfoData.Info._escortBattleLoseScript;
                return true;
            }
        }
        
        return false;
    }

    /// <summary>
    /// Callback given to BlackScene.SetFadeIn on the territorial-history path.
    /// </summary>
    void LoadLobby()
    {
        // Loads level 6 asynchronously with an empty string argument.
        LoadingManager.LoadLevelAsync(6, string.Empty);
    }

    /// <summary>
    /// Must be called before GRSM_RESULT_STAR_S begins, because that step reads the field once when
    /// it starts ResultStarProcess.
    /// </summary>
    void BattleResultStar(int _star)
    {
        _resultStar = _star;
    }

    /// <summary>
    /// The parameter hides the field and holds the value at the moment the step started. The
    /// coroutine waits 1 s, stops the current audio, and picks a star animation, a particle effect
    /// and an illustration based on the result. It shows these for 3 s, then hides them and sets
    /// GRSM_RESULT_STAR_E.
    /// </summary>
    IEnumerator ResultStarProcess(int _resultStar)
    {
        // Season 0 is used unless this is a campaign mode, which uses the battle's own season for
        // the illustration lookups.
        int _seasonType = 0;
        if (BattlePlayManager.IsCampaignBattleModeAllSeason())
            _seasonType = BattlePlayManager.GetCampaignModeBattleBasic()._seasonType;
        
        yield return new WaitForSeconds(1.0f);

        string _resultStarAni = string.Empty;
        string _resultEffect = string.Empty;
        string _resultIllust = string.Empty;

        SoundManager.instance.StopAudio();
        // The battle-end check comes before the owner-win check. A tournament observer gets the
        // tournament's own animation prefab, and the illustration stays empty if that data is
        // null.
        if (BattlePlayManager.IsGameResultBattleEnd())
        {
            _resultEffect = "result_particle_win";
            if (BattlePlayManager.IsArenaTournamentObserverMode())
            {
                _resultStarAni = "result_effect_arena_observer_battle_end";
                ArenaTournamentBasicList _basic = ArenaTournamentData.GetArenaTournamentBasicList();
                 if (_basic != null)
                     _resultIllust = _basic._observerBattleResultAnimPrefab;
            }
            else
            {
                _resultStarAni = "result_effect_battle_end";
                _resultIllust = SetCharIllustFile(CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultIllustByStar(3));
            }

            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleResultWin);
        }
        else if (BattlePlayManager.IsOwnerWin())
        {
            // Stars 1 and 2 use the table illustration directly. Three stars, and any other value,
            // get a random pick through SetCharIllustFile. For example, an owner win with star 0
            // shows "result_effect_win" with a random character.
            if (_resultStar == 1)
            {
                _resultStarAni = "result_effect_star_1";
                _resultIllust = CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultIllustByStar(1);
            }
            else if (_resultStar == 2)
            {
                _resultStarAni = "result_effect_star_2";
                _resultIllust = CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultIllustByStar(2);
            }
            else if (_resultStar == 3)
            {
                _resultStarAni = "result_effect_star_3";
                _resultIllust = SetCharIllustFile(CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultIllustByStar(3));
            }
            else
            {
                _resultStarAni = "result_effect_win";
                _resultIllust = SetCharIllustFile(CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultIllustByStar(3));
            }

            _resultEffect = "result_particle_win";

            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleResultWin);
        }
        else
        {
            _resultStarAni = "result_effect_lose";
            _resultIllust = CampaignModeData.Data(_seasonType).GetCampaignSeasonModeData().GetBattleResultIllustByStar(0);
            _resultEffect = "result_particle_lose";

            GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._battleResultLose);
        }

        // Either load can return null. Each object is only placed and shown when it exists.
        GameObject _objectStar = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _resultStarAni);
        GameObject _objectIllust = NpcPrefabsManager.Instance.GetNpcPrefab(_resultIllust, null, Vector3.zero, Quaternion.Euler(0.0f, 0.0f, 0.0f));

        if (_objectIllust != null)
        {
            Transform _tranIllust = _objectIllust.transform;
            // The illustration goes under the character anchor with unit scale and zero offset,
            // and the anchor is activated with it.
            _tranIllust.parent = _transformBattleResultAniChar;
            _tranIllust.localScale = Vector3.one;
            _tranIllust.localPosition = Vector3.zero;

            _transformBattleResultAniChar.gameObject.SetActive(true);
            _objectIllust.SetActive(true);

            // The result voice is requested on this GameObject for everything except tournament
            // observer mode.
            if (!BattlePlayManager.IsArenaTournamentObserverMode())
            {
                gameObject.SendMessage("SetBattleVoicePlayerType", BattleVoicePlayerType.BVPT_RESULT);
                gameObject.SendMessage("AutoStartVoiceBattlePlay", _resultIllust);
            }
        }

        if (_objectStar != null)
        {
            Transform _tranStar = _objectStar.transform;
            _tranStar.parent = _transformBattleResultAniStar;
            _tranStar.localScale = Vector3.one;
            _tranStar.localPosition = Vector3.zero;

            _transformBattleResultAniStar.gameObject.SetActive(true);
            _objectStar.SetActive(true);
        }

        GameObject _objectEffect = ResourceManager.LoadBundleToGameObject(BundleType.Prefab, _resultEffect);
        if (_objectEffect != null)
        {
            Transform _tranEffect = _objectEffect.transform;
            // The particle effect is placed under the main camera, not under an anchor.
            _tranEffect.parent = _transformMainCamera;
            _tranEffect.localScale = Vector3.one;
            _tranEffect.localPosition = Vector3.zero;

            _objectEffect.SetActive(true);
        }
        
        yield return new WaitForSeconds(3.0f);

        // The star and illustration objects are only deactivated and stay under their anchors.
        // Only the effect is destroyed, 0.5 s later.
        if (_objectStar != null)
            _objectStar.SetActive(false);

        if (_objectIllust != null)
            _objectIllust.SetActive(false);

        if (_objectEffect != null)
            Destroy(_objectEffect, 0.5f);

        SetGameResultStep(GameResultStepManagerState.GRSM_RESULT_STAR_E);
    }

    /// <summary>
    /// Stores the result. StartBattleResultReward and StartBattleResultArena poll this field, and
    /// later steps read it.
    /// </summary>
    void BattleResultReward(ResultData _result)
    {
        _resultData = _result;
    }

    /// <summary>
    /// Waits for the result, then runs the level-up window when it reports a level-up. The do-while
    /// yields at least one frame before checking IsWindowLive, which gives the window a frame to
    /// start. Then it sets GRSM_USER_LEVEL_UP_E.
    /// </summary>
    IEnumerator StartBattleResultReward()
    {
        while (_resultData == null)
            yield return null;

        if (LevelUpWindow.Instance != null && LevelUpWindow.Instance.IsLevelUp())
        {
            LevelUpWindow.Instance.StartLevelUpEventProcess();
            do
            { yield return null; }
            while (LevelUpWindow.Instance.IsWindowLive());
        }

        SetGameResultStep(GameResultStepManagerState.GRSM_USER_LEVEL_UP_E);
    }

    /// <summary>
    /// Waits for the result data, then ends the tier step only when no tier effect is held. If one
    /// is held, nothing here advances the step.
    /// </summary>
    IEnumerator StartBattleResultArena()
    {
        while (_resultData == null)
            yield return null;

        if (_objectTierEffect == null)
            SetGameResultStep(GameResultStepManagerState.GRSM_TIER_CHANGE_E);
    }

    IEnumerator BattleRepatEndAppQuitProcess()
    {
        // Waits 1 s and logs before calling Application.Quit.
        yield return new WaitForSeconds(1.0f);

        GameUtil.Log("BattleRepatEndAppQuitProcess");
        Application.Quit();
    }

    /// <summary>
    /// Builds a list of illustration prefab names for the owner's battle characters. The first
    /// branch, for a previous costume code of -1, reads the battle character's own design.
    /// Otherwise it reads the character's design for that costume. Characters whose prefab name is
    /// null, empty or "none" are skipped, and the default is always appended last.
    /// </summary>
    string SetCharIllustFile(string _defalutIllust)
    {
        List<BattleCharData> _battleCharList = BattlePlayManager.GetOwnerBattleCharList();

        List<string> _charIllustList = new List<string>();
        for (int i = 0, count = _battleCharList.Count; i < count; i++)
        {
            CharBasic _char = _battleCharList[i].GetChar();

            if (_char == null)
                continue;

            if (_battleCharList[i].GetPrevCostumeCode() == -1)
            {
                if (_battleCharList[i].GetCharDesignBasic()._npcPrefeb == "none")
                    continue;
                if (string.IsNullOrEmpty(_battleCharList[i].GetCharDesignBasic()._npcPrefeb))
                    continue;

                _charIllustList.Add(_battleCharList[i].GetCharDesignBasic()._npcPrefeb);
            }
            else
            {
                if (_char.GetCharDesignBasic(_battleCharList[i].GetPrevCostumeCode())._npcPrefeb == "none")
                    continue;
                if (string.IsNullOrEmpty(_char.GetCharDesignBasic(_battleCharList[i].GetPrevCostumeCode())._npcPrefeb))
                    continue;

                _charIllustList.Add(_char.GetCharDesignBasic(_battleCharList[i].GetPrevCostumeCode())._npcPrefeb);
            }
        }

        _charIllustList.Add(_defalutIllust);

        // If only the default is in the list, it is returned directly.
        if (_charIllustList.Count == 1)
            return _charIllustList[0];

        // Random.Range with ints excludes the upper bound, so every list entry has an equal
        // chance. For example, with two characters and the default the list has 3 entries, and the
        // default is returned one time in three. Duplicate names raise their odds.
        return _charIllustList[UnityEngine.Random.Range(0, _charIllustList.Count)];
    }
}
