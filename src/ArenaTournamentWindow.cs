/*
 * Runs the arena tournament lobby window. On enable it waits for any level change to finish, then
 * requests usable characters, tournament info and cheer info. When cheer info completes, it either
 * starts the waiting-room chain (entry list, then wait-room entry, then a delayed hand-off to the
 * waiting-room window) or builds the lobby with music, NPC, timer and a once-per-second step
 * watcher. Observer entry follows a similar chain. Fields carry enemy, owner and observer data
 * between these callbacks. _msgType records which message box is open so that OnMsgOk can either
 * show the advance window or close.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ArenaTournamentWindow : MonoBehaviour
{
	public GameObject		_objectFriendlyMatchListWindow;	//친선경기window

	public GameObject		_objectRewardListWindow;		//보상리스트window	
	public GameObject		_objectLargeTalkWindow;			//대화window
	public GameObject		_objectUpperRoundAdvanceWindow;	//라운드 승급window
	public GameObject		_objectMatchDetailInfoWindow;	//경기 상세정보window
	public GameObject[]		_objectCloseWindowArray;		//전체창닫기 window
	public GameObject		_objectTournamentWaitingRoomWindow;//대기열window

	public GameObject		_objectNpcContain;				//NPC
	public GameObject		_objectMatchInfoContain;		//매치info
	public GameObject		_objectPlayerInfoContain;		//토너먼트 참가자알림
	public GameObject		_objectRemainTimerContain;		//룰일정시간남은시간
	public GameObject		_objectGroupItemList;			//유저정보list
	public GameObject		_objectCheerStatusButton;		//응원
	public GameObject		_objectUsableCharRegisterButton;//사용가능캐릭터가등록되었니?

	/// <summary>
	/// Set by message through SetEnemyEnterFlag and SetEnemyOwnerIndex, then passed on to the
	/// waiting-room window during the hand-off.
	/// </summary>
	int						_enemyEnterFlag;
	uint					_enemyOwnerIndex;				//적의PK
	/// <summary>
	/// Set just before a message box that targets this object is opened; OnMsgOk reads it to choose
	/// what the OK button does.
	/// </summary>
	ArenaTournamentWindowMsgType _msgType;
    /// <summary>
    /// Looked up by name on first use in OnCompleteArenaRankingList and cached after that.
    /// </summary>
    GameObject _objectTopRankingWindow = null;
	readonly string _stringTopRankingWindow = "TopRankingWindow - Modal";
	int						_ownerEnterFlag;
	GameObject				_objectObserverButton;
	ArenaTournamentMatchInfo	_observerMatchInfo;
	/// <summary>
	/// When true, disabling the window restores lobby music; the waiting-room hand-offs clear it so
	/// the lobby track is not restarted on that move.
	/// </summary>
	bool _isBGMClose = true;
	
	// --------------------------------------------------------------------------------------------
    public void OnClickRewardList()
    {        
		_objectRewardListWindow.SetActive( true );
    }
	
    private void OnClickFriendlyMatchListWindow()
    {
		// Either check failing stops the friendly list from opening; only a failed
		// attack-character check shows a message box here.
		if( ArenaManager.IsAbleMatching(true) == false ){
			return;
		}
		if( ArenaManager.IsAbleAttackCharCheck() == false ){
			
			if( FindObjectManager.instance ){
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1824),null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			}
			return;
		}

		_objectFriendlyMatchListWindow.SetActive( true );
		_objectFriendlyMatchListWindow.SendMessage( "SelectTabIndex" , GameUtil.ParseInt(0) );
	}

	void Awake()
	{
		// Makes this window the event trigger of the remaining-time container, so that container
		// can send messages back here.
		_objectRemainTimerContain.SendMessage( "SetEventTrigger", this.gameObject );
	}

	void OnEnable()
	{
		BlackScene.instance.SetFadeIn( null );
		StartCoroutine( "EnableProcess" );
	}
	
	IEnumerator EnableProcess()
	{
		// Server requests wait until no level change is in progress.
		while( true == LoadingManager.IsNotChangeLevel() )
		{
			yield return null;
		}
		
		_isBGMClose = true;

		// The registered arena characters (the matches' and the friendly list's checks), as the arena window's entry asks them.
		WebServerModule.instance.Request( new ArenaUsableCharSelectRequest( null ) );
		WebServerModule.instance.Request( new ArenaTournamentInfoRequest( this.gameObject, null ) );
		// Only this request has a completion callback, so lobby setup or waiting-room entry begins
		// when cheer info arrives.
		WebServerModule.instance.Request( new ArenaTournamentCheerInfoRequest( OnCompleteArenaTournamentInfo ) );
	}
	
	void OnDisable()
	{
		// Stops ProcessRefresh and any pending delayed hand-off.
		StopAllCoroutines();
		
		// Lobby music is restored only when the window closes normally, not during a level change
		// or a move to the waiting room.
		if( _isBGMClose == true && LoadingManager.IsNotChangeLevel() == false )
		{
			GameUtil.PlayAudio( SoundType.ST_BGM, SoundExtendData.Data._mainLobby );
		}
	}
	
	void OnApplicationPause(bool pause)
	{
		// On resume the timer is set again, because the remaining seconds went on counting while
		// the app was paused.
		if( pause == false )
		{
			SetTimer();
		}
	}

	
	//------------- 이벤트---------------------//
	//---------통신관련
	void OnRequestFailed()
	{
		BlackScene.instance.SetFadeOut( null, 0.3f );
		if (FindObjectManager.instance != null) {
			// LOBBY_MOVE makes the OK button close this window.
			_msgType = ArenaTournamentWindowMsgType.ATWMT_LOBBY_MOVE;
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1949), this.gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
		}
	}
	//-----------대기열  끝나고의 만남	
	void OnWaitRoomEnterWalkOver()
	{
		// A walkover counts as advancing. The message shows the title for WinCount - 1, so with
		// WinCount 3 it uses the title for 2. After the refreshed info arrives, the lobby is
		// built.
		ArenaTournamentManager.IsUpperRoundAdvance = true;
		if (FindObjectManager.instance != null) {
			_msgType = ArenaTournamentWindowMsgType.ATWMT_SHOW_ADVANCE;
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText(1915).Replace( "@", ArenaTournamentData.GetRoundTitleByWinCount( ArenaTournamentManager.ArenaTournamentInfo.WinCount - 1 ) ), this.gameObject, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
		}
			
		WebServerModule.instance.Request( new ArenaTournamentInfoRequest( this.gameObject, EnterLobby ) );
	}
	
	void OnClose()
	{		
		ClearWindow();

		this.gameObject.SetActive( false );
	}
	
	void ClearWindow()
	{
		// Each sub-window is closed only if it is active in the hierarchy; null entries in the
		// extra array are skipped.
		if( _objectTopRankingWindow != null && _objectTopRankingWindow.activeInHierarchy == true ){
			_objectTopRankingWindow.SetActive( false );
		}

        if ( _objectRewardListWindow.activeInHierarchy == true ){
			_objectRewardListWindow.SetActive( false );
		}

		if( _objectLargeTalkWindow.activeInHierarchy == true ){
			_objectLargeTalkWindow.SetActive( false );
		}

		if( _objectUpperRoundAdvanceWindow.activeInHierarchy == true ){
			_objectUpperRoundAdvanceWindow.SetActive( false );
		}
		
		if ( _objectFriendlyMatchListWindow.activeInHierarchy == true ){
			_objectFriendlyMatchListWindow.SetActive( false );
		}
		
		for( int i = 0, count = _objectCloseWindowArray.Length; i < count; ++i )
		{
			if( _objectCloseWindowArray[i] == null ){
				continue;
			}
			
			if( _objectCloseWindowArray[i].activeInHierarchy == false ){
				continue;
			}
			
			_objectCloseWindowArray[i].SetActive( false );
		}
	}
	
	void OnCompleteArenaTournamentInfo()
	{
		// When the waiting-room chain has started, the lobby is not built.
		if( true == CheckWaitingRoomEnter() )
		{
			return;
		}
		
		EnterLobby();
	}
	
	void EnterLobby()
	{
		GameUtil.PlayAudio( SoundType.ST_BGM, SoundExtendData.Data._modeArenaTournament );
		SetNpc();
		SetLobby();
		// ShowModeStory is passed as the fade-out callback, so the story and advance window follow
		// the fade.
		BlackScene.instance.SetFadeOut( ShowModeStory, 0.5f );
		// Stopping first keeps a single refresh loop running when EnterLobby runs again, for
		// example after a walkover.
		StopCoroutine( "ProcessRefresh" );
		StartCoroutine( "ProcessRefresh" );
	}
	
	bool CheckWaitingRoomEnter()
	{
		// When the match is ready but no tournament info is loaded, false is returned and the
		// lobby is built instead.
		if( ArenaTournamentManager.IsPossibleMatchReady() == true )
		{
			ArenaTournamentInfo info = ArenaTournamentManager.ArenaTournamentInfo;
			
			if( info == null )
			{
				return false;
			}

			ClearWindow();
			
			// Loads the entry list for the user's current round and group; its completion
			// continues with the wait-room entry request.
			WebServerModule.instance.Request( new ArenaTournamentEntryInfoListRequest( info.GetMatchRoundType(), info.GroupIndex, this.gameObject, OnCompleteArenaTournamentEntryInfo ) );
			
			return true;
		}
		
		return false;
	}
	
	void OnCompleteArenaTournamentEntryInfo()
	{
		ArenaTournamentInfo info = ArenaTournamentManager.ArenaTournamentInfo;
		ArenaTournamentGroupInfo groupInfo = ArenaTournamentManager.GetGroupInfo( info.GetMatchRoundType(), info.GroupIndex );
		// Relies on the entry-list request having loaded this group with the user in it; the
		// user's win count and group index go into the entry request.
		ArenaTournamentPlayerInfo playerInfo = groupInfo.GetPlayerInfoByOwnerIndex( UserDataManager.UserData.GetUserIndex() );
		
		WebServerModule.instance.Request( new ArenaTournamentMatchWaitRoomEnterRequest(this.gameObject, playerInfo.WinCount, playerInfo.GroupIndex, 1, OnCompleteWaitRoomEnterRequest ) );
	}
	
	void SetEnemyOwnerIndex( uint _enemyOwnerIndex )
	{
		this._enemyOwnerIndex = _enemyOwnerIndex;
	}
	
	void SetEnemyEnterFlag( int _flag )
	{
		_enemyEnterFlag = _flag;
	}
	
	void OnCompleteWaitRoomEnterRequest()
	{
		_isBGMClose = false;
		
		// Marks this entry as a player entry, not an observer one.
		ArenaObserverManager.IsObserverMode = false;
		StartCoroutine( "DelayMoveWaitingRoomWindow" );
	}
	
	IEnumerator DelayMoveWaitingRoomWindow()
	{
		// Waits half a second in scaled time before showing the waiting room.
		yield return new WaitForSeconds( 0.5f );
		
		BlackScene.instance.SetFadeOut( null, 0.0f );
		
		_objectTournamentWaitingRoomWindow.SetActive( true );
		// Enemy data is sent before SetInfo so that the waiting room has it when it builds its
		// view.
		_objectTournamentWaitingRoomWindow.SendMessage( "SetEnemyOwnerIndex", _enemyOwnerIndex );
		_objectTournamentWaitingRoomWindow.SendMessage( "SetEnemyEnterFlag", _enemyEnterFlag );
		_objectTournamentWaitingRoomWindow.SendMessage( "SetInfo" );
		OnClose();
	}
	
	void OnMsgOk()
	{
		// Any other message type leaves the window unchanged.
		if( _msgType == ArenaTournamentWindowMsgType.ATWMT_SHOW_ADVANCE )
		{
			ShowUpperRoundAdvance();	
		}
		else if( _msgType == ArenaTournamentWindowMsgType.ATWMT_LOBBY_MOVE )
		{
			OnClose();
		}
	}
	
	void ShowModeStory()
	{
		// One key for spectators and one for players, each with the user index appended, for
		// example "_arena_tournament_story_crowd123". The stored value is the last story code
		// shown, so each story plays once per user.
		string key = ( false == ArenaTournamentManager.IsTournamentPlayer() ) ? "_arena_tournament_story_crowd" : "_arena_tournament_story_entry";
		int storyCode = ArenaTournamentData.GetStoryCode();
		// Reads 0 when no value is stored.
		int code = PlayerPrefs.GetInt( key + UserDataManager.UserData.GetUserIndex() );
		
		if( code != storyCode )
		{
			StoryDataBasic storyData = StoryData.GetStoryDataBasicByCode( storyCode );
			
			if( storyData == null )
			{
				// Without story data, the flow goes straight to the advance check.
				ShowUpperRoundAdvance();
				return;
			}
			
			_objectLargeTalkWindow.SetActive( true );
			// The talk window receives this object and the name ShowUpperRoundAdvance, so the
			// advance check runs after the talk.
			_objectLargeTalkWindow.SendMessage( "SetTalkValue", new LargeTalkValue( storyData.GetStartTalkList(), this.gameObject, "ShowUpperRoundAdvance", true, false ) );
			// The code is saved as soon as the story is shown, so it does not play again on the
			// next entry.
			PlayerPrefs.SetInt( key + UserDataManager.UserData.GetUserIndex(), storyCode );
			PlayerPrefs.Save();
		}
		else
		{
			ShowUpperRoundAdvance();
		}
	}
	
	void ShowUpperRoundAdvance()
	{
		// Only runs when an advance is flagged, for example by a walkover.
		if( ArenaTournamentManager.IsUpperRoundAdvance == true )
		{
			ClearWindow();
			_objectUpperRoundAdvanceWindow.SetActive( true );
			string str = string.Empty;
			ArenaTournamentStep currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
			// From the 16-round end step on, the text depends on whether WinCount has reached the
			// maximum; earlier steps use a text with the round title for the current WinCount.
			if( currentStep >= ArenaTournamentStep.ATS_16_ROUND_E )
			{
				str = LocalTextData.GetLocalText( ( ArenaTournamentManager.ArenaTournamentInfo.WinCount == ArenaTournamentData.GetMaxWinCount() ) ? 1905 : 1937 );
			}
			else
			{
				str = LocalTextData.GetLocalText( 1913 ).Replace( "@", ArenaTournamentData.GetRoundTitleByWinCount( ArenaTournamentManager.ArenaTournamentInfo.WinCount ) );	
			}
			
			_objectUpperRoundAdvanceWindow.SendMessage( "SetTitle", str );
		}
	}
	
	void SetLobby()
	{
		_objectCheerStatusButton.SendMessage( "SetButton" );
		_objectUsableCharRegisterButton.SendMessage( "SetButton" );
		_objectGroupItemList.SendMessage( "Initialize" );
		// The participant notice is opened only once per activation and only for tournament
		// players.
		if( _objectPlayerInfoContain.activeInHierarchy == false && ArenaTournamentManager.IsTournamentPlayer() == true )
		{
			_objectPlayerInfoContain.SetActive( true );
			_objectPlayerInfoContain.SendMessage( "SetData" );
		}
		SetTimer();
	}
	
	void SetTimer()
	{
		// The countdown is shown only from ATS_64_ROUND_E up to, but not including,
		// ATS_16_ROUND_E; this relies on the enum order. Every other step shows the tournament-end
		// state.
		if( ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep() >= ArenaTournamentStep.ATS_64_ROUND_E &&
		    ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep() < ArenaTournamentStep.ATS_16_ROUND_E)
		{
			_objectRemainTimerContain.SendMessage( "SetTimer", ArenaTournamentManager.ArenaTournamentInfo.GetEndRemainSeconds() );	
		}
		else
		{
			_objectRemainTimerContain.SendMessage( "SetTournamentEnd" );
		}
	}
	
	void SetNpc()
	{
		_objectNpcContain.SendMessage( "SetNpc" );
		_objectNpcContain.SendMessage( "SetHelpText", LocalTextData.GetLocalText( 477 ) );
	}
	
	void OnTimeEnd()
	{
		// When the timer ends, the whole lobby is rebuilt so that it reflects the next step.
		SetLobby();
	}
	
	void OnBattleReady()
	{
		// The result is ignored; if no waiting-room entry starts, the lobby stays as it is.
		CheckWaitingRoomEnter();
	}
	
	void OnSelectGroup( ArenaTournamentSelectGroupData _data )
	{
		this._objectMatchInfoContain.SetActive( true );
		this._objectMatchInfoContain.SendMessage( "SetInfo", _data );
	}
	
	IEnumerator ProcessRefresh()
	{
		// Checks the tournament step every second and rebuilds the lobby only when it changes. The
		// loop runs until the window is disabled or EnterLobby restarts it.
		ArenaTournamentStep _currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
		
		while( true )
		{
			yield return new WaitForSeconds( 1.0f );
			
			ArenaTournamentStep _step = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
			if( _currentStep != _step )
			{
				_currentStep = _step;
				SetLobby();
			}
		}
	}

	void OnObserverEnter( ArenaTournamentMatchInfo _matchInfo )
	{
		// Stored for the observer wait-room request and the waiting-room hand-off.
		_observerMatchInfo = _matchInfo;
		ClearWindow();

		WebServerModule.instance.Request( new ArenaTournamentEntryInfoListRequest( (ArenaTournamentMatchRoundType)_matchInfo._roundType, _matchInfo._groupIndex, this.gameObject, OnCompleteObserverArenaTournamentEntryInfo ) );
	}

	void OnCompleteObserverArenaTournamentEntryInfo()
	{
		WebServerModule.instance.Request( new ArenaTournamentMatchWaitRoomObserverEnterRequest( _observerMatchInfo, this.gameObject, 1, OnCompleteWaitRoomObserverEnterRequest ) );
	}

	void OnCompleteWaitRoomObserverEnterRequest()
	{
		_isBGMClose = false;
		
		StartCoroutine( "DelayMoveObserverWaitingRoomWindow" );
	}

	void OnObserverButtonRefresh()
	{
		if( _objectMatchDetailInfoWindow.activeInHierarchy == true )
		{
			_objectMatchDetailInfoWindow.SendMessage( "RefreshObserverButton" );
		}
	}

	void SetOwnerEnterFlag( int _ownerEnterFlag )
	{
		this._ownerEnterFlag = _ownerEnterFlag;
	}

	IEnumerator DelayMoveObserverWaitingRoomWindow()
	{
		yield return new WaitForSeconds( 0.5f );
		
		BlackScene.instance.SetFadeOut( null, 0.0f );
		
		_objectTournamentWaitingRoomWindow.SetActive( true );
		// The observer hand-off sends the owner and enemy flags and the match data before
		// SetObserverInfo, then closes this window.
		_objectTournamentWaitingRoomWindow.SendMessage( "SetOwnerEnterFlag", _ownerEnterFlag );
		_objectTournamentWaitingRoomWindow.SendMessage( "SetEnemyEnterFlag", _enemyEnterFlag );
		_objectTournamentWaitingRoomWindow.SendMessage( "SetObserverData", _observerMatchInfo );
		_objectTournamentWaitingRoomWindow.SendMessage( "SetObserverInfo" );
		OnClose();
	}

	void OnObserverEnterFailed( int _resultType )
	{
		if( FindObjectManager.instance )
		{
			// Only result codes 4 and 6 show a message; other codes still reach the button refresh
			// below.
			switch( _resultType )
			{
			case 4:
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 714 ),null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
				break;

			case 6:
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 713 ),null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
				break;
			}

			if( _objectObserverButton != null &&
			    _objectObserverButton.activeInHierarchy == true )
			{
				_objectObserverButton.SendMessage( "SetButton", _observerMatchInfo );
			}
		}
	}
	//------------- 함수 ---------------------//
	public void OnClickRanking()
    {
		// A synced ranking opens at once; otherwise it is requested first and opened on
		// completion.
		if( ArenaManager.IsRankingSync() == true )
        {
			OnCompleteArenaRankingList();
		}
		else
        {
            RequestRanking();
        }
    }
    void RequestRanking(){
        // Clears stored season info for the arena tournament ranking before the new list is
        // requested.
        ModeTopRankingManager.ClearTargetSeasonInfo( 3, ModeTopRankingManager.SeasonListTopNumber( TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT ) );

        WebServerModule.instance.Request( new ArenaRankingListRequest( 0, OnCompleteArenaRankingList ) );
    }
    

	void OnCompleteArenaRankingList()
	{
		// When the lookup finds nothing, no window opens and the lookup is tried again on the next
		// call.
		if( _objectTopRankingWindow == null){
			_objectTopRankingWindow = FindObjectManager.instance.GetObject( _stringTopRankingWindow );
		}
		if( _objectTopRankingWindow != null )
		{
			_objectTopRankingWindow.SetActive( true );
			_objectTopRankingWindow.SendMessage( "OpenTopRankingWindow", TopRankingModeType.TRMT_RANK_ARENA_TOURNAMENT );
		}
	}
}
