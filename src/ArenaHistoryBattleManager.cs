/*
 * Drives the arena history battle intro as a small state machine. Awake builds a hidden match
 * effect under the battle-ready panel and enters AHBS_INIT. Each state either finishes directly or
 * starts SetDelayProcess, which waits and then advances according to the stored
 * _arenaHistoryBattleState. The chain runs INIT, MATCH_EFFECT and DECK_SETTING, then
 * ArenaDeckSettingProcess places both recorded decks one character at a time before BATTLE_START
 * notifies the game manager. Awake does nothing outside arena history mode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArenaHistoryBattleManager : MonoBehaviour
{
	private static ArenaHistoryBattleManager s_instance;
	public GameObject 		_objectGameManager;
	public GameObject 		_objectBattleReadyWindow;
	public GameObject 		_objectWidgetMain;
	public Transform 		_transformBattleReadyHighPanel;

	GameObject 				_objectArenaHistoryMatchEffect;
	ArenaHistoryBattleState _arenaHistoryBattleState;

	public float 			_spawnDelaySec = 0.5f;

	/// <summary>
	/// Finds the scene's ArenaHistoryBattleManager on first access and caches it. If none exists it
	/// logs and returns null, and since s_instance stays null the search repeats on the next
	/// access.
	/// </summary>
	public static ArenaHistoryBattleManager instance
	{
		get
		{
			if(null == s_instance)
			{
				s_instance = FindObjectOfType(typeof(ArenaHistoryBattleManager)) as ArenaHistoryBattleManager;
				
				if(null == s_instance)
				{
					GameUtil.Log("ArenaHistoryBattleManager Fail to Get");
				}
			}
			return s_instance;
		}
	}

	void Awake()
	{
		// Outside arena history mode the effect object is never created, so the INIT, MATCH_EFFECT
		// and DECK_SETTING cases, which use it, cannot run then.
		if( BattlePlayManager.IsArenaHistory() == false )
			return;

		// Instantiate Effect
		GameObject prefabObj = Resources.Load("Prefabs/Effect/ArenaHistoryMatchEffect", typeof(GameObject)) as GameObject;
		_objectArenaHistoryMatchEffect = (GameObject)GameObject.Instantiate(prefabObj, Vector3.zero, Quaternion.identity);
		Transform transformEffectMatch = _objectArenaHistoryMatchEffect.transform;
		// The parent is set first so the following position and scale are relative to the
		// battle-ready panel.
		transformEffectMatch.parent = _transformBattleReadyHighPanel;
		transformEffectMatch.localPosition = Vector3.zero;
		transformEffectMatch.localScale = Vector3.one;

		_objectArenaHistoryMatchEffect.SetActive(false);

		ArenaHistoryBattleProcess(ArenaHistoryBattleState.AHBS_INIT);
	}

	public void ArenaHistoryBattleProcess(ArenaHistoryBattleState _state)
	{
		// The state is stored before the switch because SetDelayProcess reads this field after its
		// wait to choose the next step.
		_arenaHistoryBattleState = _state;

		switch( _arenaHistoryBattleState )
		{
		case ArenaHistoryBattleState.AHBS_INIT:
			{	
				_objectArenaHistoryMatchEffect.SetActive(true);

				// With zero delay, SetDelayProcess goes straight to waiting for the level load
				// before the match effect.
				StartCoroutine("SetDelayProcess", 0.0f );
			}
			break;
		case ArenaHistoryBattleState.AHBS_MATCH_EFFECT:
			{
				_objectArenaHistoryMatchEffect.SendMessage("PlayAnim");
				_objectArenaHistoryMatchEffect.SendMessage("PlayVoice");


				// The 3-second wait leaves the match animation and voice time to play before the
				// battle-ready view is set up.
				StartCoroutine("SetDelayProcess", 3.0f );
			}
			break;
		case ArenaHistoryBattleState.AHBS_DECK_SETTING:
			{
				_objectArenaHistoryMatchEffect.SetActive(false);
				_objectWidgetMain.SetActive(true);
				_objectWidgetMain.SendMessage("SetShow", 0.0f);

				StartCoroutine("SetDelayProcess", 0.2f );
			}
			break;
		// BATTLE_START schedules no coroutine, so the chain ends here.
		case ArenaHistoryBattleState.AHBS_BATTLE_START:
			{
				_objectGameManager.SendMessage("OnCompleteBattleScript");
			}
			break;
		}
	}

	/// <summary>
	/// Waits _sec seconds, then moves on from whatever state is current at that moment, so a state
	/// change made during the wait changes where it continues.
	/// </summary>
	IEnumerator SetDelayProcess( float _sec )
	{
		yield return new WaitForSeconds( _sec );

		switch( _arenaHistoryBattleState )
		{
		case ArenaHistoryBattleState.AHBS_INIT:
			{
				// Polls once per frame while LoadingManager.IsNotChangeLevel() is true.
				while( LoadingManager.IsNotChangeLevel() == true )
					yield return null;

				ArenaHistoryBattleProcess(ArenaHistoryBattleState.AHBS_MATCH_EFFECT);
			}
			break;
		case ArenaHistoryBattleState.AHBS_MATCH_EFFECT:
			{
				// The battle-ready view is set up before DECK_SETTING activates the main widget.
				_objectGameManager.SendMessage("SetBattleReadyView");
				ArenaHistoryBattleProcess(ArenaHistoryBattleState.AHBS_DECK_SETTING);
			}
			break;
		case ArenaHistoryBattleState.AHBS_DECK_SETTING:
			{
				StartCoroutine("ArenaDeckSettingProcess");
			}
			break;
		}
	}

	/// <summary>
	/// Adds one recorded character to the team's play data, places it at its recorded position on
	/// the matching side of the ready window, and refreshes that team's set effects.
	/// </summary>
	void SetDeckSetting( BattlePlayData _battlePlayData, SimpleBattleData _battleData )
	{
		_battlePlayData.SetDuelDeckChar( _battleData );

		if( _battlePlayData.GetTeam() == TeamType.TEAM_BLUE )
			_objectBattleReadyWindow.SendMessage( "OnBlueCharDeckInByPosition", _battleData._position );
		else
			_objectBattleReadyWindow.SendMessage( "OnRedCharDeckInByPosition", _battleData._position );

		_objectBattleReadyWindow.SendMessage("UpdateSetEffectList", _battlePlayData.GetTeam() );
	}

	IEnumerator ArenaDeckSettingProcess()
	{
		ArenaBattleHistoryBasic _arenaBattleHistoryBasic = BattlePlayManager.GetArenaBattleHistoryBasic();
		
		// Without history data the coroutine ends here and never reaches BATTLE_START.
		if( _arenaBattleHistoryBasic == null )
			yield break;

		List<SimpleBattleData> _blueSimpleDataList = _arenaBattleHistoryBasic.GetBlueBattleDeck();
		List<SimpleBattleData> _redSimpleDataList = _arenaBattleHistoryBasic.GetRedBattleDeck();

		// Sorting by _sequence places each side's characters in recorded order; both lists are
		// sorted in place.
		_blueSimpleDataList.Sort((SimpleBattleData x, SimpleBattleData y) => { return x._sequence.CompareTo( y._sequence ); } );
		_redSimpleDataList.Sort((SimpleBattleData x, SimpleBattleData y) => { return x._sequence.CompareTo( y._sequence ); } );
		
		BattlePlayData _redPlayData = BattlePlayManager.GetPlayData( TeamType.TEAM_RED );
		BattlePlayData _bluePlayData = BattlePlayManager.GetPlayData( TeamType.TEAM_BLUE );
		
		List<ArenaBattleModeBasic> _arenaBattleModeBasicList = ArenaBattleInfoData.GetArenaBattleModeBasicList()._itemList;

		int _redCount = 0;
		int _blueCount = 0;

		// Mode entries alternate sides, even index red and odd index blue, and each entry places
		// up to _possibleCount characters. Example: counts [1,2,2] with 3 red and 2 blue places
		// red[0], then blue[0] and blue[1], then red[1] and red[2]. Slots beyond a list's end are
		// skipped without any delay.
		for( int i = 0, max = _arenaBattleModeBasicList.Count; i < max; ++i )
		{
			int _possibleCount = _arenaBattleModeBasicList[i]._possibleCount;

			for( int k = 0, max2 = _possibleCount; k < max2; ++k  )
			{
				if( (i % 2) == 0 ) // Red
				{
					if( _redCount < _redSimpleDataList.Count )
					{
						SetDeckSetting(_redPlayData, _redSimpleDataList[_redCount++] );
						
						yield return new WaitForSeconds( _spawnDelaySec );
					}
				}
				else
				{
					if( _blueCount < _blueSimpleDataList.Count )
					{
						SetDeckSetting(_bluePlayData, _blueSimpleDataList[_blueCount++] );
						
						yield return new WaitForSeconds( _spawnDelaySec );
					}
				}
			}
		}

		// Reached even when fewer characters were placed than the slots allow.
		ArenaHistoryBattleProcess(ArenaHistoryBattleState.AHBS_BATTLE_START);
	}
}
