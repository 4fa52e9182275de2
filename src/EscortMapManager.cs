/*
 * Builds and runs the escort route map. Awake creates one point item per configured slot.
 * MapCreate lays the items out along a strip on the background, with random heights from a seeded
 * generator. CheckCurrentBattleStageBasic then reacts to the zone type of the point at the current
 * progress stage. At a start or safety point, the end of the talk calls OnEndTalk, which advances
 * the stage and runs NpcMoveEvent to fade the NPC out, scroll the panel one step and fade it back
 * in. All links to the panel, items, windows and NPC go through SendMessage, so the receivers are
 * matched by method name at runtime.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class EscortMapManager : MonoBehaviour
{
	////////////////////////////////////////////////////////////////////////////////////////

	[HideInInspector]
	public GameObject _objectEscortInfoWindow = null;	
	
	[HideInInspector]
	public GameObject _objectPanel = null;
	

	[HideInInspector]
	public GameObject _objectBackground = null;


	[HideInInspector]
	public GameObject _objectNpc = null;
	
	
	// 대화 윈도우.
	[HideInInspector]
	public GameObject _objectLargeTalkWindow = null;

	// 메시지 박스.
	[HideInInspector]
	public GameObject _objectMessageBox = null;


	////////////////////////////////////////////////////////////////////////////////////////


	private int _maxGridItem = 0;
	
	
	private int _scrollCurrent = 0;
	/// <summary>
	/// Vertical offset of the NPC inside its parent point item, applied in SetNpcPositonByIndex.
	/// </summary>
	public float _npcDistanceY = 30.0f;
	
	
	/// <summary>
	/// Horizontal offset added to the background's position, and added twice to the strip width
	/// sent for scrolling.
	/// </summary>
	public float _distanceX = 0.0f;
	public float _objectStartY = 0.0f;


	/// <summary>
	/// Range for random point heights. Every other point has its height negated, so the route
	/// zigzags.
	/// </summary>
	public int _objectYMin = 0;
	public int _objectYMax = 0;
	
	
	/// <summary>
	/// Spacing between point items along x. It is also the panel scroll distance for one stage.
	/// </summary>
	public int _mapItemObjectDistance = 0;
	public int _panelSizeX = 0;	


	/// <summary>
	/// Background height, and the padding added on each side of the point strip.
	/// </summary>
	public int _background_H = 0;
	public int _background_distanceW = 0;
	/// <summary>
	/// Disabled while NpcMoveEvent runs and re-enabled when it finishes.
	/// </summary>
	private BoxCollider _colliderBackground = null;


	/// <summary>
	/// Durations of the NPC fade out and fade in, and of the panel slide, in NpcMoveEvent.
	/// </summary>
	public float _fadeSec = 0.2f;
	public float _moveSec = 0.5f;


	/// <summary>
	/// Set by CheckCurrentBattleStageBasic and read later by OnEventRewardMessageBox, so that
	/// coroutine must start after this is assigned.
	/// </summary>
	private EscortBattlePointBasic _currentEscortBattlePointBasic = null;

	
	/// <summary>
	/// Indexed by slot number, in parallel with EscortBattleInfoData's point array. Slots with no
	/// point hold null.
	/// </summary>
	private List<GameObject> _itemList = new List<GameObject>();


	private WellRandom _wellRand = new WellRandom();

	
	/// <summary>
	/// Talk lines kept between CheckCurrentBattleStageBasic and the fade-in callbacks that open the
	/// talk window.
	/// </summary>
	private List<StoryTalkDataBasic> _talkDataList = null;


	////////////////////////////////////////////////////////////////////////////////////////
	

	private void Awake()
	{
		// One entry is added per point slot here. Later loops index _itemList by slot number, so
		// a null point gets a null entry to keep the list as long as _maxGridItem.
		_maxGridItem = EscortBattleInfoData.GetPointCount();
		
		for( int _index = 0; _index < _maxGridItem; _index++ )
		{
			EscortBattlePointBasic _escortBattlePointBasic = EscortBattleInfoData.GetPointBasicByArray( _index );
			
			if( _escortBattlePointBasic == null )
			{
				_itemList.Add( null );
				continue;
			}
			

			// Items start at the origin; MapCreate reparents and positions them later.
			GameObject _itemObject = Instantiate( Resources.Load( "Prefabs/EscortBattleGUI/EscortMapObjectItem", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
			_itemList.Add( _itemObject );
		}
	}
	

	/// <summary>
	/// Must run after Awake has filled _itemList. MapCreate sets sizes before the panel is
	/// initialised and scrolled. FocusIndex(progress - 1) then scrolls to the point just reached:
	/// at progress 3 it targets index 2, which is 2 × spacing.
	/// </summary>
	private void InitMapManager()
	{
		MapCreate();
		
		
		_objectPanel.SendMessage( "Init" );
		
		gameObject.SendMessage( "UpdateScroll", _scrollCurrent );
		
		
		FocusIndex( EscortBattleManager.GetProgressStage() - 1 );
		StartCoroutine( "CheckCurrentBattleStageBasic" );
	}


	private void MapCreate()
	{
		// Seeding first means a given seed always gives the same heights.
		_wellRand.SetSeed( EscortBattleManager.GetRandomSeed() );


		// Example: 10 points with spacing 100 give a panel 1000 wide, a background 1000 plus twice
		// the padding, and a half width of 500. The background is centred at _distanceX + 500, and
		// items start at local x -500.
		int _panelWidth = ( _maxGridItem * _mapItemObjectDistance );	
		int _backgroundWidth = _panelWidth + ( _background_distanceW * 2 );

		
		float _panelStartPosX = ( ( _maxGridItem * _mapItemObjectDistance ) * 0.5f );	


		Transform _backgroundTF = _objectBackground.transform;
		UIWidget _backgroundWidget = GameUtil.GetSafeComponent<UIWidget>( _objectBackground );

		_colliderBackground = _objectBackground.GetComponent<BoxCollider>();
		

		// Background Resize.
		_backgroundWidget.SetDimensions( _backgroundWidth, _background_H );
		_backgroundTF.localPosition = new Vector3( _distanceX + _panelStartPosX, 0, 0 );

	

		// collider Size.
		_colliderBackground.size = new Vector3( _panelWidth, _background_H, 1 );








		// Create Point Item.

		float _nextLoadHeight = _objectStartY;
		

		for( int _index = 0; _index < _maxGridItem; _index++ )
		{
			EscortBattlePointBasic _escortBattlePointBasic = EscortBattleInfoData.GetPointBasicByArray( _index );
			
			if( _escortBattlePointBasic == null )
				continue;
			
			

			// This relies on GetPointBasicByArray returning the same non-null slots as in Awake,
			// so the item here exists.
			Transform _itemTransform = _itemList[_index].transform;

			_itemTransform.parent = _backgroundTF;
			_itemTransform.localScale = Vector3.one;

			// Item x runs from -half width in steps of the spacing, so item 0 sits on the
			// background's left edge of the strip.
			_itemTransform.localPosition = new Vector3( -_panelStartPosX + ( _mapItemObjectDistance * _index ), _nextLoadHeight, 0 );
			_itemList[_index].SetActive( true );

			_itemList[_index].SendMessage( "SetItemEscortBattlePointBasic", _escortBattlePointBasic );
			

			// Set Next Height.
			{
				// This height is for the next item. Trace: item 0 uses _objectStartY. Index 0
				// leaves a positive value for item 1, index 1 negates it for item 2, and so on.
				// Null slots skip this step, so they don't shift the pattern.
				_nextLoadHeight = _wellRand.GetRandom( _objectYMin, _objectYMax );
				
				if( ( _index % 2 ) != 0 )
				{
					_nextLoadHeight *= -1;
				}
			}

			
			// The road target is the next slot's x and the height just chosen, so each item draws
			// its road to the next point.
			_itemList[_index].SendMessage( "SetLoad", new Vector3( _itemTransform.localPosition.x + _mapItemObjectDistance, _nextLoadHeight, 0 ) );
		}

		
		// The scroll width covers the strip plus _distanceX on both sides.
		gameObject.SendMessage( "SetItemWidth", _panelWidth + ( _distanceX * 2 ) );
		
		gameObject.SendMessage( "SetGridMax", 1 );
		gameObject.SendMessage( "SetMaxScroll", 1 );


		_objectNpc.SendMessage( "SetColor", Color.white );
		// Stage numbers are one-based here: progress N places the NPC on item N - 1.
		SetNpcPositonByIndex( EscortBattleManager.GetProgressStage() );
	}












	/// <summary>
	/// Looks the point up by its stage index, not its array slot. Without a point for the stage,
	/// only the battle start button is refreshed.
	/// </summary>
	private IEnumerator CheckCurrentBattleStageBasic()
	{
		_objectEscortInfoWindow.SendMessage( "SetBattleStartButton" );
		

		_currentEscortBattlePointBasic = EscortBattleInfoData.GetPointBasicByIndex( EscortBattleManager.GetProgressStage() );
		

		if( _currentEscortBattlePointBasic == null ) yield break;

		
		// Waits, then clears the black screen before any zone event runs.
		yield return new WaitForSeconds( 0.3f );


		BlackScene.instance.SetFadeOut( null, 0.3f );
		yield return new WaitForSeconds( 0.3f );
		
		


		int _scriptCode = 0;
		StoryDataBasic _storyBasic;


		switch( _currentEscortBattlePointBasic._zoneType )
		{


			case (int)EscortBattleZoneType.EBZT_START:
			case (int)EscortBattleZoneType.EBZT_SAFETY:		
			// 출발지점과 안전지대.	
				{
					if( _currentEscortBattlePointBasic._zoneType == (int)EscortBattleZoneType.EBZT_START ) _scriptCode = EscortBattleInfoData.GetEscortBattleInfoBaisc()._escortStartZoneScript;	
					else if( _currentEscortBattlePointBasic._zoneType == (int)EscortBattleZoneType.EBZT_SAFETY ) _scriptCode = EscortBattleInfoData.GetEscortBattleInfoBaisc()._escortSafetyZoneScript;
					
					
					// Runs in parallel with the talk. For start zones it exits at once, so only
					// safety zones get a reward here.
					StartCoroutine( "OnEventRewardMessageBox" );

					_storyBasic = StoryData.GetStoryDataBasicByCode( _scriptCode );
					
					// With talk lines, the fade-in callback opens the talk, and OnEndTalk runs
					// when the talk closes. The yield break skips the direct call below, so the
					// stage advances only once.
					if( _storyBasic != null )
					{
						_talkDataList = _storyBasic.GetStartTalkList();
						
						if( _talkDataList != null )
						{
							if( _talkDataList.Count > 0 )
							{
								BlackScene.instance.SetFadeIn( new BlackScene.FadeCompleteDelegate( OnCompleteFadeIn ) );
								yield break;
							}
						}
					}


					// Reached when there is no story or it has no talk lines. It advances the
					// stage at once.
					OnEndTalk();
				}
				break;
						
					

			case (int)EscortBattleZoneType.EBZT_BATTLE:
			// 전투지점.
				{
					// At battle points only the NPC is placed. The stage is not advanced here.
					_objectNpc.SendMessage( "SetColor", Color.white );
					SetNpcPositonByIndex( EscortBattleManager.GetProgressStage() );
				}
				break;


			case (int)EscortBattleZoneType.EBZT_END:
			// 최종지점.
				{	
					SetNpcPositonByIndex( EscortBattleManager.GetProgressStage() );
					



					// 이 지점에 들어와 있고 스테이지 카운트가 최종 카운트와 일치할 경우. ( StageBasic > Index ) == ( Data > StageCount )

					if( _currentEscortBattlePointBasic._index == EscortBattleManager.GetProgressStage() )
					{
						// Runs only when this end point's index equals the progress stage. The
						// stage is advanced right away, without waiting for the talk, and without
						// NpcMoveEvent.
						StartCoroutine( "OnEventRewardMessageBox" );


						// 최종지점 스크립트 번호 가져오기.
						_scriptCode = EscortBattleInfoData.GetEscortBattleInfoBaisc()._escortEndZoneScript;

					
						_storyBasic = StoryData.GetStoryDataBasicByCode( _scriptCode );
						
						if( _storyBasic != null )
						{
							_talkDataList = _storyBasic.GetStartTalkList();
							
							if( _talkDataList != null )
							{
								if( _talkDataList.Count > 0 )
								{
									BlackScene.instance.SetFadeIn( new BlackScene.FadeCompleteDelegate( OnCompleteFadeInTypeEnd ) );
								}
							}
						}
						
						
						
						
						// 스테이지 카운트 ( Data > StageCount )를 증가 시킨다.
						EscortBattleManager.SetProgressStage( EscortBattleManager.GetProgressStage() + 1 );
					}
				}
				break;



		}
	}

	

	private void OnCompleteFadeIn()
	{
		_objectLargeTalkWindow.SetActive( true );
		// Passing this object and "OnEndTalk" makes the talk window call back here when it closes.
		_objectLargeTalkWindow.SendMessage( "SetTalkValue", new LargeTalkValue( _talkDataList, gameObject, "OnEndTalk", true, false ) );
	}
	

	private void OnCompleteFadeInTypeEnd()
	{
		_objectLargeTalkWindow.SetActive( true );
		// No target or method is given, so closing the end-zone talk triggers nothing here.
		_objectLargeTalkWindow.SendMessage( "SetTalkValue", new LargeTalkValue( _talkDataList, null, string.Empty, true, false ) );
	}
	

	/// <summary>
	/// Start zones give nothing. Otherwise it waits 2 s; a safety zone first shows a notice and
	/// waits for it to close, then shows the reward.
	/// </summary>
	private IEnumerator OnEventRewardMessageBox()
	{
		float _msgAutoCloseTime = 1.5f;


		if( _currentEscortBattlePointBasic._zoneType == (int)EscortBattleZoneType.EBZT_START )
			yield break;


		yield return new WaitForSeconds( 2.0f );
		


		if( _currentEscortBattlePointBasic._zoneType == (int)EscortBattleZoneType.EBZT_SAFETY )
		{
			int _localTextIndex = 1335;

			string _text = LocalTextData.GetLocalText( _localTextIndex );




			_objectMessageBox.SetActive( true );
			_objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( _text, null, MsgBoxType.MSG_TIMECLOSE, _msgAutoCloseTime, new Color32( 182, 235, 0, 255 ), new Color32( 70, 198, 0, 255 ), string.Empty, string.Empty ) );
		}
		
		
		// 메시지 박스가 사라질 때까지 기다란다.
		while( _objectMessageBox.activeInHierarchy == true )
		{
			yield return null;
		}



		
		// Reward = gold value × createValue^constant × point multiplier. Example: 100 × 4^0.5 ×
		// 1.5 = 300.
		float _escortGoldValue = EscortBattleInfoData.Info._rewardEscortGoldValue;
		float _createValue = EscortBattleManager.GetCreateValue();
		float _escortGoldConstant = EscortBattleInfoData.Info._rewardEscortGoldConstant;
		float _value = Mathf.Pow( _createValue, _escortGoldConstant );
		float _escortRewardValue = _escortGoldValue * _value * _currentEscortBattlePointBasic._rewardMultiply;
		
		
		
		// Added to the manager's total before it is shown. The text uses the value truncated to
		// int, with "$" replaced by it.
		EscortBattleManager.AddRewardValue( _escortRewardValue );
		
		
		int _RewardLocalTextIndex = 1336;
		
		string _rewardText = LocalTextData.GetLocalText( _RewardLocalTextIndex );




		// 본국 보상.
		
		_rewardText = _rewardText.Replace( "$", ( ( int )_escortRewardValue ).ToString() );

		
		_objectMessageBox.SetActive( true );
		_objectMessageBox.SendMessage( "SetMessageBox", new MessageBoxData( _rewardText, null, MsgBoxType.MSG_TIMECLOSE, _msgAutoCloseTime, new Color32( 182, 235, 0, 255 ), new Color32( 70, 198, 0, 255 ), string.Empty, string.Empty ) );
	}


	/// <summary>
	/// The stage is incremented first, because NpcMoveEvent reads progress - 1 as the stage being
	/// left. Stopping first restarts a running move instead of running two at once.
	/// </summary>
	private void OnEndTalk()
	{
		EscortBattleManager.SetProgressStage( EscortBattleManager.GetProgressStage() + 1 );
		
		StopCoroutine( "NpcMoveEvent" );
		StartCoroutine( "NpcMoveEvent" );
	}








	private void UpdateCurrentScroll( int _scrollNew )
	{
	}
	
	
	private void UpdateItemList()
	{
		// Null slots are skipped.
		for( int _index = 0; _index < _maxGridItem; _index++ )
		{
			if( _itemList[_index] != null )
				_itemList[_index].SendMessage( "UpdateItem" );
		}
	}


	/// <summary>
	/// Only the upper bound is clamped: with 10 items, index 12 becomes 9. The panel target is
	/// index × spacing.
	/// </summary>
	private void FocusIndex( int _index )
	{
		if( _index >= _maxGridItem )
		{
			_index = _maxGridItem - 1;
		}


		float _targetPosition = ( _index * _mapItemObjectDistance );	
		_objectPanel.SendMessage( "SetMovePanel", _targetPosition );
	}
	
	
	/// <summary>
	/// Takes a one-based stage and clamps it to the item count. With 10 items, stage 11 uses item
	/// 9. The slot's item must exist.
	/// </summary>
	private void SetNpcPositonByIndex( int _index )
	{
		if( _index >= _maxGridItem )
		{	
			_index = _maxGridItem;
		}
	

		Transform _npcTransform = _objectNpc.transform;
		
		_npcTransform.parent = _itemList[_index - 1].transform;
		_npcTransform.localPosition = new Vector3( 0, _npcDistanceY, 0 );
	}
	


	private IEnumerator NpcMoveEvent()
	{
		yield return new WaitForSeconds( 0.5f );

		// Kept disabled until the move and both fades are done.
		_colliderBackground.enabled = false;







		// OnEndTalk has already advanced progress, so this is the stage being left.
		int _startStageIndex = EscortBattleManager.GetProgressStage() - 1;

		// Stage에 영웅을 설정한다.
		SetNpcPositonByIndex( _startStageIndex );




		// Npc 페이드 아웃 효과.
		// npc를 액티브한 상태로 가만히. 
		
		Color _outColor = new Color( 1, 1, 1, 0 );
		
		
		
		
		_objectNpc.SendMessage( "SetColor", Color.white );
		_objectNpc.SendMessage( "StartFadeEffect", new ColorFadeData( Color.white, 0, _outColor, _fadeSec ) );




				
		// 이펙트가 완료 될때까지 기다림.
		yield return new WaitForSeconds( _fadeSec );
	







		// 뒤 배경 movePanel 이동을 한다.

		float _currentTime = 0;
 		// Slides from (start - 1) × spacing to start × spacing. After progress moves from 3 to 4,
 		// that is 2 × spacing to 3 × spacing, which matches the earlier FocusIndex(2).
 		float _startXpotion = ( _startStageIndex - 1 ) * _mapItemObjectDistance;
		float _endXPosition = ( _startStageIndex ) * _mapItemObjectDistance;

		float _targetXPosition = 0;
		
	
	

		// 이동 애니메이션을 수행 한다.
 		while( true )
		{
			_currentTime += Time.deltaTime;
			
			
			if( _currentTime >= _moveSec )
			{
				// Snaps to the exact end once time runs out, so the last frame lands on the
				// target.
				_objectPanel.SendMessage( "SetMovePanel", _endXPosition );
				break;
			}

			else
			{
				// Ease-in from 0 to 1. Halfway through, 1 - cos(π/4) ≈ 0.29, so the motion starts
				// slow.
				float _temp = 1.0f - Mathf.Cos( ( _currentTime / _moveSec ) * Mathf.PI * 0.5f );
				_targetXPosition = _startXpotion - ( _startXpotion - _endXPosition ) * _temp;	
			}
			
				
			_objectPanel.SendMessage( "SetMovePanel", _targetXPosition );
			
			yield return null;
		}

		


		// The NPC moves to the new stage's item before it fades back in.
		SetNpcPositonByIndex( EscortBattleManager.GetProgressStage() );




		
		// 다시 페이드 인. 효과.
		
		_objectNpc.SendMessage( "StartFadeEffect", new ColorFadeData( Color.white, _fadeSec, _outColor, 0 ) );
		
		
		// 페이드 인 효과가 완료 될때까지 기다림.
		yield return new WaitForSeconds( _fadeSec );



		_colliderBackground.enabled = true;





		// Refreshes icons and marks so passed and current points reflect the new progress.
		UpdateItemList();

		_objectEscortInfoWindow.SendMessage( "SetBattleStartButton" );
	}
}
