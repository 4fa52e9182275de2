/*
 * Models the arena tournament on the client. ArenaTournamentInfo keeps the player's standing and a
 * step clock, ArenaTournamentGroupInfo maps bracket positions to ArenaTournamentPlayerInfo
 * entries, and ArenaTournamentCheerInfo records a cheer for one player. The step clock starts from
 * the step and remaining seconds the server sends through SetTournamentInfo, then advances
 * locally. Once time runs out, GetCurrentStep moves to the next step and adds that step's length
 * from ArenaTournamentData. Group info compares its sync step with that clock to tell whether its
 * data matches the current step.
 */
using UnityEngine;
using System.Collections.Generic;

//-------------------------------------------------------------------------------
//-- 아레나 토너먼트...예선,32강,16강, 8강, 4강, 결승 
//-------------------------------------------------------------------------------
public class ArenaTournamentInfo
{
	int _playerRank;
	int _playerRating;
	int _firstGroupIndex;
	int _groupIndex;
	int _winCount;
	int _seasonIndex;

	int _endRemainSeconds;
	/// <summary>
	/// DateTime ticks at which _endRemainSeconds was set; 0 means SetTournamentInfo has not run.
	/// </summary>
	long _endRemainSecondsTicks;

	ArenaTournamentStep _currentStep;
	
	public ArenaTournamentInfo(int _seasonIndex) {
		this._seasonIndex = _seasonIndex;
	}
	
	public int PlayerRank				{ get { return _playerRank; } }
	public int PlayerRating				{ get { return _playerRating; } }
	public int FirstGroupIndex			{ get { return _firstGroupIndex; } }
	public int GroupIndex				{ get { return _groupIndex; } }
	public int WinCount					{ get { return _winCount; } set { _winCount = value; } }
	public int SeasonIndex				{ get { return _seasonIndex; } set { _seasonIndex = value; } }
	/// <summary>
	/// Advances the step when its time is up and then recurses, so several steps that have all
	/// elapsed are consumed in one call. Example: at step 3, 30 s overdue, with a next-step length
	/// of 10 minutes, _endRemainSeconds becomes -30 + 600 = 570, the clock restarts and step 4 is
	/// returned.
	/// </summary>
	public ArenaTournamentStep GetCurrentStep()
	{
		if(_endRemainSecondsTicks == 0)
			return ArenaTournamentStep.ATS_STEP1_TOURNAMENT_WEEK_START;

		if(EndRemainSeconds <= 0) {
			ArenaTournamentStep _nextStep = _currentStep + 1;

			// Looks up the table with the next step's value plus one. When no entry exists, STEP18
			// is returned and the state is left unchanged, so later calls check again.
			ArenaTournamentStepBasic _nextStepBasic = ArenaTournamentData.GetArenaTournamentStepBasicByStep((int)_nextStep+1);

			if(_nextStepBasic == null) {
				return ArenaTournamentStep.ATS_STEP18_TOURNAMENT_WEEK_END;
			}

			_endRemainSeconds = EndRemainSeconds + (_nextStepBasic._minute * 60);
			_endRemainSecondsTicks = System.DateTime.Now.Ticks;
			_currentStep = _nextStep;
			return GetCurrentStep();
		}

		return _currentStep;
	}
	
	/// <summary>
	/// 녹다운 방식이 혼합된 리그이기 때문에 매칭될 배틀을 분류한다.
	/// </summary>
	/// <returns>The match round type.</returns>
	public ArenaTournamentMatchRoundType GetMatchRoundType() {
		// Win count alone picks the round: 0 to 2 wins is the group round, 3 to 5 is the round of
		// 16, and 6 or more is the final. For example, 4 wins gives ROUND_16.
		if(_winCount < 3) return ArenaTournamentMatchRoundType.ATMRT_ROUND_GROUP;
		if(_winCount < 6) return ArenaTournamentMatchRoundType.ATMRT_ROUND_16;
		else return ArenaTournamentMatchRoundType.ATMRT_ROUND_FINAL;
	}

	/// <summary>
	/// Calls GetCurrentStep first, which may advance the clock. For steps above 0 and below
	/// ATS_STEP15_TOURNAMENT_HALL_OF_FAME, an even step returns its own remaining time. An odd step
	/// adds the length of the step two ahead, looked up by its plain value. Every other case,
	/// including a missing table entry, gives 0.
	/// </summary>
	public int GetEndRemainSeconds() {
		ArenaTournamentStep _currentStep = GetCurrentStep();

		if( (int)_currentStep > 0 && (int)_currentStep < (int)ArenaTournamentStep.ATS_STEP15_TOURNAMENT_HALL_OF_FAME) {
			//---다음 스탭이 매칭 스탭일때
			if((int)_currentStep % 2 != 0) {
				ArenaTournamentStep _nextStep = _currentStep + 2;
				ArenaTournamentStepBasic _nextStepBasic = ArenaTournamentData.GetArenaTournamentStepBasicByStep((int)_nextStep);

				if(_nextStepBasic != null) {
					return EndRemainSeconds + (_nextStepBasic._minute * 60);
				}
			} else {
				return EndRemainSeconds;
			}
		}

		return 0;
	}

	public int EndRemainSeconds	{
		get
		{
			// Stored seconds minus the whole seconds elapsed since the clock was last set,
			// truncated toward zero; the value goes negative once the step is overdue.
			return _endRemainSeconds - (int)((System.DateTime.Now.Ticks - _endRemainSecondsTicks) / 10000000f);
		}
	}

	public void SetTournamentInfo(int _playerRank, int _playerRating, int _firstGroupIndex, int _currentStep, int _endRemainSeconds, int _winCount, int _groupIndex) {
		this._playerRank = _playerRank;
		this._playerRating = _playerRating;
		this._firstGroupIndex = _firstGroupIndex;
		// The raw int is cast straight to the step enum, and the clock restarts from now.
		this._currentStep = (ArenaTournamentStep)_currentStep;
		this._endRemainSeconds = _endRemainSeconds;
		_endRemainSecondsTicks = System.DateTime.Now.Ticks;
		this._winCount = _winCount;
		this._groupIndex = _groupIndex;
	}

	/// <summary>
	/// A first group index of 0 marks a player who is not in the tournament.
	/// </summary>
	public bool IsTournamentPlayer() {
		if(_firstGroupIndex == 0) return false;
		return true;
	}
}

public class ArenaTournamentGroupInfo
{
	int _groupIndex;
	int _syncTournamentStep;

	/// <summary>
	/// Keyed by bracket position.
	/// </summary>
	Dictionary<int, ArenaTournamentPlayerInfo> _playerInfoTable = new Dictionary<int, ArenaTournamentPlayerInfo>();

	public ArenaTournamentGroupInfo(int _groupIndex) {
		this._groupIndex = _groupIndex;
	}

	public int GroupIndex		{ get { return _groupIndex; } }
	public int SyncTournamentStep	{ set { _syncTournamentStep = value; } }

	/// <summary>
	/// Returns true when the step recorded through SyncTournamentStep equals the tournament info's
	/// current step; that call may advance the step clock. Until the step is set, the recorded step
	/// is 0.
	/// </summary>
	public bool IsSyncStep()
	{
		ArenaTournamentStep _currentStep = ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();

		if(_syncTournamentStep == (int)_currentStep) return true;

		return false;
	}

	public ArenaTournamentPlayerInfo GetPlayerInfo(int _position)
	{
		if(_playerInfoTable.ContainsKey(_position)) return _playerInfoTable[_position];

		return null;
	}

	/// <summary>
	/// Linear scan that returns the first match in dictionary order, or null.
	/// </summary>
	public ArenaTournamentPlayerInfo GetPlayerInfoByOwnerIndex(uint _ownerIndex)
	{
		foreach(KeyValuePair<int, ArenaTournamentPlayerInfo> _playerInfo in _playerInfoTable) {
			if(_playerInfo.Value.OwnerIndex == _ownerIndex) {
				return _playerInfo.Value;
			}
		}

		return null;
	}

	/// <summary>
	/// The first entry for a position is kept; a later add for the same position is ignored without
	/// notice.
	/// </summary>
	public void AddPlayerInfo(int _position, ArenaTournamentPlayerInfo _playerInfo)  {
		if(!_playerInfoTable.ContainsKey(_position)) {
			_playerInfoTable.Add(_position, _playerInfo);	
		}
	}
}

public class ArenaTournamentPlayerInfo
{
	uint _ownerIndex;
	int _rank;
	int _receiveCheerCount;
	int _winCount;
	int _prevWinCount;
	string _playerName;
	int _loseCount;
	int _groupIndex;
	string _prevUsableCharDeck = string.Empty;
	List<SimpleBattleData> _prevUsableCharList = new List<SimpleBattleData>();

	GamePlayerInfoCardBasic _gamePlayerInfoCardBasic;

	public ArenaTournamentPlayerInfo(uint _ownerIndex, string _playerName, int _rank, int _groupIndex, int _receiveCheerCount, int _winCount, int _prevWinCount, int _loseCount) {
		this._ownerIndex = _ownerIndex;
		this._playerName = _playerName;
		this._rank = _rank;
		this._groupIndex = _groupIndex;
		this._receiveCheerCount = _receiveCheerCount;
		this._winCount = _winCount;
		this._prevWinCount = _prevWinCount;
		this._loseCount = _loseCount;
		// The info card is looked up once at construction and kept.
		_gamePlayerInfoCardBasic = GamePlayerInfoManager.GetPlayerInfoCardByIndex(_ownerIndex);
	}

	public int GroupIndex		{ get { return _groupIndex; } }
	public uint OwnerIndex		{ get { return _ownerIndex; } }
	public int Rank				{ get { return _rank; } }
	public int ReceiveCheerCount{ get { return _receiveCheerCount; } }
	public int WinCount			{ get { return _winCount; } }
	public int PrevWinCount		{ get { return _prevWinCount; } }
	public string Name			{ get { return _playerName; } }
	public int LoseCount		{ get { return _loseCount; } }
	public GamePlayerInfoCardBasic PlayerInfoCardBasic	{ get { return _gamePlayerInfoCardBasic; } }
	public string PrevUsableCharDeck	{ get { return _prevUsableCharDeck; } set { _prevUsableCharDeck = value; } }

	public List<SimpleBattleData> GetPrevUsableCharList() { return _prevUsableCharList; }

	/// <summary>
	/// Refreshes the changing stats; rank, group, previous win count and info card stay as
	/// constructed.
	/// </summary>
	public void UpdateInfo(int _receiveCheerCount, int _winCount, string _playerName, int _loseCount)
	{
		this._receiveCheerCount = _receiveCheerCount;
		this._winCount = _winCount;
		this._playerName = _playerName;
		this._loseCount = _loseCount;
	}
	
	/// <summary>
	/// Parses the nine-field '*'-separated deck format into _prevUsableCharList. PrevUsableCharDeck
	/// is a separate string, and setting it does not trigger this parse.
	/// </summary>
	public void ParseUsableCharDeck( string _parseTxt )
	{
		_prevUsableCharList.Clear();
		if( string.IsNullOrEmpty(_parseTxt) == true )
			return;
		
		string[] splitList = _parseTxt.Split(new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries);
		int index = 0;
		
		while(index < splitList.Length )
		{
			_prevUsableCharList.Add( new SimpleBattleData( System.Convert.ToInt32( splitList[index++] ),		// aCode
			                                               System.Convert.ToInt16( splitList[index++] ), 		// aLv
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aHp
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aItemA
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aItemB
			                                               0, 													// aLinkSkillLv
			                                               ( byte )0, 											// aSlotIndex
			                                               System.Convert.ToInt32( splitList[index++] ), 		// aCostumCode
			                                               System.Convert.ToInt32(splitList[index++]),			//--skincode
			                                               System.Convert.ToInt32(splitList[index++]),			//--eventcode
			                                               System.Convert.ToInt32(splitList[index++]),			//--grade   ev
			                                               false, 0, 											//leader
			                                               0));													//lssr
		}
	}
}

public class ArenaTournamentCheerInfo
{
	int _groupIndex;
	int _advanceStatus;	
	uint _targetOwnerIndex;
	string _playerName = string.Empty;

	public ArenaTournamentCheerInfo(int _groupIndex, uint _targetOwnerIndex, string _playerName, int _advanceStatus) {
		this._groupIndex = _groupIndex;
		this._targetOwnerIndex = _targetOwnerIndex;
		this._playerName = _playerName;
		this._advanceStatus = _advanceStatus;
	}

	public int GroupIndex						{ get { return _groupIndex; } }
	/// <summary>
	/// The only field that can change after construction.
	/// </summary>
	public int AdvanceStatus					{ get { return _advanceStatus; } set { _advanceStatus = value; } }
	public uint TargetOwnerIndex				{ get { return _targetOwnerIndex; } }
	public string PlayerName					{ get { return _playerName; } }
}
