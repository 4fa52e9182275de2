/*
 * Runs the arena deck-setup phase for a player or a tournament observer over UDP. Awake connects
 * to the arena server and starts a loop that sends the room state (and, for a player, the
 * serialized deck) about every two seconds. Incoming packets pass through Request, RecvObserver or
 * RecvEmoticon, which check the room index and hand the state number to CheckState, the only
 * writer of _arenaRoomState, which only moves forward. Turn boundaries fetch the other side's deck
 * from the web server and restart an auto-submit coroutine. Timers are DateTime tick anchors
 * shared with the pause and resync logic, and UI changes go out by SendMessage.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class ArenaBattleManager : MonoBehaviour 
{
	/// <summary>
	/// Cached by the instance getter and cleared in OnDisable (arena mode) and OnApplicationQuit,
	/// so the next access searches the scene again.
	/// </summary>
	static private ArenaBattleManager		s_instance = null;
	
	public GameObject						_objectMsgBox;
	public GameObject						_objectBattleReadyWindow;
	public Transform						_transformBattleReadyHighPanel;
	public GameObject						_objectGameWidgetArena;
	/// <summary>
	/// Created only in Awake in arena mode; ExceptionDisconnectServer and OnStepStart dereference
	/// these popups, so they rely on arena mode.
	/// </summary>
	private GameObject						_objectArenaDelayPopup = null;
	private GameObject						_objectArenaMatchEffect = null;
	
	/// <summary>
	/// Current room state; CheckState is its only writer and accepts only larger values, so it
	/// moves through the enum in one direction.
	/// </summary>
	private ArenaRoomState					_arenaRoomState;
	/// <summary>
	/// The state for which a deck-set request was last sent; OnArenaTurnClick compares against it
	/// so each turn submits at most once.
	/// </summary>
	private ArenaRoomState					_arenaStepSendState;
	/// <summary>
	/// Packet reused by the ping loop; for a player its content is rewritten every tick with the
	/// state and deck string.
	/// </summary>
	private ArenaUDPSendBasic				_arenaUDPSendBasic = null;
	/// <summary>
	/// Separate packet for emoticons, built with the enemy's index instead of the owner or observer
	/// index.
	/// </summary>
	private ArenaUDPSendBasic				_arenaUDPEmoticonSendBasic = null;
	private ArenaBattleModeBasicList		_arenaBattleModeBasicList = null;
	private ArenaBattleUIUpdateInfo			_uiUpdateInfo = new ArenaBattleUIUpdateInfo();

	/// <summary>
	/// Filled by OnCompleteEnemyTurnData and OnAsyncEnemyDeckContent with grid indices of enemy
	/// characters removed from the deck; cleared before each refill.
	/// </summary>
	private List<int>						_enemyTurnDeckOutList = new List<int>();
	/// <summary>
	/// Enemy placements for the current turn; ParseEnemyDeck and OnAsyncEnemyDeckContent replace it
	/// with a new list rather than clearing it.
	/// </summary>
	private List<SimpleBattleData>			_enemyTurnDeckList = new List<SimpleBattleData>();

	/// <summary>
	/// Owner characters registered through AddFixedBattleCharDataList; they are left out of the
	/// deck string, out of the new-placement count and out of AllReleaseOwnerChar.
	/// </summary>
	private List<BattleCharData>			_fixedBattleCharDataList = new List<BattleCharData>();

	/// <summary>
	/// Seconds already used in the turn as reported in async content; applied to _stateStartTicks
	/// once by GetStateCurrentSeconds, then zeroed when a turn is submitted or content is for
	/// another state.
	/// </summary>
	private int								_stateElapsedSeconds = 0;
	/// <summary>
	/// Tick anchor of the current state's timer; reset by StartServerPingPong and by each accepted
	/// CheckState, and shifted by the elapsed-seconds resync.
	/// </summary>
	private long							_stateStartTicks = 0;
	private long							_applicationPauseTicks = 0;
	/// <summary>
	/// Time of the last accepted packet; the ping loop uses it for the disconnect timeout and
	/// Request/RecvObserver use it to detect late packets.
	/// </summary>
	private long							_requestArenaPacketTicks = 0;
	/// <summary>
	/// Set on pause or when packets arrive late; GetStateCurrentSeconds clears it only once a
	/// positive _stateElapsedSeconds is available to apply.
	/// </summary>
	private bool							_isStateSecondsSync = false;
	private bool							_isApplicationPause = false;
	/// <summary>
	/// True from sending the owner's deck-set request until OnCompleteArenaTurnClick runs; while
	/// true, a pause end does not release the owner's characters.
	/// </summary>
	private bool							_isDeckSaveRequest = false;
	/// <summary>
	/// Lets observer mode run OnStepStart only on the first state CheckState accepts.
	/// </summary>
	private bool							_isObserverStepStart = false;
	/// <summary>
	/// Last async enemy content handled; an identical string from a later packet is skipped.
	/// </summary>
	private string							_enemyAnsyncDeckContent = string.Empty;
	/// <summary>
	/// Reused builder for GetBatchDeckContent; it is emptied by setting Length to 0 on each call.
	/// </summary>
	private StringBuilder					_stateDeckContent = new StringBuilder();
	/// <summary>
	/// Seconds without an accepted packet, or of application pause, after which the pre-start phase
	/// is abandoned.
	/// </summary>
	private float							_disconnectSeconds = 28.0f;
	/// <summary>
	/// Length in seconds of the INIT/DELAY countdown shown by GetStateMilliSeconds and its rate.
	/// </summary>
	private float							_entryUserSeconds = 30.0f;

	/// <summary>
	/// Observer-mode counterpart of _enemyAnsyncDeckContent, used by OnAsyncDeckContent to drop
	/// repeated content.
	/// </summary>
	private string							_asyncDeckContent = string.Empty;
	/// <summary>
	/// Observer-mode per-team lists: the deck lists come from ParseDeck or OnAsyncDeckContent, the
	/// out lists from SetArenaTurnDeck calls.
	/// </summary>
	private List<int>						_redTurnDeckOutList = new List<int>();
	private List<int>						_blueTurnDeckOutList = new List<int>();
	private List<SimpleBattleData>			_redTurnDeckList = new List<SimpleBattleData>();
	private List<SimpleBattleData>			_blueTurnDeckList = new List<SimpleBattleData>();

	/// <summary>
	/// Tick stamp taken when EmoticonCoolTime is set; the getter counts down from it.
	/// </summary>
	private long							_emoticonCoolTimeTicks = 0;
	private int								_emoticonCoolTime = 0;

	/// <summary>
	/// Finds the component with FindObjectOfType on first use after the cache is cleared; logs and
	/// returns null when none exists.
	/// </summary>
	static public  ArenaBattleManager instance
	{
		get
		{
			if( null == s_instance )
			{
				s_instance = FindObjectOfType( typeof( ArenaBattleManager ) ) as ArenaBattleManager;

				if(   null == s_instance )
				{
					GameUtil.Log( "ArenaBattleManager Fail to Get" );
				}
			}

			return s_instance;
		}
	}

	public bool IsDeckSaveRequest		{ get { return _isDeckSaveRequest; } }
	public int EmoticonCoolTime
	{
		// Whole seconds left: set to 10, then read 3.5 s later, (35,000,000 ticks /
		// TicksPerSecond) truncates to 3, giving 7; Mathf.Max keeps it from going below 0.
		get { return (int)Mathf.Max( 0, (int)_emoticonCoolTime - (DateTime.Now.Ticks - _emoticonCoolTimeTicks) / TimeSpan.TicksPerSecond ); }
		// Assigning restarts the countdown from now with the new length.
		set { _emoticonCoolTimeTicks = DateTime.Now.Ticks; _emoticonCoolTime = value; }
	}


	
	void Awake()
	{
		// Outside arena mode nothing is created or connected, so the sender, popup and mode-list
		// fields stay null.
		if( BattlePlayManager.IsArena() == true )
		{
			// 입력Delay를 팝업을 등록한다.
			{
				// The delay popup is shown at once and stays up until OnStepStart or
				// ExceptionDisconnectServer hides it.
				_objectArenaDelayPopup = (GameObject)GameObject.Instantiate( Resources.Load( "Prefabs/BattleReadyGUI/ArenaDelayPopup", typeof(GameObject) ), Vector3.zero, Quaternion.identity );
				Transform transArenaDelayPopup = _objectArenaDelayPopup.transform;
				transArenaDelayPopup.parent = _transformBattleReadyHighPanel;
				transArenaDelayPopup.localPosition = Vector3.zero;
				transArenaDelayPopup.localScale = Vector3.one;
				_objectArenaDelayPopup.SetActive( true );

				// The match effect starts hidden and is switched on by OnStepStart.
				_objectArenaMatchEffect = (GameObject)GameObject.Instantiate( Resources.Load( "Prefabs/BattleReadyGUI/ArenaMatchEffect", typeof(GameObject) ), Vector3.zero, Quaternion.identity );
				Transform transArenaMatchEffect = _objectArenaMatchEffect.transform;
				transArenaMatchEffect.parent = _transformBattleReadyHighPanel;
				transArenaMatchEffect.localPosition = Vector3.zero;
				transArenaMatchEffect.localScale = Vector3.one;
				_objectArenaMatchEffect.SetActive( false );
			}

			_arenaBattleModeBasicList = ArenaBattleInfoData.GetArenaBattleModeBasicList();

			// Observers use the room index and user index supplied by ArenaObserverManager;
			// players use their own match room and the owner index.
			uint matchRoomIndex = ( BattlePlayManager.IsArenaTournamentObserverMode() == false ? ArenaManager.GetMatchRoomIndex() : ArenaObserverManager.MatchRoomIndex );
			int userIndex = ( BattlePlayManager.IsArenaTournamentObserverMode() == false ? (int)ArenaUDPUserIndex.ARENA_USER_INDEX_OWNER : (int)ArenaUDPUserIndex.ARENA_USER_INDEX_OBSERVER );
			_arenaUDPSendBasic = new ArenaUDPSendBasic( userIndex, matchRoomIndex );
			_arenaUDPEmoticonSendBasic = new ArenaUDPSendBasic( ArenaManager.GetMatchEnemyIndex(), matchRoomIndex );

			if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
			{
				// An observer's content is set once here with a timestamp; the ping loop never
				// overwrites it, so every observer ping carries this stamp.
				_arenaUDPSendBasic.SetArenaContent( (int)_arenaRoomState, GetObserverTimeStamp() );
				UDPModule.instance.ConnectArenaServer( ArenaObserverManager.MatchServerIP, ArenaObserverManager.MatchServerPort );
			}
			else
			{
				UDPModule.instance.ConnectArenaServer( ArenaManager.GetMatchServerIP(), ArenaManager.GetMatchServerPort() );
			}

			// Started by name; StopAllCoroutines in OnDisable, OnEnemyGiveUp and the
			// DESTROY/EXCEPTION states ends it.
			StartCoroutine( "StartServerPingPong" );
		}
	}

	void OnDisable()
	{
		if( BattlePlayManager.IsArena() == true )
		{
			// Stops the ping loop and any auto-submit before the socket is closed, so neither
			// touches a disconnected socket.
			StopAllCoroutines();

			s_instance = null;

			if( UDPModule.instance != null )
			{
				UDPModule.instance.DisconnectArenaServer();
			}
		}
	}

	void OnApplicationQuit()
	{
		s_instance = null;
	}

	void OnApplicationPause( bool _pause )
	{
		if( BattlePlayManager.IsArena() == false )
		{
			return;
		}

		// The pause time is kept for AfterApplicationPause, and requesting a resync lets the next
		// async elapsed-seconds value re-anchor the turn timer.
		if( _pause == true )
		{
			_isApplicationPause = true;

			_isStateSecondsSync = true;

			_applicationPauseTicks = DateTime.Now.Ticks;
		}
		else
		{
			// Release the owner's characters first if the pause hit during their turn, then check
			// the pause length one frame later.
			ProcessApplicationPauseEnd();

			StartCoroutine( "AfterApplicationPause" );
		}
	}

	/// <summary>
	/// Only before ARS_START: a pause longer than _disconnectSeconds (28 s by default) goes
	/// straight to level 6 without a message box.
	/// </summary>
	private IEnumerator AfterApplicationPause()
	{
		yield return null;

		if( _arenaRoomState < ArenaRoomState.ARS_START )
		{
			if( ( DateTime.Now.Ticks - _applicationPauseTicks ) / (float)TimeSpan.TicksPerSecond > _disconnectSeconds )
			{
				LoadingManager.LoadLevelAsync( 6, string.Empty );
			}
		}
	}

	/// <summary>
	/// Before battle start, hides the delay popup and shows the OK message box with text 405; after
	/// start it does nothing.
	/// </summary>
	public void ExceptionDisconnectServer()
	{
		if( _arenaRoomState >= ArenaRoomState.ARS_START )
		{
			return;
		}

		_objectArenaDelayPopup.SetActive( false );

		_objectMsgBox.SetActive( true );
		_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText( 405 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
	}

	// 밸런스 데이터 로해서 실패
	public void ArenaBattleStartFailed()
	{
		_objectMsgBox.SetActive( true );
		_objectMsgBox.SendMessage( "SetMessageBox", new MessageBoxData( LocalTextData.GetLocalText( 405 ), gameObject, MsgBoxType.MSG_SHADOW_OK ) );
	}

	/// <summary>
	/// Waits for the level change to finish, then anchors both the state timer and the packet timer
	/// so the timeout counts from scene entry.
	/// </summary>
	private IEnumerator StartServerPingPong()
	{
		while( LoadingManager.IsNotChangeLevel() == true )
		{
			yield return null;
		}

		_stateStartTicks = DateTime.Now.Ticks;

		_requestArenaPacketTicks = _stateStartTicks;

		while( true )
		{
			// WaitForSeconds counts scaled time, so multiplying by timeScale keeps about two real
			// seconds: at timeScale 0.5 it waits 1 scaled second.
			yield return new WaitForSeconds( 2.0f * Time.timeScale );

			// Before battle start, no accepted packet for more than _disconnectSeconds shows the
			// error box and ends the loop for good.
			if( _arenaRoomState < ArenaRoomState.ARS_START )
			{
				if( ( DateTime.Now.Ticks - _requestArenaPacketTicks ) / (float)TimeSpan.TicksPerSecond > _disconnectSeconds )
				{
					ExceptionDisconnectServer();
					yield break;
				}
			}

			if( UDPModule.instance.IsLiveSocket() == true )
			{
				if( BattlePlayManager.IsArenaTournamentObserverMode() == false )
				{
					// Players refresh the packet each tick with the state and current deck;
					// observers resend the content set in Awake.
					_arenaUDPSendBasic.SetArenaContent( (int)_arenaRoomState, GetBatchDeckContent() );
				}
				UDPModule.instance.SendToArenaServer( _arenaUDPSendBasic );
			}
			else
			{
				// With no live socket this tick only recreates and reconnects; the next tick
				// sends.
				UDPModule.instance.CreateSocket();

				if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
				{
					UDPModule.instance.ConnectArenaServer( ArenaObserverManager.MatchServerIP, ArenaObserverManager.MatchServerPort );
				}
				else
				{
					UDPModule.instance.ConnectArenaServer( ArenaManager.GetMatchServerIP(), ArenaManager.GetMatchServerPort() );
				}
			}
		}
	}

	// 여기서 에러 메시지는 방나가기로 처리한다.
	private void OnMsgOk()
	{
		// Leaves the room unless the server already reported the exception state, then loads level
		// 6.
		if( _arenaRoomState != ArenaRoomState.ARS_EXCEPTION )
		{
			ArenaManager.ExceptionLeaveRoomProcess();
		}

		LoadingManager.LoadLevelAsync( 6, string.Empty );
	}

	/// <summary>
	/// Produces "state*" followed by 11 '*'-terminated fields per unfixed character, e.g. state
	/// value 3 with one character gives "3*", then its code, level, skill level and so on, each
	/// ending in '*'.
	/// </summary>
	private string GetBatchDeckContent()
	{
		_stateDeckContent.Length = 0;
		_stateDeckContent.Append( (int)GetState() ).Append( "*" );

		List<BattleCharData> battleCharList = BattlePlayManager.GetOwnerBattleCharList();
		// Null entries, entries without a character and fixed characters are skipped, so only this
		// turn's placements are sent.
		for( int iCount = 0, iMaxCount = battleCharList.Count; iCount < iMaxCount; ++iCount )
		{
			BattleCharData battleCharData = battleCharList[iCount];
			if( battleCharData == null )
			{
				continue;
			}

			if( battleCharData.GetChar() == null )
			{
				continue;
			}

			if( IsFixedBattleCharData( battleCharData ) == true )
			{
				continue;
			}

			_stateDeckContent.Append( battleCharData.GetChar()._code ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetLevel() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSkillLevel() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSlot1() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSlot2() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetGridIndex() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSequence() ).Append( "*" );
			// The costume code is sent as a remainder: with a divisor of 1000, code 5012 sends 12;
			// a divisor of 0 would throw DivideByZeroException.
			int findMaxCostume = CharBalanceData.GetFindCreatorCostumeValue();
			int findCostume = ( battleCharData.GetCostumeCode() % findMaxCostume );
			_stateDeckContent.Append( findCostume ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSoulItem1().GetFullCode() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSoulItem2().GetFullCode() ).Append( "*" );
			_stateDeckContent.Append( battleCharData.GetSoulItem3().GetFullCode() ).Append( "*" );
		}

		return _stateDeckContent.ToString();
	}

	/// <summary>
	/// Fields are not zero-padded: hour 9, minute 5, second 3 format as "9:5:3".
	/// </summary>
	private string GetObserverTimeStamp()
	{
		DateTime dateTime = DateTime.Now;
		return string.Format( "{0}-{1}-{2} {3}:{4}:{5}", dateTime.Year, dateTime.Month, dateTime.Day,
														dateTime.Hour, dateTime.Minute, dateTime.Second );
	}

	/// <summary>
	/// Splits without removing empty entries, so a trailing '*' leaves an empty last token for
	/// ConvertSimpleListByString; does nothing when no enemy play data exists.
	/// </summary>
	public void ParseEnemyDeck( string _parseTxt )
	{
		BattlePlayData battlePlayData = BattlePlayManager.GetEnemyPlayData();
		if( battlePlayData == null )
		{
			return;
		}

		string[] _txtList = _parseTxt.Split( new char[] { '*' } );
		_enemyTurnDeckList = null;
		_enemyTurnDeckList = GameUtil.ConvertSimpleListByString( _txtList, 0 );
		for( int i = 0, max = _enemyTurnDeckList.Count; i < max; ++i )
		{
			SimpleBattleData simpleBattleData = _enemyTurnDeckList[i];
			// An entry counts as newly placed when its _code / 10 (integer division, e.g. 12013
			// gives 1201) is not yet in the enemy deck.
			simpleBattleData.SetNewBatch( battlePlayData.IsDeckAlreadyCharCode( -1, _enemyTurnDeckList[i]._code / 10 ) == false );
		}

		BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( _enemyTurnDeckList );
	}

	/// <summary>
	/// Seconds since _stateStartTicks; during STEP1–STEP6 a pending resync first moves the anchor
	/// back by the reported elapsed time.
	/// </summary>
	private float GetStateCurrentSeconds()
	{
		if( _arenaRoomState >= ArenaRoomState.ARS_STEP1 && _arenaRoomState <= ArenaRoomState.ARS_STEP6 )
		{
			if( _isStateSecondsSync == true )
			{
				if( _stateElapsedSeconds > 0 )
				{
					_isStateSecondsSync = false;
					// With 12 reported seconds the anchor becomes now minus 12 s, so this call
					// returns 12.0 and later calls continue from there.
					_stateStartTicks = DateTime.Now.Ticks - _stateElapsedSeconds * TimeSpan.TicksPerSecond; // 기준시간을 재조정한다.
				}
			}
		}

		return ( DateTime.Now.Ticks - _stateStartTicks ) / (float)TimeSpan.TicksPerSecond;
	}

	/// <summary>
	/// Returns remaining seconds despite the name: with _turnMilliSecond 20000 and 7.5 s elapsed a
	/// step gives 12.5; other states give 0 and nothing goes below 0.
	/// </summary>
	public float GetStateMilliSeconds()
	{
		float retValue = 0.0f;
		float currentSeconds = GetStateCurrentSeconds();

		switch( _arenaRoomState )
		{
		case ArenaRoomState.ARS_INIT:
		case ArenaRoomState.ARS_DELAY:
			retValue = Mathf.Max( 0.0f, _entryUserSeconds - currentSeconds );
			break;

		case ArenaRoomState.ARS_STEP1:
		case ArenaRoomState.ARS_STEP2:
		case ArenaRoomState.ARS_STEP3:
		case ArenaRoomState.ARS_STEP4:
		case ArenaRoomState.ARS_STEP5:
		case ArenaRoomState.ARS_STEP6:
			retValue = Mathf.Max( 0.0f, _arenaBattleModeBasicList._turnMilliSecond / 1000f - currentSeconds );
			break;
		}
		
		return retValue;
	}

	/// <summary>
	/// Fraction of time left, from 1 down to 0: 6 s into a 30 s entry countdown gives 1 - 0.2 =
	/// 0.8; states outside the cases give 0.
	/// </summary>
	public float GetStateMilliSecondsRate()
	{
		float retValue = 0.0f;
		float currentSeconds = GetStateCurrentSeconds();

		switch( _arenaRoomState )
		{
		case ArenaRoomState.ARS_INIT:
		case ArenaRoomState.ARS_DELAY:
			retValue = 1.0f - Mathf.Min( 1.0f, currentSeconds / _entryUserSeconds );
			break;

		case ArenaRoomState.ARS_STEP1:
		case ArenaRoomState.ARS_STEP2:
		case ArenaRoomState.ARS_STEP3:
		case ArenaRoomState.ARS_STEP4:
		case ArenaRoomState.ARS_STEP5:
		case ArenaRoomState.ARS_STEP6:
			retValue = 1.0f - Mathf.Min( 1.0f, currentSeconds / ( _arenaBattleModeBasicList._turnMilliSecond / 1000f ) );
			break;
		}

		return retValue;
	}

	public int GetTotalMaxCharCount()
	{
		return _arenaBattleModeBasicList._battleMemberCount;
	}

	/// <summary>
	/// Indexes the mode's item list by the enum distance from ARS_STEP1, e.g. ARS_STEP3 reads
	/// _itemList[2]; states before STEP1 or past the list give 0.
	/// </summary>
	public int GetStateTurnMaxCharCount()
	{
		int index = (int)_arenaRoomState - (int)ArenaRoomState.ARS_STEP1;
		if( index >= 0 && index < _arenaBattleModeBasicList._itemList.Count )
		{
			return _arenaBattleModeBasicList._itemList[index]._possibleCount;
		}

		return 0;
	}

	/// <summary>
	/// Characters are matched by battle inventory index, not by object reference.
	/// </summary>
	public bool IsFixedBattleCharData( BattleCharData _battleCharData )
	{
		return IsFixedBattleCharData( _battleCharData.GetBattleInvenIndex() );
	}

	public bool IsFixedBattleCharData( uint _invenIndex )
	{
		for( int i = 0; i < _fixedBattleCharDataList.Count; ++i )
		{
			if( _invenIndex == _fixedBattleCharDataList[i].GetBattleInvenIndex() )
			{
				return true;
			}
		}
		
		return false;
	}

	/// <summary>
	/// Entries with inventory index 0 are skipped; no duplicate check is made, so adding the same
	/// character twice stores it twice.
	/// </summary>
	public void AddFixedBattleCharDataList( List<BattleCharData> _requestBattleCharList )
	{
		for( int i = 0; i < _requestBattleCharList.Count; ++i )
		{
			if( _requestBattleCharList[i].GetBattleInvenIndex() == 0 )
			{
				continue;
			}

			_fixedBattleCharDataList.Add( _requestBattleCharList[i] );
		}
	}

	/// <summary>
	/// Deck count from GetDeckCharDataCount(true) minus the fixed characters, i.e. what the owner
	/// placed beyond already-confirmed ones.
	/// </summary>
	public int GetBattleCharNewBatchCountByOwner()
	{
		BattlePlayData battlePlayData = BattlePlayManager.GetOwnerPlayData();
		if( battlePlayData == null )
		{
			return 0;
		}

		return battlePlayData.GetDeckCharDataCount( true ) - _fixedBattleCharDataList.Count;
	}

	/// <summary>
	/// The enemy list is replaced wholesale elsewhere, so its full count is this turn's new
	/// placements.
	/// </summary>
	public int GetBattleCharNewBatchCountByEnemy()
	{
		if( _enemyTurnDeckList == null )
		{
			return 0;
		}

		return _enemyTurnDeckList.Count;
	}

	public ArenaBattleUIUpdateInfo GetUIUpdateInfo()
	{
		return _uiUpdateInfo;
	}

	/// <summary>
	/// Player-mode overload: fills the shared object returned by GetUIUpdateInfo for the owner or
	/// enemy side, then notifies the widget; ignored from ARS_START on.
	/// </summary>
	public void UpdateUI( ArenaRoomState _updateArenaRoomState, bool _isOwner = false, bool _isAsync = false )
	{
		if( _updateArenaRoomState >= ArenaRoomState.ARS_START )
		{
			return;
		}

		_uiUpdateInfo._isAsync = _isAsync;
		_uiUpdateInfo._arenaRoomState = _updateArenaRoomState;
		_uiUpdateInfo._newDeckCharCount = ( _isOwner == false ? GetBattleCharNewBatchCountByEnemy() : GetBattleCharNewBatchCountByOwner() );
		_uiUpdateInfo._teamType = ( _isOwner == false ? BattlePlayManager.GetEnemyTeam() : BattlePlayManager.GetOwnerTeam() );
		_objectGameWidgetArena.SendMessage( "UpdateUI" );
	}

	/// <summary>
	/// Observer-mode overload: the count comes from the per-team lists via
	/// GetBattleCharNewBatchCountByTeamType.
	/// </summary>
	public void UpdateUI( ArenaRoomState _updateArenaRoomState, TeamType _teamType, bool _isAsync )
	{
		if( _updateArenaRoomState >= ArenaRoomState.ARS_START )
		{
			return;
		}

		_uiUpdateInfo._isAsync = _isAsync;
		_uiUpdateInfo._arenaRoomState = _updateArenaRoomState;
		_uiUpdateInfo._newDeckCharCount = GetBattleCharNewBatchCountByTeamType( _teamType, _isAsync );
		_uiUpdateInfo._teamType = _teamType;
		_objectGameWidgetArena.SendMessage( "UpdateUI" );
	}

	/// <summary>
	/// When an observer joins after battle start it goes straight to the start-click handling
	/// instead of the observer UI.
	/// </summary>
	public void SetObserverStartUI()
	{
		if( _arenaRoomState >= ArenaRoomState.ARS_START )
		{
			OnBattleStart();
			return;
		}

		_objectGameWidgetArena.SendMessage( "SetObserverStartUI" );
	}

	/// <summary>
	/// Resets the shared info to the current state with no new placements and names the team now
	/// moving: observers by step parity, players by IsMyTurn.
	/// </summary>
	private void OnStartTurnUI()
	{
		if( _arenaRoomState >= ArenaRoomState.ARS_START )
		{
			return;
		}

		_uiUpdateInfo._isAsync = false;
		_uiUpdateInfo._arenaRoomState = _arenaRoomState;
		_uiUpdateInfo._newDeckCharCount = 0;

		if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
		{
			_uiUpdateInfo._teamType = GetCurrentTeamType();
		}
		else
		{
			_uiUpdateInfo._teamType = ( IsMyTurn() == false ? BattlePlayManager.GetEnemyTeam() : BattlePlayManager.GetOwnerTeam() );
		}

		_objectGameWidgetArena.SendMessage( "StartTurn" );
	}

	private void OnChangeDeckCharGridIndex( int _selectGrid )
	{
		_objectGameWidgetArena.SendMessage( "OnChangeDeckCharGridIndex", _selectGrid );
	}
	
	public ArenaRoomState GetState()
	{
		return _arenaRoomState;
	}

	/// <summary>
	/// Red moves on odd steps and blue on even steps; INIT, DELAY, START and any other state return
	/// false.
	/// </summary>
	public bool IsMyTurn()
	{
		switch( _arenaRoomState )
		{
		case ArenaRoomState.ARS_STEP1:
		case ArenaRoomState.ARS_STEP3:
		case ArenaRoomState.ARS_STEP5:
			if( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED )
			{
				return true;
			}
			break;

		case ArenaRoomState.ARS_STEP2:
		case ArenaRoomState.ARS_STEP4:
		case ArenaRoomState.ARS_STEP6:
			if( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE )
			{
				return true;
			}
			break;
		}

		return false;
	}

	/// <summary>
	/// Submits the owner's deck once per state: stops auto-submit, resets the elapsed seconds and
	/// sends the deck-set request, whose callback advances the turn.
	/// </summary>
	public void OnArenaTurnClick()
	{
		if( IsMyTurn() == false )
		{
			return;
		}

		if( _objectMsgBox.activeSelf == true )
		{
			_objectMsgBox.SetActive( false );
		}

		// 자동처리는 Stop 시킨다.
		StopCoroutine( "ProcessAutoTurnClick" );

		// 한번씩 만 보낸다.
		if( _arenaStepSendState != _arenaRoomState )
		{
			_arenaStepSendState = _arenaRoomState;

			if( BattlePlayManager.IsArena() == true )
			{
				{
					_isDeckSaveRequest = true;
					_stateElapsedSeconds = 0;
					WebServerModule.instance.Request( new OwnerArenaBattleDeckSet(  BattlePlayManager.GetOwnerBattleCharList(), OnCompleteArenaTurnClick ) );
				}
			}
		}
	}

	/// <summary>
	/// Runs each frame during the owner's turn and ends when it is no longer their turn; a pending
	/// pause is handled first, otherwise the deck is submitted once turn time plus 1 s has passed,
	/// e.g. 21 s for a 20000 ms turn.
	/// </summary>
	private IEnumerator ProcessAutoTurnClick()
	{
		while( true )
		{
			if( IsMyTurn() == false )
			{
				break;
			}

			if( _arenaRoomState >= ArenaRoomState.ARS_STEP1 && _arenaRoomState <= ArenaRoomState.ARS_STEP6 )
			{
				if( _isApplicationPause == true )
				{
					ProcessApplicationPauseEnd();
				}
				else if( GetStateCurrentSeconds() > _arenaBattleModeBasicList._turnMilliSecond / 1000f + 1.0f )
				{
					OnArenaTurnClick();
				}
			}

			yield return null;
		}
	}

	/// <summary>
	/// Only when a pause is pending, it is the owner's turn and no deck-save request is in flight
	/// are the unfixed characters removed; the pause flag is cleared in every case.
	/// </summary>
	private void ProcessApplicationPauseEnd()
	{
		if( _isApplicationPause == true )
		{
			if( IsMyTurn() == true && _isDeckSaveRequest == false )
			{
				AllReleaseOwnerChar();
			}
		}

		_isApplicationPause = false;
	}

	/// <summary>
	/// Removes every placed, unfixed owner character and tells the ready window about each grid
	/// freed, then refreshes the widget's selection.
	/// </summary>
	private void AllReleaseOwnerChar()
	{
		BattlePlayData ownerBattlePlayData = BattlePlayManager.GetOwnerPlayData();
		List<BattleCharData> ownerBattleCharDataList	= ownerBattlePlayData.GetBattleCharDataList();
		for( int iCount = 0, max = ownerBattleCharDataList.Count; iCount < max; ++iCount )
		{
			if( ownerBattleCharDataList[iCount] == null )
			{
				continue;
			}

			if( ownerBattleCharDataList[iCount].GetBattleInvenIndex() == 0 )
			{
				continue;
			}

			if( ownerBattleCharDataList[iCount].GetChar() == null )
			{
				continue;
			}

			bool isAutoDeckin = true;
			for( int fixCount = 0, fixMax = _fixedBattleCharDataList.Count; fixCount < fixMax; ++fixCount )
			{
				 // Unlike IsFixedBattleCharData this compares object references, so only the exact
				 // instances registered as fixed are kept.
				 if( ownerBattleCharDataList[iCount] == _fixedBattleCharDataList[fixCount] )
				 {
					isAutoDeckin = false;
				 }
			}

			if( isAutoDeckin == true )
			{
				if( ownerBattlePlayData != null )
				{
					int deckGridIndex = ownerBattleCharDataList[iCount].GetGridIndex();
					if( ownerBattlePlayData.CharDeckOut( deckGridIndex ) == true )
					{
						_objectBattleReadyWindow.SendMessage( "OnOwnerCharDeckOut", deckGridIndex );
					}
				}
			}
		}

		_objectGameWidgetArena.SendMessage( "ChangeCharChangeSelect" );
	}

	/// <summary>
	/// On request success the turn advances locally: red goes STEP1→2, 3→4, 5→6, blue goes 2→3,
	/// 4→5, 6→START; other states leave it unchanged.
	/// </summary>
	private void OnCompleteArenaTurnClick()
	{
		// 자신의 턴이 끝나면 다음 턴으로 진행한다.
		if( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED )
		{
			switch( _arenaRoomState )
			{
			case ArenaRoomState.ARS_STEP1: CheckState( (int)ArenaRoomState.ARS_STEP2 ); break;
			case ArenaRoomState.ARS_STEP3: CheckState( (int)ArenaRoomState.ARS_STEP4 ); break;
			case ArenaRoomState.ARS_STEP5: CheckState( (int)ArenaRoomState.ARS_STEP6 ); break;
			}
		}
		else
		{
			switch( _arenaRoomState )
			{
			case ArenaRoomState.ARS_STEP2: CheckState( (int)ArenaRoomState.ARS_STEP3 ); break;
			case ArenaRoomState.ARS_STEP4: CheckState( (int)ArenaRoomState.ARS_STEP5 ); break;
			case ArenaRoomState.ARS_STEP6: CheckState( (int)ArenaRoomState.ARS_START ); break;
			}
		}

		_isDeckSaveRequest = false;

		OnStartTurnUI();

		// The window receives the owner's team to lock input after the turn ends.
		_objectBattleReadyWindow.SendMessage( "OnArenaTurnEndLock", BattlePlayManager.GetOwnerTeam() );
	}

	/// <summary>
	/// Applies the enemy's turn deck fetched by the web request: reported deck-outs, then deck-ins,
	/// then set effects only when something changed.
	/// </summary>
	private void OnCompleteEnemyTurnData()
	{
		BattlePlayData enemyBattlePlayData = BattlePlayManager.GetEnemyPlayData();
		if( enemyBattlePlayData != null )
		{
			_enemyTurnDeckOutList.Clear();
			enemyBattlePlayData.SetArenaTurnDeck( _enemyTurnDeckList, ref _enemyTurnDeckOutList );
		}
		
		for( int i = 0, max = _enemyTurnDeckOutList.Count; i < max; ++i )
		{
			_objectBattleReadyWindow.SendMessage( "OnEnemyCharDeckOut", _enemyTurnDeckOutList[i] );
		}

		if( _enemyTurnDeckList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "OnEnemyCharDeckInByTurn", _enemyTurnDeckList );
		}

		if( _enemyTurnDeckList.Count > 0 || _enemyTurnDeckOutList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "UpdateSetEffectList", BattlePlayManager.GetEnemyTeam() );
		}

		OnStartTurnUI();
		UpdateUI( _arenaRoomState, true, true );
	}

	// Async Call
	private void OnAsyncEnemyDeckContent( string _content )
	{
		if( _enemyAnsyncDeckContent == _content )
		{
			return;
		}
		_enemyAnsyncDeckContent = _content;

		BattlePlayData enemyBattlePlayData = BattlePlayManager.GetEnemyPlayData();
		if( enemyBattlePlayData == null )
		{
			return;
		}

		string[] _txtList = _enemyAnsyncDeckContent.Split( new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries );
		if( _txtList.Length < 2 )
		{
			return;
		}

		int ti = 0;
		_stateElapsedSeconds = int.Parse( _txtList[ti++] ); // 사용시간을 더한다.
		// Content for another state is dropped and its elapsed time discarded so it cannot shift
		// the current turn's timer.
		if( int.Parse( _txtList[ti++] ) != (int)GetState() )
		{
			_stateElapsedSeconds = 0;
			return;
		}

		_enemyTurnDeckList = null;
		_enemyTurnDeckList = GameUtil.ConvertSimpleListByString( _txtList, ti );
		for( int i = 0, max = _enemyTurnDeckList.Count; i < max; ++i )
		{
			SimpleBattleData simpleBattleData = _enemyTurnDeckList[i];
			simpleBattleData.SetNewBatch( enemyBattlePlayData.IsDeckAlreadyCharCode( -1, _enemyTurnDeckList[i]._code / 10 ) == false );
		}

		UpdateUI( GetState(), IsMyTurn(), true );

		_enemyTurnDeckOutList.Clear();
		// The list is passed by ref, so the enemy play data may replace it before the deck-in
		// notice below uses it.
		enemyBattlePlayData.SetArenaAnsyncTurnDeck( ref _enemyTurnDeckList, ref _enemyTurnDeckOutList );
		for( int i = 0, max = _enemyTurnDeckOutList.Count; i < max; ++i )
		{
			_objectBattleReadyWindow.SendMessage( "OnEnemyCharDeckOut", _enemyTurnDeckOutList[i] );
		}

		if( _enemyTurnDeckList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "OnEnemyCharDeckInByTurn", _enemyTurnDeckList );
		}

		if( _enemyTurnDeckList.Count > 0 || _enemyTurnDeckOutList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "UpdateSetEffectList", BattlePlayManager.GetEnemyTeam() );
		}
	}

	/// <summary>
	/// Handles a player's packet: "r" must match this match room, "s" feeds CheckState, and "c" is
	/// used as enemy deck content only during STEP1–STEP6.
	/// </summary>
	public void Request( UDPRequestBasic _requestBasic )
	{
		if( BattlePlayManager.IsArena() == true )
		{
			JSONObject recvBuffer = _requestBasic.GetBufferToJson();
			if( recvBuffer == null )
			{
				return;
			}

			if( recvBuffer.HasField( "r" ) == false )
			{
				return;
			}
			
			if( uint.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "r" ) ) != ArenaManager.GetMatchRoomIndex() )
			{
				return;
			}

			if( recvBuffer.HasField( "s" ) == false )
			{
				return;
			}

			// Passing true marks the state as server-confirmed, which lets CheckState release the
			// owner's characters at turn change.
			CheckState( int.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "s" ) ), true );
			
			if( recvBuffer.HasField( "c" ) == true && ( _arenaRoomState >= ArenaRoomState.ARS_STEP1 && _arenaRoomState <= ArenaRoomState.ARS_STEP6 ) )
			{
				OnAsyncEnemyDeckContent( UDPModule.instance.GetJsonToString( recvBuffer, "c" ) );
			}

			// 주기가 늦어지면 state를 시간에 맞춰 동기화 시킨다.
			DateTime currentTime = DateTime.Now;
			// A gap longer than the mode's auto-state-change time, e.g. 3000 ms = 30,000,000
			// ticks, asks for a timer resync from the next elapsed-seconds value.
			if( currentTime.Ticks - _requestArenaPacketTicks > _arenaBattleModeBasicList._autoStateChangeMilliSecond * TimeSpan.TicksPerMillisecond )
			{
				_isStateSecondsSync = true;
			}
			_requestArenaPacketTicks = DateTime.Now.Ticks;
		}
	}

	/// <summary>
	/// Silently does nothing without a live socket; the cooldown in EmoticonCoolTime is not checked
	/// here.
	/// </summary>
	public void SendEmoticon( int _emoticonIndex )
	{
		if( UDPModule.instance.IsLiveSocket() == false )
		{
			return;
		}

		if( _arenaUDPEmoticonSendBasic == null )
		{
			return;
		}

		_arenaUDPEmoticonSendBasic.SetArenaEmoticon( _emoticonIndex );

		UDPModule.instance.SendToArenaServer( _arenaUDPEmoticonSendBasic );
	}

	/// <summary>
	/// Accepts an emoticon for this room; a player also needs "u" equal to their own user index,
	/// while an observer maps "u" to a team and drops TEAM_NONE.
	/// </summary>
	public void RecvEmoticon( UDPRequestBasic _requestBasic )
	{
		if( BattlePlayManager.IsArena() == true )
		{
			JSONObject recvBuffer = _requestBasic.GetBufferToJson();
			if( recvBuffer == null )
			{
				return;
			}

			if( recvBuffer.HasField( "r" ) == false )
			{
				return;
			}

			uint matchRoomIndex = ( BattlePlayManager.IsArenaTournamentObserverMode() == false ? ArenaManager.GetMatchRoomIndex() : ArenaObserverManager.MatchRoomIndex );
			if( uint.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "r" ) ) != matchRoomIndex )
			{
				return;
			}

			if( BattlePlayManager.IsArenaTournamentObserverMode() == false )
			{
				if( recvBuffer.HasField( "u" ) == false )
				{
					return;
				}

				if( uint.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "u" ) ) != UserDataManager.UserData.GetUserIndex() )
				{
					return;
				}
			}

			if( recvBuffer.HasField( "c" ) == true )
			{
				TeamType team = TeamType.TEAM_NONE;
				int emoticonIndex = System.Convert.ToInt32( UDPModule.instance.GetJsonToString( recvBuffer, "c" ) );
				// team
				if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
				{
					team = ArenaObserverManager.GetEnemyTeamByIndex( uint.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "u" ) ) );
					if( team == TeamType.TEAM_NONE )
					{
						return;
					}
				}
				else
				{
					team = BattlePlayManager.GetEnemyTeam();
				}
				_objectGameWidgetArena.SendMessage( "ShowArenaBattleEmoticon", new ArenaBattleEmoticonData( emoticonIndex, team ) );
			}
		}
	}

	/// <summary>
	/// Observer counterpart of Request; a packet for room 0 while in a step before START triggers a
	/// full deck reload with no completion callback.
	/// </summary>
	public void RecvObserver( UDPRequestBasic _requestBasic )
	{
		if( BattlePlayManager.IsArenaTournamentObserverMode() == false )
		{
			return;
		}

		JSONObject recvBuffer = _requestBasic.GetBufferToJson();
		if( recvBuffer == null )
		{
			return;
		}

		if( recvBuffer.HasField( "r" ) == false )
		{
			return;
		}

		uint matchRoomIndex = uint.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "r" ) );
		if( matchRoomIndex != ArenaObserverManager.MatchRoomIndex )
		{
			if( _arenaRoomState > ArenaRoomState.ARS_INIT &&  _arenaRoomState < ArenaRoomState.ARS_START && matchRoomIndex == 0 )
			{
				WebServerModule.instance.Request( new ArenaMatchAllUserDeckDataRequest( (int)_arenaRoomState, TeamType.TEAM_NONE, null ) );
			}

			return;
		}

		if( recvBuffer.HasField( "s" ) == false )
		{
			return;
		}

		CheckState( int.Parse( UDPModule.instance.GetJsonToString( recvBuffer, "s" ) ), true );

		if( recvBuffer.HasField( "c" ) == true && ( _arenaRoomState >= ArenaRoomState.ARS_STEP1 && _arenaRoomState <= ArenaRoomState.ARS_STEP6 ) )
		{
			OnAsyncDeckContent( UDPModule.instance.GetJsonToString( recvBuffer, "c" ) );
		}

		// 주기가 늦어지면 state를 시간에 맞춰 동기화 시킨다.
		DateTime currentTime = DateTime.Now;
		if( currentTime.Ticks - _requestArenaPacketTicks > _arenaBattleModeBasicList._autoStateChangeMilliSecond * TimeSpan.TicksPerMillisecond )
		{
			_isStateSecondsSync = true;
		}
		_requestArenaPacketTicks = DateTime.Now.Ticks;
	}

	/// <summary>
	/// Stops everything and disconnects; a player is declared winner with their own team, an
	/// observer uses DetachInfoType 1 for red and 2 for blue, else the result keeps its constructed
	/// value.
	/// </summary>
	public void OnEnemyGiveUp()
	{
		StopAllCoroutines();
		UDPModule.instance.DisconnectArenaServer();

		GamePlayElement gpe = new GamePlayElement( 0, 0.0f );

		if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
		{
			if( ArenaObserverManager.DetachInfoType == 1 )
			{
				gpe._resultType = ResultType.RESULT_RED_WIN;
			}
			else if( ArenaObserverManager.DetachInfoType == 2 )
			{
				gpe._resultType = ResultType.RESULT_BLUE_WIN;
			}
		}
		else
		{
			TeamType ownerTeam = BattlePlayManager.GetOwnerTeam();
		
			if( ownerTeam == TeamType.TEAM_BLUE ) // 레드팀 포기
			{
				gpe._resultType = ResultType.RESULT_BLUE_WIN;
			}
			else if( ownerTeam == TeamType.TEAM_RED ) // 블루팀 포기
			{
				gpe._resultType = ResultType.RESULT_RED_WIN;
			}
		}

		BattlePlayManager.SetWinteam( gpe );

		_objectGameWidgetArena.SendMessage( "ShowEnemyGiveUpWindow" );
	}

	public void OnBattleStart()
	{
		_objectBattleReadyWindow.SendMessage( "OnMainButtonsByStartClick" );
	}

	/// <summary>
	/// Starts the main ready widget, hides the delay popup and shows the match effect.
	/// </summary>
	private void OnStepStart()
	{
		_objectBattleReadyWindow.SendMessage( "StartWidgetMain" );
		_objectArenaDelayPopup.SetActive( false );
		_objectArenaMatchEffect.SetActive( true );
	}

	/// <summary>
	/// Ignores any state not greater than the current one, so repeated or out-of-order packets have
	/// no effect; a jump of more than one step skips the per-turn deck fetch below.
	/// </summary>
	private void CheckState( int _roomState, bool _isRequestComplete = false )
	{
		if( _roomState <= (int)_arenaRoomState )
		{
			return;
		}

		// start since
		bool isStartTurn = false;
		switch( _arenaRoomState )
		{
		case ArenaRoomState.ARS_STEP1:
		case ArenaRoomState.ARS_STEP3:
		case ArenaRoomState.ARS_STEP5:
			// 블루에서 세팅했을때 레드의 정보를 가져온다.
			if( BattlePlayManager.IsArena() == true )
			{
				// E.g. a blue player at STEP1 receiving 2 requests red's STEP1 deck; the red
				// player instead frees its unfixed characters, but only on a server-confirmed
				// change.
				if( _roomState == (int)_arenaRoomState + 1 )
				{
					if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
					{
						WebServerModule.instance.Request( new ArenaMatchAllUserDeckDataRequest( (int)_arenaRoomState, TeamType.TEAM_RED, OnCompleteUserDeckDataRequest ) );
					}
					else
					{
						if( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE )
						{
							WebServerModule.instance.Request( new EnemyArenaBattleDeckSet( (int)_arenaRoomState, OnCompleteEnemyTurnData ) );
						}
						else
						{
							if( _isRequestComplete == true )
							{
								isStartTurn = true;
								AllReleaseOwnerChar();
								UpdateUI( _arenaRoomState, true, false );
							}
						}
					}
				}
			}
			break;

		case ArenaRoomState.ARS_STEP2:
		case ArenaRoomState.ARS_STEP4:
		case ArenaRoomState.ARS_STEP6:
			// 레드에서 세팅했을때 블루의 정보를 가져온다.
			if( BattlePlayManager.IsArena() == true )
			{
				if( _roomState == (int)_arenaRoomState + 1 )
				{
					if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
					{
						WebServerModule.instance.Request( new ArenaMatchAllUserDeckDataRequest( (int)_arenaRoomState, TeamType.TEAM_BLUE, OnCompleteUserDeckDataRequest ) );
					}
					else
					{
						if( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_RED )
						{
							WebServerModule.instance.Request( new EnemyArenaBattleDeckSet( (int)_arenaRoomState, OnCompleteEnemyTurnData ) );
						}
						else
						{
							if( _isRequestComplete == true )
							{
								isStartTurn = true;
								AllReleaseOwnerChar();
								UpdateUI( _arenaRoomState, true, false );
							}
						}
					}
				}
			}
			break;

		case ArenaRoomState.ARS_START:
			break;
		}

		// update since
		_stateStartTicks = DateTime.Now.Ticks;
		_arenaRoomState = (ArenaRoomState)_roomState;

		if( _objectBattleReadyWindow.activeInHierarchy == true )
		{
			_objectBattleReadyWindow.SendMessage( "OnTouchCancel" );
		}

		// The message box is closed when the new state makes it the owner's turn.
		if( IsMyTurn() == true && _objectMsgBox.activeInHierarchy == true )
		{
			_objectMsgBox.SetActive( false );
		}

		if( isStartTurn == true )
		{
			OnStartTurnUI();
		}
		
		// An observer's first accepted state starts the step UI; one that joins after STEP1
		// reloads all decks after the level change, otherwise it shows the turn UI.
		if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
		{
			if( _isObserverStepStart == false )
			{
				OnStepStart();
				_isObserverStepStart = true;

				if( _arenaRoomState > ArenaRoomState.ARS_STEP1 )
				{
					StartCoroutine( "DelayAllUserDeckRequest" );
				}
				else
				{
					OnStartTurnUI();
				}
			}
		}
		else if( _arenaRoomState == ArenaRoomState.ARS_STEP1 )
		{
			OnStepStart();
			OnStartTurnUI();
		}

		// end since
		switch( _arenaRoomState )
		{
		case ArenaRoomState.ARS_STEP1:
		case ArenaRoomState.ARS_STEP3:
		case ArenaRoomState.ARS_STEP5:
			if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
			{
				break;
			}

			if( IsMyTurn() == true )
			{
				StopCoroutine( "ProcessAutoTurnClick" );
				StartCoroutine( "ProcessAutoTurnClick" );
			}
			break;

		case ArenaRoomState.ARS_STEP2:
		case ArenaRoomState.ARS_STEP4:
		case ArenaRoomState.ARS_STEP6:
			if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
			{
				break;
			}

			if( IsMyTurn() == true )
			{
				StopCoroutine( "ProcessAutoTurnClick" );
				StartCoroutine( "ProcessAutoTurnClick" );
			}
			break;

		case ArenaRoomState.ARS_START:
			if( BattlePlayManager.IsArenaTournamentObserverMode() == true )
			{
				return;
			}

			OnBattleStart();
			break;

		case ArenaRoomState.ARS_DESTROY:
			StopAllCoroutines();
			UDPModule.instance.DisconnectArenaServer();
			break;

		case ArenaRoomState.ARS_EXCEPTION:
			StopAllCoroutines();
			UDPModule.instance.DisconnectArenaServer();
			ExceptionDisconnectServer();
			break;
		}
	}

	/// <summary>
	/// Observer parse of one team's deck string into that team's list; returns how many entries it
	/// holds, or 0 without play data.
	/// </summary>
	public int ParseDeck( string _parseTxt, TeamType _teamType )
	{
		BattlePlayData battlePlayData = BattlePlayManager.GetPlayData( _teamType );
		if( battlePlayData == null )
		{
			return 0;
		}

		int deckCharCount = 0;

		string[] _txtList = _parseTxt.Split( new char[] { '*' } );
		if( _teamType == TeamType.TEAM_BLUE )
		{
			_blueTurnDeckList = null;
			_blueTurnDeckList = GameUtil.ConvertSimpleListByString( _txtList, 0 );
			for( int i = 0, max = _blueTurnDeckList.Count; i < max; ++i )
			{
				SimpleBattleData simpleBattleData = _blueTurnDeckList[i];
				simpleBattleData.SetNewBatch( battlePlayData.IsDeckAlreadyCharCode( -1, _blueTurnDeckList[i]._code / 10 ) == false );
			}
			deckCharCount = _blueTurnDeckList.Count;

			BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( _blueTurnDeckList );
		}
		else
		{
			_redTurnDeckList = null;
			_redTurnDeckList = GameUtil.ConvertSimpleListByString( _txtList, 0 );
			for( int i = 0, max = _redTurnDeckList.Count; i < max; ++i )
			{
				SimpleBattleData simpleBattleData = _redTurnDeckList[i];
				simpleBattleData.SetNewBatch( battlePlayData.IsDeckAlreadyCharCode( -1, _redTurnDeckList[i]._code / 10 ) == false );
			}
			deckCharCount = _redTurnDeckList.Count;

			BattlePlayManager.SetDeckAutoSequenceExceptionToSimple( _redTurnDeckList );
		}

		return deckCharCount;
	}

	
	/// <summary>
	/// Async counts are the raw list size; otherwise fixed characters are subtracted, e.g. 5
	/// entries with 3 fixed give 2; a null list gives 0.
	/// </summary>
	public int GetBattleCharNewBatchCountByTeamType( TeamType _teamType, bool _isAsync )
	{
		if( _teamType == TeamType.TEAM_BLUE )
		{
			if( _blueTurnDeckList == null )
			{
				return 0;
			}

			if( _isAsync == true )
			{
				return _blueTurnDeckList.Count;
			}
			else
			{
				return _blueTurnDeckList.Count - ArenaObserverManager.BlueUserInfo.FixedCharCount;
			}
		}
		else if( _teamType == TeamType.TEAM_RED )
		{
			if( _redTurnDeckList == null )
			{
				return 0;
			}

			if( _isAsync == true )
			{
				return _redTurnDeckList.Count;
			}
			else
			{
				return _redTurnDeckList.Count - ArenaObserverManager.RedUserInfo.FixedCharCount;
			}
		}

		return 0;
	}

	/// <summary>
	/// Maps a step to the team moving in it by parity; non-step states give TEAM_NONE.
	/// </summary>
	public TeamType GetCurrentTeamType()
	{
		switch( _arenaRoomState )
		{
		case ArenaRoomState.ARS_STEP1:
		case ArenaRoomState.ARS_STEP3:
		case ArenaRoomState.ARS_STEP5:
			return TeamType.TEAM_RED;

		case ArenaRoomState.ARS_STEP2:
		case ArenaRoomState.ARS_STEP4:
		case ArenaRoomState.ARS_STEP6:
			return TeamType.TEAM_BLUE;
		}

		return TeamType.TEAM_NONE;
	}

	/// <summary>
	/// Applies both teams' fetched decks in order red then blue, each with deck-outs, deck-ins and
	/// set effects, then refreshes the turn UI for the current team.
	/// </summary>
	private void OnCompleteUserDeckDataRequest()
	{
		BattlePlayData redBattlePlayData = BattlePlayManager.GetPlayData( TeamType.TEAM_RED );
		if( redBattlePlayData != null )
		{
			_redTurnDeckOutList.Clear();
			redBattlePlayData.SetArenaTurnDeck( _redTurnDeckList, ref _redTurnDeckOutList );
		}

		int i, max;
		for( i = 0, max = _redTurnDeckOutList.Count; i < max; ++i )
		{
			_objectBattleReadyWindow.SendMessage( "OnRedCharDeckOut", _redTurnDeckOutList[i] );
		}

		if( _redTurnDeckList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "OnRedCharDeckInByTurn", _redTurnDeckList );
		}

		if( _redTurnDeckList.Count > 0 || _redTurnDeckOutList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "UpdateSetEffectList", TeamType.TEAM_RED );
		}

		BattlePlayData blueBattlePlayData = BattlePlayManager.GetPlayData( TeamType.TEAM_BLUE );
		if( blueBattlePlayData != null )
		{
			_blueTurnDeckOutList.Clear();
			blueBattlePlayData.SetArenaTurnDeck( _blueTurnDeckList, ref _blueTurnDeckOutList );
		}

		for( i = 0, max = _blueTurnDeckOutList.Count; i < max; ++i )
		{
			_objectBattleReadyWindow.SendMessage( "OnBlueCharDeckOut", _blueTurnDeckOutList[i] );
		}

		if( _blueTurnDeckList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "OnBlueCharDeckInByTurn", _blueTurnDeckList );
		}

		if( _blueTurnDeckList.Count > 0 || _blueTurnDeckOutList.Count > 0 )
		{
			_objectBattleReadyWindow.SendMessage( "UpdateSetEffectList", TeamType.TEAM_BLUE );
		}

		OnStartTurnUI();
		UpdateUI( _arenaRoomState, GetCurrentTeamType(), true );
	}

	/// <summary>
	/// Observer counterpart of OnAsyncEnemyDeckContent for the team now moving; both team lists are
	/// cleared, so the other team's new count reads 0 until refilled.
	/// </summary>
	private void OnAsyncDeckContent( string _content )
	{
		if( _asyncDeckContent == _content )
		{
			return;
		}

		TeamType currentTeamType = GetCurrentTeamType();
		if( currentTeamType == TeamType.TEAM_NONE )
		{
			return;
		}

		_asyncDeckContent = _content;

		BattlePlayData battlePlayData = BattlePlayManager.GetPlayData( currentTeamType );
		if( battlePlayData == null )
		{
			return;
		}

		string[] _txtList = _asyncDeckContent.Split( new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries );
		if( _txtList.Length < 2 )
		{
			return;
		}

		int ti = 0;
		_stateElapsedSeconds = int.Parse( _txtList[ti++] ); // 사용시간을 더한다.
		if( int.Parse( _txtList[ti++] ) != (int)GetState() )
		{
			_stateElapsedSeconds = 0;
			return;
		}

		_redTurnDeckList = null;
		_blueTurnDeckList = null;
		if( currentTeamType == TeamType.TEAM_BLUE )
		{
			_blueTurnDeckList = GameUtil.ConvertSimpleListByString( _txtList, ti );
			for( int i = 0, max = _blueTurnDeckList.Count; i < max; ++i )
			{
				SimpleBattleData simpleBattleData = _blueTurnDeckList[i];
				simpleBattleData.SetNewBatch( battlePlayData.IsDeckAlreadyCharCode( -1, _blueTurnDeckList[i]._code / 10 ) == false );
			}

			UpdateUI( GetState(), currentTeamType, true );

			_blueTurnDeckOutList.Clear();
			battlePlayData.SetArenaAnsyncTurnDeck( ref _blueTurnDeckList, ref _blueTurnDeckOutList );

			for( int i = 0, max = _blueTurnDeckOutList.Count; i < max; ++i )
			{
				_objectBattleReadyWindow.SendMessage( "OnBlueCharDeckOut", _blueTurnDeckOutList[i] );
			}

			if( _blueTurnDeckList.Count > 0 )
			{
				_objectBattleReadyWindow.SendMessage( "OnBlueCharDeckInByTurn", _blueTurnDeckList );
			}

			if( _blueTurnDeckList.Count > 0 || _blueTurnDeckOutList.Count > 0 )
			{
				_objectBattleReadyWindow.SendMessage( "UpdateSetEffectList", TeamType.TEAM_BLUE );
			}
		}
		else
		{
			_redTurnDeckList = GameUtil.ConvertSimpleListByString( _txtList, ti );
			for( int i = 0, max = _redTurnDeckList.Count; i < max; ++i )
			{
				SimpleBattleData simpleBattleData = _redTurnDeckList[i];
				simpleBattleData.SetNewBatch( battlePlayData.IsDeckAlreadyCharCode( -1, _redTurnDeckList[i]._code / 10 ) == false );
			}

			UpdateUI( GetState(), currentTeamType, true );

			_redTurnDeckOutList.Clear();
			battlePlayData.SetArenaAnsyncTurnDeck( ref _redTurnDeckList, ref _redTurnDeckOutList );

			for( int i = 0, max = _redTurnDeckOutList.Count; i < max; ++i )
			{
				_objectBattleReadyWindow.SendMessage( "OnRedCharDeckOut", _redTurnDeckOutList[i] );
			}

			if( _redTurnDeckList.Count > 0 )
			{
				_objectBattleReadyWindow.SendMessage( "OnRedCharDeckInByTurn", _redTurnDeckList );
			}

			if( _redTurnDeckList.Count > 0 || _redTurnDeckOutList.Count > 0 )
			{
				_objectBattleReadyWindow.SendMessage( "UpdateSetEffectList", TeamType.TEAM_RED );
			}
		}
	}

	/// <summary>
	/// Waits for the level change to finish before requesting every user's deck for the current
	/// state.
	/// </summary>
	private IEnumerator DelayAllUserDeckRequest()
	{
		while( LoadingManager.IsNotChangeLevel() == true )
		{
			yield return null;
		}

		WebServerModule.instance.Request( new ArenaMatchAllUserDeckDataRequest( (int)_arenaRoomState, TeamType.TEAM_NONE, OnCompleteUserDeckDataRequest ) );
	}
}
