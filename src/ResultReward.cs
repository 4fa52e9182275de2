/*
 * Drives the reward part of a battle result screen in two stages: a random-box stage, then a
 * reward-icon stage. SetResult stores the result data and queues every random-box reward; each
 * queued box is shown in a viewer, then opened by the player, by a timer or by OnClose, and the
 * opened goods are written back into the same reward entry. When the queue runs out, or holds no
 * boxes at all, progress is reported to the step manager object through SendMessage.
 * SetRewardIconList then fills the title, lays out one icon per reward with an optional caption
 * taken from a fixed label pool, and hands the result data to the bottom panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class ResultReward : MonoBehaviour 
{
	public GameObject _objectGameRsultStepManager;
	public GameObject _objectResultWindow;
	public GameObject _objectTitle;
	public GameObject _objectTitleBar;

	public UILabel _lableRewardTitle;
	public Transform _transformRewardIconParent;
	public GameObject _objectEmptyMent;
	public GameObject _objectEmptyIcon;
	public GameObject _objectPartyRaidProgress;
	public GameObject _objectArenaObserverText;
	public GameObject _objectResultEmpty;
	public GameObject _objectRewardItemBackground;
	public float _posYLabel = -52.0f;

	public UILabel[] _labelRewardIconList;

	public GameObject _objectRandomBoxUseButton;
	public GameObject _objectRandomBoxShowWindow;
	public GameObject _objectRandomBoxUseWindow;

	public float _autoUseSec = 5.0f;

	// 결과 Unit.
	public GameObject _objectUserExpertIcon;
	public GameObject _objectArenaTierIcon;
	public GameObject _objectDevilCastleScoreIcon;
	public GameObject _objectGuildExpIcon;
	public GameObject _objectGuildBattlePointIcon;
	public GameObject _objectWorldBossPointIcon;

	public GameObject _objectBottomResult;
	public GameObject _objectMessageBox;

	private ResultData _resultData;
	private GameObject _objectRandomBoxViewer;
	private List<GameRewardItem> _rewardList;
	private GameRewardItem _selectRandomItem;
	private List<GameRewardItem> _randomBoxRewardList = new List<GameRewardItem>();

	/// <summary>
	/// Prefab names indexed by element-type value; GetRewardIcon reads only indexes 1, 2, 5, 7 and
	/// 19, and entries left empty are never loaded.
	/// </summary>
	string[] _stringIconName = 
	{
		string.Empty,				// ET_NONE				= 0 ,
		"CharIcon",					// ET_CHAR					,
		"EquipIcon",				// ET_EQUIP					,
		string.Empty,				// ET_COOKIE				,
		string.Empty,				// ET_MANEUVER				,
		"ItemIcon",					// ET_RESOURCES				,
		string.Empty,				// ET_DUELPOINT				,
		"CurrencyIcon",				// ET_DUELSWORD				,
		string.Empty,				// ET_PKCOIN				,
		string.Empty,				// ET_GUILD_EXP				,
		string.Empty,				// ET_GUILD_POINT			,
		string.Empty,				// ET_ACTION_POINT			,
		string.Empty,				// ET_ARENAPOINT			,
		string.Empty,				// ET_ARENASWORD			,
		string.Empty,				// ET_EXP					,
		string.Empty,				// ET_GOLD					,
		string.Empty,				// ET_JEWELRY				,
		string.Empty,				// ET_NEWSTAR_DUELSWORD		,
		string.Empty,				// ET_ESCORTSTONE			,
		"SoulItemIcon",				// ET_SOUL_ITEM				,
		string.Empty,				// ET_END					,
	};

	/// <summary>
	/// Stops the auto-open timer so it cannot call RandomBoxUse after this object is gone.
	/// </summary>
	void OnDestroy()
	{
		StopAllCoroutines();
	}

	/// <summary>
	/// Entry point for a new result: hides the use button and every pooled caption label, so
	/// GetLabel starts with the whole pool free, then collects each random-box reward in list
	/// order.
	/// </summary>
	void SetResult( ResultData _result )
	{
		_objectRandomBoxUseButton.SetActive( false );
		for( int i = 0; i < _labelRewardIconList.Length; i++ )
		{
			_labelRewardIconList[i].gameObject.SetActive( false );
		}

		_resultData = _result;

		_rewardList = _resultData.GetRewardList();

		for( int i = 0; i < _rewardList.Count; i++ )
		{
			if( _rewardList[ i ]._eType == (int)ElementType.ET_RANDOM_BOX )
			{
				_randomBoxRewardList.Add( _rewardList[ i ] );
			}
		}

		// With no boxes the random-box stage is reported finished at once; otherwise the first
		// queued box is shown.
		if( 0 < _randomBoxRewardList.Count )
		{
			SetRandomBoxViewer();
		}
		else
		{
			_objectGameRsultStepManager.SendMessage( "SetGameResultStep", GameResultStepManagerState.GRSM_RANDOMBOX_USE_E );
		}
	}

	/// <summary>
	/// Shows the head of the queue and pops it. The viewer prefab is loaded and parented under the
	/// show window on the first call only; later calls reuse it.
	/// </summary>
	void SetRandomBoxViewer()
	{
		if( null == _objectRandomBoxViewer )
		{
			_objectRandomBoxViewer = Instantiate( Resources.Load( "Prefabs/ViewerGUI/RandomBoxViewer", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;

			Transform transformRandomBoxViewer = _objectRandomBoxViewer.transform;
			transformRandomBoxViewer.parent = _objectRandomBoxShowWindow.transform;
			transformRandomBoxViewer.localScale = new Vector3( 0.95f, 0.95f, 1 );
			transformRandomBoxViewer.localPosition = Vector3.zero;
		}

		// _selectRandomItem refers to the same object that sits in _rewardList, so changes made to
		// it later in CloseRandomBoxAndCreateViewer also show in the icon list.
		_selectRandomItem = null;
		_selectRandomItem = _randomBoxRewardList[ 0 ];
		if( null != _selectRandomItem )
		{
			RandomBoxBasic _newGoodsBasic = RandomBoxData.GetRandomBoxBasic( _selectRandomItem._code );
			// If the box has no table data, nothing is shown and no auto-open timer starts; the
			// item still leaves the queue, and the next box is shown or the box step ends.
			if( null != _newGoodsBasic )
			{
			    _objectRandomBoxShowWindow.SetActive(true);
			    // 뒤로가기 잠금.
			    BackButtonManager.OpenWindow(gameObject);
			    _objectRandomBoxViewer.SetActive(true);
			    _objectRandomBoxViewer.SendMessage("SetRandomBoxBasic", _newGoodsBasic);
			    _objectRandomBoxUseButton.SetActive(true);
			    // Started by name so the StopCoroutine call in RandomBoxUse, which also uses the
			    // name, can cancel it.
			    StartCoroutine("AutoRandomBoxUse");
			}
			// Removed before moving on, so the recursion through ShowNextRandomBoxOrEnd always
			// shrinks the queue and ends.
			_randomBoxRewardList.Remove(_selectRandomItem);
			if( null == _newGoodsBasic )
			{
				ShowNextRandomBoxOrEnd();
			}
		}
		else
		{
			// Only reached when the head entry is null: the rest of the queue is dropped and the
			// screen skips straight to the icon stage.
			_randomBoxRewardList.Clear();
			SetRewardIconList();
		}
	}

	// 랜덤 박스 오픈이 끝도 닫았다.
	void OnClose()
	{
		RandomBoxUse();
	}

	/// <summary>
	/// Opens the shown box on its own after _autoUseSec seconds, 5 by default, if the player has
	/// not pressed the button first.
	/// </summary>
	IEnumerator AutoRandomBoxUse()
	{
		yield return new WaitForSeconds( _autoUseSec );
		RandomBoxUse();
	}


	/// <summary>
	/// Shared by the button, the timer and OnClose. It cancels the pending timer first, so only one
	/// of these paths opens a given box.
	/// </summary>
	public void RandomBoxUse()
	{
		StopCoroutine( "AutoRandomBoxUse" );

		_objectRandomBoxUseButton.SetActive( false );

		// 상자 여는 이펙트.
		ItemInvenBasic _invenBasic = ItemInvenManager.GetItemInvenByCode( _selectRandomItem._code, 0 );
		if( null == _invenBasic )
		{
			_objectGameRsultStepManager.SendMessage( "SetGameResultStep", GameResultStepManagerState.GRSM_RANDOMBOX_USE_E );
			return;
		}

		_objectRandomBoxUseWindow.SetActive( true );
		// Passes this object first, so the use window has it as its result viewer before
		// UseRandomBoxItem starts with the inventory index.
		_objectRandomBoxUseWindow.SendMessage( "SetResultViewer", gameObject );
		_objectRandomBoxUseWindow.SendMessage( "UseRandomBoxItem", _invenBasic.GetIndex() );

		_objectRandomBoxViewer.SetActive( false );
		// Releases the back-button lock taken in SetRandomBoxViewer.
		BackButtonManager.CloseWindow( gameObject );
	}

	/// <summary>
	/// Called with the goods that came out of the box. It overwrites type, code and count on the
	/// shared entry, so a box entry with type ET_RANDOM_BOX becomes, for example, a gold entry with
	/// its count when the icons are laid out.
	/// </summary>
	void CloseRandomBoxAndCreateViewer( RandomGoodsBasic _goodsBasic )
	{
		_selectRandomItem._eType = _goodsBasic._type;
		_selectRandomItem._code = _goodsBasic._code;
		_selectRandomItem._count = _goodsBasic._count;

		ShowNextRandomBoxOrEnd();
	}

	/// <summary>
	/// Opens the next queued box, or ends the box step when none is left.
	/// </summary>
	void ShowNextRandomBoxOrEnd()
	{
		// Hides the show window only when no box is left, so consecutive boxes reuse the open
		// window.
		if( 0 < _randomBoxRewardList.Count )
		{
			SetRandomBoxViewer();
		}
		else
		{
			_objectRandomBoxShowWindow.SetActive( false );
			_objectGameRsultStepManager.SendMessage( "SetGameResultStep", GameResultStepManagerState.GRSM_RANDOMBOX_USE_E );
		}
	}

	/// <summary>
	/// Builds the reward title from the battle mode, checked in this order: campaign, devil castle,
	/// party raid, then a default text.
	/// </summary>
	void SetRewardTitle()
	{
		string _stringRewardTitle = string.Empty;
		if( BattlePlayManager.IsCampaignBattleModeAllSeason() == true )
		{
			string _stringDifficulty = string.Empty;
			CampaignModeBattleBasic _campaignBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			// Any chapter level other than SLV_NORMAL selects text 1192.
			if( UserCampaignManager.GetSelectChapterLevel( _campaignBasic._seasonType ) == StageLevelValue.SLV_NORMAL )
			{
				_stringDifficulty = LocalTextData.GetLocalText( 1191 );
			}
			else
			{
				_stringDifficulty = LocalTextData.GetLocalText( 1192 );
			}

			// Text 6893 is a template: "@" becomes the season name and "#" becomes text 21030.
			string _stringSeason = LocalTextData.GetLocalText( 6893 );
			_stringSeason = _stringSeason.Replace( "@", CampaignModeData.Data( _campaignBasic._seasonType ).GetSeasonLocalText() );
			_stringSeason = _stringSeason.Replace( "#", LocalTextData.GetLocalText( 21030 ) );
			// Placeholders are printed out of index order, giving "season difficulty chapter-stage
			// reward"; chapter 3 with stage number 5 prints "3-5" in the middle.
			_stringRewardTitle = string.Format( "{4} {0} {1}-{2} {3}", _stringDifficulty, _campaignBasic._chapterIndex, CampaignModeData.Data( _campaignBasic._seasonType ).GetChapterStageNumberByNumber(_campaignBasic._index ), LocalTextData.GetLocalText( 1400 ), _stringSeason );
		}
		else if( BattlePlayManager.IsDevilCastleMode() == true)
		{
			DevilCastleModeBasic _devilCastleModeBasic = BattlePlayManager.GetDevilCastleModeBasic();
			_stringRewardTitle = string.Format( "{0} {1} {2}", LocalTextData.GetLocalText( 3124 ), _devilCastleModeBasic._stageName, LocalTextData.GetLocalText( 1400 ) );
		}
		else if( BattlePlayManager.IsPartyRaidMode() == true )
		{
			_stringRewardTitle = LocalTextData.GetLocalText( 6566 );
		}
		else
		{
			_stringRewardTitle = LocalTextData.GetLocalText( 1400 );
		}
		
		_lableRewardTitle.text = _stringRewardTitle;
	}

	/// <summary>
	/// Fills the title and top icons first, then shows the bottom panel with the same result data,
	/// and only after that reports the icon stage to the step manager.
	/// </summary>
	void SetRewardIconList()
	{
		SetRewardTitle();
		SetTopRewardIconList();

        _objectBottomResult.SetActive(true);
        _objectBottomResult.SendMessage("SetResult", _resultData);
		_objectGameRsultStepManager.SendMessage( "SetGameResultStep", GameResultStepManagerState.GRSM_RESULT_ICON_E );
	}

	/// <summary>
	/// Turns off any random-box UI that is still showing, sets the mode title, then either shows an
	/// empty-reward message chosen by mode or lays out the icons.
	/// </summary>
	void SetTopRewardIconList()
	{
		_objectRandomBoxUseButton.SetActive(false);
		_objectRandomBoxShowWindow.SetActive(false);

        SetResultTitle();
		_objectRewardItemBackground.SetActive( true );
		// With no rewards, exactly one mode branch runs and the method returns before any layout.
		// Party raid shows only the progress object, with no empty icon or text.
		if(_rewardList.Count == 0)
		{
			_objectResultEmpty.SetActive( true );

			if(BattlePlayManager.IsTerritorialExpansion())
			{
				SetTerritorialFailResult();
			}
			else if(BattlePlayManager.IsGuildWar())
			{
				_objectEmptyIcon.SetActive( true );
				_objectEmptyMent.SetActive( true );
				_objectEmptyMent.SendMessage( "SetText", LocalTextData.GetLocalText( 3067 ) );
			}
			else if(BattlePlayManager.IsPartyRaidMode() == true )
            {
                _objectPartyRaidProgress.SetActive(true);
            }
			//아레나 옵저버 모드
			else if( BattlePlayManager.IsArenaTournamentObserverMode())
			{
				SetArenaObserverText();
			}
			else
			{
				_objectEmptyIcon.SetActive( true );
				_objectEmptyMent.SetActive( true );
				_objectEmptyMent.SendMessage( "SetText", LocalTextData.GetLocalText( 1403 ) );
			}

			return;
		}

		// The parent is moved left by half the row width so the row is centred. For 3 rewards it
		// sits at -110 and the icons at 0, 110 and 220, giving -110, 0 and 110; one reward lands
		// at 0.
		float addX = 0.0f;
		Vector3 startPos = Vector3.zero;
		addX = -55.0f;
		startPos.x = Mathf.Max( 0, _rewardList.Count-1 ) * addX;
		_transformRewardIconParent.localPosition = startPos;

		addX = 110.0f;
		for(int i=0; i<_rewardList.Count; i++)
		{
			// For the ET_EX_ types this reparents a scene object that already exists instead of
			// creating a new icon.
			GameObject _objectIcon = GetRewardIcon(_rewardList[i]._eType);
			Transform _transformIcon = _objectIcon.transform;
			_transformIcon.parent = _transformRewardIconParent;
			_transformIcon.localScale = Vector3.one;
			_transformIcon.localPosition = new Vector3(addX * i, 0.0f, 0.0f);
			_objectIcon.SetActive(true);

			// Input is turned off on every icon except the types listed here, which keep their
			// collider.
			if( _rewardList[i]._eType != (int)ElementType.ET_MONSTER_HORN &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_ARENA_TIER &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_DUEL_TIER &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_DEVIL_CASTLE_SCORE &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_GUILD_EXP &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_GUILD_BATTLE_POINT &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_WORLD_BOSS_POINT &&
				_rewardList[i]._eType != (int)ElementType.ET_EX_NEW_STAR_DUEL_TIER )
			{
				// 소이 연출 & 콜라이더.
				_objectIcon.SendMessage( "OnColliderEnabled", false );
			}

			// In repeat battles each shown reward is also added to the repeat totals, in display
			// order.
			if( BattleRepeatManager.IsBattleRepeat() == true )
			{
				BattleRepeatManager.AddRepeatResult( _rewardList[i] );
			}

			SetRewardIconItem( _objectIcon, _rewardList[i] );
		}
	}

	/// <summary>
	/// Party raid, both world boss modes and the arena observer mode each get their own title
	/// message; every other mode passes the whole result data to SetTitle.
	/// </summary>
	void SetResultTitle()
	{
		_objectTitle.SetActive( true );

		switch(BattlePlayManager.GetBattleModeType())
		{
		case (int)BattleModeType.BATTLE_MODE_PARTY_RAID:
			_objectTitle.SendMessage( "SetPartyRaidResult" );
			break;
		case (int)BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
		case (int)BattleModeType.BATTLE_MODE_WORLD_BOSS:
			_objectTitle.SendMessage( "SetWorldBossResult" );
			break;
		case (int)BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_OBSERVER:
			_objectTitle.SendMessage( "SetArenaObserverResult" );
			break;
		default:
			_objectTitle.SendMessage( "SetTitle", _resultData );
			break;
		}
	}

	void SetTerritorialFailResult()
	{
		_objectEmptyIcon.SetActive( true );
		_objectEmptyMent.SetActive( true );
		_objectEmptyMent.SendMessage( "SetText", LocalTextData.GetLocalText( 276 ) );
	}

	
	/// <summary>
	/// Hides the title bar and shows who won an observed arena match. The detach type is checked
	/// first: 3 shows text 725, 1 picks the red user and 2 the blue user, and any other value falls
	/// back to the battle's win team.
	/// </summary>
	void SetArenaObserverText()
	{
		_objectTitleBar.SetActive( false );
		_objectArenaObserverText.SetActive( true );
		string _stringWinUserID = string.Empty;
		
		if(ArenaObserverManager.DetachInfoType == 3)
		{
			_objectArenaObserverText.SendMessage( "SetText", LocalTextData.GetLocalText( 725 ) );	//본 대전은 규칙위반, 시스템 오류로 승패를 가릴 수 없습니다.
		}
		else if(ArenaObserverManager.DetachInfoType == 1)
		{
			_stringWinUserID = ArenaObserverManager.RedUserInfo.UserID;
		}
		else if(ArenaObserverManager.DetachInfoType == 2)
		{
			_stringWinUserID = ArenaObserverManager.BlueUserInfo.UserID;
		}
        else
		{
			ResultType _winTeam = BattlePlayManager.GetWinTeam();
			if( _winTeam == ResultType.RESULT_BLUE_WIN )
			{
				_stringWinUserID = ArenaObserverManager.BlueUserInfo.UserID;
			}
			else if(_winTeam == ResultType.RESULT_RED_WIN)
			{
				_stringWinUserID = ArenaObserverManager.RedUserInfo.UserID;
            }
			else if(_winTeam == ResultType.RESULT_GAME_END)
			{
				// If the win team is none of the three cases checked here, no text is set on this
				// path.
				_objectArenaObserverText.SendMessage( "SetText", LocalTextData.GetLocalText( 812 ) );	//판정불가
			}
		}

		// An ID chosen on any path above replaces "@" in text 727; nothing is sent when the ID is
		// empty.
		if( false == string.IsNullOrEmpty( _stringWinUserID ) )
		{
			_objectArenaObserverText.SendMessage( "SetText", LocalTextData.GetLocalText(727).Replace("@", _stringWinUserID) );	//@[00ff00] 님이 승리하였습니다 [-]
		}
	}

	/// <summary>
	/// Returns the icon object for a reward type. The int is cut to its low byte before the switch,
	/// so 257 is handled like 1. Character and costume share one prefab, as do resource and random
	/// box, and the currency-style types share another. Types not listed return null.
	/// </summary>
	GameObject GetRewardIcon( int _type )
	{
		switch( (ElementType)(byte)_type )
		{
		case ElementType.ET_CHAR:
        case ElementType.ET_COSTUME:
			return Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ 1 ], typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		case ElementType.ET_EQUIP:
			return Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ 2 ], typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		case ElementType.ET_RESOURCES:
		case ElementType.ET_RANDOM_BOX:
			return Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ 5 ], typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_MONSTER_HORN:
		case ElementType.ET_NEWSTAR_DUELSWORD:
			return Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ 7 ], typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		case ElementType.ET_EXP:
			return _objectUserExpertIcon;
		case ElementType.ET_EX_ARENA_TIER:
			return _objectArenaTierIcon;
		case ElementType.ET_EX_DUEL_TIER:
		case ElementType.ET_EX_NEW_STAR_DUEL_TIER:
			return Instantiate( Resources.Load( "Prefabs/Icon/DuelTierIcon", typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		case ElementType.ET_EX_DEVIL_CASTLE_SCORE:
			return _objectDevilCastleScoreIcon;
		case ElementType.ET_EX_GUILD_EXP:
			return _objectGuildExpIcon;
		case ElementType.ET_EX_GUILD_BATTLE_POINT:
			return _objectGuildBattlePointIcon;
		case ElementType.ET_EX_WORLD_BOSS_POINT:
			return _objectWorldBossPointIcon;
		case ElementType.ET_SOUL_ITEM:
			return Instantiate( Resources.Load( "Prefabs/Icon/" + _stringIconName[ 19 ], typeof( GameObject ) ) as GameObject, Vector3.zero, Quaternion.identity ) as GameObject;
		}

		return null;
	}

	/// <summary>
	/// Fills the icon for one reward, using the same byte cast as GetRewardIcon. Most branches also
	/// attach a caption from the label pool when the reward has a title.
	/// </summary>
	void SetRewardIconItem( GameObject _objectIcon, GameRewardItem _basic )
	{
		switch( (ElementType)(byte)_basic._eType )
		{
		case ElementType.ET_CHAR:
			{
				CharBasic _charBasic = CharInfoData.GetCharBasicByCode( _basic._code );
				if( null != _charBasic )
				{
					_objectIcon.SendMessage( "SetCharPath", _charBasic.GetCharDesignBasic( 0 )._uiIconImageName );
					_objectIcon.SendMessage( "SetStar", _charBasic );
					_objectIcon.SendMessage( "SetCharType", _charBasic._type );
					// The reward count is used as the character level, at least 1: a count of 0
					// shows level 1, capped by the character's max level.
					_objectIcon.SendMessage( "SetLevelByData", new IconLevelData( Mathf.Max( 1, _basic._count ), _charBasic._growthInfo._maxLevel ) );
					if( false == string.IsNullOrEmpty( _basic._title ) )
					{
						// Captions come from the pool, not from new objects; a label taken here
						// stays active and parented to the icon, so GetLabel will not hand it out
						// again for this result.
						UILabel _label = GetLabel();
						Transform _transformText = _label.transform;
						_label.gameObject.SetActive( true );
						_transformText.parent = _objectIcon.transform;
						_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
						_label.text = _basic._title;
					}
				}
			}
			break;
		case ElementType.ET_EQUIP:
			{
				EquipmentBasic _equipmentBasic = EquipmentInfoData.GetEquipmentByCode( _basic._code );
				// Unlike the character and resource cases, the equipment caption is added even
				// when no equipment data is found for the code.
				if( null != _equipmentBasic )
				{
					_objectIcon.SendMessage( "SetEquipmentBasic", _equipmentBasic );
					_objectIcon.SendMessage( "SetEquipmentGrade" );
				}
				if( false == string.IsNullOrEmpty( _basic._title ) )
				{
					UILabel _label = GetLabel();
					Transform _transformText = _label.transform;
					_label.gameObject.SetActive( true );
					_transformText.parent = _objectIcon.transform;
					_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
					_label.text = _basic._title;
				}
			}
			break;
		case ElementType.ET_RESOURCES:
			{
				ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode( _basic._code );
				if( null != _resourcesBasic )
				{
					_objectIcon.SendMessage( "SetResourcesInvenBasic", _resourcesBasic );
					_objectIcon.SendMessage( "SetItemCount", _basic._count );
					if( false == string.IsNullOrEmpty( _basic._title ) )
					{
						UILabel _label = GetLabel();
						Transform _transformText = _label.transform;
						_label.gameObject.SetActive( true );
						_transformText.parent = _objectIcon.transform;
						_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
						_label.text = _basic._title;
					}
				}
			}
			break;
		case ElementType.ET_RANDOM_BOX:
			{
				RandomBoxBasic _randomBoxBasic = RandomBoxData.GetRandomBoxBasic( _basic._code );
				if( null != _randomBoxBasic )
				{
					_objectIcon.SendMessage( "SetRandomBoxBasic", _randomBoxBasic );
					if( false == string.IsNullOrEmpty( _basic._title ) )
					{
						UILabel _label = GetLabel();
						Transform _transformText = _label.transform;
						_label.gameObject.SetActive( true );
						_transformText.parent = _objectIcon.transform;
						_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
						_label.text = _basic._title;
					}
				}
			}
			break;
		case ElementType.ET_COSTUME:
			{
                // Costumes reuse the character icon but turn off star, type and level, and they
                // never get a caption.
                CostumeBasic _basicData = CostumeData.GetCostumeBasicByCostumeCode(_basic._code);
				if(null != _basicData)
				{
					_objectIcon.SetActive( true );
					_objectIcon.SendMessage( "SetCharPath", _basicData.GetCharDesignBasic()._uiIconImageName );
					_objectIcon.SendMessage( "DisableStar" );
					_objectIcon.SendMessage( "DisableCharTypeIcon" );
					_objectIcon.SendMessage( "DisableLevel" );
				}
                break;
			}
		case ElementType.ET_DUELSWORD:
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_ENERGY:
		case ElementType.ET_MOVEMENT:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
		case ElementType.ET_ARENASWORD:
		case ElementType.ET_MONSTER_HORN:
		case ElementType.ET_NEWSTAR_DUELSWORD:
			// Every currency-like type takes the same path; the icon picks its look from the type
			// and count passed in the data object.
			_objectIcon.SendMessage( "SetCurrencyIcon", new CurrencyIconData( _basic._eType, _basic._count ) );
			_objectIcon.SendMessage( "SetItemCount", _basic._count );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EXP:
			_objectIcon.SendMessage( "SetAddExpert", _basic._count );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_ARENA_TIER:
			_objectIcon.SetActive( true );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_DUEL_TIER:
			_objectIcon.SetActive( true );
			_objectIcon.SendMessage( "SetDuelResultIcon", DuelModeManager.GetCurrentDuelTierBasic() );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_DEVIL_CASTLE_SCORE:
			_objectIcon.SetActive( true );
			// The score comes from the current devil castle stage, not from the reward entry; the
			// duel tier cases likewise read the current tier from their managers.
			_objectIcon.SendMessage( "SetIcon", DevilCastleManager.CurrentStageScore );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_GUILD_EXP:
			_objectIcon.SetActive( true );
			_objectIcon.SendMessage( "SetText", _basic._count.ToString()  );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_GUILD_BATTLE_POINT:
			_objectIcon.SetActive( true );
			_objectIcon.SendMessage( "SetText", _basic._count.ToString()  );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_WORLD_BOSS_POINT:
			_objectIcon.SetActive( true );
			_objectIcon.SendMessage( "SetIcon" );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_EX_NEW_STAR_DUEL_TIER:
			_objectIcon.SetActive( true );
			_objectIcon.SendMessage( "SetNewStarDuelResultIcon", NewStarDuelManager.GetCurrentDuelTierBasic() );
			if( false == string.IsNullOrEmpty( _basic._title ) )
			{
				UILabel _label = GetLabel();
				Transform _transformText = _label.transform;
				_label.gameObject.SetActive( true );
				_transformText.parent = _objectIcon.transform;
				_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
				_label.text = _basic._title;
			}
			break;
		case ElementType.ET_SOUL_ITEM:
			{
				// A soul item gets a caption whenever its data is found, even when its title is
				// empty.
				SoulItemExtendsData _soulItemExtendsData = new SoulItemExtendsData( _basic._code );
				if( null != _soulItemExtendsData.GetBasic() )
				{
					_objectIcon.SetActive( true );
					_objectIcon.SendMessage( "SetSoulItemExtendsData", _soulItemExtendsData );
					_objectIcon.SendMessage( "SetBackGoundSacle", Vector3.one );

					UILabel _label = GetLabel();
					Transform _transformText = _label.transform;
					_label.gameObject.SetActive( true );
					_transformText.parent = _objectIcon.transform;
					_transformText.localPosition = new Vector3( 0.0f, _posYLabel, 0.0f );
					_label.text = _basic._title;
				}
			}
			break;
		}
	}

	/// <summary>
	/// Shows the message box object and passes it the data; nothing in this class calls it.
	/// </summary>
	void SetMessageBox( MessageBoxData _data )
	{
		_objectMessageBox.SetActive( true );
		_objectMessageBox.SendMessage( "SetMessageBox", _data );
	}

	/// <summary>
	/// Returns the first inactive label in array order, or null when every label is already in use.
	/// </summary>
	UILabel GetLabel()
	{
		for( int i = 0; i < _labelRewardIconList.Length; i++ )
		{
			if( false == _labelRewardIconList[i].gameObject.activeSelf )
			{
				return _labelRewardIconList[i];
			}
		}

		return null;
	}
}
