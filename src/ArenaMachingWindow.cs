/*
 * Runs the arena matchmaking popup by polling the server. Each start method resets the shared
 * counters and state, then starts a coroutine that sends one web request. That request's callback
 * reschedules the coroutine three seconds later, and the loop repeats until a completion or
 * failure message arrives. Normal, friendly-invite and tournament matching each have their own
 * coroutine and callback. Normal and invite requests carry _arenaMachingState, so a cancel is
 * delivered by the next poll. A successful match hands over to BattlePlayManager and loads the
 * battle level; cancel and failure paths notify the event trigger and hide the window.
 */
using UnityEngine;
using System.Collections;

public class ArenaMachingWindow : MonoBehaviour
{
	/// <summary>
	/// Receives the status text through SetText at the start of each matching mode.
	/// </summary>
	public GameObject 			_objectState;
	public GameObject 			_objectButton;
	public GameObject			_objectMatchingEffect;
	private GameObject 			_objectEventTrigger;
	private ArenaMachingState 	_arenaMachingState;
	/// <summary>
	/// Reason the matching ends; only AMCT_MATCHINGFAIL makes OnCompleteCancelMaching show the
	/// failure message box.
	/// </summary>
	private ArenaMachingCancleType _machingCancleType;
	/// <summary>
	/// Requests sent in the current session; pre-incremented into every request and, for normal
	/// matching, compared against the configured try count.
	/// </summary>
	private int					_requestCount;
	private uint 				_inviteTargetOwnerIndex;
	private bool				_bInviteChatSend;
	private ArenaTournamentMatchInfo _tournamentMatchInfo;
	/// <summary>
	/// Set to normal by StartArenaMatching and to tournament by StartArenaTournamentMatching;
	/// OnApplicationPause uses it to choose which loop to restart.
	/// </summary>
	private ArenaMatchType		_arenaMatchType = ArenaMatchType.AMT_NORMAL;
	
	/// <summary>
	/// On pause, the scheduled poll is dropped and a request goes out with no delay. The cancel
	/// type is reset to none, so a cancel completed this way shows no failure message box.
	/// </summary>
	void OnApplicationPause(bool _pause)
	{	
		if (_pause)
		{
			StopAllCoroutines();
			_machingCancleType = ArenaMachingCancleType.AMCT_NONE;
			_objectButton.SetActive(false);
			
			// The invite state is checked before the match type, so an invite in progress is
			// cancelled through the invite request whatever _arenaMatchType holds.
			if (_arenaMachingState == ArenaMachingState.AMS_INVITE_REQUEST)
			{
				_arenaMachingState = ArenaMachingState.AMS_CANCEL_REQUEST;
				StartCoroutine("ReserveInviteMatchingRequests", 0.0f);
			}
			else
			if (_arenaMatchType == ArenaMatchType.AMT_NORMAL)
			{
				_arenaMachingState = ArenaMachingState.AMS_CANCEL_REQUEST;
				
				StartCoroutine("ReserveMatchingRequests", 0.0f);
			}
			else
			if (_arenaMatchType == ArenaMatchType.AMT_TOURNAMENT)
			{
				// The tournament request carries no state, so it is simply re-sent at once.
				StartCoroutine("ReserveTournamentMatchingRequest", 0.0f);
			}
		}
	}
	
	private void StartArenaMatching()
	{
		_objectState.SendMessage("SetText", LocalTextData.GetLocalText(1372));
		_objectMatchingEffect.SetActive(true);
		_requestCount = 0;
		
		_arenaMatchType = ArenaMatchType.AMT_NORMAL;
		_machingCancleType = ArenaMachingCancleType.AMCT_NONE;
		_arenaMachingState = ArenaMachingState.AMS_MATCHING_REQUEST;
		_inviteTargetOwnerIndex = 0;
		
		_objectButton.SetActive(true);
		// Stopping by name first keeps a single polling loop when matching restarts while a poll
		// is still scheduled.
		StopCoroutine("ReserveMatchingRequests");
		StartCoroutine("ReserveMatchingRequests", 0.0f);
	}
	
	/// <summary>
	/// Waits, then sends one normal matching request. Example with a try count of 3: the checks
	/// before the first three sends see 0, 1 and 2, so those go out as matching requests. Before
	/// the fourth send _requestCount is 3, so that request goes out as a cancel marked as a
	/// matching failure.
	/// </summary>
	private IEnumerator ReserveMatchingRequests(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		
		if (_requestCount >= ArenaBattleInfoData.Info._matchingTryCount)
		{
			_machingCancleType = ArenaMachingCancleType.AMCT_MATCHINGFAIL;
			_arenaMachingState = ArenaMachingState.AMS_CANCEL_REQUEST;
		}
		
		// The state is sent as an int with every poll, so a cancel set by OnClickCancelMaching or
		// by the try limit reaches the server on the next tick.
		WebServerModule.instance.Request(new OwnerArenaMatchingRequest(++_requestCount
            , (int)_arenaMachingState
            , gameObject, OnReserveMatchingRequests));
	}
	
	/// <summary>
	/// Response callback that schedules the next poll three seconds after each reply, so the
	/// interval is measured from the reply, not from the previous send.
	/// </summary>
	private void OnReserveMatchingRequests()
	{
		StopCoroutine("ReserveMatchingRequests");
		StartCoroutine("ReserveMatchingRequests", 3.0f);
	}
	
	private void StartArenaFriendlyMatching(GamePlayerInfoCardBasic _gamePlayerInfoBasic)
	{
		// The '@' placeholder in the localized text is replaced with the invited player's name.
		_objectState.SendMessage("SetText", LocalTextData.GetLocalText(1862).Replace("@", _gamePlayerInfoBasic.GetPlayerName()));
		_objectMatchingEffect.SetActive(true);
		_requestCount = 0;
		_bInviteChatSend = false;
		
		_machingCancleType = ArenaMachingCancleType.AMCT_NONE;
		_arenaMachingState = ArenaMachingState.AMS_INVITE_REQUEST;
		_inviteTargetOwnerIndex = _gamePlayerInfoBasic.GetUserIndex();
		
		_objectButton.SetActive(true);
		StopCoroutine("ReserveInviteMatchingRequests");
		StartCoroutine("ReserveInviteMatchingRequests", 0.0f);
	}
	
	/// <summary>
	/// Unlike normal matching this loop has no try limit; it keeps polling until something stops
	/// the coroutines or the window is hidden.
	/// </summary>
	private IEnumerator ReserveInviteMatchingRequests(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		
		WebServerModule.instance.Request(new ArenaFriendlyMatchRequest(++_requestCount, (int)_arenaMachingState , _inviteTargetOwnerIndex, gameObject, OnReserveInviteMatchingRequests));
	}
	
	private void OnReserveInviteMatchingRequests()
	{
		// The invite chat link is posted after the first reply only; the flag keeps later replies
		// from posting it again.
		if (!_bInviteChatSend)
		{
			_bInviteChatSend = true;
			if (ChannelManager.instance != null)
			{
				ChannelManager.instance.SetLinkItemByArenaMatchInvite(_inviteTargetOwnerIndex);
			}
		}
		
		StopCoroutine("ReserveInviteMatchingRequests");
		StartCoroutine("ReserveInviteMatchingRequests", 3.0f);
	}
	
	private void StartArenaTournamentMatching(ArenaTournamentMatchInfo _info)
	{
		_tournamentMatchInfo = _info;
		
		_objectState.SendMessage("SetText", LocalTextData.GetLocalText(1940));
		_objectMatchingEffect.SetActive(true);
		// The cancel button stays hidden for tournaments, and the tournament loop has no try
		// limit.
		_objectButton.SetActive(false);
		_requestCount = 0;
		
		_arenaMatchType = ArenaMatchType.AMT_TOURNAMENT;
		_machingCancleType = ArenaMachingCancleType.AMCT_NONE;
		_arenaMachingState = ArenaMachingState.AMS_MATCHING_REQUEST;
		_inviteTargetOwnerIndex = 0;
		
		StopCoroutine("ReserveTournamentMatchingRequest");
		StartCoroutine("ReserveTournamentMatchingRequest", 0.0f);
	}
	
	private IEnumerator ReserveTournamentMatchingRequest(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		
		//본선 관전자용..
		if(ArenaObserverManager.IsObserverMode)
		{
			// Observers send the whole match info instead of player fields.
			WebServerModule.instance.Request(new ArenaTournamentMatchObserverRequest(++_requestCount
                , _tournamentMatchInfo
                , gameObject, OnReserveTournamentMatchingRequests));			
		}
		else
		{			
			// Players send player1's win count and group index together with player2's owner
			// index.
			int winCnt = _tournamentMatchInfo._player1.WinCount;
			int groupIdx = _tournamentMatchInfo._player1.GroupIndex;
			WebServerModule.instance.Request(new ArenaTournamentMatchRequest(winCnt, groupIdx, ++_requestCount, _tournamentMatchInfo._player2.OwnerIndex, gameObject, OnReserveTournamentMatchingRequests));
		}
	}
	
	private void OnReserveTournamentMatchingRequests()
	{
		StopCoroutine("ReserveTournamentMatchingRequest");
		StartCoroutine("ReserveTournamentMatchingRequest", 3.0f);
	}
	
	/// <summary>
	/// Accepting an invite sends a single friendly request with a fixed count of 1 and state 0 and
	/// no callback, so no polling loop starts here.
	/// </summary>
	private void OnAcceptArenaFriendlyMatch(uint _targetIndex)
	{
		_objectButton.SetActive(false);
		WebServerModule.instance.Request(new ArenaFriendlyMatchRequest(1, 0, _targetIndex, gameObject));
	}
	
	/// <summary>
	/// StopAllCoroutines runs first so no further poll is sent. The map index must be set before
	/// GetBackgroundMapIndex reads it back to build the level path.
	/// </summary>
	private void OnCompleteMachingRequest(BattleModeType _battleModeType)
	{
		SoundManager.instance.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingOK);
		StopAllCoroutines();
		BattlePlayManager.SetBackgroundMapIndex(GetArenaBattleMap(_battleModeType));
		BattlePlayManager.SetBattleModeType(_battleModeType);
		BattlePlayManager.SetPlayDataByArena();
		BattlePlayManager.StartBattle();
		
		int mapIdx = BattlePlayManager.GetBackgroundMapIndex();
		string mapPath = BackgroundMapData.GetUiMapPath(mapIdx);
		LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, mapPath);
	}
	
	/// <summary>
	/// Runs after the server confirms a cancel. The message box appears only for a try-limit
	/// failure, and in every case OnMsgOk stops polling and hides the window.
	/// </summary>
	private void OnCompleteCancelMaching()
	{
		SoundManager.instance.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._arenaMatchingFail);
		if (_machingCancleType == ArenaMachingCancleType.AMCT_MATCHINGFAIL &&
			FindObjectManager.instance != null)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1804), null, MsgBoxType.MSG_SHADOW_OK));
		}

		OnMsgOk();
	}
	
	/// <summary>
	/// Only marks the state; the cancel reaches the server with the next scheduled poll, up to
	/// three seconds later.
	/// </summary>
	public void OnClickCancelMaching()
	{
		 _arenaMachingState = ArenaMachingState.AMS_CANCEL_REQUEST;
		_objectButton.SetActive(false);
	}
	
	/// <summary>
	/// Stores the object that receives the failure, walkover, defeat and observer notices below.
	/// </summary>
	private void SetEventTrigger(GameObject _objectEventTrigger)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}
	
	/// <summary>
	/// Each of these handlers forwards its message only when the trigger is set and active in the
	/// hierarchy, then hides the window; deactivating the GameObject also halts its coroutines.
	/// </summary>
	private void OnRequestFailed()
	{
		if (_objectEventTrigger != null &&
			_objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnRequestFailed");
		}
		
		gameObject.SetActive(false);
	}
	
	private void OnMatchWalkOver()
	{
		if (_objectEventTrigger != null &&
			_objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnMatchWalkOver");
		}
		
		gameObject.SetActive(false);
	}
	
	private void OnMatchDefeat()
	{
		if (_objectEventTrigger != null &&
			_objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnMatchDefeat");
		}
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// The not-match info value is passed on unchanged.
	/// </summary>
	private void OnObserverMatchFailed(int _notMatchInfoType)
	{
		if (_objectEventTrigger != null &&
			_objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnObserverMatchFailed", _notMatchInfoType);
		}
		
		gameObject.SetActive(false);
	}
	
	private void OnObserverRequestFailed()
	{
		if (_objectEventTrigger != null &&
			_objectEventTrigger.activeInHierarchy)
		{
			_objectEventTrigger.SendMessage("OnObserverRequestFailed");
		}
		
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Stops every polling loop before hiding the window.
	/// </summary>
	private void OnMsgOk()
	{
		StopAllCoroutines();
		gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Tournament and tournament-observer battles take their map from tournament data; every other
	/// mode uses the arena battle map.
	/// </summary>
	private int GetArenaBattleMap(BattleModeType _battleModeType)
	{
		if (_battleModeType == BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT ||
			_battleModeType == BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER)
		{
			return ArenaTournamentData.GetArenaTournamentBattleMap();
		}
		
		return ArenaBattleInfoData.GetArenaBattleModeMap();
	}
}
