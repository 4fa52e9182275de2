/*
 * Shows the detail popup for one arena battle record and can start its replay. Awake builds one
 * usable-character icon per register slot for each team. The list sends SetTabType and then
 * SetData, which fill the title, IDs, rank or rating labels and the icon grids; SetTabType must
 * come first because the title reads _tabType. OnClickShowHistory requests the replay data from
 * the server, and its callback checks the record, configures BattlePlayManager and fades into the
 * battle view scene.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ArenaBattleHistoryDetailWindow : MonoBehaviour 
{
	public GameObject			_objectTitle;
	public GameObject			_objectBlueID;
	public GameObject			_objectBlueRank;
	public GameObject			_objectBlueRating;
	public GameObject			_objectBlueRatingSort;
	public GameObject			_objectRedID;
	public GameObject			_objectRedRank;
	public GameObject			_objectRedRating;
	public GameObject			_objectRedRatingSort;
	public Transform			_transformBlueUsableChar;
	public Transform			_transformRedUsableChar;
	public float				_usableCharIconGap = 65.0f;
	public int					_usableCharIconMaxWidth = 5;


	private int							_tabType;
	private ArenaBattleHistoryBasic		_arenaBattleHistoryBasic;
	private List<GameObject>			_blueUsableCharIconList = new List<GameObject>();
	private List<GameObject>			_redUsableCharIconList = new List<GameObject>();


	public void OnClickClose()
	{
		gameObject.SetActive( false );
	}

	public void OnClickShowHistory()
	{		
		if( null == _arenaBattleHistoryBasic )
		{
			return;
		}

		// Tournament records are requested with battle type 2 and all others with 1, the same
		// codes the containers pass to the view-count request.
		int nRequestBattleType = _arenaBattleHistoryBasic.IsTournamentMode() ? 2 : 1;

		WebServerModule.instance.Request( new ArenaBattleHistoryDataRequest( _arenaBattleHistoryBasic, nRequestBattleType, OnCompleteHistoryDataRequest ) );
	}

	private void OnCompleteHistoryDataRequest()
	{
		// A record whose deck was deleted on the server is not replayed; the user gets a message
		// and the battle setup below is skipped.
		if( true == _arenaBattleHistoryBasic.IsDBDeckDelete() )
		{
			FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2380 ), null, MsgBoxType.MSG_BASE,
				                                                           0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			
			return;
		}
		else if( GameDefaultData.Data._battleBalanceVersion != _arenaBattleHistoryBasic.BattleBalanceVersion )
		{
			if( null != FindObjectManager.instance )
			{
				FindObjectManager.instance.SetMessageBox( new MessageBoxData( LocalTextData.GetLocalText( 2352 ), null, MsgBoxType.MSG_SHADOW_OK,
				                                                         0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1" ) );
			}
			return;
		}

		// The generator is seeded with the record's seed before the battle manager is initialized
		// and started, so the battle draws from the same seed as the recorded one.
		PlayRandomManager.CreateRandom( _arenaBattleHistoryBasic.RandSeed );
		
		BattlePlayManager.Initialize();

		BattleModeType battleMode = _arenaBattleHistoryBasic.IsTournamentMode() ? BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY : BattleModeType.BATTLE_MODE_ARENA_HISTORY;

		BattlePlayManager.SetBattleModeType( battleMode, true );
		// GetArenaBattleMap returns 0 for any mode other than the two history modes, but only
		// those two can reach this call.
		BattlePlayManager.SetBackgroundMapIndex( GetArenaBattleMap( battleMode ) );
		BattlePlayManager.SetPlayDataArenaBattleHistory( _arenaBattleHistoryBasic );
		BattlePlayManager.StartBattle();
		
		// The scene load runs only as the fade-in callback, after the battle is fully configured.
		BlackScene.instance.SetFadeIn( LoadBattleViewScene );
	}

	private void LoadBattleViewScene()
	{
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW " );
		BattleRepeatManager.Initialize();
		
		// The UI map path comes from the background index stored on BattlePlayManager just before
		// StartBattle.
		LoadingManager.LoadLevelAsync( LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath( (int)BattlePlayManager.GetBackgroundMapIndex() ) );
	}

	private int GetArenaBattleMap( BattleModeType _battleModeType )
	{
		if( BattleModeType.BATTLE_MODE_ARENA_HISTORY == _battleModeType )
		{
			return ArenaBattleInfoData.GetArenaBattleModeMap();
		}
		else if( BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY == _battleModeType )
		{
			return ArenaTournamentData.GetArenaTournamentBattleMap();
		}
		
		return 0;
	}

#region [ Unity Override ]

	void Awake()
	{
		// Slots wrap into rows of _usableCharIconMaxWidth, spaced _usableCharIconGap apart and
		// growing downward. With gap 65 and width 5, slot 7 sits at x = 65 * 2 = 130 and y = -65 *
		// 1 = -65.
		for( int i = 0, count = ArenaBattleInfoData.Info._maxRegisterCharCount; i < count; ++i )
		{
			GameObject	uiCharObject = Instantiate( Resources.Load( "Prefabs/ArenaGUI/ArenaUsableCharIcon", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			Transform uiCharIconTransform = uiCharObject.transform;
			
			uiCharIconTransform.parent = _transformBlueUsableChar;
			uiCharIconTransform.localScale = Vector3.one;
			uiCharIconTransform.localPosition = new Vector3( _usableCharIconGap * ( i % _usableCharIconMaxWidth ), -_usableCharIconGap * ( i / _usableCharIconMaxWidth ), 0.0f );	
			// Every icon starts empty until SetData fills it.
			uiCharObject.SendMessage( "SetEmpty" );
			
			_blueUsableCharIconList.Add( uiCharObject );

			uiCharObject = Instantiate( Resources.Load( "Prefabs/ArenaGUI/ArenaUsableCharIcon", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			uiCharIconTransform = uiCharObject.transform;
			
			uiCharIconTransform.parent = _transformRedUsableChar;
			uiCharIconTransform.localScale = Vector3.one;
			uiCharIconTransform.localPosition = new Vector3( _usableCharIconGap * ( i % _usableCharIconMaxWidth ), -_usableCharIconGap * ( i / _usableCharIconMaxWidth ), 0.0f );	
			uiCharObject.SendMessage( "SetEmpty" );
			
			_redUsableCharIconList.Add( uiCharObject );
		}
	}

	void OnEnable()
	{
		BackButtonManager.OpenWindow( gameObject );
	}

	void OnDisable()
	{
		BackButtonManager.CloseWindow( gameObject );
	}

	/// <summary>
	/// A close request received by message takes the same path as the close button, which only
	/// deactivates the window; OnDisable then unregisters it from BackButtonManager.
	/// </summary>
	void OnClose()
	{
		OnClickClose();
	}

#endregion

#region [ EventMessage ]

	private void SetTabType( int _tabType )
	{
		this._tabType = _tabType;
	}
	
	/// <summary>
	/// A null record is ignored and the previous content stays on screen.
	/// </summary>
	private void SetData( ArenaBattleHistoryBasic _basic )
	{
		if( null == _basic )
		{
			return;
		}
		
		_arenaBattleHistoryBasic = _basic;
		
		_objectTitle.SendMessage( "SetText", BattleHistoryData.GetTitleText( _basic, _tabType ) );
		
		_objectBlueID.SendMessage( "SetText", _basic.BlueID );
		_objectRedID.SendMessage( "SetText", _basic.RedID );	

		// Tournament records show rank labels with the rating groups hidden; other records show
		// rating labels and re-sort their containers after the text changes.
		if( true == _arenaBattleHistoryBasic.IsTournamentMode() )
		{
			_objectBlueRatingSort.SetActive( false );
			_objectRedRatingSort.SetActive( false );
			
			_objectBlueRank.SetActive( true );
			_objectRedRank.SetActive( true );
			
			// Local text 3073 and 1888 are templates whose "@" is replaced by the rank or rating
			// number.
			_objectBlueRank.SendMessage( "SetText", LocalTextData.GetLocalText( 3073 ).Replace( "@", _basic.BlueRank.ToString() ) );
			_objectRedRank.SendMessage( "SetText", LocalTextData.GetLocalText( 3073 ).Replace( "@", _basic.RedRank.ToString() ) );
		}
		else
		{
			_objectBlueRank.SetActive( false );
			_objectRedRank.SetActive( false );
			
			_objectBlueRatingSort.SetActive( true );
			_objectRedRatingSort.SetActive( true );
			
			_objectBlueRating.SendMessage( "SetText", LocalTextData.GetLocalText( 1888 ).Replace( "@", _basic.BlueRating.ToString() ) );
			_objectRedRating.SendMessage( "SetText", LocalTextData.GetLocalText( 1888 ).Replace( "@", _basic.RedRating.ToString() ) );

			_objectBlueRatingSort.SendMessage( "Sort" );
			_objectRedRatingSort.SendMessage( "Sort" );
		}

		SetUsableChar();
	}

	/// <summary>
	/// Slot i shows character i of the team's list, and leftover slots are cleared. Characters
	/// beyond the slot count are not shown. Red icons also get SetCharRotate.
	/// </summary>
	private void SetUsableChar()
	{
		List<SimpleBattleData> blueUsableCharList = _arenaBattleHistoryBasic.GetBlueUsableCharList();
		
		int i = 0;
		int j = _blueUsableCharIconList.Count;
		for( ; i < j; ++i )
		{
			if( i < blueUsableCharList.Count )
			{
				_blueUsableCharIconList[i].SendMessage( "SetTeamType", TeamType.TEAM_BLUE );
				_blueUsableCharIconList[i].SendMessage( "SetCharIcon", blueUsableCharList[i] );
			}
			else
			{
				_blueUsableCharIconList[i].SendMessage( "SetEmpty" );
			}
		}
		
		List<SimpleBattleData> redUsableCharList = _arenaBattleHistoryBasic.GetRedUsableCharList();
		
		int k = 0;
		int l = _redUsableCharIconList.Count;
		for( ; k < l; ++k )
		{
			if( k < redUsableCharList.Count )
			{
				_redUsableCharIconList[k].SendMessage( "SetTeamType", TeamType.TEAM_RED );
				_redUsableCharIconList[k].SendMessage( "SetCharIcon", redUsableCharList[k] );
				_redUsableCharIconList[k].SendMessage( "SetCharRotate" );
			}
			else
			{
				_redUsableCharIconList[k].SendMessage( "SetEmpty" );
			}
		}
	}

#endregion
}
