/*
 * Pause window for a battle. Enabling it freezes the game by setting Time.timeScale to 0 and
 * saving the old scale. Disabling it puts that scale back, unless
 * LoadingManager.IsNotChangeLevel() is true or the application is quitting. The home and return
 * buttons set _isReturn and either leave at once or open a yes/no message box. OnMsgOk then exits
 * in the way the current battle mode needs, which ends with the scale set to 1, a fade to black
 * and the lobby loading. A realtime coroutine can close the window by itself after a configured
 * delay, and StopAutoClose cancels it.
 */
using System.Collections;
using UnityEngine;

public class GamePause : MonoBehaviour
{
    public UIPanel _panelScreenLock;

    public GameObject _objectMsgBox;
    public GameObject _objectHomeButton;
    public GameObject _objectReturnButton;

    public Transform _transformUnPauseButton;
    public Vector3 _unPauseButtonPos;

    private float _restoreTimeScale;
    private bool _isReturn = false;
    private bool _isApplicationQuit = false;

    /// <summary>
    /// Runs every time the window is shown, so _isReturn and the saved time scale belong to the
    /// current pause and not an earlier one. The screen lock panel is made transparent here and
    /// opaque again in OnDisable.
    /// </summary>
    void OnEnable()
    {
        _panelScreenLock.alpha = 0f;
        
        _isReturn = false;

        // Centers the window on its parent.
        gameObject.transform.localPosition = Vector3.zero;

        // The current scale is saved before freezing, so the battle resumes at whatever speed was
        // set before the pause.
        _restoreTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        // The home and return buttons are hidden, and the unpause button moves to the position set
        // on the component, in three cases: duel, new star duel and arena battles, or when
        // battle-start unpause applies and the state is anything other than BPST_BATTLE_START.
        if ((BattlePlayManager.IsDuelBattlePlayMode() ||
            BattlePlayManager.IsNewStarDuelPlayMode() ||
            BattlePlayManager.IsArena()) ||
            (BattlePlayManager.IsBattleStartUnPause() &&
            BattlePlayManager.GetBattlePlayStateType() != BattlePlayStateType.BPST_BATTLE_START))
        {
            _objectHomeButton.SetActive(false);
            _objectReturnButton.SetActive(false);
            _transformUnPauseButton.localPosition = _unPauseButtonPos;
        }
    }

    /// <summary>
    /// Stopping before starting makes a repeated call reset the countdown instead of running two
    /// timers. Stopping by name affects only coroutines that were started by name, which is how
    /// AutoCloseProcess is started.
    /// </summary>
    void AutoClosePauseWindow()
    {
        StopCoroutine("AutoCloseProcess");
        StartCoroutine("AutoCloseProcess");
    }

    public void StopAutoClose()
    {
        StopCoroutine("AutoCloseProcess");
    }

    IEnumerator AutoCloseProcess()
    {
        // A realtime wait is needed because Time.timeScale is 0 while the window is open; a scaled
        // WaitForSeconds would not complete.
        yield return new WaitForSecondsRealtime(GameDefaultData.Data._autoClosePauseSec);

        // SendMessage invokes OnClose on each component of this GameObject that defines it.
        gameObject.SendMessage("OnClose");
    }
    
    void OnApplicationQuit()
    {        
        _isApplicationQuit = true;
    }

    /// <summary>
    /// The saved scale is restored only when both checks pass. The flag set in OnApplicationQuit
    /// skips both the restore and the panel change during shutdown.
    /// </summary>
    void OnDisable()
    {
        if(LoadingManager.IsNotChangeLevel())
        {
            return;
        }

        if(_isApplicationQuit)
        {
            return;
        }

        _panelScreenLock.alpha = 1f;

        Time.timeScale = _restoreTimeScale;
    }

    /// <summary>
    /// Performs the exit, resetting any battle repeat state first. With _isReturn false, the
    /// lobby's default window is set to LWT_NONE. With it true, a campaign battle instead records
    /// where the lobby should move to.
    /// </summary>
    void OnMsgOk()
    {
        if (BattleRepeatManager.IsBattleRepeat())
        {
            BattleRepeatManager.Initialize();
        }
        if (!_isReturn)
        {
            LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);
        }

        if(BattlePlayManager.IsEscortMode())
        {
            // The escort exit waits for the server request. The time scale and the fade are
            // handled in OnCompleteEscortBattleException once the request completes.
            WebServerModule.instance.Request(new EscortBattleException(OnCompleteEscortBattleException));
        }
        else if (BattlePlayManager.IsArena())
        {
            ArenaManager.ExceptionLeaveRoomProcess();
            // Time is still frozen at 0 by OnEnable at this point, so normal speed is set
            // explicitly before the fade rather than left to OnDisable.
            Time.timeScale = 1f;
            BlackScene.instance.SetFadeIn(LoadLobbyScene);
        }
        else if (BattlePlayManager.IsCampaignBattleModeAllSeason())
        {
            Time.timeScale = 1f;
            if (_isReturn)
            {
                CampaignModeBattleBasic campaignBasic = BattlePlayManager.GetCampaignModeBattleBasic();
                int retryStageNum = BattlePlayManager.GetCampaignModeBattleBasicStageNumber();
                // The stage number is capped at the season's battle count. For example, stage 12
                // in a season with 10 battles retries battle 10.
                if (CampaignModeData.Data(campaignBasic._seasonType).GetBattleListCount() < retryStageNum)
                    retryStageNum = CampaignModeData.Data(campaignBasic._seasonType).GetBattleListCount();

                CampaignModeBattleBasic retryBattleBasic = CampaignModeData.Data(campaignBasic._seasonType).GetCampaignBattleBasicByNumber(retryStageNum, false);

                // Packs the battle index and the last played stage level into one value; battle
                // index 3 with level 2 gives 32.
                int retryStageValue = retryBattleBasic._index * 10 +
                    UserCampaignManager.GetLastPlayStageLevel(campaignBasic._seasonType);

                // Normal stages and other seasons pass the same value under different move ways.
                if (campaignBasic._seasonType == CampaignModeSeason.NORMAL_STAGE)
                {
                    LobbyDefaultWindow.SetUiMoveControllerbasic(new UIMoveControllerBasic((int)UIMoveControllerBasic.MoveWay.NORMAL_MODE,
                        retryStageValue, 0));
                }
                else
                {
                    LobbyDefaultWindow.SetUiMoveControllerbasic(new UIMoveControllerBasic(
                        (int)UIMoveControllerBasic.MoveWay.CAMPAIGN_MODE
                        , retryStageValue, 0));
                }
            }
            BlackScene.instance.SetFadeIn(LoadLobbyScene);
        }
        else
        {
            Time.timeScale = 1f;
            BlackScene.instance.SetFadeIn(LoadLobbyScene);
        }
    }

    private void LoadLobbyScene()
    {
        LoadingManager.LoadLevelAsync(LevelType.LT_LOBBY);
    }

    private void OnCompleteEscortBattleException()
    {
        Time.timeScale = 1f;
        BlackScene.instance.SetFadeIn(LoadLobbyScene);
        GameUtil.Log("OnCompleteEscortBattleException");
    }

    void OnMsgX()
    {

    }

    /// <summary>
    /// Return button. It follows the same flow as OnHomeButtonClick but sets _isReturn to true,
    /// which makes a campaign exit aim the lobby at a retry stage. History replays leave without
    /// asking. During BPST_BATTLE_PLAY a yes/no box opens, with different text for campaign
    /// battles. In any other state the exit happens immediately.
    /// </summary>
    public void OnReturnHomeButtonClick()
    {
        // Pressing a button cancels the auto close, so the window stays open while the message box
        // is shown.
        StopAutoClose();

        _isReturn = true;

        if (BattlePlayManager.IsDuelBattleHistoryMode() ||
            BattlePlayManager.IsNewStarDuelHistoryMode() ||
            BattlePlayManager.IsTerritorialHistory() ||
            BattlePlayManager.IsArenaHistory())
        {
            OnMsgOk();
        }
        else if (BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY)
        {
            if((BattleModeType)BattlePlayManager.GetBattleModeType() ==  BattleModeType.BMT_CAMPAIGN)
            {
                _objectMsgBox.SetActive(true);
                _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
                    LocalTextData.GetLocalText(6828),
                    gameObject,
                    MsgBoxType.MSG_YESNO,
                    0f,
                    LocalText.BT_OK,
                    LocalText.BT_CANCEL
                ));
            }
            else
            {
                _objectMsgBox.SetActive(true);
                _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
                    LocalTextData.GetLocalText(1337),
                    gameObject,
                    MsgBoxType.MSG_YESNO,
                    0f,
                    LocalText.BT_OK,
                    LocalText.BT_CANCEL
                ));
            }            
        }
        else
        {
            OnMsgOk();  
        }
    }

    /// <summary>
    /// Home button. It clears _isReturn, so OnMsgOk resets the lobby default window to LWT_NONE
    /// instead of recording a retry target.
    /// </summary>
    public void OnHomeButtonClick()
    {
        StopAutoClose();

        _isReturn = false;

        if (BattlePlayManager.IsDuelBattleHistoryMode() ||
            BattlePlayManager.IsNewStarDuelHistoryMode() ||
            BattlePlayManager.IsTerritorialHistory() ||
            BattlePlayManager.IsArenaHistory())
        {
            OnMsgOk();
        }
        else if (BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY)
        {
            if((BattleModeType)BattlePlayManager.GetBattleModeType() ==  BattleModeType.BMT_CAMPAIGN)
            {
                _objectMsgBox.SetActive(true);
                _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
                    LocalTextData.GetLocalText(6828),
                    gameObject,
                    MsgBoxType.MSG_YESNO,
                    0f,
                    LocalText.BT_OK,
                    LocalText.BT_CANCEL
                ));
            }
            else
            {
                _objectMsgBox.SetActive(true);
                _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
                    LocalTextData.GetLocalText(1337),
                    gameObject,
                    MsgBoxType.MSG_YESNO,
                    0f,
                    LocalText.BT_OK,
                    LocalText.BT_CANCEL
                ));
            }
            
        }
        else
        {
            OnMsgOk();
        }
    }
}
