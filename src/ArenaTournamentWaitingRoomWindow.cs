/*
 * Drives the tournament waiting room window in which two matched players wait for their match to
 * start, in either player mode or observer mode. The caller sets the match data first
 * (SetEnemyOwnerIndex, or SetObserverData for observers) and then calls SetInfo or
 * SetObserverInfo. These fill the player panels and start a coroutine that polls the server at a
 * fixed interval. When the timer ends, OnTimeEnd either hands the match to the matching window or
 * shows a message. Message box results come back through OnMsgOk, which acts on the last _msgType
 * stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class ArenaTournamentWaitingRoomWindow : MonoBehaviour
{
    public GameObject _objectArenaTournamentWindow;
    public GameObject _objectUsableCharSelectWindow;
    public GameObject _objectMatchDetailInfoWindow;
    public GameObject _objectPlayerCardInfoWindow;

    public GameObject _objectPlayerInfoContain;
    public GameObject _objectRemainTimerContain;

    public GameObject _objectOwnerPlayerContain;
    public GameObject _objectEnemyPlayerContain;

    public GameObject _objectMatchInfoItem;
    public GameObject _objectTutorialButton;
    public GameObject _objectUsableCharRegisterButton;

    /// <summary>
    /// Step current at entry, compared on resume to detect that the tournament moved on while the
    /// app was paused.
    /// </summary>
    private ArenaTournamentStep _entryStep = ArenaTournamentStep.ATS_NONE;

    /// <summary>
    /// Set from SetEnemyEnterFlag and read whenever the enemy panel is redrawn.
    /// </summary>
    private bool _isEnemyEnter;
    /// <summary>
    /// Set once the timer ends, so OnClose ignores closing attempts while matching is handed off;
    /// reset in OnDisable.
    /// </summary>
    private bool _isMatchingStart;

    private ArenaTournamentGroupInfo _groupInfo;

    private ArenaTournamentPlayerInfo _ownerPlayerInfo;
    private ArenaTournamentPlayerInfo _enemyPlayerInfo;

    /// <summary>
    /// Remembers which prompt was last shown so that OnMsgOk knows what confirming it should do.
    /// </summary>
    private ArenaTournamentWaitingRoomWindowMsgType _msgType;

    private void OnClickMatchInfo(ArenaTournamentMatchInfo _info)
    {
        // The window is activated before the messages are sent, since SendMessage does not reach
        // inactive objects; the state is set before the match info.
        _objectMatchDetailInfoWindow.SetActive(true);
        _objectMatchDetailInfoWindow.SendMessage("SetWindowState", ArenaTournamentMatchDetailInfoWindowState.ATMDIWS_READY);
        _objectMatchDetailInfoWindow.SendMessage("SetInfo", _info);
    }

    private void OnRequestFailed() 
    {
        if (FindObjectManager.instance != null) 
        {
            //ArenaID : 1950 -> 1949 / 아레나 토너먼트 로비로 이동합니다
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_LOBBY_MOVE_REQUEST_FAILED;
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1949), gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));                
        }
    }

    private void OnObserverRequestFailed() 
    {
        if (FindObjectManager.instance != null) 
        {
            //ArenaID : 772 -> 773 / 대기방에 진입할 수 없습니다 => 관전모드에서 대기방 진입 실패(로비로 이동)
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(773), gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));                
        }
    }

    private void OnMatchWalkOver() 
    {
        if (FindObjectManager.instance != null) 
        {
            //ArenaID : 1915 / 상대방이 부전승을 결정했습니다
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
            // The round title is taken for one win less than the current count, e.g. WinCount 3
            // asks GetRoundTitleByWinCount(2), and the result replaces "@" in the text.
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1915).Replace("@", ArenaTournamentData.GetRoundTitleByWinCount(ArenaTournamentManager.ArenaTournamentInfo.WinCount - 1)), gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));                
        }
    }
   
    private void OnMatchDefeat() 
    {
        if (FindObjectManager.instance != null) 
        {
            //ArenaID : 487 / 상대방이 기권했습니다
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(487), gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));                
        }
    }

    private void SetEnemyOwnerIndex(uint _enemyOwnerIndex)
    {
        // Finds the group for the current round type and group index and then the opponent within
        // it; the group is stored in _groupInfo, which SetInfo later needs to look up the owner.
        ArenaTournamentInfo _info = ArenaTournamentManager.ArenaTournamentInfo;        
        _groupInfo = ArenaTournamentManager.GetGroupInfo(_info.GetMatchRoundType(), _info.GroupIndex);
        if (_groupInfo == null) 
            return;
        _enemyPlayerInfo = _groupInfo.GetPlayerInfoByOwnerIndex(_enemyOwnerIndex);        
        
    }

    private void SetEnemyEnterFlag(int _flag) 
    {
        // Only 1 counts as entered; 0 or any other value clears the flag.
        if (_flag == 1)
            _isEnemyEnter = true;
        else
            _isEnemyEnter = false;                
    }

    private void Awake()
    {
        // Hands this gameObject to the match info item and the timer as their event trigger
        // target.
        _objectMatchInfoItem.SendMessage("SetEventTrigger", gameObject);
        _objectRemainTimerContain.SendMessage("SetEventTrigger", gameObject);        
    }

    private void OnEnable()
    {
        GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._modeArenaTournamentWaitRoom);
    }

    private void OnDisable()
    {        
        // Clears match state so that the next opening starts fresh; StopAllCoroutines also ends
        // whichever polling loop is running.
        _isMatchingStart = false;
        _ownerPlayerInfo = null;
        _enemyPlayerInfo = null;

        StopAllCoroutines();

        // Switches back to the main lobby music only when LoadingManager.IsNotChangeLevel()
        // reports false.
        if (LoadingManager.IsNotChangeLevel() == false)
            GameUtil.PlayAudio(SoundType.ST_BGM, SoundExtendData.Data._mainLobby);        
    }

    private void OnApplicationPause(bool pause) 
    {               
        // Acts only on resume; if the tournament step changed during the pause, the match start is
        // handled at once, otherwise the timer is resynced to the server's remaining seconds.
        if (pause == false) 
        {
            if (_entryStep != ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep())
            {
                OnTimeEnd();
            }
            else 
            {
                _objectRemainTimerContain.SendMessage("SetTimer",
                    ArenaTournamentManager.ArenaTournamentInfo.GetEndRemainSeconds());     
            }
        }
    }

    private void OnClose() 
    {
        if (_isMatchingStart)
            return;

        // Observers skip the confirmation and go straight to the tournament lobby branch of
        // OnMsgOk; players get a Yes/No prompt that reaches OnMsgOk when confirmed.
        if (ArenaObserverManager.IsObserverMode) 
        {
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
            OnMsgOk();
        }
        else if (FindObjectManager.instance != null) 
        {
            //ArenaID : 1939 / 대기방에서 나가시겠습니까?
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_LOBBY_MOVE;
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1939), gameObject, MsgBoxType.MSG_YESNO
                , 0f, 2170, 1693));                
        }        
    }

    private void OnCompleteClose()
    {
        // Stops polling before closing the popups and hiding this window.
        StopAllCoroutines();
        CloseWindow();
        gameObject.SetActive(false);
    }
    
    private void OnMsgOk() 
    { 
        if (_msgType == ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_LOBBY_MOVE)
        {            
            // Leaving by choice waits for the server reply: OnCompleteClose runs only when this
            // request completes.
            WebServerModule.instance.Request(new ArenaTournamentMatchWaitRoomEnterRequest(gameObject,
                    _ownerPlayerInfo.WinCount, _ownerPlayerInfo.GroupIndex, 2, new WebRequestBasic.RequestCompleteDelegate(OnCompleteClose)));
        }
        else if (_msgType == ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_LOBBY_MOVE_REQUEST_FAILED) 
        {            
            OnCompleteClose();
        }
        else if (_msgType == ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE) 
        {
            // The request here has no target and no callback; the window closes after the screen
            // fade finishes, not after the server reply.
            if (ArenaObserverManager.IsObserverMode)
            {
                WebServerModule.instance.Request(new ArenaTournamentMatchWaitRoomObserverEnterRequest(_matchInfo,
                    gameObject, 2, null));
            }
            else 
            {
                // In player mode, this and the other branches that send a request read
                // _ownerPlayerInfo, so it must already be set by SetInfo.
                WebServerModule.instance.Request(new ArenaTournamentMatchWaitRoomEnterRequest(null,
                    _ownerPlayerInfo.WinCount, _ownerPlayerInfo.GroupIndex, 2, null));                
            }

            BlackScene.instance.SetFadeIn(OnCompleteMoveTournamentLobbyFadeIn);						            
        }
    }

    private void OnMsgX() 
    {    
    }

    private void OnCompleteMoveTournamentLobbyFadeIn() {

        // The tournament window is shown before this one is closed, so the fade-in ends on it.
        _objectArenaTournamentWindow.SetActive(true);
        OnCompleteClose();
    }

    private void SetInfo()
    {
        // Requires _groupInfo from SetEnemyOwnerIndex, because the owner is looked up in that same
        // group.
        _entryStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();                
        
        _objectTutorialButton.SetActive(true);
        _objectUsableCharRegisterButton.SetActive(true);
        _objectUsableCharRegisterButton.SendMessage("SetButton");

        _objectPlayerInfoContain.SetActive(true);
        _objectPlayerInfoContain.SendMessage("SetData");
        
        // The owner is found in the group by the local user's index.
        _ownerPlayerInfo = _groupInfo.GetPlayerInfoByOwnerIndex(UserDataManager.UserData.GetUserIndex());
        
        // Any earlier loop is stopped first, so that repeated calls do not leave two polling loops
        // running.
        StopAllCoroutines();
        StartCoroutine("ProcessEnemyCheck");
                
        _objectMatchInfoItem.SendMessage("SetData",
            new ArenaTournamentMatchInfo(_ownerPlayerInfo, 
                _enemyPlayerInfo, 0, -1, -1));
            
        SetPlayerInfo();                    

        _objectRemainTimerContain.SendMessage("SetTimer",
            ArenaTournamentManager.ArenaTournamentInfo.GetEndRemainSeconds());            
    
        // The story check runs only after the 0.5 second fade-out ends.
        BlackScene.instance.SetFadeOut(ProcessFirstEnterStory, 0.5f);
    }

    private void ProcessFirstEnterStory() 
    {
        int storyCode = ArenaTournamentData.GetStoryCode();
        // The key is per user; PlayerPrefs.GetInt gives 0 for a missing key, so the first entry
        // differs from any non-zero story code and gets saved.
        int storyCodeSave = PlayerPrefs.GetInt("_arena_tournament_story_entry" + UserDataManager.UserData.GetUserIndex());

        if (storyCode != storyCodeSave)
        {
            GameUtil.LogWarning("ArenaTournamentWaitingRoomWindow ProcessFirstEnterStory StoryCode Save : " + storyCode);
            PlayerPrefs.SetInt("_arena_tournament_story_entry" + UserDataManager.UserData.GetUserIndex(), storyCode);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Polls without end until a StopAllCoroutines call in SetInfo, OnTimeEnd, OnCompleteClose or
    /// OnDisable ends it; it waits first, so the first poll comes one interval after entry.
    /// </summary>
    private IEnumerator ProcessEnemyCheck() {

        int _checkSeconds = ArenaTournamentData.GetArenaTournamentBasicList()._battleReadyEnemyCheckSeconds;

        while (true)
        {
            yield return new WaitForSeconds(_checkSeconds);

            // Polling is skipped on any pass in which the owner is not yet known.
            if (_ownerPlayerInfo != null)
            {
                WebServerModule.instance.Request(new ArenaTournamentMatchWaitRoomEnterRequest(gameObject,
                    _ownerPlayerInfo.WinCount, _ownerPlayerInfo.GroupIndex
                    , 3, new WebRequestBasic.RequestCompleteDelegate(OnCompleteEnemyCheck)));
            }
        }
    }

    /// <summary>
    /// Redraws the enemy panel from the current _isEnemyEnter and _enemyPlayerInfo once a poll
    /// request completes.
    /// </summary>
    private void OnCompleteEnemyCheck()
    {
        if (_objectEnemyPlayerContain.activeInHierarchy) 
        {
            _objectEnemyPlayerContain.SendMessage("SetEnterWaitingRoom", _isEnemyEnter);
            _objectEnemyPlayerContain.SendMessage("SetData", _enemyPlayerInfo);            
        }
    }

    private void SetPlayerInfo()
    {
        if (_objectOwnerPlayerContain.activeInHierarchy) 
        {
            // The owner is always shown as entered, since the local player is in the room.
            _objectOwnerPlayerContain.SendMessage("SetEnterWaitingRoom", true);
            _objectOwnerPlayerContain.SendMessage("SetData",_ownerPlayerInfo);
            _objectOwnerPlayerContain.SendMessage("SetRotate");
        }

        // The enemy panel is left untouched until an opponent is known.
        if (_enemyPlayerInfo != null)
        {
            if (_objectEnemyPlayerContain.activeInHierarchy)
            {                
                _objectEnemyPlayerContain.SendMessage("SetEnterWaitingRoom", _isEnemyEnter);
                _objectEnemyPlayerContain.SendMessage("SetData", _enemyPlayerInfo);                                
            }
        }        
        
    }

    void OnBattleReady() {

    }

    void OnTimeEnd()
    {
        // Set before anything else, so that OnClose cannot start a lobby move during the handoff.
        _isMatchingStart = true;

        StopAllCoroutines();

        if (FindObjectManager.instance != null)
        {
            // Only players are checked for eligibility; when a check fails, the message's OK leads
            // to the tournament lobby, and the matching window is not opened.
            if (ArenaObserverManager.IsObserverMode == false)
            {
                if (ArenaManager.IsAbleMatching(false) == false)
                {
                    _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1917), gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    CloseWindow();
                    return;
                }

                if (ArenaManager.IsAbleAttackCharCheck() == false)
                {
                    //ArenaID : 1916 / 출전 가능한 캐릭터가 없습니다
                    _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1916), gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    CloseWindow();
                    return;
                }
            }

            GameObject _objectWindow = FindObjectManager.instance.GetObject("ArenaMatchingWindow");
            if (_objectWindow != null)
            {                
                _objectWindow.SetActive(true);
                _objectWindow.SendMessage("SetEventTrigger", gameObject);                
                // Observers pass the match they were given; players build a new match from the
                // owner and enemy.
                if (ArenaObserverManager.IsObserverMode)
                {
                    _objectWindow.SendMessage("StartArenaTournamentMatching", _matchInfo);                    
                }
                else
                {
                    _objectWindow.SendMessage("StartArenaTournamentMatching", new ArenaTournamentMatchInfo(_ownerPlayerInfo,
                    _enemyPlayerInfo, 0, -1, -1));
                }

                // CloseWindow hides only the popups; this window stays active. If no matching
                // window is found, nothing is closed.
                CloseWindow();
            }
        }        
    }

    private void CloseWindow() 
    {
        // Each of the three popups is hidden only if it is currently shown.
        if (_objectUsableCharSelectWindow.activeInHierarchy)
        {
            _objectUsableCharSelectWindow.SetActive(false);
        }

        if (_objectMatchDetailInfoWindow.activeInHierarchy)
        {
            _objectMatchDetailInfoWindow.SetActive(false);
        }

        if (_objectPlayerCardInfoWindow.activeInHierarchy)
        {
            _objectPlayerCardInfoWindow.SetActive(false);
        }
    }

    #region OBSERVER 
    private ArenaTournamentMatchInfo _matchInfo;
    private void SetObserverData(ArenaTournamentMatchInfo _matchInfo)
    {
        // Player 1 becomes the owner side and player 2 the enemy side for display.
        this._matchInfo = _matchInfo;

        _ownerPlayerInfo = _matchInfo._player1;
        _enemyPlayerInfo = _matchInfo._player2;
    }

    private void SetObserverInfo()
    {
        _entryStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
                
        // Observers get no player controls: the tutorial button, the character register button and
        // the player info are hidden.
        _objectTutorialButton.SetActive(false);
        _objectUsableCharRegisterButton.SetActive(false);
        _objectPlayerInfoContain.SetActive(false);

        StopAllCoroutines();
        StartCoroutine("ProcessPlayerCheck");

        _objectMatchInfoItem.SendMessage("SetData",
            new ArenaTournamentMatchInfo(_ownerPlayerInfo,
                _enemyPlayerInfo, 0, -1, -1));

        // Draws both panels at once instead of waiting for the first poll to return.
        OnCompletePlayerCheck();

        _objectRemainTimerContain.SendMessage("SetTimer", ArenaTournamentManager.ArenaTournamentInfo.GetEndRemainSeconds());        
    }

    private IEnumerator ProcessPlayerCheck()
    {
        // Uses the same interval as the player poll; each pass sends the observer request and
        // redraws both panels when it completes.
        int _checkSeconds = ArenaTournamentData.GetArenaTournamentBasicList()._battleReadyEnemyCheckSeconds;

        while (true)
        {
            yield return new WaitForSeconds(_checkSeconds);

            GameUtil.LogWarning("ProcessPlayerCheck");
            WebServerModule.instance.Request(new ArenaTournamentMatchWaitRoomObserverEnterRequest(_matchInfo,
                    gameObject, 3, new WebRequestBasic.RequestCompleteDelegate(OnCompletePlayerCheck)));

        }
    }

    private bool _isOwnerEnter;
    private void SetOwnerEnterFlag(int _flag)
    {
        // As with the enemy flag, only 1 means entered.
        if (_flag == 1)
            _isOwnerEnter = true;
        else
            _isOwnerEnter = false;
    }

    private void OnCompletePlayerCheck()
    {
        if (_objectOwnerPlayerContain.activeInHierarchy)
        {
            // Unlike SetPlayerInfo, the owner's entry flag comes from the server here, because in
            // observer mode both sides are other players.
            _objectOwnerPlayerContain.SendMessage("SetEnterWaitingRoom", _isOwnerEnter);
            _objectOwnerPlayerContain.SendMessage("SetData", _ownerPlayerInfo);
            _objectOwnerPlayerContain.SendMessage("SetRotate");
        }

        if (_objectEnemyPlayerContain.activeInHierarchy)
        {
            _objectEnemyPlayerContain.SendMessage("SetEnterWaitingRoom", _isEnemyEnter);
            _objectEnemyPlayerContain.SendMessage("SetData", _enemyPlayerInfo);
        }
    }

    //대기방에서 detach
    private void OnObserverMatchFailed(int _detachInfoType) 
    {
        if (FindObjectManager.instance != null)
        {
            _msgType = ArenaTournamentWaitingRoomWindowMsgType.ATWRWMT_TOURNAMENT_LOBBY_MOVE;
            string _text = string.Empty;
            // Type 1 puts player 1's name at "@" and player 2's at "#", type 2 swaps them, and
            // type 3 uses a fixed text. Any other type, or a missing player, leaves the text
            // empty, yet the box still shows, and its OK still returns to the tournament lobby.
            if (_matchInfo._player1 != null && _matchInfo._player2 != null)
            {
                if (_detachInfoType == 1)
                {
                    _text = LocalTextData.GetLocalText(721).Replace("@", _matchInfo._player1.Name).Replace("#", _matchInfo._player2.Name);
                }
                else if (_detachInfoType == 2)
                {
                    _text = LocalTextData.GetLocalText(721).Replace("@", _matchInfo._player2.Name).Replace("#", _matchInfo._player1.Name);
                }else if(_detachInfoType == 3)
                {
                    _text = LocalTextData.GetLocalText(722);
                }
            }
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(_text, gameObject, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
    }

    #endregion
}
