/*
 * Runs the pre-battle phase of a battle scene from a MonoBehaviour that drives its camera, grids
 * and widgets through Unity SendMessage. BattleScriptProcess, started by SetBattleScriptProcess,
 * plays a campaign cutscene when one is due and runs the boss camera intro. It then hands control
 * to the ready window through OnCompleteBattleScript. OnCompleteGameStart later stops all
 * coroutines and runs ReadyProcess, which shows friend and deck-set banners for both teams and
 * ends by sending StartMainTurn. Separately, three pairs of queue-and-coroutine methods show
 * set-code banners one at a time per queue, skipping zero codes and codes already waiting.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using UnityEngine;

/// <summary>
/// Message payload for SetCharSetCodeEvent, pairing a set code with the team whose banner and grid
/// should show it, since a SendMessage call can carry only one argument.
/// </summary>
public struct CharSetCodeEventData  
{
	public int	_setCode;
	public TeamType _teamType;

	public CharSetCodeEventData( int _setCode, TeamType	_teamType )
	{
		this._setCode	= _setCode;
		this._teamType	= _teamType;
	}
}

public class GameReadyManager : MonoBehaviour 
{
	public GameObject		_objectNewBieTutorialManager;
	public GameObject		_objectBattleReadyExtendWindow;
	public GameObject		_objectBlack66;
	public GameObject 		_objectGameWidgetSetBlue;
	public GameObject 		_objectGameWidgetSetRed;
	public GameObject		_objectBattleScriptWindow;
	public GameObject		_objectBlueGrid;
	public GameObject		_objectRedGrid;
	public Transform		_transformBlueReadyPoint;
	public Transform		_transformRedReadyPoint;
	public Transform		_transformBlueCenterPoint;
	public Transform		_transformRedCenterPoint;
	/// <summary>
	/// Seconds the boss camera stays on the boss before switching to extend-move mode; the wait
	/// happens only when the boss object exists.
	/// </summary>
	public float			_bossCameraDirectDelaySeconds;
	/// <summary>
	/// Seconds each row of friend and deck-set banners stays up in ReadyProcess, plus one extra
	/// frame per row.
	/// </summary>
	public float			_setEffectSeconds;

	/// <summary>
	/// Pending set codes, one list per banner queue; index 0 is the code being shown. A coroutine
	/// is started only when an add makes the count 1, and the running coroutine removes index 0 and
	/// starts the next.
	/// </summary>
	private List<int>		_ownerReadySetCodeEvent		= new List<int>();
	private List<int>		_enemyReadySetCodeEvent		= new List<int>();
	private List<int>		_blueReadySetCodeEvent		= new List<int>();
	private List<int>		_redReadySetCodeEvent		= new List<int>();

	/// <summary>
	/// Filled in Start; the ready and set-code methods read them, so they rely on Start having run
	/// first.
	/// </summary>
	private BattlePlayData	_bluePlayData;
	private BattlePlayData	_redPlayData;

	private void Start()
	{
		// Pulls each ready point toward the local origin by deck count over deck height. The
		// center point is then set halfway between the origin and that ready point.
		_transformBlueReadyPoint.localPosition	*= (float)(BattlePlayManager.GetDeckCount( TeamType.TEAM_BLUE ) / BattlePlayManager.GetDeckHeight());
		_transformBlueCenterPoint.localPosition	= _transformBlueReadyPoint.localPosition * 0.5f;

		_transformRedReadyPoint.localPosition	*= (float)(BattlePlayManager.GetDeckCount( TeamType.TEAM_RED ) / BattlePlayManager.GetDeckHeight());		
		_transformRedCenterPoint.localPosition	= _transformRedReadyPoint.localPosition * 0.5f;

		_bluePlayData						= BattlePlayManager.GetPlayData( TeamType.TEAM_BLUE );
		_redPlayData						= BattlePlayManager.GetPlayData( TeamType.TEAM_RED );

		// SendMessage reaches every component on this same GameObject, so a component there must
		// handle these camera-reset names.
		gameObject.SendMessage( "SetTargetNull" );
		gameObject.SendMessage( "SetDirectZoomCamera", false );
		gameObject.SendMessage( "SetDirectCamPos", Vector3.zero );
	}

	private void OnDestroy()
	{
		// Ends any ready sequence or banner queue still running when the object goes away.
		StopAllCoroutines();
	}

	/// <summary>
	/// Fills the two steps and returns true only in campaign mode, when the battle's stage equals
	/// the current story stage for its season, its start step is above zero, and that cutscene is
	/// not yet cleared. On false, the refs keep the caller's values, which are zero here.
	/// </summary>
	private bool IsScriptStep( ref int _sStep, ref int _eStep )
	{
		if( BattlePlayManager.IsCampaignBattleModeAllSeason() )
		{
			CampaignModeBattleBasic _campaignModeBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			if( _campaignModeBasic != null
			    && (_campaignModeBasic._index == UserCampaignManager.GetCampaignStoryStage(_campaignModeBasic._seasonType)) 
			    && _campaignModeBasic._scriptStartStep > 0		// 스짙트 스텝이 0보다 큰값
			    && ! UserCampaignManager.IsSmallTalkClear(_campaignModeBasic._seasonType , _campaignModeBasic._scriptStartStep) ) // 이미 클리어한 컷신은 하지 않음...
			{
				UserCampaignManager.AddSmallTalkClear(_campaignModeBasic._seasonType , _campaignModeBasic._scriptStartStep, true); // 컷신을 끊을 수도 있으니 컷신 제일먼저 셋팅
				
				_sStep	= _campaignModeBasic._scriptStartStep;
				_eStep	= _campaignModeBasic._scriptEndStep;
				return true;
			}
		}
		
		return false;
	}
	
	private void SetBattleScriptProcess()
	{
		// Started by name, so StopAllCoroutines in OnCompleteGameStart also ends it.
		StartCoroutine( "BattleScriptProcess" );
	}
	
	private IEnumerator BattleScriptProcess()
	{
		{
			int _sStep = 0, _eStep = 0;
			if( IsScriptStep(ref _sStep,ref _eStep) )
			{
				_objectBattleScriptWindow.SetActive( true );
				_objectBattleScriptWindow.SendMessage( "SetUpBattleScript", BattleScriptData.GetBattleScriptBasicListByStep(_sStep, _eStep)	);
				// The script window is expected to deactivate itself when the cutscene ends; this
				// polls once per frame until then.
				while( _objectBattleScriptWindow.activeSelf )
				{
					yield return null;
				}
			}
		}

		// Set on both paths after the cutscene, before the simulation and normal branches split.
		BattlePlayManager.IsApplicationPause = true;

		// Simulation mode skips the boss intro and drag items, and starts the battle at once with
		// zero delay.
		if( BattlePlayManager.IsSimulationMode() )
		{
			_objectBattleReadyExtendWindow.SendMessage( "BattleStartProcess", 0.0f );

			GameGridTouchManager _gameGridTouchManager = GameUtil.GetSafeComponent<GameGridTouchManager>( gameObject );
			_gameGridTouchManager.enabled = true;

			gameObject.SendMessage( "SetBattleReadyView" );
			gameObject.SendMessage( "SetBattleReadyState", GameUtil.ParseInt( (int) GameReadyState.RS_NONE ) );
		}
		else
		{
			if( BattlePlayManager.IsCampaignBattleModeAllSeason() )
			{
				CampaignModeBattleBasic _campaignBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
				// The boss intro runs only for a campaign boss stage with the boss-director switch
				// on. The camera is fixed, aimed at the boss, then returned to extend-move mode.
				if( _campaignBattleBasic != null							
					&& _campaignBattleBasic.IsBossStage()										// 월드보스 (루나그)
					&& GameSettingManager.GameSettingData.IsSwitchOption(GameSettingSwitchType.GGST_BOSS_DIRECTOR) )	// 옵션 On
				{
					gameObject.SendMessage( "SetMode", CameraMode.CM_FIXED );

					List<BattleCharData> _battleCharDataList = _redPlayData.GetBattleCharDataList();
					// _bossPosition indexes the red team's character list directly, so it must be
					// within that list's range or the lookup throws.
					GameObject _objectBattleChar = _battleCharDataList[ _campaignBattleBasic._bossPosition ].GetCharObject();

					if( _objectBattleChar != null )
					{
						gameObject.SendMessage( "SetBossDirect", _objectBattleChar.transform.position );
						yield return new WaitForSeconds( _bossCameraDirectDelaySeconds );						
					}

					gameObject.SendMessage( "SetMode", CameraMode.CM_EXTEND_MOVE );					
				}
			}

			gameObject.SendMessage( "CreateDragItem" );

			// Leaves one frame after CreateDragItem before the ready-start messages are sent.
			yield return null;

			// 듀얼/길드전 등에서는 BattleReadyExtendWindow 에서 이벤트 발생
			// 때문에 ready 메시지 보내지 않는다...
			if( BattlePlayManager.IsDuelBattlePlayMode() || BattlePlayManager.IsDuelBattleHistoryMode() 
				|| BattlePlayManager.IsNewStarDuelPlayMode() || BattlePlayManager.IsNewStarDuelHistoryMode() || BattlePlayManager.IsArenaHistory())
			{
				yield break;
			}

			OnCompleteBattleScript();
		}
	}

	/// <summary>
	/// Enables grid touch and shows the ready view, then picks the ready window's start message by
	/// mode. When reached from BattleScriptProcess, the duel and arena modes listed there have
	/// already exited, so on that path only the territorial history check can lead to
	/// OnProcessDuelBattleStart.
	/// </summary>
	private void OnCompleteBattleScript()
	{
		GameGridTouchManager _gameGridTouchManager = GameUtil.GetSafeComponent<GameGridTouchManager>( gameObject );
		if( _gameGridTouchManager == null )
			return;

		_gameGridTouchManager.enabled = true;

		gameObject.SendMessage( "SetBattleReadyView" );

		if( BattlePlayManager.IsDuelBattlePlayMode() 	|| BattlePlayManager.IsDuelBattleHistoryMode() 
			|| BattlePlayManager.IsNewStarDuelPlayMode() || BattlePlayManager.IsNewStarDuelHistoryMode() || BattlePlayManager.IsTerritorialHistory() || BattlePlayManager.IsArenaHistory() ) //(guildwarmatch)
		{
			_objectBattleReadyExtendWindow.SendMessage( "OnProcessDuelBattleStart" );
		}
		else
		{
			if( BattleRepeatManager.IsBattleRepeat() )
			{
				_objectBattleReadyExtendWindow.SendMessage( "OnProcessBattleRepeat" );
			}
			else
			{
				_objectBattleReadyExtendWindow.SendMessage( "SetBattleReadyStart" );
			}
		}
	}

	/// <summary>
	/// It clears the owner and enemy queues and stops every running coroutine before ReadyProcess
	/// starts, so no pending set-code banner keeps running into the main turn. The blue and red
	/// queues are cleared here as well.
	/// </summary>
	private void OnCompleteGameStart()
	{
		// Clearing matters because the stopped coroutines never reach their RemoveAt(0). Leftover
		// entries would keep each count above zero, and the Count == 1 test in the Set*Event
		// methods would never start a new banner.
		_ownerReadySetCodeEvent.Clear();
		_enemyReadySetCodeEvent.Clear();
		_blueReadySetCodeEvent.Clear();
		_redReadySetCodeEvent.Clear();

		// Hides both banners in case one shown by a stopped set-code coroutine is still up.
		_objectGameWidgetSetBlue.SetActive( false );
		_objectGameWidgetSetRed.SetActive( false );

		StopAllCoroutines();
		StartCoroutine( "ReadyProcess" );
	}

	private IEnumerator ReadyProcess()
	{
		// Only the owner's grid flashes, for 0.2 seconds; EndFlashes goes to both grids, so the
		// call is harmless on the grid that never started.
		if ( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE )
		{
			_objectBlueGrid.SendMessage( "StartFlashes" );
		}
		else
		{
			_objectRedGrid.SendMessage( "StartFlashes" );			
		}
		
		yield return new WaitForSeconds( 0.2f );

		_objectBlueGrid.SendMessage( "EndFlashes" );
		_objectRedGrid.SendMessage( "EndFlashes" );

		gameObject.SendMessage( "MoveOrthographicSizeUp" );

		bool _effectEvent							= false;

		List<GameEffectWidgetItem> _blueEffectWidgetItem	= new List<GameEffectWidgetItem>();
		List<GameEffectWidgetItem> _redEffectWidgetItem		= new List<GameEffectWidgetItem>();

		// Friend banners are collected for blue only; red contributes deck-set banners alone.
		List<BattleCharData> _charDataList					= _bluePlayData.GetBattleCharDataList();

		// 편성 셋 정보는 원정은 2팀 헌팅은 1팀만 나온다...
		List<CharDeckSetBasic> _blueSetList			= _bluePlayData.GetBattleCharDeckSetList();
		List<CharDeckSetBasic> _redSetList			= _redPlayData.GetBattleCharDeckSetList();

		// 친구 효과를 발생시키는 그리드 번호
		List<int> _friendGridIndex					= new List<int>();

		for( int i=0; i<_charDataList.Count; i++ )
		{
			if( _charDataList[i].IsBattleCharByFriend() )
			{
				// Grid indices of friend characters. Each later ET_FRIEND step tints all of them,
				// not just the one named in that banner.
				_friendGridIndex.Add( _charDataList[i].GetGridIndex() );

				_blueEffectWidgetItem.Add( new GameEffectWidgetItem( EffectType.ET_FRIEND,
				                                              	    _charDataList[i].GetChar()._name,
				                                                    _charDataList[i].GetLevel(),
				                                                    _charDataList[i],
				                                                    null ) );
				_effectEvent = true;
			}
		}
		

		for( int i=0; i<_blueSetList.Count; i++ )
		{
			_blueEffectWidgetItem.Add( new GameEffectWidgetItem( EffectType.ET_DECKSET,
			                                                     _blueSetList[i]._name,
			                                                     0,
			                                                     null,
			                                                     _blueSetList[i] ) );
			_effectEvent = true;
		}

		for( int i=0; i<_redSetList.Count; i++ )
		{
			_redEffectWidgetItem.Add( new GameEffectWidgetItem( EffectType.ET_DECKSET,
			                                                    _redSetList[i]._name,
			                                                    0,
			                                                    null,
			                                                    _redSetList[i] ) );
			_effectEvent = true;
		}

		// _effectEvent is true when any banner was queued, so the darkening and banner loop are
		// skipped when there is nothing to show.
		if( _effectEvent )
		{
			_objectBlack66.SetActive( true );
			// Fades the full-screen black layer from transparent to 0.8 alpha, then waits half a
			// second before the first banners.
			_objectBlack66.SendMessage( "StartFadeEffect", new ColorFadeData( new Color( 0.0f, 0.0f, 0.0f, 0.0f ),
			                                                          			0.0f,
			                                                          			new Color( 0.0f, 0.0f, 0.0f, 0.8f ),
			                                                          			0.1f ) );

			yield return new WaitForSeconds( 0.5f );

			// Runs until both lists are used up, showing the i-th blue and i-th red banner side by
			// side. Example: blue has one friend and two sets, red has one set, so there are three
			// steps; red shows only at step 0, and blue's widget gets a new item at each step.
			for( int i=0; i < _blueEffectWidgetItem.Count || i < _redEffectWidgetItem.Count ; i++ )
			{
				if( i < _blueEffectWidgetItem.Count )
				{
					_objectGameWidgetSetBlue.SetActive( true );

					switch( _blueEffectWidgetItem[i]._type )
					{
					case EffectType.ET_FRIEND:
						SetEffectCharList( _friendGridIndex, _bluePlayData.GetBattleCharDataList() );
						break;

					case EffectType.ET_DECKSET:
						List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _blueEffectWidgetItem[i]._deckSetBasic._code, _bluePlayData.GetBattleCharDataList() );
						SetEffectCharList( _deckGridList, _bluePlayData.GetBattleCharDataList() );
						break;
					}
	
					_objectGameWidgetSetBlue.SendMessage( "SetEffectBasic", _blueEffectWidgetItem[i] );
				}

				if( i < _redEffectWidgetItem.Count )
				{
					_objectGameWidgetSetRed.SetActive( true );

					// Only ET_DECKSET is handled because the red list is built from deck sets
					// alone.
					switch( _redEffectWidgetItem[i]._type )
					{
						case EffectType.ET_DECKSET:
							List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _redEffectWidgetItem[i]._deckSetBasic._code, _redPlayData.GetBattleCharDataList() );
							SetEffectCharList( _deckGridList, _redPlayData.GetBattleCharDataList() );
							break;
					}
					
					_objectGameWidgetSetRed.SendMessage( "SetEffectBasic", _redEffectWidgetItem[i] );
				}

				// Each step holds for _setEffectSeconds and then one more frame.
				yield return new WaitForSeconds( _setEffectSeconds );
				yield return null;
			}

			// Reverses the darkening over the same fade, waits for it to finish, then disables the
			// layer.
			_objectBlack66.SendMessage( "StartFadeEffect", new ColorFadeData( new Color( 0.0f, 0.0f, 0.0f, 0.8f ),
			                                                          			0.0f,
			                                                          			new Color( 0.0f, 0.0f, 0.0f, 0.0f ),
			                                                          			0.1f ) );
			yield return new WaitForSeconds( 0.1f );

			_objectBlack66.SetActive( false );
		}

		// Runs on every path, banners or not; StartMainTurn follows half a second later.
		gameObject.SendMessage( "StartBlindIn" );

		yield return new WaitForSeconds( 0.5f );

		gameObject.SendMessage( "StartMainTurn" );
	}

	/// <summary>
	/// Each entry in _setGridList is used directly as an index into _battleCharDataList, so every
	/// entry must be within that list's range. Null entries and characters without an object are
	/// skipped, and every remaining one gets the same tint.
	/// </summary>
	private void SetEffectCharList( List<int> _setGridList, List<BattleCharData> _battleCharDataList )
	{
		if( _setGridList.Count == 0 )
		{
			return;
		}

		for( int i=0; i<_setGridList.Count; i++ )
		{
			int _index = _setGridList[ i ];
			BattleCharData _data = _battleCharDataList[ _index ];
			if( _data == null )
			{
				continue;
			}
			if( _data.GetCharObject() == null ) continue;
			{
				_data.GetCharObject().SendMessage( "SetColor", new ColorData( "1*0.86*0.23*1", 0.7f, 0.0f, 0.3f, false, true ) );
			}
		}
	}

	/// <summary>
	/// Zero codes and codes already waiting are dropped. Example: add 5 starts its banner; add 7
	/// while 5 is up waits; add 5 again is ignored; after one second 5 is removed and 7 starts.
	/// Once 5 has been removed, it can be queued again.
	/// </summary>
	private void SetOwnerSetCodeEvent( int _setCode )
	{
		if( _setCode == 0 ) return;
		
		if( _ownerReadySetCodeEvent.Contains( _setCode ) )
		{
			return;
		}
		
		_ownerReadySetCodeEvent.Add( _setCode );
		if( _ownerReadySetCodeEvent.Count == 1 )
		{
			StartCoroutine( "ProcessOwnerSetCodeEvent", _ownerReadySetCodeEvent[0] );
		}
	}

	private IEnumerator ProcessOwnerSetCodeEvent( int _setCode )
	{				
		CharDeckSetBasic _charDeckSetBasic = CharDeckSetData.GetDeckSetBasicByCode( _setCode );
		// The owner's banner and grid side is chosen from the owner team at the time the coroutine
		// runs, not when the code was queued.
		if ( BattlePlayManager.GetOwnerTeam() == TeamType.TEAM_BLUE )
		{
			List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _setCode, _bluePlayData.GetBattleCharDataList() );
			SetEffectCharList( _deckGridList, _bluePlayData.GetBattleCharDataList() );

			_objectGameWidgetSetBlue.SetActive( true );
			_objectGameWidgetSetBlue.SendMessage( "SetEffectBasic", new GameEffectWidgetItem( EffectType.ET_DECKSET, _charDeckSetBasic._name, 0, null, _charDeckSetBasic ) );
		}
		else
		{
			List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _setCode, _redPlayData.GetBattleCharDataList() );
			SetEffectCharList( _deckGridList, _redPlayData.GetBattleCharDataList() );

			_objectGameWidgetSetRed.SetActive( true );
			_objectGameWidgetSetRed.SendMessage( "SetEffectBasic", new GameEffectWidgetItem( EffectType.ET_DECKSET, _charDeckSetBasic._name, 0, null, _charDeckSetBasic ) );
		}

		yield return new WaitForSeconds( 1.0f );

		// The code shown is always index 0, so removing it here and starting the new head keeps
		// exactly one coroutine per queue running.
		_ownerReadySetCodeEvent.RemoveAt( 0 );
		if( _ownerReadySetCodeEvent.Count > 0 )
		{
			StartCoroutine( "ProcessOwnerSetCodeEvent", _ownerReadySetCodeEvent[0] );
		}
	}

	private void SetEnemySetCodeEvent( int _setCode )
	{
		if( _setCode == 0 ) return;
		
		if( _enemyReadySetCodeEvent.Contains( _setCode ) )
		{
			return;
		}
		
		_enemyReadySetCodeEvent.Add( _setCode );
		if( _enemyReadySetCodeEvent.Count == 1 )
		{
			StartCoroutine( "ProcessEnemySetCodeEvent", _enemyReadySetCodeEvent[0] );
		}
	}

	private IEnumerator ProcessEnemySetCodeEvent( int _setCode )
	{				
		CharDeckSetBasic _charDeckSetBasic = CharDeckSetData.GetDeckSetBasicByCode( _setCode );
		// Same flow as the owner queue, but the side comes from the enemy team.
		if ( BattlePlayManager.GetEnemyTeam() == TeamType.TEAM_BLUE )
		{
			List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _setCode, _bluePlayData.GetBattleCharDataList() );
			SetEffectCharList( _deckGridList, _bluePlayData.GetBattleCharDataList() );
			
			_objectGameWidgetSetBlue.SetActive( true );
			_objectGameWidgetSetBlue.SendMessage( "SetEffectBasic", new GameEffectWidgetItem( EffectType.ET_DECKSET, _charDeckSetBasic._name, 0, null, _charDeckSetBasic ) );
		}
		else
		{
			List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _setCode, _redPlayData.GetBattleCharDataList() );
			SetEffectCharList( _deckGridList, _redPlayData.GetBattleCharDataList() );
			
			_objectGameWidgetSetRed.SetActive( true );
			_objectGameWidgetSetRed.SendMessage( "SetEffectBasic", new GameEffectWidgetItem( EffectType.ET_DECKSET, _charDeckSetBasic._name, 0, null, _charDeckSetBasic ) );
		}
		
		yield return new WaitForSeconds( 1.0f );
		
		_enemyReadySetCodeEvent.RemoveAt( 0 );
		if( _enemyReadySetCodeEvent.Count > 0 )
		{
			StartCoroutine( "ProcessEnemySetCodeEvent", _enemyReadySetCodeEvent[0] );
		}
	}

	/// <summary>
	/// Blue and red have separate queues, so both teams can show a banner at the same time, each as
	/// its own ProcessSetCodeEvent chain. Team types other than blue and red are ignored.
	/// </summary>
	private void SetCharSetCodeEvent( CharSetCodeEventData _data )
	{
		if( _data._setCode == 0 ) return;
		
		if( _data._teamType == TeamType.TEAM_BLUE )
		{
			if( _blueReadySetCodeEvent.Contains( _data._setCode ) )
			{
				return;
			}
			
			_blueReadySetCodeEvent.Add( _data._setCode );
			if( _blueReadySetCodeEvent.Count == 1 )
			{
				StartCoroutine( "ProcessSetCodeEvent", _data );
			}
		}
		else if( _data._teamType == TeamType.TEAM_RED )
		{
			if( _redReadySetCodeEvent.Contains( _data._setCode ) )
			{
				return;
			}
			
			_redReadySetCodeEvent.Add( _data._setCode );
			if( _redReadySetCodeEvent.Count == 1 )
			{
				StartCoroutine( "ProcessSetCodeEvent", _data );
			}
		}
	}

	private IEnumerator ProcessSetCodeEvent( CharSetCodeEventData _data )
	{				
		CharDeckSetBasic _charDeckSetBasic = CharDeckSetData.GetDeckSetBasicByCode( _data._setCode );
		// Any team other than blue displays on the red side. The start method only queues blue or
		// red, so in practice this is red.
		if ( _data._teamType == TeamType.TEAM_BLUE )
		{
			List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _data._setCode, _bluePlayData.GetBattleCharDataList() );
			SetEffectCharList( _deckGridList, _bluePlayData.GetBattleCharDataList() );

			_objectGameWidgetSetBlue.SetActive( true );
			_objectGameWidgetSetBlue.SendMessage( "SetEffectBasic", new GameEffectWidgetItem( EffectType.ET_DECKSET, _charDeckSetBasic._name, 0, null, _charDeckSetBasic ) );
		}
		else
		{
			List<int> _deckGridList = CharDeckSetData.GetDeckArrayListBySetCode( _data._setCode, _redPlayData.GetBattleCharDataList() );
			SetEffectCharList( _deckGridList, _redPlayData.GetBattleCharDataList() );
			
			_objectGameWidgetSetRed.SetActive( true );
			_objectGameWidgetSetRed.SendMessage( "SetEffectBasic", new GameEffectWidgetItem( EffectType.ET_DECKSET, _charDeckSetBasic._name, 0, null, _charDeckSetBasic ) );
		}
		
		yield return new WaitForSeconds( 1.0f );
		
		// Removal uses the queue of the team carried in _data. The next code is wrapped in a new
		// payload with the same team so its chain stays on that side.
		if( _data._teamType == TeamType.TEAM_BLUE )
		{
			_blueReadySetCodeEvent.RemoveAt( 0 );
			if( _blueReadySetCodeEvent.Count > 0 )
			{
				StartCoroutine( "ProcessSetCodeEvent", new CharSetCodeEventData( _blueReadySetCodeEvent[0], _data._teamType ) );
			}
		}
		else if( _data._teamType == TeamType.TEAM_RED )
		{
			_redReadySetCodeEvent.RemoveAt( 0 );
			if( _redReadySetCodeEvent.Count > 0 )
			{
				StartCoroutine( "ProcessSetCodeEvent", new CharSetCodeEventData( _redReadySetCodeEvent[0], _data._teamType ) );
			}
		}
	}
}
