/*
 * Fills in the result screen shown after replaying a stored battle, and offers replay,
 * return-to-lobby and battle-log buttons. OnEnable works out which of four history records
 * BattlePlayManager holds (duel, new-star duel, territory or arena) and hands it to a
 * mode-specific setter that fills the blue and red panels and then marks the winner. Duel modes
 * show rank, tier and rating. Territory and arena hide those and show each player's leader
 * character and name, which may arrive through a server request callback that reads the history
 * saved in a field. OnClickReplay rebuilds BattlePlayManager from the same record and fades into
 * the battle view scene.
 */
using UnityEngine;

public class HistoryBattleEnd : MonoBehaviour
{
	public GameObject _objectBlueChar;
	public GameObject _objectRedChar;

	public GameObject _objectBlueTierIcon;
	public GameObject _objectRedTierIcon;

	public GameObject _objectBlueRank;
	public GameObject _objectRedRank;

	public UILabel _labelBlueID;
	public UILabel _labelRedID;
	
	public UILabel _labelBlueTierName;
	public UILabel _labelRedTierName;

	public UILabel _labelBlueRating;
	public UILabel _labelRedRating;

	/// <summary>
	/// Local position given to a name label in duel and new-star duel modes; territory and arena
	/// modes use _TerritoryNamePos instead.
	/// </summary>
	public Vector3 _DuelNamePos = new Vector3(0,35,0);

	/// <summary>
	/// Name label and character sprite positions used by the territory and arena setters and their
	/// callbacks.
	/// </summary>
	public Vector3 _TerritoryNamePos = new Vector3(0,-50,0);
	public Vector3 _TerritoryCharPos = new Vector3(0,-24,0);

	/// <summary>
	/// The "owner" gradient marks the viewing user's ID label, and the "other" gradient marks the
	/// opponent's. In arena mode, and in duel histories that are not the user's own, both labels
	/// get the owner gradient.
	/// </summary>
	public Color _colorOwnerIDTop;
	public Color _colorOwnerIDBottom;

	public Color _colorOtherIDTop;
	public Color _colorOtherIDBottom;

	public UILabel _labelBlueResult;
	public UILabel _labelRedResult;
	public Color _colorWinTop;
	public Color _colorWinBottom;

	public Color _colorLoseTop;
	public Color _colorLoseBottom;

	/// <summary>
	/// Filled on first use by OnclickBattleLogView and kept for later clicks.
	/// </summary>
	GameObject _objectBattleLog = null;
	/// <summary>
	/// Stored by the territory and arena setters so the player-data callbacks, which take no
	/// arguments, can tell which index belongs to which side.
	/// </summary>
	TerritoryHistoryBasic _territoryHistoryBasic = null;
	ArenaBattleHistoryBasic _arenaBattleHistoryBasic = null;

	void OnEnable()
	{
		if( BattlePlayManager.IsDuelBattleHistoryMode() ||  
		    BattlePlayManager.IsTerritorialHistory() || 
			BattlePlayManager.IsNewStarDuelHistoryMode() ||
			BattlePlayManager.IsArenaHistory() )
		{
			// These locals share names with the fields above and hide them here. The fields are
			// filled only inside SetTerritoryhistoryResult and SetArenaHistoryResult.
			DuelHistoryBasic _historyBasic = BattlePlayManager.GetDuelHistoryBasic();
			TerritoryHistoryBasic _territoryHistoryBasic = BattlePlayManager.GetTerritoryHistoryBasic();
			NewStarDuelHistoryBasic _newStarDuelHistoryBasic = BattlePlayManager.GetNewStarDuelHistoryBasic();
			ArenaBattleHistoryBasic _arenaBattleHistoryBasic = BattlePlayManager.GetArenaBattleHistoryBasic();

			bool isBlueTeamWin = false;

			// Checked in a fixed order: if several records are non-null, only the first one is
			// displayed and used for the winner. Team 1 counts as blue; any other win-team value
			// makes red the winner.
			if( _historyBasic != null )
			{
				SetDuelhistoryResult( _historyBasic );
				isBlueTeamWin = _historyBasic.GetWinTeam() == 1;
			}
			else if( _newStarDuelHistoryBasic != null )
			{
				SetNewStarDuelhistoryResult( _newStarDuelHistoryBasic );
				isBlueTeamWin = _newStarDuelHistoryBasic.GetWinTeam() == 1;
			}
			else if( _territoryHistoryBasic != null )
			{
				SetTerritoryhistoryResult ( _territoryHistoryBasic );
				isBlueTeamWin = _territoryHistoryBasic.GetWinTeam() == 1;
			}
			else if(_arenaBattleHistoryBasic != null)
			{
				SetArenaHistoryResult(_arenaBattleHistoryBasic);
				isBlueTeamWin = _arenaBattleHistoryBasic.WinTeam == 1;
			}

			// 승리 패배 표시
			if(isBlueTeamWin)
			{
				_labelBlueResult.text = LocalTextData.GetLocalText(144);
				_labelBlueResult.gradientTop = _colorWinTop;
				_labelBlueResult.gradientBottom = _colorWinBottom;

				_labelRedResult.text = LocalTextData.GetLocalText(145);
				_labelRedResult.gradientTop = _colorLoseTop;
				_labelRedResult.gradientBottom = _colorLoseBottom;
			}
			else
			{
				_labelRedResult.text = LocalTextData.GetLocalText(144);
				_labelRedResult.gradientTop = _colorWinTop;
				_labelRedResult.gradientBottom = _colorWinBottom;

				_labelBlueResult.text = LocalTextData.GetLocalText(145);
				_labelBlueResult.gradientTop = _colorLoseTop;
				_labelBlueResult.gradientBottom = _colorLoseBottom;
			}
		}
		else
		{
			// Opened outside any history mode, the panel hides itself and fills nothing.
			this.gameObject.SetActive(false);
			Debug.LogWarning("HistoryBattleEnd Not Mode");
		}
	}

	void SetDuelhistoryResult( DuelHistoryBasic _duelHistoryBasic )
	{
		SetDuelPlayData( _objectBlueChar, _objectBlueRank, _objectBlueTierIcon, 
		                 _labelBlueTierName, _labelBlueID, _labelBlueRating,
		                 _duelHistoryBasic.GetBlueRank(), _duelHistoryBasic.GetBlueResultRating(), _duelHistoryBasic.GetBlueID() );

		SetDuelPlayData( _objectRedChar, _objectRedRank, _objectRedTierIcon, 
		                 _labelRedTierName, _labelRedID, _labelRedRating,
		                 _duelHistoryBasic.GetRedRank(), _duelHistoryBasic.GetRedResultRating(), _duelHistoryBasic.GetRedID() );

		// For the user's own history, the side whose index equals the logged-in user's index gets
		// the owner gradient. Otherwise the user is assumed to be red.
		if(_duelHistoryBasic.IsOwnerHistory())
		{
			if(_duelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
			{
				_labelBlueID.gradientTop = _colorOwnerIDTop;
				_labelBlueID.gradientBottom = _colorOwnerIDBottom;
				
				_labelRedID.gradientTop = _colorOtherIDTop;
				_labelRedID.gradientBottom = _colorOtherIDBottom;
			}
			else
			{
				_labelBlueID.gradientTop = _colorOtherIDTop;
				_labelBlueID.gradientBottom = _colorOtherIDBottom;
				
				_labelRedID.gradientTop = _colorOwnerIDTop;
				_labelRedID.gradientBottom = _colorOwnerIDBottom;
			}
		}
		else
		{
			_labelBlueID.gradientTop = _colorOwnerIDTop;
			_labelBlueID.gradientBottom = _colorOwnerIDBottom;
			
			_labelRedID.gradientTop = _colorOwnerIDTop;
			_labelRedID.gradientBottom = _colorOwnerIDBottom;
		}
	}

	/// <summary>
	/// Same layout and colouring as SetDuelhistoryResult, but reads a new-star duel record.
	/// </summary>
	void SetNewStarDuelhistoryResult( NewStarDuelHistoryBasic _newStarDuelHistoryBasic )
	{
		SetDuelPlayData( _objectBlueChar, _objectBlueRank, _objectBlueTierIcon, 
		                _labelBlueTierName, _labelBlueID, _labelBlueRating,
		                _newStarDuelHistoryBasic.GetBlueRank(), _newStarDuelHistoryBasic.GetBlueResultRating(), _newStarDuelHistoryBasic.GetBlueID() );
		
		SetDuelPlayData( _objectRedChar, _objectRedRank, _objectRedTierIcon, 
		                _labelRedTierName, _labelRedID, _labelRedRating,
		                _newStarDuelHistoryBasic.GetRedRank(), _newStarDuelHistoryBasic.GetRedResultRating(), _newStarDuelHistoryBasic.GetRedID() );
		
		if(_newStarDuelHistoryBasic.IsOwnerHistory())
		{
			if(_newStarDuelHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
			{
				_labelBlueID.gradientTop = _colorOwnerIDTop;
				_labelBlueID.gradientBottom = _colorOwnerIDBottom;
				
				_labelRedID.gradientTop = _colorOtherIDTop;
				_labelRedID.gradientBottom = _colorOtherIDBottom;
			}
			else
			{
				_labelBlueID.gradientTop = _colorOtherIDTop;
				_labelBlueID.gradientBottom = _colorOtherIDBottom;
				
				_labelRedID.gradientTop = _colorOwnerIDTop;
				_labelRedID.gradientBottom = _colorOwnerIDBottom;
			}
		}
		else
		{
			_labelBlueID.gradientTop = _colorOwnerIDTop;
			_labelBlueID.gradientBottom = _colorOwnerIDBottom;
			
			_labelRedID.gradientTop = _colorOwnerIDTop;
			_labelRedID.gradientBottom = _colorOwnerIDBottom;
		}
	}

	void SetDuelPlayData( GameObject _objectCharSprite, 
	                      GameObject _objectRank, 
	                      GameObject _objectTier, 
	                      UILabel _labelTierName, 
	                      UILabel _labelName, 
	                      UILabel _labelRating,
	                      int _rank, 
	                      int _rating, 
	                      string _id )
	{
		// The tier table is picked from the current battle mode, not from which record was passed
		// in. In any other mode the tier label and icon are left unchanged, and an unknown
		// rank/rating pair (null tier) also leaves them as they were.
		if(BattlePlayManager.IsDuelBattleHistoryMode())
		{
			DuelBattleTierBasic _duelBattleTierBasic = DuelModeData.GetTierBasic(_rank, _rating);

			if( _duelBattleTierBasic != null )
			{
				_labelTierName.text = _duelBattleTierBasic._tierName;
				_objectTier.SendMessage("ChangeSpriteByPath", _duelBattleTierBasic._tierIconPath);
			}
		}
		else if(BattlePlayManager.IsNewStarDuelHistoryMode())
		{
			NewStarDuelTierBasic _newStarDuelTierBasic = NewStarDuelData.GetTierBasic(_rank, _rating);

			if( _newStarDuelTierBasic != null )
			{
				_labelTierName.text = _newStarDuelTierBasic._tierName;
				_objectTier.SendMessage("ChangeSpriteByPath", _newStarDuelTierBasic._tierIconPath);
			}
		}

		// Rank 0 hides the rank object. Otherwise the number and local text 85 are joined with no
		// space, e.g. rank 3 gives "3" followed directly by that text.
		if( _rank != 0 )
		{
			_objectRank.SetActive(true);
			_objectRank.SendMessage("SetText", string.Format("{0}{1}",_rank.ToString(), LocalTextData.GetLocalText(85)) );
		}
		else
		{
			_objectRank.SetActive(false);
		}

		_labelName.text = _id;

		// Local text 1406, a space, then the rating, e.g. rating 1500 becomes "<text 1406> 1500".
		_labelRating.text = string.Format("{0} {1}",LocalTextData.GetLocalText(1406),_rating);
		
		_labelName.gameObject.transform.localPosition = _DuelNamePos;
	}

	void SetTerritoryhistoryResult( TerritoryHistoryBasic _basic )
	{
		// Must be stored before SetTerritoryEnemyData runs, because OnCompleteEnemyData reads this
		// field even when it is called directly.
		_territoryHistoryBasic = _basic;

		// 이름 등급 등은 가림
		_objectBlueRank.SetActive(false);
		_objectBlueTierIcon.SetActive(false);
		_labelBlueTierName.gameObject.SetActive(false);
		_labelBlueRating.gameObject.SetActive(false);

		_objectRedRank.SetActive(false);
		_objectRedTierIcon.SetActive(false);
		_labelRedTierName.gameObject.SetActive(false);
		_labelRedRating.gameObject.SetActive(false);

		// 내 데이터와 상대 데이터를 구분함
		if(_territoryHistoryBasic.GetBlueIndex() == UserDataManager.UserData.GetUserIndex())
		{
			_labelBlueID.gradientTop = _colorOwnerIDTop;
			_labelBlueID.gradientBottom = _colorOwnerIDBottom;
			
			_labelRedID.gradientTop = _colorOtherIDTop;
			_labelRedID.gradientBottom = _colorOtherIDBottom;

			SetOwnerData( _objectBlueChar, _labelBlueID );

			// 상대캐릭터는 별도로 캐릭터 정보를 가져옴.
			SetTerritoryEnemyData( _territoryHistoryBasic.GetRedIndex() );
		}
		else
		{
			_labelBlueID.gradientTop = _colorOtherIDTop;
			_labelBlueID.gradientBottom = _colorOtherIDBottom;
			
			_labelRedID.gradientTop = _colorOwnerIDTop;
			_labelRedID.gradientBottom = _colorOwnerIDBottom;

			SetOwnerData( _objectRedChar, _labelRedID );

			// 상대캐릭터는 별도로 캐릭터 정보를 가져옴.
			SetTerritoryEnemyData( _territoryHistoryBasic.GetBlueIndex() );
		}
	}

	void SetOwnerData( GameObject _objectCharSprite, UILabel _labelName )
	{
		// 색상 변경
		CharInvenBasic _char = CharInvenManager.GetCharInvenByIndex( UserDataManager.UserData.GetLeaderChar() );
		
		if( _char != null && _char.GetCharBasic() != null)
		{
			_objectCharSprite.SendMessage("ChangeSpriteByPath", _char.GetCharDesignBasic()._uiIconImageName);
			_objectCharSprite.SendMessage("MakePixelPerfect");

			_objectCharSprite.transform.localPosition = _TerritoryCharPos;
		}
		
		// 이름 넣음
		_labelName.text = UserDataManager.UserData.GetID();
		_labelName.gameObject.transform.localPosition = _TerritoryNamePos;
	}

	void SetTerritoryEnemyData( uint _index )
	{
		GamePlayerInfoCardBasic _playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _index );

		// Both branches end in OnCompleteEnemyData: either as the callback of an
		// OtherUserDataRequest or straight away. That method looks the card up again itself.
		if( _playerInfoBasic.IsSync() )
		{ 
			// 싱크가 안맞으면 서버에서 가져온다.
			WebServerModule.instance.Request( new OtherUserDataRequest(_index, OnCompleteEnemyData) );
		}
		else
		{
			// 싱크가 맞으면 바로 이닛한다.
			OnCompleteEnemyData();
		}
	}

	/// <summary>
	/// Fills whichever side is not the logged-in user. It picks the side by comparing the blue
	/// index with the user's index, the same test SetTerritoryhistoryResult used, so the two always
	/// choose opposite panels.
	/// </summary>
	void OnCompleteEnemyData()
	{
		UILabel _label = null;
		GameObject _objectCharSprite = null;
		GamePlayerInfoCardBasic _playerInfoBasic = null;;

		if( _territoryHistoryBasic.GetBlueIndex() != UserDataManager.UserData.GetUserIndex() )
		{
			_label = _labelBlueID;
			_objectCharSprite = _objectBlueChar;

			// The card is fetched again by index rather than passed in, so the callback reads
			// whatever GamePlayerInfoManager holds when it runs.
			_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _territoryHistoryBasic.GetBlueIndex() );
		}
		else
		{
			_label = _labelRedID;
			_objectCharSprite = _objectRedChar;

			_playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _territoryHistoryBasic.GetRedIndex() ); 
		}

		// 이미지 변경
		CharBasic _charBasic = _playerInfoBasic.GetLeaderCharData().GetCharBasic();
		
		if( _charBasic != null)
		{
			_objectCharSprite.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(_playerInfoBasic.GetLeaderCharData()._costumeCode)._uiIconImageName);
			_objectCharSprite.SendMessage("MakePixelPerfect");
			
			_objectCharSprite.transform.localPosition = _TerritoryCharPos;
		}
		
		// 이름 변경
		_label.text = _playerInfoBasic.GetPlayerName();
		_label.gameObject.transform.localPosition = _TerritoryNamePos;
	}

	void SetArenaPlayerData( uint _index, TeamType _teamType )
	{
		GamePlayerInfoCardBasic _playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex( _index );
		
		// The team type only selects which callback is used. A TeamType other than blue or red
		// sends no request and fills nothing.
		if( _playerInfoBasic.IsSync() )
		{ 
			// 싱크가 안맞으면 서버에서 가져온다.
			if(_teamType == TeamType.TEAM_BLUE)
				WebServerModule.instance.Request( new OtherUserDataRequest(_index, OnCompleteBlueArenaPlayerData ));
			else if(_teamType == TeamType.TEAM_RED)
				WebServerModule.instance.Request( new OtherUserDataRequest(_index, OnCompleteRedArenaPlayerData ));
		}
		else
		{
			// 싱크가 맞으면 바로 이닛한다.
			if(_teamType == TeamType.TEAM_BLUE)
				OnCompleteBlueArenaPlayerData();
			else if(_teamType == TeamType.TEAM_RED)
				OnCompleteRedArenaPlayerData();
		}
	}

	/// <summary>
	/// Reads BlueIndex from the stored arena record, so SetArenaHistoryResult must set that field
	/// before SetArenaPlayerData runs.
	/// </summary>
	void OnCompleteBlueArenaPlayerData()
	{
		GamePlayerInfoCardBasic _playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_arenaBattleHistoryBasic.BlueIndex);
		
		// 이미지 변경
		CharBasic _charBasic = _playerInfoBasic.GetLeaderCharData().GetCharBasic();
		if( _charBasic != null)
		{
			_objectBlueChar.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(_playerInfoBasic.GetLeaderCharData()._costumeCode)._uiIconImageName);
			_objectBlueChar.SendMessage("MakePixelPerfect");
			
			_objectBlueChar.transform.localPosition = _TerritoryCharPos;
		}
		
		// 이름 변경
		_labelBlueID.text = _playerInfoBasic.GetPlayerName();
		_labelBlueID.gameObject.transform.localPosition = _TerritoryNamePos;
	}

	/// <summary>
	/// Mirror of OnCompleteBlueArenaPlayerData for the red side, using RedIndex and the red sprite
	/// and label.
	/// </summary>
	void OnCompleteRedArenaPlayerData()
	{
		GamePlayerInfoCardBasic _playerInfoBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_arenaBattleHistoryBasic.RedIndex); 
		
		// 이미지 변경
		CharBasic _charBasic = _playerInfoBasic.GetLeaderCharData().GetCharBasic();
		
		if( _charBasic != null)
		{
			_objectRedChar.SendMessage("ChangeSpriteByPath", _charBasic.GetCharDesignBasic(_playerInfoBasic.GetLeaderCharData()._costumeCode)._uiIconImageName);
			_objectRedChar.SendMessage("MakePixelPerfect");
			
			_objectRedChar.transform.localPosition = _TerritoryCharPos;
		}
		
		// 이름 변경
		_labelRedID.text = _playerInfoBasic.GetPlayerName();
		_labelRedID.gameObject.transform.localPosition = _TerritoryNamePos;
	}

	void SetArenaHistoryResult( ArenaBattleHistoryBasic _arenaBattleHistoryBasic )
	{
		// "this." is needed because the parameter has the same name as the field. The player-data
		// callbacks rely on this assignment.
		this._arenaBattleHistoryBasic = _arenaBattleHistoryBasic;

		// 계급장. 티어 계급 등 숨김
		_objectBlueRank.SetActive(false);
		_objectBlueTierIcon.SetActive(false);
		_labelBlueTierName.gameObject.SetActive(false);
		_labelBlueRating.gameObject.SetActive(false);
		
		_objectRedRank.SetActive(false);
		_objectRedTierIcon.SetActive(false);
		_labelRedTierName.gameObject.SetActive(false);
		_labelRedRating.gameObject.SetActive(false);

		// 색상 변경
		_labelBlueID.gradientTop = _colorOwnerIDTop;
		_labelBlueID.gradientBottom = _colorOwnerIDBottom;
		
		_labelRedID.gradientTop = _colorOwnerIDTop;
		_labelRedID.gradientBottom = _colorOwnerIDBottom;

		// Blue and red are requested independently, so their panels may be filled at different
		// times if their callbacks complete at different times.
		SetArenaPlayerData(_arenaBattleHistoryBasic.BlueIndex, TeamType.TEAM_BLUE);
		SetArenaPlayerData(_arenaBattleHistoryBasic.RedIndex, TeamType.TEAM_RED);
	}

	public void OnClickReplay()
	{
		// 히스토리베이스
		DuelHistoryBasic _duelHistoryBasic = BattlePlayManager.GetDuelHistoryBasic();
		// All four records are captured into locals before Initialize runs, and only these locals
		// are used afterwards.
		TerritoryHistoryBasic _territoryHistoryBasic = BattlePlayManager.GetTerritoryHistoryBasic();
		NewStarDuelHistoryBasic _newStarDuelHistoryBasic = BattlePlayManager.GetNewStarDuelHistoryBasic();
		ArenaBattleHistoryBasic _arenaBattleHistoryBasic = BattlePlayManager.GetArenaBattleHistoryBasic();

		// 이닛
		BattlePlayManager.Initialize();

		// 히스토리 모드에 따라 필요한 정보 저장
		if( _duelHistoryBasic != null )
		{
			// The shared random generator is reseeded from the recorded seed before the mode and
			// play data are set.
			PlayRandomManager.CreateRandom(_duelHistoryBasic.GetRandSeed());
			BattlePlayManager.SetBackgroundMapIndex(DuelModeData.GetData()._duelBattleMapIndex);
			BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_DUEL_HISTORY, true);
			BattlePlayManager.SetPlayDataDuelHistory(_duelHistoryBasic);
		}
		else if( _newStarDuelHistoryBasic != null )
		{
			PlayRandomManager.CreateRandom(_newStarDuelHistoryBasic.GetRandSeed());
			BattlePlayManager.SetBackgroundMapIndex(NewStarDuelData.GetData()._newStarDuelBattleMapIndex);
			BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY, true);
			BattlePlayManager.SetPlayDataNewStarDuelHistory(_newStarDuelHistoryBasic);
		}
		else if( _territoryHistoryBasic != null )
		{
			PlayRandomManager.CreateRandom(_territoryHistoryBasic.GetRandSeed());
			// The territory map comes from the territorial object the battle was fought over, not
			// from a fixed mode map.
			BattlePlayManager.SetBackgroundMapIndex(TerritorialData.GetObjectData(_territoryHistoryBasic.GetObjectIndex())._battleMapIndex );
			BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY, true);
			BattlePlayManager.SetPlayDataByHistoryBattle( _territoryHistoryBasic );
		}
		else if(_arenaBattleHistoryBasic != null)
		{
			PlayRandomManager.CreateRandom( _arenaBattleHistoryBasic.RandSeed);

			// Tournament records get the tournament history mode. The mode is set before the map
			// because GetArenaBattleMap chooses the map from that mode.
			BattleModeType _battleModeType = _arenaBattleHistoryBasic.IsTournamentMode() ? BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY : BattleModeType.BATTLE_MODE_ARENA_HISTORY;
			BattlePlayManager.SetBattleModeType( _battleModeType, true);
			BattlePlayManager.SetBackgroundMapIndex(GetArenaBattleMap(_battleModeType));
			BattlePlayManager.SetPlayDataArenaBattleHistory(_arenaBattleHistoryBasic);
		}
		else
		{
			GameUtil.Log("DuelHistoryBattleEnd _historyBasic AND _territoryHistoryBasic is NULL");
			// With no record available, nothing is started and no fade begins, so the screen stays
			// as it is.
			return;
		}

		BattlePlayManager.StartBattle();
		// The scene load happens only in the fade-in callback, after StartBattle has prepared the
		// battle.
		BlackScene.instance.SetFadeIn(LoadBattleViewScene);
	}

	void LoadBattleViewScene()
	{
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		// The map index set in OnClickReplay decides which UI map path the battle view loads with.
		LoadingManager.LoadLevelAsync(LevelType.LT_BATTLE_VIEW, BackgroundMapData.GetUiMapPath(BattlePlayManager.GetBackgroundMapIndex()));
	}

	public void OnClickOk()
	{
		// Lobby movement state is prepared before the fade, and the lobby is loaded with an empty
		// map path once the fade finishes.
		UIDisableManager.SetLobbyMoveInitionliaze();
		BlackScene.instance.SetFadeIn(LoadLobbyScene);
	}

	void LoadLobbyScene()
	{
		GameUtil.Log(" LoadBattleViewScene LevelType.LT_BATTLE_VIEW ");
		LoadingManager.LoadLevelAsync(LevelType.LT_LOBBY, string.Empty);
	}
	
	/// 배틀로그 보기 버튼
	public void OnclickBattleLogView()
	{
		if (_objectBattleLog == null)
		{
			// Looked up by name through FindObjectManager. If it isn't found the field stays null,
			// so the lookup is tried again on the next click and nothing opens.
			_objectBattleLog = FindObjectManager.instance.GetObject("BattleLogWindow - Modal");
		}
		if (_objectBattleLog != null)
		{
			_objectBattleLog.SetActive(true);
		}
	}

	/// <summary>
	/// Maps the two arena history modes to their map indexes. Any other mode returns 0.
	/// </summary>
	int GetArenaBattleMap(BattleModeType _battleModeType)
	{ 
		if(_battleModeType == BattleModeType.BATTLE_MODE_ARENA_HISTORY)
		{
			return ArenaBattleInfoData.GetArenaBattleModeMap();
		}
		else if(_battleModeType == BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY)
		{
			return ArenaTournamentData.GetArenaTournamentBattleMap();
		}

		return 0;
	}
}
