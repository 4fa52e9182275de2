/*
 * Runs the tooltips and side widgets of the battle-ready screen, choosing which hint, state tip or
 * mode widget shows for the current battle mode. SetBattleReadyStart picks the opening content by
 * mode, some of it after a half-second coroutine delay, and then sets the state to BRS_MAIN.
 * Selecting a character, an inventory slot, an arena or friend entry, or an auto-deck option opens
 * the skill or auto-deck tooltip, hides the mode widgets through DisableModeBaseTooltipList and
 * adjusts the main widget and the arena panel. The close handlers undo this by replaying the
 * stored state through ChangeStateByHelp, and _selectAutoTipType decides which widget comes back
 * after the auto-deck tip. Child objects are driven by SendMessage with method names the compiler
 * does not check, so renaming a receiver needs the strings here changed too.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleReadyExtendModeToolTip : MonoBehaviour {

	//public
	public GameObject _objectBattleReadyTip;
	public GameObject _objectBattleReadyTipFocus;
	public GameObject _objectSkillTooltip;
	public GameObject _objectBattleReadyStateTip;
	public GameObject _objectAutoDeckBatchTip;
	public GameObject _objectWidgetMain;
	public GameObject _objectGuildwarBattleReadyWidget;
	public GameObject _objectTerritoryBattleRewardInfo;
	public GameObject _objectGameWidgetArena;

	// private
	bool _isBattleReadyTipActive;
	/// <summary>
	/// Current screen state. ChangeStateByHelp stores it, the close handlers replay it, and
	/// OnCloseProcess reads it to choose between the BRS_MAIN widgets and the others.
	/// </summary>
	BattleReadyState _battleReadyState;
	/// <summary>
	/// Last option chosen in OnSelectAutoDeckBatch, kept so that OnCloseAutoDeckBatchTip can choose
	/// which widget to restore.
	/// </summary>
	AutoDeckBatchTipType _selectAutoTipType;

	/// <summary>
	/// The hint flag is cleared first, so only a later ShowTip with a non-zero code marks a hint as
	/// shown. The first matching mode wins, so a territory battle never reaches the guild war
	/// branch.
	/// </summary>
	void SetBattleReadyStart() {
		_isBattleReadyTipActive = false;

		if( BattlePlayManager.IsTerritorialExpansion() )
		{
			OnActiveTerritoryBattleRewardInfo();
		}
		else if( BattlePlayManager.IsEscortMode() )
		{
			// Code 0 and an empty focus only hide the hint and its focus marker.
			ShowTip( 0, string.Empty );
		}
		else if( BattlePlayManager.IsGuildWar() ) 
		{
			OnActiveGuildwarBattleReadyWidget();
		}
		else if( BattlePlayManager.IsCampaignBattleModeAllSeason() ) 
		{
			// The coroutine is started by name with a 0.5 second wait and reads the mode data only
			// after the wait. The special and devil castle branches below work the same way.
			StartCoroutine( "CampaignModeShowTipDelay", 0.5f );
		} 
		else if( BattlePlayManager.IsSpecialTotalMode() )
		{
			StartCoroutine( "SpecialModeShowTipDelay", 0.5f );
		}
		else if( BattlePlayManager.IsDevilCastleMode() )
		{
			StartCoroutine( "DevilCastleModeShowTipDelay", 0.5f );
		}
		else if( BattlePlayManager.IsDuelBattleSettingMode() || 
			    BattlePlayManager.IsDuelBattleMainMode() ||
				BattlePlayManager.IsGuildDeckSetting() ||
				BattlePlayManager.IsNewStarDuelSettingMode() ||
				BattlePlayManager.IsNewStarDuelMainMode()  )
		{
			// 듀얼때 토글 끈것 그대로 가져가는 버그 간단하게 수
			OnCloseAllTooltip();
		}

		// This runs right after the branches, before any delayed tip appears, so the state is
		// already BRS_MAIN when the coroutine shows it.
		_battleReadyState = BattleReadyState.BRS_MAIN;
	}

	/// <summary>
	/// If no campaign data comes back after the wait, nothing is shown. The two coroutines below
	/// take the same steps with their own mode data.
	/// </summary>
	IEnumerator CampaignModeShowTipDelay(float _seconds) {  
		yield return new WaitForSeconds(_seconds);

		CampaignModeBattleBasic _campaignBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
		if(_campaignBattleBasic != null) {
			ShowTip( _campaignBattleBasic._battleReadyTip, _campaignBattleBasic._battleReadyFocus );
		}
	}

	IEnumerator SpecialModeShowTipDelay(float _seconds) {  
		yield return new WaitForSeconds(_seconds);
		
		SpecialModeBattleBasic _specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
		if(_specialModeBattleBasic != null) {
			ShowTip( _specialModeBattleBasic._battleReadyTip, _specialModeBattleBasic._battleReadyFocus );
		}
	}
	
	IEnumerator DevilCastleModeShowTipDelay(float _seconds) {  
		yield return new WaitForSeconds(_seconds);
		
		DevilCastleModeBasic _devilCastleModeBasic = BattlePlayManager.GetDevilCastleModeBasic();
		if(_devilCastleModeBasic != null) {
			ShowTip( _devilCastleModeBasic._battleReadyTip, _devilCastleModeBasic._battleReadyFocus );
		}
	}

	/// <summary>
	/// Both parts are hidden first and shown again only when given: code 0 leaves the hint hidden,
	/// and a null or empty focus leaves the marker hidden. A zero code does not clear
	/// _isBattleReadyTipActive.
	/// </summary>
	void ShowTip(int _tipCode, string _tipFocusPosition) {

		_objectBattleReadyTip.SetActive(false);
		if (_tipCode != 0) {
			_isBattleReadyTipActive = true;
			_objectBattleReadyTip.SetActive(true);
			_objectBattleReadyTip.SendMessage("SetText", LocalTextData.GetLocalText(_tipCode));
			_objectBattleReadyTip.SendMessage("Sort");
		}
		
		_objectBattleReadyTipFocus.SetActive(false);
		if (string.IsNullOrEmpty(_tipFocusPosition) == false ) {
			
			_objectBattleReadyTipFocus.SetActive(true);
			// The focus string is turned into a vector by GameUtil.GetStringByVector and used as a
			// local position.
			_objectBattleReadyTipFocus.transform.localPosition = GameUtil.GetStringByVector(_tipFocusPosition);
		}
	}
	
	/// <summary>
	/// The state is stored before the early return, so the setting modes still keep it for the
	/// close handlers. There are three paths: arena, main and save-deck-select bring back the mode
	/// widget; battle start hides all mode widgets; any other state shows the state tip.
	/// </summary>
	void ChangeStateByHelp(BattleReadyState _state) {
		_battleReadyState = _state;

		if( BattlePlayManager.IsDuelBattleSettingMode() || BattlePlayManager.IsGuildDeckSetting() || BattlePlayManager.IsNewStarDuelSettingMode())
			return;

		// 자동 덱 설정 창, 게임시작 창이 들어올 시 아랫쪽 tooltip을 끔
		if( BattlePlayManager.IsArena() || 
			_battleReadyState == BattleReadyState.BRS_MAIN ||
			_battleReadyState == BattleReadyState.BRS_SAVE_DECK_SELECT ) {
			_objectBattleReadyStateTip.SetActive(false);
			if(_isBattleReadyTipActive == true) {
				// The hint returns only while neither the auto-deck tip nor the skill tooltip is
				// open. Because the branches are chained, a set hint flag keeps the guild war and
				// territory branches from running.
				if(_objectAutoDeckBatchTip.activeSelf == false && _objectSkillTooltip.activeSelf == false) _objectBattleReadyTip.SetActive(true);
			} else if( BattlePlayManager.IsGuildWar() ) {	
				// Set 툴팁이 꺼진 상태일 때만 다시 켜준다.
				if(_objectAutoDeckBatchTip.activeSelf == false && _objectSkillTooltip.activeSelf == false) _objectGuildwarBattleReadyWidget.SetActive(true);
			} else if( BattlePlayManager.IsTerritorialExpansion() ) {
				// Set 툴팁이 꺼진 상태일 때만 다시 켜준다.
				if(_objectAutoDeckBatchTip.activeSelf == false && _objectSkillTooltip.activeSelf == false) _objectTerritoryBattleRewardInfo.SetActive(true);
			} 
			else if( BattlePlayManager.IsWorldBossOrTraing() == true ) {
				// Sent only when the main widget is assigned and active in the hierarchy. The
				// party raid branch below does the same.
				if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) _objectWidgetMain.SendMessage("EnableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			}
			else if( BattlePlayManager.IsPartyRaidMode() == true ) {
				if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) _objectWidgetMain.SendMessage("EnableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			}
		}
		else if( _battleReadyState == BattleReadyState.BRS_BATTLE_START ) {
			DisableModeBaseTooltipList();
		} else {
			// Hint, guild war and territory widgets are hidden before the state tip takes their
			// place.
			_objectBattleReadyTip.SetActive(false);
			_objectGuildwarBattleReadyWidget.SetActive(false);
			_objectTerritoryBattleRewardInfo.SetActive(false);

			_objectBattleReadyStateTip.SetActive(true);
			// The state is passed on to the state tip's own ChangeStateByHelp handler.
			_objectBattleReadyStateTip.SendMessage("ChangeStateByHelp", _battleReadyState);

			// 월드 보스 예외
			if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
				// World boss shows the title and hides the main rank, while party raid shows the
				// title and hides the damage rank.
				if(BattlePlayManager.IsWorldBossOrTraing() ) {
					_objectWidgetMain.SendMessage("EnableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
					_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_MAINRANK));
				} 
				else if( BattlePlayManager.IsPartyRaidMode() == true ) {
					_objectWidgetMain.SendMessage("EnableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
					_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_DAMAGERANK));
				}
			}
		}
	}

	/// <summary>
	/// Uses the same setting-mode skip as ChangeStateByHelp, and forwards only while the state tip
	/// is active in the hierarchy.
	/// </summary>
	void ChangeCostHelp() {
		if( BattlePlayManager.IsDuelBattleSettingMode() || BattlePlayManager.IsGuildDeckSetting() || BattlePlayManager.IsNewStarDuelSettingMode())
			return;

		if( _objectBattleReadyStateTip.activeInHierarchy ) {
			_objectBattleReadyStateTip.SendMessage("ChangeCostHelp");
		}
	}

	/// <summary>
	/// A dragged character comes first. Otherwise the grid index picks from the team list, and an
	/// index outside the list gives null; for example, index 5 in a list of 5 returns null.
	/// </summary>
	BattleCharData GetBattleCharData( GameGridTouchData _touchData ) {
		if(_touchData.GetBattleDragCharData() != null) return _touchData.GetBattleDragCharData();

		List<BattleCharData> _baatleCharDataList = BattlePlayManager.GetTeamBattleCharList( _touchData.GetTeam() );
		if(_baatleCharDataList == null) return null;
		
		if( _touchData.GetGridIndex() < 0 || _touchData.GetGridIndex() >= _baatleCharDataList.Count ) {
			return null;
		}
		return _baatleCharDataList[_touchData.GetGridIndex()];
	}

	/// <summary>
	/// Taps on TT_NONE are dropped, and characters without char or skill data open no tooltip.
	/// </summary>
	void OnSelectCharacter( GameGridTouchData _touchData ) {
		if( IsSelectBlock( _touchData ) )
			return;

		BattleCharData _baatleCharData = GetBattleCharData( _touchData );
		if(_baatleCharData == null) return;

		if(_baatleCharData.GetChar() == null || _baatleCharData.GetSkill() == null)
			return;

		// 실시간 보스 예외
		if( BattlePlayManager.IsWorldBossOrTraing() == true && 
			_baatleCharData.GetTeam() == BattlePlayManager.GetEnemyTeam() ) {
			SetWorldBossCharDataTooltip( _baatleCharData );
		}
		else
		{
			SetCharDataTooltip( _baatleCharData );
		}
	}

	/// <summary>
	/// Touch block is false here, while the inventory and friend handlers send true.
	/// </summary>
	void SetCharDataTooltip( BattleCharData _battleCharData ) {
		_objectSkillTooltip.SetActive(true);
		_objectSkillTooltip.SendMessage("SetGlobalTouchBlock", false);
		_objectSkillTooltip.SendMessage("SetBattleCharData", _battleCharData);
		_objectSkillTooltip.SendMessage("SetShow", 0.0f);
		
		DisableModeBaseTooltipList();
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
			
			// 월드 보스 예외
			if(BattlePlayManager.IsWorldBossOrTraing() == true) {
				_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			} else {
				_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			}
		}
		
		// Hides the arena sequence panel; OnCloseProcess turns it back on.
		SetGameWidgetArena( false );
	}

	/// <summary>
	/// Works like SetCharDataTooltip but sends world boss data and leaves the arena panel alone.
	/// </summary>
	void SetWorldBossCharDataTooltip( BattleCharData _battleCharData ) {
		_objectSkillTooltip.SetActive(true);
		_objectSkillTooltip.SendMessage("SetGlobalTouchBlock", false);
		_objectSkillTooltip.SendMessage("SetWorldBossBattleCharData", _battleCharData);
		_objectSkillTooltip.SendMessage("SetShow", 0.0f);
		
		DisableModeBaseTooltipList();
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
			_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
		}
	}

	void OnInvenSelectCharacter( uint _invenIndex ) {
		
		CharInvenBasic _charInvenBasic = CharInvenManager.GetCharInvenByIndex( _invenIndex );
		if(_charInvenBasic == null) return;
		
		if(_charInvenBasic.GetCharBasic() == null)
			return;
		
		// The inventory entry is turned into battle data with team TT_NONE, so it belongs to no
		// side.
		BattleCharData _baatleCharData = new BattleCharData( GameUtil.ConvertSimpleByCharInven( _charInvenBasic, TeamType.TT_NONE ) );
		
		_objectSkillTooltip.SetActive(true);
		_objectSkillTooltip.SendMessage("SetGlobalTouchBlock", true);
		_objectSkillTooltip.SendMessage("SetBattleCharData", _baatleCharData);
		_objectSkillTooltip.SendMessage("SetShow", 0.0f);
		
		DisableModeBaseTooltipList();
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
			
			// 월드 보스 예외
			if(BattlePlayManager.IsWorldBossOrTraing() == true) {
				_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			} else {
				_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			}
		}
		
		SetGameWidgetArena( false );
	}

	/// <summary>
	/// Builds battle data straight from the given simple data, with no null checks.
	/// </summary>
	void OnArenaCharSelectShowInfo( SimpleBattleData _simpleBattleData ) {

		BattleCharData _baatleCharData = new BattleCharData(_simpleBattleData);
		
		_objectSkillTooltip.SetActive(true);
		_objectSkillTooltip.SendMessage("SetGlobalTouchBlock", false);
		_objectSkillTooltip.SendMessage("SetBattleCharData", _baatleCharData);
		_objectSkillTooltip.SendMessage("SetShow", 0.0f);
		
		DisableModeBaseTooltipList();
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
		}
		
		SetGameWidgetArena( false );
	}

	void OnFriendSelectCharacter( FriendCharItemData _friendCharItemData ) {
		
		CharBasic _charBasic;
		SimpleBattleData _simpleBattleData = _friendCharItemData.GetLeaderChar ();
		_charBasic = _simpleBattleData.GetCharBasic();
		
		if (_charBasic == null) {
			return;
		}
		
		_objectSkillTooltip.SetActive (true);
		// Touch block is set before the skill lookup, so it stays set even when the method returns
		// early.
		_objectSkillTooltip.SendMessage ("SetGlobalTouchBlock", true);		// 사용방법에 다른 실수로 진입시 실시간스탯 조회 팅김 방지용 처리
		
		// The skill code depends on the leader character's skill level. SetFriendCharItemData and
		// SetShow are sent only when that code resolves to a SkillBasic.
		SkillBasic _skillBasic = SkillInfoData.GetSkillBasicByCode (_charBasic.GetSkillCode (_friendCharItemData.GetLeaderChar ()._skillLevel));
		if (_skillBasic == null)
		{
			return;
		}
		_objectSkillTooltip.SendMessage ("SetFriendCharItemData", _friendCharItemData);
		_objectSkillTooltip.SendMessage ("SetShow", 0.0f);
		
		DisableModeBaseTooltipList ();
		
		if (_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage ("CheckAbleMainTitle");
		}
	}

	void OnSelectAutoDeckBatch( int _selectType ) {
		// The int is stored as the enum for the close handler and passed on unchanged to the tip.
		_selectAutoTipType = ( AutoDeckBatchTipType )_selectType;
		_objectAutoDeckBatchTip.SetActive(true);
		_objectAutoDeckBatchTip.SendMessage("SetGlobalTouchBlock", false);
		_objectAutoDeckBatchTip.SendMessage("SetAutoDeckBatchTip", _selectType);
		_objectAutoDeckBatchTip.SendMessage("SetShow", 0.0f);
		
		DisableModeBaseTooltipList();
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
			
			// 월드 보스 예외
			if(BattlePlayManager.IsWorldBossOrTraing() == true) {
				_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			} else {
				_objectWidgetMain.SendMessage("DisableWidget", GameUtil.ParseInt(WidgetMain.WIDGETTYPE.WT_BATTLETITLE));
			}
		}
	}

	void OnCloseProcess() {
		// Closing the skill tooltip first may restore the mode widgets through ChangeStateByHelp.
		// In new-star duel setting mode the ban button always reopens, and the ban widget reopens
		// except in BRS_CHAR_CHANGE.
		OnCloseSkillToolTip();
		if(BattlePlayManager.IsNewStarDuelSettingMode()) {
			if(_battleReadyState != BattleReadyState.BRS_CHAR_CHANGE) gameObject.SendMessage("OnOpenBanCharWidget");
			gameObject.SendMessage("OnOpenBanCharButton");
		}

		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			// -1 means no widget. For example, world boss in BRS_MAIN enables the title, world
			// boss in another state enables the damage rank, and party raid in another state
			// enables the main rank.
			int _widget = -1;
			
			if(_battleReadyState == BattleReadyState.BRS_MAIN) {
				if(BattlePlayManager.IsWorldBossOrTraing() == true) _widget = (int)WidgetMain.WIDGETTYPE.WT_BATTLETITLE;
				else if(BattlePlayManager.IsPartyRaidMode() == true) _widget = (int)WidgetMain.WIDGETTYPE.WT_BATTLETITLE;
			} else {
				if( BattlePlayManager.IsWorldBossOrTraing() == true ) _widget = (int)WidgetMain.WIDGETTYPE.WT_DAMAGERANK;
				else if( BattlePlayManager.IsPartyRaidMode() == true ) _widget = (int)WidgetMain.WIDGETTYPE.WT_MAINRANK;
			}
			
			if( _widget >= 0 ) _objectWidgetMain.SendMessage( "EnableWidget", _widget );
		}
		
		SetGameWidgetArena( true );
	}

	void OnCloseSkillToolTip() {
		// Skill 툴팁 끄기
		if(_objectSkillTooltip.activeInHierarchy) {
			_objectSkillTooltip.SetActive(false);
			// The stored state is replayed only when the tooltip was visible, so closing with
			// nothing open leaves the widgets as they are.
			ChangeStateByHelp( _battleReadyState );
		}
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
		}
	}

	void OnCloseAutoDeckBatchTip() {
		// Set 툴팁 끄기
		if(_objectAutoDeckBatchTip.activeInHierarchy) {
			_objectAutoDeckBatchTip.SetActive(false);
			ChangeStateByHelp( _battleReadyState );
			// The ban widget and button reopen only when the auto-deck tip was actually open.
			gameObject.SendMessage("OnOpenBanCharWidget");
			gameObject.SendMessage("OnOpenBanCharButton");
		}
		
		if(_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy) {
			_objectWidgetMain.SendMessage("CheckAbleMainTitle");
			
			int _widget = -1;
			
			// ADBT_RANK restores the title, ADBT_AUTOSEQUENCE restores the damage or main rank,
			// and any other type restores nothing.
			if(_selectAutoTipType == AutoDeckBatchTipType.ADBT_RANK) {
				if(BattlePlayManager.IsWorldBossOrTraing() == true) _widget = (int)WidgetMain.WIDGETTYPE.WT_BATTLETITLE;
				else if(BattlePlayManager.IsPartyRaidMode() == true) _widget = (int)WidgetMain.WIDGETTYPE.WT_BATTLETITLE;
			} else if(_selectAutoTipType == AutoDeckBatchTipType.ADBT_AUTOSEQUENCE) {
				if( BattlePlayManager.IsWorldBossOrTraing() == true ) _widget = (int)WidgetMain.WIDGETTYPE.WT_DAMAGERANK;
				else if( BattlePlayManager.IsPartyRaidMode() == true ) _widget = (int)WidgetMain.WIDGETTYPE.WT_MAINRANK;
			}
			
			if( _widget >= 0 ) _objectWidgetMain.SendMessage( "EnableWidget", _widget );
		}
	}

	void OnCloseAllTooltip() {
		// Only the skill tooltip is closed here; the auto-deck tip is left open.
		OnCloseSkillToolTip();
	}
	
	void OnActiveGuildwarBattleReadyWidget() {
		_objectGuildwarBattleReadyWidget.SetActive(true);
	}
	
	void OnActiveTerritoryBattleRewardInfo() {
		_objectTerritoryBattleRewardInfo.SetActive(true);
	}

	void UpdateGuildWarBattleReadyWidget() {
		
		if(_objectGuildwarBattleReadyWidget == null)
			return;

		_objectGuildwarBattleReadyWidget.SetActive(true);
		
		// CastleInfoRefresh is sent only if the widget is active in the hierarchy after being
		// switched on, which also depends on its parents.
		if(_objectGuildwarBattleReadyWidget.activeInHierarchy)
			_objectGuildwarBattleReadyWidget.SendMessage("CastleInfoRefresh");
	}

	/// <summary>
	/// Hides all four mode-based objects with no null checks.
	/// </summary>
	void DisableModeBaseTooltipList() {
		_objectBattleReadyTip.SetActive(false);
		_objectBattleReadyStateTip.SetActive(false);
		_objectGuildwarBattleReadyWidget.SetActive(false);
		_objectTerritoryBattleRewardInfo.SetActive(false);
	}
	
	bool IsSelectBlock( GameGridTouchData _touchData ) {
		TeamType _type = _touchData.GetTeam();
		// Only TT_NONE blocks a selection; every other team passes.
		if(_type == TeamType.TT_NONE) return true;
		
		return false;
	}

	void SetGameWidgetArena(bool _isEnable) {
		// Acts only in arena mode when the panel is active in the hierarchy. Enabling also resets
		// the character container.
		if(BattlePlayManager.IsArena() && _objectGameWidgetArena != null && _objectGameWidgetArena.activeInHierarchy) {
			if(_isEnable) {
				_objectGameWidgetArena.SendMessage("EnableSequenceContain");
				_objectGameWidgetArena.SendMessage("ResetCharContain");
			}
			else {
				_objectGameWidgetArena.SendMessage("DisableSequenceContain");
			}
		}	
	}
}
