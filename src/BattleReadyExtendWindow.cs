/*
 * Runs the pre-battle setup screen as a state machine over BattleReadyState. Every button handler
 * goes through ChangeState, which closes the old panel, opens the new one and sends the new state
 * to the game manager, the main buttons and the other components on this object. Starting a battle
 * is a chain: IsBattleModeTypeCheck validates the deck and the mode's resources,
 * OnBattleStartWebServerRequest sends the mode's start request or seeds the battle random locally,
 * and OnBattleStartComplete with BattleStartProcess hides the UI and deactivates the window.
 * Prompts opened along the way record their kind in _msgType and the movement goods fields, and
 * OnMsgOk reads them to decide what a confirmation does. Most links to other objects use Unity
 * SendMessage by method name, so the compiler does not catch a renamed method on either side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// States of the setup screen. ChangeState uses the old and new values to pick which panels to hide
/// and show, and BRS_BATTLE_START makes all six main-button handlers and
/// OnBattleStartWebServerRequest ignore further input.
/// </summary>
public enum BattleReadyState
{
	BRS_MAIN = 0,
	BRS_CHAR_CHANGE = 1,
	BRS_CHAR_CHANGE_DECK_OUT = 2,
	BRS_CHAR_CHANGE_SELECT = 3,
	BRS_CHAR_SEQUENCE = 4,
	BRS_SET_EFFECT = 5,
	BRS_FRIEND_CHANGE = 6,
	BRS_FRIEND_CHANGE_SELECT = 7,
	BRS_SAVE_DECK_SELECT = 8,
	BRS_CUSTOM_BATCH_SELECT = 9,
	BRS_BATTLE_START = 10,
}

/// <summary>
/// Sent to the sort window as SetInvenType so it knows whether the character inventory or the
/// friend inventory is being sorted.
/// </summary>
public enum BattleReadyExtendInvenSortType
{
	BREIST_CHAR = 0,
	BREIST_FRIEND = 1,
}

/// <summary>
/// Stored in _msgType when a prompt is opened, so OnMsgOk can tell which confirmation it is
/// handling; NONE is set again only by SetBattleReadyStart.
/// </summary>
public enum BattleReadyExtendMsgType
{
	NONE = 0,
	BREMT_MOVEMENT_CHARGE_CURRENCY = 1,
	BREMT_MOVEMENT_CHARGE_INVEN = 2,
	BREMT_GROWTH_MODE_PLAY_COUNT_CHARGE = 3,
	BREMT_WORLDBOSS_MISSION_COMPLETE = 4,
	BREMT_WORLDBOSS_TIMEOUT = 5,
	BREMT_PARTY_RAID_EXIT_LOBBY = 6,
}

/// <summary>
/// Many calls go through gameObject.SendMessage, which reaches every component on this object that
/// has the named method, this class included.
/// </summary>
public class BattleReadyExtendWindow : MonoBehaviour
{
	public GameObject _objectGameManager;                                                       // 메인 게임매니저 오브젝트
	public GameObject _objectTopLayers;                                                         // 최상단 레이어 오브젝트
	public GameObject _objectWidgetMain;                                                        // 게임 위젯 오브젝트
	public GameObject _objectDeckEffectList;                                                    // 좌측 하단 덱 세트 효과
	public GameObject _objectBattleRepeatAlarm;                                                 // 전투 반복수행 알림 메시지
	public GameObject _objectMainButtons;                                                       // 셋업 버튼
	public GameObject _objectMainButtonsByStart;                                                // 셋업 전투시작버튼
	public GameObject _objectRepeatButton;                                                      // 오토 전투 버튼
	public GameObject _objectCharChangeWindow;                                                  // 캐릭 변경 버튼 + 코스트 배경
	public GameObject _objectCharChangeDeckOutButton;                                           // 캐릭삭제버튼
	public GameObject _objectCharChangeCharSortButton;                                          // 캐릭정렬버튼
	public GameObject _objectCharChangeInvenPanel;                                              // Inventory 패널
	public GameObject _objectCharChangeInvenGrid;                                               // Inventory 전체 Grid
	public GameObject _objectCharSequence;                                                      // 캐릭변경 사이드 순서변경 오브젝트
	public GameObject _objectSetEffectWindow;                                                   // 캐릭변경 사이드 세트효과 윈도우
	public GameObject _objectSetEffectPanel;                                                    // 세트효과 패널
	public GameObject _objectSetEffectGrid;                                                     // 세트효과 Grid
	public GameObject _objectFriendChangeWindow;                                                // 프렌드 변경 버튼 + 코스트 배경
	public GameObject _objectFriendChangeFriendSortButton;                                      // 프렌드 정렬 버튼
	public GameObject _objectFriendChangeInvenPanel;                                            // 프렌드 Inventory 패널
	public GameObject _objectFriendChangeInvenGrid;                                             // 프렌드 Inventory Grid
	public GameObject _objectCustomBatchWindow;                                                 // 배치덱 버튼 + 코스트 윈도우
	public GameObject _objectCustomBatchListPanel;                                              // 배치덱 리스트 패널
	/// <summary>
	/// Shown by a plain SetActive with no show animation when BRS_SAVE_DECK_SELECT is entered, and
	/// switched off again when that state is left.
	/// </summary>
	public GameObject _objectCustomBatchSaveWindow;
	public Transform _transformCharSortButton;                                                  // 캐릭터 정렬 타입 버튼 트랜스폼
	public Transform _transformFriendSortButton;                                                // 프렌드 정렬 타입 버튼 트랜스폼
	public Transform _transformInvenSortWindow;                                                 // 정렬 스위치 Transform
	public GameObject _objectInvenSortWindow;                                                   // 정렬 스위치 윈도우
	public GameObject _objectEscortTargetHealth;                                                // 경호 모드 체력 바
	public GameObject _objectNewStarDuelWindow;                                                 // 신성 듀얼 밴/픽창 윈도우
	/// <summary>
	/// Null-checked and checked for being active before use in the battle start and select-cancel
	/// paths.
	/// </summary>
	public GameObject _objectGameWidgetArena;
	/// <summary>
	/// Local message box for validation errors. It is activated before each SetMessageBox because
	/// SendMessage does not reach inactive objects; other prompts go through FindObjectManager
	/// instead.
	/// </summary>
	public GameObject _objectMsgBox;

	/// <summary>
	/// Current screen state. Only ChangeState and SetBattleReadyStart write it, and ChangeState
	/// skips all work when asked for the state it already holds.
	/// </summary>
	BattleReadyState _battleReadyState;
	/// <summary>
	/// DateTime.Now ticks, in 100 ns units, of the last accepted deck load or of the ready start;
	/// IsCustomDeckChangeLimit measures the throttle from this value.
	/// </summary>
	long _customDeckChangeTicks;
	/// <summary>
	/// Minimum gap between two deck loads. With 1.0, a second load 0.4 s after the first is
	/// ignored.
	/// </summary>
	public float _customDeckChangeLimitSeconds = 1.0f;
	/// <summary>
	/// Fade-in time passed to each panel's SetShow when a state opens it.
	/// </summary>
	public float _windowShowSecods = 0.1f;
	/// <summary>
	/// Wait between hiding the main buttons and showing them again after the territorial defence
	/// deck is first saved.
	/// </summary>
	public float _hideAndShowDelaySeconds = 0.5f;

	/// <summary>
	/// Runs whenever the window is switched off, including the SetActive(false) at the end of
	/// BattleStartProcess. When the battle manager asks for it, the owner's deck is written back to
	/// both the mode tab deck and the current deck. Pending coroutines such as DelayMainButtonShow
	/// are stopped afterwards.
	/// </summary>
	void OnDisable()
	{
		if (BattlePlayManager.IsLeaveSaveDeck() == true)
		{
			CharDeckManager.SaveModeTabDeckByBattlePlayData(BattlePlayManager.GetBattleModeType(), BattlePlayManager.GetBattleModeTabType(), BattlePlayManager.GetOwnerPlayData());
			CharDeckManager.SaveCurrentByBattlePlayData(CharDeckManager.GetCurrentDeck(), BattlePlayManager.GetOwnerPlayData(), true);
		}
		StopAllCoroutines();
	}

	/// <summary>
	/// Resets the screen to BRS_MAIN for a new ready phase. The state field is set directly instead
	/// of through ChangeState, so no panel teardown or broadcast runs, and the game manager and
	/// main buttons are told the state by hand here. The mode branch then decides which widgets
	/// appear: duel, new star duel, territorial defence and guild setting modes show no main
	/// widget, and arena moves into character change one frame later.
	/// </summary>
	void SetBattleReadyStart()
	{
		// Drops any prompt kind left from an earlier round so OnMsgOk cannot act on it.
		_msgType = BattleReadyExtendMsgType.NONE;
		_objectTopLayers.SetActive(true);
		_objectTopLayers.SendMessage("SetShow", 0.0f);
		_objectMainButtons.SetActive(true);
		// TEAM_NONE is passed here; later refreshes pass the owner's team.
		UpdateSetEffectList(TeamType.TEAM_NONE);
		_objectMainButtons.SendMessage("SetMainButtons");
		_objectMainButtons.SendMessage("SetShow", 1.0f);
		// Friend inventory sort is set to the same value on every ready start.
		UserDataManager.BattleFriendInvenSortType = 1;
		_battleReadyState = BattleReadyState.BRS_MAIN;
		_objectGameManager.SendMessage("SetBattleReadyState", _battleReadyState);
		// SendMessage does not reach inactive objects, so the selection highlight is sent only
		// when the buttons are live in the hierarchy.
		if (_objectMainButtons.activeInHierarchy == true)
			_objectMainButtons.SendMessage("SetButtonSelect", _battleReadyState);
		if (BattlePlayManager.IsEscortMode() == true)
		{
			StartWidgetMain();
			_objectEscortTargetHealth.SetActive(true);
			_objectEscortTargetHealth.SendMessage("SetShow", 0.0f);
		}
		else if (BattlePlayManager.IsArena() == true)
		{
			// The switch into character change is deferred through a coroutine. StopAllCoroutines
			// in OnDisable cancels it if the window closes first.
			StartCoroutine("ReserveArenaModeSetting");
		}
		else if (BattlePlayManager.IsDuelBattleMainMode() == true ||
			BattlePlayManager.IsDuelBattleSettingMode() == true)
		{
			
		}
		else if (BattlePlayManager.IsNewStarDuelMainMode() == true ||
		         BattlePlayManager.IsNewStarDuelSettingMode() == true)
		{
			
		}
		else if (BattlePlayManager.IsTerritorialDefenceAllocate() == true ||
			BattlePlayManager.IsTerritorialDefenceRelocate() == true)
		{
			
		}
		else if (BattlePlayManager.IsDevilCastleMode() == true)
		{
			StartWidgetMain();
			CheckWidgetByBattleModeType();
		}
		else if (BattlePlayManager.IsWorldBossOrTraing() == true)
		{
			StartWidgetMain();
			CheckWidgetByBattleModeType();
			_objectMainButtons.SendMessage("SetStartButton");
		}
		else if (BattlePlayManager.IsGuildDeckSetting() == true ||
			BattlePlayManager.IsGuildWarLobby() == true)
		{
			
		}
		else
		{
			StartWidgetMain();
		}
		// Because the time is stamped here, a custom or auto deck load within
		// _customDeckChangeLimitSeconds of the ready start is ignored.
		_customDeckChangeTicks = System.DateTime.Now.Ticks;
	}

	/// <summary>
	/// Activates the main game widget before messaging it, because the messages are delivered only
	/// once the object is active. It is then shown with no fade and put into its turn-ready state.
	/// </summary>
	void StartWidgetMain()
	{
		_objectWidgetMain.SetActive(true);
		_objectWidgetMain.SendMessage("SetShow", 0.0f);
		_objectWidgetMain.SendMessage("BattleTurnReady");
	}

	/// <summary>
	/// yield null gives up one frame before ChangeState runs.
	/// </summary>
	IEnumerator ReserveArenaModeSetting()
	{
		yield return null;
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
	}

	/// <summary>
	/// Entry point of the start button and of OnProcessBattleRepeat. When validation passes, guild
	/// war first opens a yes/no box with this object as target, and OnMsgOk's guild war branch
	/// sends the start request; all other modes send it at once. A failed check sends
	/// OnFailBattleStart to the components on this object.
	/// </summary>
	public void OnMainButtonsByStartClick()
	{
		if (IsBattleModeTypeCheck() == true)
		{
			if (BattlePlayManager.IsGuildWar() == true)
			{
				// The guild war question is the only start path that waits for a confirmation.
				_objectMsgBox.SetActive(true);
				_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2865), gameObject, MsgBoxType.MSG_YESNO,
					0.0f, 2172, 1693));
			}
			else
			{
				OnBattleStartWebServerRequest();
			}
		}
		else
		{
			OnBattleStartException();
		}
	}

	/// <summary>
	/// Runs the start checks in order and stops at the first one that fails, usually after showing
	/// its message. A null campaign basic, a null guild castle basic and a wave mismatch return
	/// false with no message here. Arena skips every check. The generic deck checks apply to all
	/// other modes, then one mode-specific block runs, then the inventory capacity check. Example:
	/// an empty deck fails at the count check even if movement is also short, so no purchase prompt
	/// opens.
	/// </summary>
	bool IsBattleModeTypeCheck()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (BattlePlayManager.IsArena() == true)
			return true;
		if (ownerPlayData.GetDeckCharDataCount(true) == 0)
		{
			_objectMsgBox.SetActive(true);
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(380), null, MsgBoxType.MSG_BASE,
				0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			return false;
		}
		if (ownerPlayData.IsDeckOneCharTypeAllSettting(4) == true)
		{
			MessageAllDeckOneCharType();
			return false;
		}
		if (BattlePlayManager.IsMaxDeckCharCountLimit(true) == true)
		{
			MessageDeckInCharCountFailed();
			return false;
		}
		if (BattlePlayManager.IsOwnerDeckCheckCost() == false)
		{
			MessageBattleStartCostFailed();
			return false;
		}
		// Special modes check usable character types, movement, growth play count and, for event
		// specials, that the event is still open, in that order. The movement and play-count
		// helpers show their own prompts.
		if (BattlePlayManager.IsSpecialTotalMode() == true)
		{
			SpecialModeBattleBasic specialModeBattleBasic = BattlePlayManager.GetSpecialModeBattleBasic();
			if (BattlePlayManager.IsOwnerDeckUsableCharType() == false)
			{
				MessageSpecialModeUsableCharType(specialModeBattleBasic._usableCharTypeCode);
				return false;
			}
			if (IsCheckMovementAbleBattle(specialModeBattleBasic._movement) == false)
				return false;
			if (IsCheckPossiblePlayCount() == false)
				return false;
			if (SpecialModeManager.GetCurrentModeType() == SpecialModeType.SMT_EVENT &&
				EventDateManager.IsEventCheckByTypeAndCode(2, (uint)specialModeBattleBasic._index) == false)
			{
				_objectMsgBox.SetActive(true);
				_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1465), null, MsgBoxType.MSG_BASE,
					0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				return false;
			}
		}
		else if (BattlePlayManager.IsCampaignBattleModeAllSeason() == true)
		{
			CampaignModeBattleBasic campaignModeBattleBasic = BattlePlayManager.GetCampaignModeBattleBasic();
			if (campaignModeBattleBasic == null)
				return false;
			// The tracking event fires only for season type 0. It fires before the movement check,
			// so it is sent even when the start then fails on movement.
			if (campaignModeBattleBasic._seasonType == 0)
				AppsflyerTrackingManager.OnTrackEvent(TrackingEventType.TT_CAMPAIGN_START, (float)campaignModeBattleBasic._index, 0.0f);
			// The movement cost depends on the chapter level the player selected for this
			// campaign's season.
			if (IsCheckMovementAbleBattle(campaignModeBattleBasic.GetMovement(UserCampaignManager.GetSelectChapterLevel(campaignModeBattleBasic._seasonType))) == false)
				return false;
		}
		else if (BattlePlayManager.IsGuildWar() == true)
		{
			GuildWarCastleBasic guildWarCastleBasic = BattlePlayManager.GetGuildwarCastleBasic();
			if (guildWarCastleBasic == null)
				return false;
			if (GuildwarMapManager.IsBattleAble(guildWarCastleBasic, true) == false)
				return false;
		}
		else if (BattlePlayManager.IsWorldBossMode() == true)
		{
			// A world boss start needs a living boss, the star requirement met and at least one
			// daily play left.
			if (WorldBossManager.BossInfo.CurrentHealth <= 0)
			{
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2751), null, MsgBoxType.MSG_SHADOW_OK,
						0.0f, MsgCommandType.MCT_NONE));
				return false;
			}
			if (ownerPlayData.IsWorldBossRequireStar() == false)
			{
				MessageWorldBossRequireStar();
				return false;
			}
			if (WorldBossManager.UserInfo.DailyPlayCount <= 0)
			{
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2753), null, MsgBoxType.MSG_SHADOW_OK,
						0.0f, MsgCommandType.MCT_NONE));
				return false;
			}
		}
		else if (BattlePlayManager.IsPartyRaidMode() == true)
		{
			PartyInvenBasic partyInvenBasic = BattlePlayManager.GetPartyInvenBasic();
			if (PartyRaidManager.CheckMonsterHorn(partyInvenBasic) == false)
			{
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6542), null, MsgBoxType.MSG_SHADOW_OK,
						0.0f, MsgCommandType.MCT_NONE));
				return false;
			}
			// A mismatch between the wave the UI shows and the party's current wave blocks the
			// start without a message.
			if (PartyRaidManager.CurrentUIDisplayWave != partyInvenBasic.CurrentWave)
				return false;
		}
		// Runs for every non-arena mode that reaches this point. When InventoryMaxCheckManager has
		// no instance, the start is let through.
		if (InventoryMaxCheckManager.instance != null && InventoryMaxCheckManager.instance.IsOpenAbleByBattleStartInven() == false)
			return false;
		return true;
	}

	/// <summary>
	/// Failure path of the start button. The handling lives in whichever components on this object
	/// implement OnFailBattleStart.
	/// </summary>
	void OnBattleStartException()
	{
		gameObject.SendMessage("OnFailBattleStart");
	}

	/// <summary>
	/// Only growth special mode is limited here. With no win count left, a reserve count above zero
	/// opens a currency prompt to buy more and sets _msgType for OnMsgOk; a reserve of zero shows a
	/// plain message instead. In both cases the start is refused.
	/// </summary>
	bool IsCheckPossiblePlayCount()
	{
		if (BattlePlayManager.IsSpecialGrowthMode() == true)
		{
			if (UserDataManager.DailyData.GetGrowthModeWinLimitCount() <= 0)
			{
				if (UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount() > 0)
				{
					_msgType = BattleReadyExtendMsgType.BREMT_GROWTH_MODE_PLAY_COUNT_CHARGE;
					// '@' gets the buy count, '#' the configured play count and '$' the remaining
					// reserve. With values 50, 3 and 2, each marker is replaced by its number.
					string msg = LocalTextData.GetLocalText(2442).Replace("@", ModePlayLimitData.Data._growthModePlayCountInitBuyCount.ToString());
					msg = msg.Replace("#", ModePlayLimitData.Data._growthModePlayCount.ToString());
					msg = msg.Replace("$", UserDataManager.DailyData.GetGrowthModeWinLimitReserveCount().ToString());
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(msg, (ElementType)ModePlayLimitData.Data._growthModePlayCountInitBuyType,
							ModePlayLimitData.Data._growthModePlayCountInitBuyCode, ModePlayLimitData.Data._growthModePlayCountInitBuyCount, gameObject, 2166, 1693));
				}
				else
				{
					_objectMsgBox.SetActive(true);
					_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2430), null, MsgBoxType.MSG_BASE,
						0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				return false;
			}
			return true;
		}
		return true;
	}

	/// <summary>
	/// Returns true when the user's movement covers _needMovement. Otherwise it opens a purchase
	/// prompt and returns false, so a start with too little movement is always refused at this
	/// point. A held movement item with a count other than zero is offered first, one unit,
	/// restoring the movement amount for the user's level; without one, the shop goods are offered
	/// for currency. The chosen path goes into _msgType and the two fields so OnMsgOk can carry out
	/// the charge. Example: need 10, have 6, one item held: the item prompt opens and false is
	/// returned.
	/// </summary>
	bool IsCheckMovementAbleBattle(int _needMovement)
	{
		if (UserDataManager.UserData.GetMovement() >= _needMovement)
			return true;
		// Both sources are looked up even though only one is offered, and OnMsgOk requires
		// _movementDataBasic to be non-null before either charge path runs.
		_movementItemInvenBasic = ItemInvenManager.GetItemInvenResourceByResourceType(6);
		_movementDataBasic = ShopGoodsData.GetMovementGoodsDataBasic();
		string msg = LocalTextData.GetLocalText(168);
		ElementType buyType = ElementType.ET_NONE;
		int buyCode = 0;
		int buyCount = 0;
		int chargeMovement = 0;
		if (_movementItemInvenBasic != null && _movementItemInvenBasic.GetCount() != 0)
		{
			buyType = ElementType.ET_RESOURCES;
			buyCode = _movementItemInvenBasic.GetCode();
			buyCount = 1;
			_msgType = BattleReadyExtendMsgType.BREMT_MOVEMENT_CHARGE_INVEN;
			ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(buyCode);
			if (resourcesBasic != null)
				msg = msg.Replace("$", string.Format("{0} {1}", resourcesBasic._nameNoneBB, buyCount.ToString()));
			chargeMovement = UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel());
		}
		else
		{
			buyType = (ElementType)_movementDataBasic._buyType;
			buyCode = _movementDataBasic._buyCode;
			buyCount = _movementDataBasic._buyCount;
			_msgType = BattleReadyExtendMsgType.BREMT_MOVEMENT_CHARGE_CURRENCY;
			msg = msg.Replace("$", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(_movementDataBasic._buyType), buyCount.ToString()));
			chargeMovement = ShopGoodsData.GetMovementChargeCount();
		}
		// '@' becomes the amount gained: the currency name looked up by 11 followed by
		// chargeMovement.
		msg = msg.Replace("@", string.Format("{0} {1}", LocalTextData.GetCurrencyNameNoneBB(11), chargeMovement.ToString()));
		if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetCurrencyMessageBox(new CurrencyUseMessageBoxData(msg, buyType, buyCode, buyCount, gameObject, 2166, 1693));
		return false;
	}

	/// <summary>
	/// Sends the mode's battle start request with OnBattleStartComplete as the callback. The state
	/// switches to BRS_BATTLE_START before the request, which also closes the open panel, and the
	/// guard above makes any further call return at once while that state holds. Modes are matched
	/// top to bottom, so the first true check wins. World boss training, arena tournament observer
	/// and arena AI send nothing: they seed PlayRandomManager locally and complete immediately.
	/// </summary>
	void OnBattleStartWebServerRequest()
	{
		if (_battleReadyState == BattleReadyState.BRS_BATTLE_START)
			return;
		ChangeState(BattleReadyState.BRS_BATTLE_START);
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (BattlePlayManager.IsSpecialRuneMode() == true)
		{
			WebServerModule.instance.Request(new OwnerRuneModeBattleStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetSelectFriendCharItemData(), gameObject,
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsSpecialEventMode() == true)
		{
			WebServerModule.instance.Request(new OwnerEventModeBattleStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetSelectFriendCharItemData(), gameObject,
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsSpecialGrowthMode() == true)
		{
			WebServerModule.instance.Request(new OwnerGrowthModeBattleStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetSelectFriendCharItemData(), gameObject,
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsTerritorialExpansion() == true)
		{
			// The territory start passes the territory inventory entry instead of a friend
			// character, and no game object.
			WebServerModule.instance.Request(new TerritoryBattleStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetTerritoryInvenBasic(),
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsEscortMode() == true)
		{
			WebServerModule.instance.Request(new EscortBattleStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetSelectFriendCharItemData(), gameObject,
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsCampaignSeason1BattleMode() == true)
		{
			WebServerModule.instance.Request(new OwnerCampaignStageStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetSelectFriendCharItemData(), gameObject,
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsCampaignSeason2BattleMode() == true)
		{
			WebServerModule.instance.Request(new OwnerCampaignSeason2StageStart(ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetSelectFriendCharItemData(), gameObject,
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsArenaBattleMode() == true)
		{
			// The arena start requests pass only the callback; no deck list is sent from here.
			WebServerModule.instance.Request(new OwnerArenaBattleStart(new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsArenaFriendlyMode() == true)
		{
			WebServerModule.instance.Request(new ArenaFriendlyBattleStartRequest(new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsArenaTournamentMode() == true)
		{
			WebServerModule.instance.Request(new ArenaTournamentBattleStartRequest(new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsDevilCastleMode() == true)
		{
			WebServerModule.instance.Request(new DevilCastleStageStartRequest(ownerPlayData.GetBattleCharDataList(),
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsGuildWar() == true)
		{
			WebServerModule.instance.Request(new GuildwarBattleStartRequest(gameObject, ownerPlayData.GetBattleCharDataList(), BattlePlayManager.GetGuildwarCastleBasic(),
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsWorldBossMode() == true)
		{
			WebServerModule.instance.Request(new WorldBossBattleStartRequest(gameObject, ownerPlayData.GetBattleCharDataList(),
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsPartyRaidMode() == true)
		{
			WebServerModule.instance.Request(new PartyRaidBattleStartRequest(gameObject, ownerPlayData.GetBattleCharDataList(),
				new WebRequestBasic.RequestCompleteDelegate(OnBattleStartComplete)));
		}
		else if (BattlePlayManager.IsWorldBossTrainingMode() == true)
		{
			// Training fights the boss at the server-reported maximum health. The enemy whose
			// character code matches the boss gets both current and maximum health set to
			// BossInfo.MaxHealth. Null entries and entries without a character are skipped.
			WorldBossBasic worldBossBasic = BattlePlayManager.GetWorldBossBasic();
			List<BattleCharData> enemyCharList = BattlePlayManager.GetEnemyBattleCharList();
			for (int i = 0, iCount = enemyCharList.Count; i < iCount; ++i)
			{
				if (enemyCharList[i] == null)
					continue;
				if (enemyCharList[i].GetChar() == null)
					continue;
				if (enemyCharList[i].GetChar()._code == worldBossBasic._bossCharCode)
				{
					BattleCharStat totalStat = enemyCharList[i].GetTotalStat();
					totalStat.SetCurrentHealth(WorldBossManager.BossInfo.MaxHealth);
					totalStat.SetMaxHealth(WorldBossManager.BossInfo.MaxHealth);
				}
			}
			// Training has no server seed, so the seed comes from GameUtil.GetRandomRange(10000,
			// 200000).
			PlayRandomManager.CreateRandom(GameUtil.GetRandomRange(10000, 200000));
			OnBattleStartComplete();
		}
		else if (BattlePlayManager.IsArenaTournamentObserverMode() == true)
		{
			// The match room index, cast to int, becomes the seed.
			PlayRandomManager.CreateRandom((int)ArenaObserverManager.MatchRoomIndex);
			OnBattleStartComplete();
		}
		else if (BattlePlayManager.IsArenaAIMode() == true)
		{
			// The AI battle has no server request; the battle random takes the AI match's seed.
			PlayRandomManager.CreateRandom(ArenaManager.GetMatchAISeed());
			OnBattleStartComplete();
		}
	}

	/// <summary>
	/// Runs once the start is accepted, either from a request callback or directly. Repeat battles
	/// count up and show the repeat alarm, the mode tab deck is saved and the battle play state
	/// switches to play. BattleStartProcess then removes the setup UI.
	/// </summary>
	void OnBattleStartComplete()
	{
		// During an active repeat the count goes up on every accepted start. Modes that only
		// support repeat play show the alarm without counting.
		if (BattleRepeatManager.IsBattleRepeat() == true)
		{
			gameObject.SendMessage("OnCompleteBattleRepeatStart");
			BattleRepeatManager.IncreaseRepeatCount();
			_objectBattleRepeatAlarm.SetActive(true);
			_objectBattleRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
		}
		else if (BattleRepeatManager.IsSupportRepeatPlayMode() == true)
		{
			_objectBattleRepeatAlarm.SetActive(true);
			_objectBattleRepeatAlarm.SendMessage("SetBattleRepeatAlarm");
		}
		if (_objectDeckEffectList.activeInHierarchy == true)
			_objectDeckEffectList.SendMessage("OnAllTooltipRelease");
		BattlePlayManager.SetBattlePlayStateType(BattlePlayStateType.BPST_BATTLE_PLAY);
		UIDisableManager.SetBattleStart();
		if (_objectMainButtonsByStart.activeInHierarchy == true)
			_objectMainButtonsByStart.SendMessage("SetBattleStartEvent");
		CharDeckManager.SaveModeTabDeckByBattlePlayData(BattlePlayManager.GetBattleModeType(), BattlePlayManager.GetBattleModeTabType(), BattlePlayManager.GetOwnerPlayData());
		// Started by name with 0.5, which is used for both waits in BattleStartProcess, so the
		// window turns off about 1 s after this call.
		StartCoroutine("BattleStartProcess", 0.5f);
	}

	/// <summary>
	/// Waits _seconds, then hides each setup element that is active, since SendMessage would not
	/// reach an inactive one. It tells the game manager that the game has started and this object's
	/// components that the ready phase has ended, waits again and deactivates the window, which
	/// fires OnDisable.
	/// </summary>
	IEnumerator BattleStartProcess(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		_objectTopLayers.SendMessage("SetHide");
		if (_objectWidgetMain != null)
		{
			_objectWidgetMain.SendMessage("StartBattleWidget");
			_objectWidgetMain.SendMessage("SetReadyExtendBattleStartProcessHide");
		}
		if (_objectGameWidgetArena != null && _objectGameWidgetArena.activeInHierarchy == true)
			_objectGameWidgetArena.SendMessage("StartBattle");
		if (_objectMainButtons.activeInHierarchy == true)
			_objectMainButtons.SendMessage("SetHide");
		if (_objectCharChangeWindow.activeInHierarchy == true)
			_objectCharChangeWindow.SendMessage("SetHide");
		if (_objectCharChangeInvenPanel.activeInHierarchy == true)
			_objectCharChangeInvenPanel.SendMessage("SetHide");
		if (_objectEscortTargetHealth.activeInHierarchy == true)
			_objectEscortTargetHealth.SendMessage("SetHide");
		_objectGameManager.SendMessage("OnCompleteGameStart");
		gameObject.SendMessage("SetBattleReadyEnd");
		yield return new WaitForSeconds(_seconds);
		gameObject.SetActive(false);
	}

	/// <summary>
	/// Toggles the character change panel. Any character change substate returns to main, main
	/// opens the panel, battle start does nothing, and any other panel is first torn down with
	/// ChangeMainPrevState, because ChangeCharChange only cleans up after main, deck-out, select
	/// and set effect.
	/// </summary>
	public void OnMainButtonsByCharChangeClick()
	{
		if (BackButtonManager.IsBattleReadyExtendWindowButtonBlock() == true)
			return;
		switch (_battleReadyState)
		{
		case BattleReadyState.BRS_CHAR_CHANGE:
		case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
		case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
			ChangeState(BattleReadyState.BRS_MAIN);
			break;
		case BattleReadyState.BRS_MAIN:
			GameUtil.LogWarning("OnMainButtonsByCharChangeClick : " + _battleReadyState);
			ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
			break;
		case BattleReadyState.BRS_BATTLE_START:
			break;
		default:
			ChangeMainPrevState(_battleReadyState);
			ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
			break;
		}
	}

	/// <summary>
	/// Same toggle for the order panel. ChangeCharSequence cleans up nothing itself, so leaving
	/// another panel relies on the ChangeMainPrevState call here.
	/// </summary>
	public void OnMainButtonsBySequenceClick()
	{
		if (BackButtonManager.IsBattleReadyExtendWindowButtonBlock() == true)
			return;
		switch (_battleReadyState)
		{
		case BattleReadyState.BRS_CHAR_SEQUENCE:
			ChangeState(BattleReadyState.BRS_MAIN);
			break;
		case BattleReadyState.BRS_MAIN:
			ChangeState(BattleReadyState.BRS_CHAR_SEQUENCE);
			break;
		case BattleReadyState.BRS_BATTLE_START:
			break;
		default:
			ChangeMainPrevState(_battleReadyState);
			ChangeState(BattleReadyState.BRS_CHAR_SEQUENCE);
			break;
		}
	}

	/// <summary>
	/// Set effect toggle with the same pattern. ChangeSetEffect closes no earlier panel on its own.
	/// </summary>
	public void OnMainButtonsBySetEffectClick()
	{
		if (BackButtonManager.IsBattleReadyExtendWindowButtonBlock() == true)
			return;
		switch (_battleReadyState)
		{
		case BattleReadyState.BRS_SET_EFFECT:
			ChangeState(BattleReadyState.BRS_MAIN);
			break;
		case BattleReadyState.BRS_MAIN:
			ChangeState(BattleReadyState.BRS_SET_EFFECT);
			break;
		case BattleReadyState.BRS_BATTLE_START:
			break;
		default:
			ChangeMainPrevState(_battleReadyState);
			ChangeState(BattleReadyState.BRS_SET_EFFECT);
			break;
		}
	}

	/// <summary>
	/// Friend toggle: both friend substates close back to main.
	/// </summary>
	public void OnMainButtonsByFriendClick()
	{
		switch (_battleReadyState)
		{
		case BattleReadyState.BRS_FRIEND_CHANGE:
		case BattleReadyState.BRS_FRIEND_CHANGE_SELECT:
			ChangeState(BattleReadyState.BRS_MAIN);
			break;
		case BattleReadyState.BRS_MAIN:
			ChangeState(BattleReadyState.BRS_FRIEND_CHANGE);
			break;
		case BattleReadyState.BRS_BATTLE_START:
			break;
		default:
			ChangeMainPrevState(_battleReadyState);
			ChangeState(BattleReadyState.BRS_FRIEND_CHANGE);
			break;
		}
	}

	/// <summary>
	/// Saved deck toggle. The save window is shown and hidden by SetActive only.
	/// </summary>
	public void OnMainButtonsBySaveDeckClick()
	{
		if (BackButtonManager.IsBattleReadyExtendWindowButtonBlock() == true)
			return;
		switch (_battleReadyState)
		{
		case BattleReadyState.BRS_SAVE_DECK_SELECT:
			ChangeState(BattleReadyState.BRS_MAIN);
			break;
		case BattleReadyState.BRS_MAIN:
			ChangeState(BattleReadyState.BRS_SAVE_DECK_SELECT);
			break;
		case BattleReadyState.BRS_BATTLE_START:
			break;
		default:
			ChangeMainPrevState(_battleReadyState);
			ChangeState(BattleReadyState.BRS_SAVE_DECK_SELECT);
			break;
		}
	}

	/// <summary>
	/// Custom batch toggle. The main case is tested inside default, but it behaves like the other
	/// handlers.
	/// </summary>
	public void OnMainButtonsByCustomBatchClick()
	{
		if (BackButtonManager.IsBattleReadyExtendWindowButtonBlock() == true)
			return;
		switch (_battleReadyState)
		{
		case BattleReadyState.BRS_CUSTOM_BATCH_SELECT:
			ChangeState(BattleReadyState.BRS_MAIN);
			break;
		case BattleReadyState.BRS_BATTLE_START:
			break;
		default:
			if (_battleReadyState == BattleReadyState.BRS_MAIN)
				ChangeState(BattleReadyState.BRS_CUSTOM_BATCH_SELECT);
			else
			{
				ChangeMainPrevState(_battleReadyState);
				ChangeState(BattleReadyState.BRS_CUSTOM_BATCH_SELECT);
			}
			break;
		}
	}

	/// <summary>
	/// Kind of the last prompt opened. Each prompt opener overwrites it and OnMsgOk reads it.
	/// </summary>
	BattleReadyExtendMsgType _msgType = BattleReadyExtendMsgType.NONE;
	/// <summary>
	/// Shop goods used to buy movement. OnMsgOk, OnBuyFailed and OnBuyFailedLimitCount all return
	/// early when it is null.
	/// </summary>
	GoodsDataBasic _movementDataBasic;
	/// <summary>
	/// Movement item the user holds, if any. The item charge path and the success message in
	/// OnCompleteResourceUseRequest use it.
	/// </summary>
	ItemInvenBasic _movementItemInvenBasic;
	/// <summary>
	/// Confirmation handler, dispatched first on the battle mode and then on _msgType, so the same
	/// prompt kind can do different things, or nothing, depending on the mode. Growth dungeon and
	/// the movement modes either send the user to the shop when the price is not covered or carry
	/// out the charge. Duel and new star duel setting save the deck, territorial allocation saves
	/// with a callback, guild war starts the battle, and world boss and party raid act on their own
	/// prompt kinds. Modes in the empty case list do nothing.
	/// </summary>
	void OnMsgOk()
	{
		switch ((BattleModeType)BattlePlayManager.GetBattleModeType())
		{
		case BattleModeType.BATTLE_MODE_GROWTH_DUNGEON:
		{
			switch (_msgType)
			{
			case BattleReadyExtendMsgType.BREMT_GROWTH_MODE_PLAY_COUNT_CHARGE:
			{
				// The play-count price is not covered: gold and jewel open the matching shop tab,
				// and any other currency type ends here with no message.
				if (UserDataManager.UserData.GetCurrencyCountByElementType(ModePlayLimitData.Data._growthModePlayCountInitBuyType) < ModePlayLimitData.Data._growthModePlayCountInitBuyCount)
				{
					ShopTabType shopTabType = ShopTabType.STT_AP;
					switch ((ElementType)ModePlayLimitData.Data._growthModePlayCountInitBuyType)
					{
					case ElementType.ET_GOLD: shopTabType = ShopTabType.STY_GOLD; break;
					case ElementType.ET_JEWELRY: shopTabType = ShopTabType.STY_JEWELRY; break;
					default: return;
					}
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(shopTabType));
				}
				else
				{
					// The price is covered, so the server charges the play count and
					// OnStartButtonUpdate refreshes the start button.
					WebServerModule.instance.Request(new ChargeModePlayCountRequest(BattlePlayManager.GetBattleModeType(),
						new WebRequestBasic.RequestCompleteDelegate(OnStartButtonUpdate)));
				}
				break;
			}
			}
			break;
		}
		case BattleModeType.BATTLE_MODE_TERRITORIAL_EXPANSION:
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON1:
		case BattleModeType.BATTLE_MODE_RUNE_DUNGEON:
		case BattleModeType.BATTLE_MODE_EVENT_DUNGEON:
		case BattleModeType.BATTLE_MODE_CAMPAIGN_SEASON2:
		{
			// Without shop goods neither charge path runs, the item path included.
			if (_movementDataBasic == null) return;
			switch (_msgType)
			{
			case BattleReadyExtendMsgType.BREMT_MOVEMENT_CHARGE_CURRENCY:
			{
				// Same shop redirect as in growth mode, but an unsupported currency type shows a
				// box naming the type.
				if (UserDataManager.UserData.GetCurrencyCountByElementType(_movementDataBasic._buyType) < _movementDataBasic._buyCount)
				{
					ShopTabType shopTabType = ShopTabType.STT_AP;
					switch ((ElementType)_movementDataBasic._buyType)
					{
					case ElementType.ET_GOLD: shopTabType = ShopTabType.STY_GOLD; break;
					case ElementType.ET_JEWELRY: shopTabType = ShopTabType.STY_JEWELRY; break;
					default:
						if (FindObjectManager.instance != null)
							FindObjectManager.instance.SetMessageBox(new MessageBoxData("상점 이동 잘못된 접근 : " + ((ElementType)_movementDataBasic._buyType).ToString(), null, MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE));
						return;
					}
					if (FindObjectManager.instance != null)
						FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(shopTabType));
				}
				else
				{
					// Buys the movement goods through PurchaseManager; success calls
					// OnCompleteByMovement.
					PurchaseManager.Instance.OnRequest(new ShopRequestData(0, ShopType.ST_NORMAL, _movementDataBasic, null, OnCompleteByMovement, null, null, 0));
				}
			}
			break;
			case BattleReadyExtendMsgType.BREMT_MOVEMENT_CHARGE_INVEN:
			{
				if (_movementItemInvenBasic == null) return;
				// Uses one held movement item through the server.
				OnUseItemInvenRandomBox(_movementItemInvenBasic);
			}
			break;
			}
			break;
		}
		case BattleModeType.BATTLE_MODE_NONE:
		case BattleModeType.BATTLE_MODE_ESCORT:
		case BattleModeType.BATTLE_MODE_SIMULATION:
		case BattleModeType.BATTLE_MODE_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_TERRITORIAL_HISTORY:
		case BattleModeType.BATTLE_MODE_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_DUEL_PLAY:
		case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_MAIN_BATCH:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_HISTORY:
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_PLAY:
		case BattleModeType.BATTLE_MODE_ARENA_HISTORY:
		case BattleModeType.BATTLE_MODE_ARENA_TOURNAMENT_HISTORY:
			break;
		case BattleModeType.BATTLE_MODE_DUEL_DECKSETTING:
			// The state goes back to main before the deck is sent to the server.
			ChangeState(BattleReadyState.BRS_MAIN);
			CharDeckManager.SaveDuelDeckToServer();
			break;
		case BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_ALLOCATE:
			// Allocation saves with a callback that switches the mode to relocation.
			SetTerritorialDefenceDeck();
			break;
		case BattleModeType.BATTLE_MODE_GUILDWARS:
			// Starts the guild war battle that OnMainButtonsByStartClick asked about.
			OnBattleStartWebServerRequest();
			break;
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		{
			// Any other _msgType does nothing in this mode.
			if (_msgType == BattleReadyExtendMsgType.BREMT_WORLDBOSS_MISSION_COMPLETE)
			{
				_objectMainButtons.SendMessage("SetStartButton");
			}
			else if (_msgType == BattleReadyExtendMsgType.BREMT_WORLDBOSS_TIMEOUT)
			{
				LobbyDefaultWindow.SetDefaultWindow(LobbyWindowType.LWT_NONE);
				LoadLobbyScene();
			}
		}
		break;
		case BattleModeType.BATTLE_MODE_NEW_STAR_DUEL_DECKSETTING:
			ChangeState(BattleReadyState.BRS_MAIN);
			CharDeckManager.SaveNewStarDuelDeckToServer();
			break;
		case BattleModeType.BATTLE_MODE_PARTY_RAID:
		{
			if (_msgType == BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY)
			{
				LoadLobbyScene();
			}
		}
		break;
		}
	}

	void OnMsgX()
	{

	}

	/// <summary>
	/// During an arena fixed turn the deck-out button's selection is cancelled instead of entering
	/// deck-out; otherwise deck-out starts and the inventory grid is reset.
	/// </summary>
	void OnCharChangeByDeckOut()
	{
		if (BattlePlayManager.IsArenaFixedTurn() == true)
		{
			_objectCharChangeDeckOutButton.SendMessage("OnSelectCancel");
		}
		else
		{
			ChangeState(BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT);
			if (_objectCharChangeInvenGrid.activeInHierarchy == true)
				_objectCharChangeInvenGrid.SendMessage("SetDefaultInventory");
		}
	}

	/// <summary>
	/// Returning from deck-out to character change makes ChangeCharChange clear the deck selection.
	/// </summary>
	void OnCharChangeByDeckOutCancel()
	{
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
	}

	/// <summary>
	/// Enters character change first, because a real state change switches off and hides the sort
	/// window. Showing it before ChangeState would hide it again at once. The window is then moved
	/// to the character sort button's position and told it sorts characters.
	/// </summary>
	void OnCharChangeByCharSort()
	{
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
		if (_objectCharChangeInvenGrid.activeInHierarchy == true)
			_objectCharChangeInvenGrid.SendMessage("SetDefaultInventory");
		_objectInvenSortWindow.SetActive(true);
		_transformInvenSortWindow.localPosition = _transformCharSortButton.localPosition;
		_objectInvenSortWindow.SendMessage("SetInvenType", BattleReadyExtendInvenSortType.BREIST_CHAR);
		_objectInvenSortWindow.SendMessage("SetShow", 0.0f);
	}

	void OnCharChangeByCharSortCancel()
	{
		if (_objectInvenSortWindow.activeInHierarchy == true)
			_objectInvenSortWindow.SendMessage("SetHide");
	}

	/// <summary>
	/// Forwards the committed sort to the character grid only while that grid is active.
	/// </summary>
	void OnCharChanageByCharSortCommit()
	{
		if (_objectCharChangeInvenGrid.activeInHierarchy == true)
			_objectCharChangeInvenGrid.SendMessage("SetCharSortCommit");
	}

	/// <summary>
	/// Enters select, which fades in and sends OnOwnerDeckSelecting with true, before forwarding
	/// the inventory index to this object's components.
	/// </summary>
	void OnCharChangeSelect(uint _invenIndex)
	{
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE_SELECT);
		gameObject.SendMessage("OnInvenSelectCharacter", _invenIndex);
	}

	/// <summary>
	/// OnCloseProcess is sent directly as well, so it also goes out when the state is already
	/// character change and ChangeState does nothing.
	/// </summary>
	void OnArenaTurnEnd()
	{
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
		gameObject.SendMessage("OnCloseProcess");
	}

	void OnCharChangeCancel()
	{
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
	}

	/// <summary>
	/// Sends OnSelectAutoDeckBatch with 1, where OnAutoDeckBatch sends 0. In new star duel setting
	/// the ban widget and ban button are closed first.
	/// </summary>
	public void OnCharSequenceAuto()
	{
		if (BattlePlayManager.IsNewStarDuelSettingMode() == true)
		{
			OnCloseBanCharWidget();
			OnCloseBanCharButton();
		}
		gameObject.SendMessage("OnSelectAutoDeckBatch", GameUtil.ParseInt(1));
	}

	/// <summary>
	/// Reorders the owner's deck automatically, plays the reorder effect and sound, and switches
	/// the order view back to local.
	/// </summary>
	void OnAcceptCharSequenceAuto()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		ownerPlayData.AutoSequence();
		gameObject.SendMessage("OnOwnerAutoSequenceEff");
		BattlePlayManager.SetSequenceLocalView(true);
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckOrderSequence);
	}

	/// <summary>
	/// Resets the order to its initial sequence and returns to the local view.
	/// </summary>
	public void OnCharSequenceInit()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		ownerPlayData.InitSequence();
		BattlePlayManager.SetSequenceLocalView(true);
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckOrderSequence);
	}

	/// <summary>
	/// The local view is set before the deck's sequence exception is applied.
	/// </summary>
	public void OnCharSequenceLocalView()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		BattlePlayManager.SetSequenceLocalView(true);
		ownerPlayData.SetDeckSequenceException();
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckOrderSequence);
	}

	/// <summary>
	/// The world view lasts only until the next real state change, because ChangeStateAfterProcess
	/// sets the local view again every time.
	/// </summary>
	public void OnCharSequenceWorldView()
	{
		BattlePlayManager.SetSequenceLocalView(false);
		BattlePlayManager.CreateWorldSequence();
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckOrderSequence);
	}

	/// <summary>
	/// Switches to character change and filters the inventory by the chosen set code.
	/// </summary>
	void OnSetEffectCharSort(int _setCode)
	{
		ChangeState(BattleReadyState.BRS_CHAR_CHANGE);
		if (_objectCharChangeInvenGrid.activeInHierarchy == true)
			_objectCharChangeInvenGrid.SendMessage("SetSelectSetEffect", _setCode);
	}

	/// <summary>
	/// Follows the same order as the character sort: the state changes first, then the window is
	/// shown at the friend sort button's position.
	/// </summary>
	void OnFriendChangeByFriendSort()
	{
		ChangeState(BattleReadyState.BRS_FRIEND_CHANGE);
		_objectInvenSortWindow.SetActive(true);
		_transformInvenSortWindow.localPosition = _transformFriendSortButton.localPosition;
		_objectInvenSortWindow.SendMessage("SetInvenType", BattleReadyExtendInvenSortType.BREIST_FRIEND);
		_objectInvenSortWindow.SendMessage("SetShow", 0.0f);
	}

	void OnFriendChangeByFriendSortCancel()
	{
		if (_objectInvenSortWindow.activeInHierarchy == true)
			_objectInvenSortWindow.SendMessage("SetHide");
	}

	void OnFriendChanageByFriendSortCommit()
	{
		if (_objectFriendChangeInvenGrid.activeInHierarchy == true)
			_objectFriendChangeInvenGrid.SendMessage("SetFriendSortCommit");
	}

	/// <summary>
	/// Enters friend select, which fades in, before passing the chosen friend to this object's
	/// components.
	/// </summary>
	void OnFriendChangeSelect(FriendCharItemData _friendCharItemData)
	{
		ChangeState(BattleReadyState.BRS_FRIEND_CHANGE_SELECT);
		gameObject.SendMessage("OnFriendSelectCharacter", _friendCharItemData);
	}

	void OnFriendChangCancel()
	{
		ChangeState(BattleReadyState.BRS_FRIEND_CHANGE);
	}

	void OnFriendDeckUpdate(SimpleBattleData _leaderCharData)
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		ownerPlayData.FriendDeckUpdate(_leaderCharData);
	}

	/// <summary>
	/// Removes the friend and returns to the main state.
	/// </summary>
	void BattleStartFriendDeckOut()
	{
		OnFriendDeckOut();
		ChangeState(BattleReadyState.BRS_MAIN);
	}

	/// <summary>
	/// Clears the friend from the deck and from the battle manager, redraws the owner's formation
	/// and set effects, and plays the deck-out sound.
	/// </summary>
	void OnFriendDeckOut()
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		ownerPlayData.FriendDeckOut();
		BattlePlayManager.SetSelectFriendCharItemData(null);
		gameObject.SendMessage("OnDeckGridFormationShow", BattlePlayManager.GetOwnerTeam());
		UpdateSetEffectList(BattlePlayManager.GetOwnerTeam());
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckOutCharacter);
	}

	/// <summary>
	/// The four ban methods forward only when the new star duel window exists and is active, so in
	/// other modes a call has no effect.
	/// </summary>
	void OnOpenBanCharWidget()
	{
		if (_objectNewStarDuelWindow != null && _objectNewStarDuelWindow.activeInHierarchy == true)
			_objectNewStarDuelWindow.SendMessage("OnOpenBanCharWidget");
	}

	void OnCloseBanCharWidget()
	{
		if (_objectNewStarDuelWindow != null && _objectNewStarDuelWindow.activeInHierarchy == true)
			_objectNewStarDuelWindow.SendMessage("OnCloseBanCharWidget");
	}

	void OnOpenBanCharButton()
	{
		if (_objectNewStarDuelWindow != null && _objectNewStarDuelWindow.activeInHierarchy == true)
			_objectNewStarDuelWindow.SendMessage("OnOpenBanCharButton");
	}

	void OnCloseBanCharButton()
	{
		if (_objectNewStarDuelWindow != null && _objectNewStarDuelWindow.activeInHierarchy == true)
			_objectNewStarDuelWindow.SendMessage("OnCloseBanCharButton");
	}

	/// <summary>
	/// Throttle shared by custom and auto deck loads. It returns true, meaning blocked, during
	/// battle start or when less than _customDeckChangeLimitSeconds has passed since the last
	/// accepted load. Only an accepted call moves the timestamp, so rapid taps do not extend the
	/// wait.
	/// </summary>
	bool IsCustomDeckChangeLimit()
	{
		// Once the battle is starting, deck loading is always blocked.
		if (_battleReadyState == BattleReadyState.BRS_BATTLE_START)
			return true;
		float _seconds;
		System.DateTime _now = System.DateTime.Now;
		// Ticks are 100 ns, so dividing by 10,000,000 gives seconds. 4,000,000 ticks is 0.4 s,
		// which is under the default 1.0 and blocks the load.
		_seconds = (_now.Ticks - _customDeckChangeTicks) / 10000000f;
		if (_seconds < _customDeckChangeLimitSeconds)
			return true;
		_customDeckChangeTicks = System.DateTime.Now.Ticks;
		return false;
	}

	public void OnPrevDeckBatch()
	{

	}

	/// <summary>
	/// Loads the saved custom deck stored under _index into the owner's play data and refreshes the
	/// deck and set effects through this object's components. A missing deck or missing play data
	/// does nothing, and so does a call inside the throttle window. The sound plays only when the
	/// deck's cost is above zero.
	/// </summary>
	public void OnCustomDeckBatch(int _index)
	{
		if (IsCustomDeckChangeLimit() == true)
			return;
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		CustomDeckBasic customDeckBasic = null;
		customDeckBasic = CharDeckManager.GetCustomDeckBasicByKey(_index);
		if (customDeckBasic == null)
			return;
		ownerPlayData.SetCustomSaveDeck(customDeckBasic);
		gameObject.SendMessage("OnOwnerCharDeckInByFull");
		// Because this goes through SendMessage, this class's own UpdateSetEffectList runs along
		// with any other receiver.
		gameObject.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());
		if (customDeckBasic.GetDeckCost() > 0)
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckCustomBatch);
		CheckWidgetByBattleModeType();
	}

	/// <summary>
	/// While auto batch is still locked, builds the unlock hint from the configured campaign season
	/// 1 stage: '$' becomes the season text and '@' the chapter and stage, so chapter 3 and stage 5
	/// give '3-5'. If that stage is not found, a fixed message is shown instead. Once unlocked, it
	/// sends OnSelectAutoDeckBatch with 0.
	/// </summary>
	public void OnAutoDeckBatch()
	{
		if (BackButtonManager.IsBattleReadyExtendWindowButtonBlock() == true)
			return;
		if (GameDefaultData.IsAbleAutoBatch() == false)
		{
			string _msg = LocalTextData.GetLocalText(2204);
			CampaignModeBattleBasic _campaignModeBattleBasic = CampaignModeData.Data(CampaignModeType.CMT_SEASON1)
				.GetCampaignBattleBasicByNumber(GameDefaultData.Data._autoDeckBatchOpenCampaignStage, false);
			if (_campaignModeBattleBasic != null)
			{
				int _chapterIndex = _campaignModeBattleBasic._chapterIndex;
				int _stageIndex = CampaignModeData.Data(CampaignModeType.CMT_SEASON1)
					.GetChapterStageNumberByNumber(GameDefaultData.Data._autoDeckBatchOpenCampaignStage);
				string _format = LocalTextData.GetLocalText(1495);
				string _formatValue = string.Format("{0}-{1}", _chapterIndex, _stageIndex);
				_format = _format.Replace("$", CampaignModeData.Data(CampaignModeType.CMT_SEASON1).GetSeasonLocalText());
				_format = _format.Replace("@", _formatValue);
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(_msg + LocalTextData.GetLocalText(30000) + " " + _format, null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE));
			}
			else
			{
				if (FindObjectManager.instance != null)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2799), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE));
			}
			return;
		}
		if (BattlePlayManager.IsNewStarDuelSettingMode() == true)
		{
			OnCloseBanCharWidget();
			OnCloseBanCharButton();
		}
		gameObject.SendMessage("OnSelectAutoDeckBatch", GameUtil.ParseInt(0));
	}

	/// <summary>
	/// Applies the auto formation for the current mode, then refreshes deck, set effects, button
	/// highlight and mode widgets. It is throttled like custom deck loads.
	/// </summary>
	void OnAcceptAutoDeckBatch()
	{
		if (IsCustomDeckChangeLimit() == true)
			return;
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		if (ownerPlayData == null)
			return;
		int arrayIndex = GetAutoDeckBatchType();
		BattleDeckFormation _bdf = BattleDeckFormationData.GetDeckFormationBasicByArray((int)FormationArrayType.FAT_NORMAL, arrayIndex);
		// A mode index with no formation entry falls back to the PVE formation.
		if (_bdf == null)
			_bdf = BattleDeckFormationData.GetDeckFormationBasicByArray((int)FormationArrayType.FAT_NORMAL, (int)AutoFormationArrayType.AFAT_PVE);
		ownerPlayData.SetCustomAutoDeck(_bdf);
		gameObject.SendMessage("OnOwnerCharDeckInByFull");
		gameObject.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckCustomBatch);
		if (_objectMainButtons.activeInHierarchy == true)
			_objectMainButtons.SendMessage("SetButtonSelect", _battleReadyState);
		CheckWidgetByBattleModeType();
	}

	/// <summary>
	/// Picks the auto formation index: PVE by default, replaced by the territorial object's attack
	/// character limit, the guild defence member cap or the world boss's own index, each only when
	/// its data is found.
	/// </summary>
	int GetAutoDeckBatchType()
	{
		int arrayIndex = (int)AutoFormationArrayType.AFAT_PVE;
		if (BattlePlayManager.IsTerritorialExpansion() == true)
		{
			TerritoryInvenBasic territoryInvenBasic = BattlePlayManager.GetTerritoryInvenBasic();
			if (territoryInvenBasic != null)
			{
				TerritorialObjectBasic territorialObjectBasic = TerritorialData.GetObjectData(territoryInvenBasic.GetObjectIndex());
				if (territorialObjectBasic != null)
					arrayIndex = (int)BattlePlayManager.GetAutoDeckBatchType(territorialObjectBasic._attackCharSelectLimit);
			}
		}
		else if (BattlePlayManager.IsGuildDeckSetting() == true)
		{
			if (GuildInfoData.GetGuildBattleModeData() != null)
				arrayIndex = (int)BattlePlayManager.GetAutoDeckBatchType(GuildInfoData.GetGuildBattleModeData()._guildDefenceMaxMember);
		}
		else if (BattlePlayManager.IsWorldBossOrTraing() == true)
		{
			WorldBossBasic wbb = BattlePlayManager.GetWorldBossBasic();
			if (wbb != null)
				arrayIndex = wbb._autoFormationArrayIndex;
		}
		return arrayIndex;
	}

	/// <summary>
	/// The Message helpers each activate the local message box and send it one text; the count
	/// message also picks mode-specific wording.
	/// </summary>
	void MessageDeckInCostFailed()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(111), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void MessageBattleStartCostFailed()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2199), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void MessageDeckInCharCodeAlready()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(362), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// Territory and the general case put the deck limit into '@', so a limit of 5 gives '5'. Arena
	/// picks its text by battle state instead.
	/// </summary>
	void MessageDeckInCharCountFailed()
	{
		_objectMsgBox.SetActive(true);
		if (BattlePlayManager.IsTerritorialExpansion() == true)
		{
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
				LocalTextData.GetLocalText(374).Replace("@", BattlePlayManager.GetMaxDeckCharCountLimit().ToString()), null, MsgBoxType.MSG_BASE,
				0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
		else if (BattlePlayManager.IsArena() == true)
		{
			// Both ends of the turn start to turn-end-ready range count. Inside it, the player's
			// own turn shows the turn's maximum count and the other side's turn a different text;
			// outside it, a third text is shown.
			if ((int)ArenaBattleManager.instance.GetState() >= (int)ArenaBattleState.ABS_TURN_START &&
				(int)ArenaBattleManager.instance.GetState() <= (int)ArenaBattleState.ABS_TURN_END_READY)
			{
				if (ArenaBattleManager.instance.IsMyTurn() == true)
				{
					_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
						LocalTextData.GetLocalText(1813).Replace("@", ArenaBattleManager.instance.GetStateTurnMaxCharCount().ToString()), null, MsgBoxType.MSG_BASE,
						0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
				else
				{
					_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
						LocalTextData.GetLocalText(399), null, MsgBoxType.MSG_BASE,
						0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
				}
			}
			else
			{
				_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
					LocalTextData.GetLocalText(401), null, MsgBoxType.MSG_BASE,
					0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(
				LocalTextData.GetLocalText(358).Replace("@", BattlePlayManager.GetMaxDeckCharCountLimit().ToString()), null, MsgBoxType.MSG_BASE,
				0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	void MessageFriendGoldFailed()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(21), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// Maps the four character types to their text; any other value gives an empty string.
	/// </summary>
	string GetCharTypeLocal(int _charType)
	{
		string localMsg = string.Empty;
		switch ((CharType)_charType)
		{
		case CharType.CT_ATTACK:
			localMsg = LocalTextData.GetLocalText(29);
			break;
		case CharType.CT_DEFENSE:
			localMsg = LocalTextData.GetLocalText(30);
			break;
		case CharType.CT_MAGIC:
			localMsg = LocalTextData.GetLocalText(31);
			break;
		case CharType.CT_RECOVERY:
			localMsg = LocalTextData.GetLocalText(32);
			break;
		}
		return localMsg;
	}

	void MessageSpecialModeNotUsableCharType(int _charType)
	{
		string msg = LocalTextData.GetLocalText(1463);
		msg = msg.Replace("@", GetCharTypeLocal(_charType));
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(msg, null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// Splits the usable code on '*' and lists each type's text followed by a space, so '1*3'
	/// becomes the texts for types 1 and 3, each followed by ' '. int.Parse throws on a piece that
	/// is not a number.
	/// </summary>
	void MessageSpecialModeUsableCharType(string _usableTypeCode)
	{
		string[] strs = _usableTypeCode.Split('*');
		string msg = LocalTextData.GetLocalText(1464);
		string setMsg = string.Empty;
		string setCharMsg = " ";
		for (int i = 0; i < strs.Length; ++i)
			setMsg += GetCharTypeLocal(int.Parse(strs[i])) + setCharMsg;
		msg = msg.Replace("@", setMsg);
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(msg, null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void MessageTerritorialDefenseChar()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2254), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void MessageWorldBossRequireStar()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2765), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void MessageAllDeckOneCharType()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(442), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	void MessageNewStarDuelGroupCodeMaxUse()
	{
		_objectMsgBox.SetActive(true);
		_objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2849), null, MsgBoxType.MSG_BASE,
			0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
	}

	/// <summary>
	/// Success callback of the movement purchase; this object's components refresh the AP display.
	/// </summary>
	void OnCompleteByMovement()
	{
		gameObject.SendMessage("UpdateAPRecharge");
	}

	/// <summary>
	/// Asks the server to use one of the item, and only when at least one is held.
	/// </summary>
	void OnUseItemInvenRandomBox(ItemInvenBasic _itemInvenBasic)
	{
		if (_itemInvenBasic.GetCount() > 0)
			WebServerModule.instance.Request(new ItemInvenResourceUse(_itemInvenBasic, 1,
				new WebRequestBasic.RequestCompleteDelegate(OnCompleteResourceUseRequest)));
	}

	/// <summary>
	/// Refreshes the start button if it is active and asks this object's components to update the
	/// AP recharge.
	/// </summary>
	void OnStartButtonUpdate()
	{
		if (_objectMainButtonsByStart.activeInHierarchy == true)
			_objectMainButtonsByStart.SendMessage("SetButton");
		gameObject.SendMessage("UpdateAPRecharge");
	}

	/// <summary>
	/// Success callback of the item use. It shows the movement gained for the user's level with a
	/// suffix text, then refreshes the start button whether or not the box could be shown.
	/// </summary>
	void OnCompleteResourceUseRequest()
	{
		if (FindObjectManager.instance != null)
		{
			System.Text.StringBuilder sb = new System.Text.StringBuilder();
			sb.Length = 0;
			if (_movementItemInvenBasic != null)
			{
				ResourcesBasic _resourcesBasic = ResourcesData.GetResourcesBasicByCode(_movementItemInvenBasic.GetCode());
				if (_resourcesBasic != null)
				{
					int _movement = UserLevelupInfoData.GetLevelMovement(UserDataManager.UserData.GetLevel());
					sb.Append(_movement.ToString()).Append(LocalTextData.GetLocalText(1618));
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(sb.ToString(), null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE));
				}
			}
		}
		OnStartButtonUpdate();
	}

	/// <summary>
	/// The failure text depends on the goods' currency: resources show the resource name plus a
	/// text, the listed currencies show their lack message, and other types show nothing.
	/// </summary>
	void OnBuyFailed()
	{
		if (_movementDataBasic == null) return;
		switch ((ElementType)_movementDataBasic._buyType)
		{
		case ElementType.ET_RESOURCES:
		{
			ResourcesBasic rb = ResourcesData.GetResourcesBasicByCode(_movementDataBasic._buyCode);
			if (rb != null && FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData((rb._nameNoneBB + LocalTextData.GetLocalText(237)), null,
					MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE));
		}
		break;
		case ElementType.ET_GOLD:
		case ElementType.ET_JEWELRY:
		case ElementType.ET_ESCORTSTONE:
		case ElementType.ET_MEDAL:
		case ElementType.ET_HONORPOINT:
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetCurrencyMentLack(_movementDataBasic._buyType), null,
					MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE));
			break;
		}
	}

	/// <summary>
	/// Purchase limit reached; the box shows only when movement goods were set up.
	/// </summary>
	void OnBuyFailedLimitCount()
	{
		if (_movementDataBasic == null)
			return;
		if (FindObjectManager.instance != null)
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(430), null,
				MsgBoxType.MSG_TIMECLOSE, 1.0f, MsgCommandType.MCT_NONE));
	}

	/// <summary>
	/// Saves the duel deck only when its count equals the limit exactly. Over the limit shows an
	/// error with the limit in '@', under it opens a yes/no box, and an exact match returns to main
	/// and saves the duel or new star duel deck. Example: limit 5 with count 4 opens the question,
	/// and count 6 shows the error.
	/// </summary>
	public void OnExtendDuelDeckSave()
	{
		int count = BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true);
		if (BattlePlayManager.GetMaxDeckCharCountLimit() < count)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(
					LocalTextData.GetLocalText(358).Replace("@", BattlePlayManager.GetMaxDeckCharCountLimit().ToString()), null, MsgBoxType.MSG_SHADOW_OK,
					0.0f, MsgCommandType.MCT_NONE));
			}
		}
		else if (BattlePlayManager.GetMaxDeckCharCountLimit() > count)
		{
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2325), gameObject, MsgBoxType.MSG_YESNO,
					0.0f, 2327, 2328));
			}
		}
		else
		{
			ChangeState(BattleReadyState.BRS_MAIN);
			if (BattlePlayManager.IsDuelBattleSettingMode() == true)
				CharDeckManager.SaveDuelDeckToServer();
			else if (BattlePlayManager.IsNewStarDuelSettingMode() == true)
				CharDeckManager.SaveNewStarDuelDeckToServer();
		}
	}

	/// <summary>
	/// Discards edits by rebuilding the play data from the saved duel deck, comparing the two, and
	/// telling the game manager and this object's components to redraw.
	/// </summary>
	public void OnExtendRevertDuelDeck()
	{
		ChangeState(BattleReadyState.BRS_MAIN);
		if (BattlePlayManager.IsDuelBattleSettingMode() == true)
		{
			BattlePlayManager.SetPlayDataByDuelDeckSetting();
			CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetDuelDeck(), BattlePlayManager.GetOwnerPlayData());
		}
		else if (BattlePlayManager.IsNewStarDuelSettingMode() == true)
		{
			BattlePlayManager.SetPlayDataByNewStarDuelDeckSetting();
			CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetNewStarDuelDeck(), BattlePlayManager.GetOwnerPlayData());
		}
		_objectGameManager.SendMessage("SetPlayData");
		gameObject.SendMessage("OnOwnerCharDeckInByFull");
		gameObject.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());
	}

	/// <summary>
	/// Allocation requires exactly _defenceCharLimit characters, counted with false: a limit of 3
	/// with 2 chosen shows the error with '3', and a match opens a yes/no box whose OK in OnMsgOk
	/// saves through SetTerritorialDefenceDeck. Relocation saves straight away. In allocation
	/// nothing happens when FindObjectManager has no instance.
	/// </summary>
	public void OnTerritorialDefenceDeckSave()
	{
		if (BattlePlayManager.IsTerritorialDefenceAllocate() == true)
		{
			if (FindObjectManager.instance != null)
			{
				TerritoryInvenBasic tib = BattlePlayManager.GetTerritoryInvenBasic();
				if (tib == null) return;
				TerritorialObjectBasic tob = tib.GetObjectBasic();
				if (tob == null) return;
				BattlePlayData bpd = BattlePlayManager.GetOwnerPlayData();
				int _defenceCharLimit = tob._defenceCharLimit;
				int _selectCharCount = bpd.GetDeckCharDataCount(false);
				if (_selectCharCount != _defenceCharLimit)
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(
						LocalTextData.GetLocalText(2636).Replace("@", _defenceCharLimit.ToString()), null, MsgBoxType.MSG_SHADOW_OK,
						0.0f, MsgCommandType.MCT_NONE));
				else
					FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2626), gameObject, MsgBoxType.MSG_YESNO,
						0.0f, 2170, 1693));
			}
		}
		else
		{
			SetTerritorialDefenceDeckRelocate();
		}
	}

	/// <summary>
	/// The relocation save needs no follow-up, so no callback is passed.
	/// </summary>
	void SetTerritorialDefenceDeckRelocate()
	{
		ChangeState(BattleReadyState.BRS_MAIN);
		CharDeckManager.SaveTerritorialDefenceDeck(null);
	}

	void SetTerritorialDefenceDeck()
	{
		ChangeState(BattleReadyState.BRS_MAIN);
		CharDeckManager.SaveTerritorialDefenceDeck(new UnityEngine.Events.UnityAction(OnCompleteTerritorialDefeceDeckSave));
	}

	/// <summary>
	/// After the first save the battle mode becomes relocation, so the main buttons are hidden and
	/// built again after _hideAndShowDelaySeconds.
	/// </summary>
	void OnCompleteTerritorialDefeceDeckSave()
	{
		BattlePlayManager.SetBattleModeType(BattleModeType.BATTLE_MODE_TERRITORIAL_DEFENCE_RELOCATE, true);
		_objectMainButtons.SendMessage("SetHide");
		StartCoroutine("DelayMainButtonShow", _hideAndShowDelaySeconds);
	}

	/// <summary>
	/// SetMainButtons runs after the delay, once the mode has already changed, so the buttons are
	/// built under the relocation mode.
	/// </summary>
	IEnumerator DelayMainButtonShow(float _seconds)
	{
		yield return new WaitForSeconds(_seconds);
		_objectMainButtons.SetActive(true);
		_objectMainButtons.SendMessage("SetMainButtons");
		_objectMainButtons.SendMessage("SetShow", 1.0f);
	}

	/// <summary>
	/// Reloads allocation or relocation data from the territory entry and redraws; the comparison
	/// against the saved territory deck runs last.
	/// </summary>
	public void OnTerritorialDefenceDeckRevert()
	{
		ChangeState(BattleReadyState.BRS_MAIN);
		if (BattlePlayManager.IsTerritorialDefenceAllocate() == true)
		{
			BattlePlayManager.SetPlayDataByTerritoryDefence(BattlePlayManager.GetTerritoryInvenBasic());
		}
		else if (BattlePlayManager.IsTerritorialDefenceRelocate() == true)
		{
			BattlePlayManager.SetPlayDataByTerritoryDefenceRelocation(BattlePlayManager.GetTerritoryInvenBasic());
		}
		_objectGameManager.SendMessage("SetPlayData");
		gameObject.SendMessage("OnOwnerCharDeckInByFull");
		gameObject.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());
		CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetTerritoryDeck(BattlePlayManager.GetTerritoryInvenBasic()), BattlePlayManager.GetOwnerPlayData());
	}

	/// <summary>
	/// Saving the guild war defence deck is refused while the match type is GWMT_MATCH.
	/// </summary>
	public void OnGuildwarDefenceDeckSave()
	{
		if (GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH)
		{
			if (FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2990), null, MsgBoxType.MSG_SHADOW_OK,
					0.0f, MsgCommandType.MCT_NONE));
		}
		else
		{
			ChangeState(BattleReadyState.BRS_MAIN);
			CharDeckManager.SaveGuildwarDeckToServer();
		}
	}

	/// <summary>
	/// Restores the saved guild war defence deck and redraws, like the other revert methods.
	/// </summary>
	public void OnGUildwarDefenceDeckRevert()
	{
		ChangeState(BattleReadyState.BRS_MAIN);
		BattlePlayManager.SetPlayDataByGuildWarsDefence();
		_objectGameManager.SendMessage("SetPlayData");
		gameObject.SendMessage("OnOwnerCharDeckInByFull");
		gameObject.SendMessage("UpdateSetEffectList", BattlePlayManager.GetOwnerTeam());
		CharDeckManager.CheckDeckCompareByBattlePlayData(CharDeckManager.GetGuildwarDeck(), BattlePlayManager.GetOwnerPlayData());
	}

	void OnUpdateDuelDeckSettingButton()
	{
		_objectMainButtons.SendMessage("OnUpdateDuelDeckButton");
	}

	/// <summary>
	/// Activated first because SendMessage does not reach an inactive object.
	/// </summary>
	void OnUpdateTerritoryDeckSettingButton()
	{
		if (!_objectMainButtons.activeInHierarchy)
			_objectMainButtons.SetActive(true);
		_objectMainButtons.SendMessage("OnUpdateTerritoryDeckButton");
	}

	void OnUpdateGuildWarDeckSettingButton()
	{
		_objectMainButtons.SendMessage("OnUpdateGuildWarDeckButton");
	}

	/// <summary>
	/// Started by name with the object that must be told when hiding is done.
	/// </summary>
	void LeaveDeckBatchToHide(GameObject _object)
	{
		StartCoroutine("LeaveDeckBatchToHideProcess", _object);
	}

	/// <summary>
	/// If a panel is open, returns to main and waits 0.2 s before the main buttons are hidden. It
	/// then hides the buttons and the effect list, closes the auto batch tip and sends
	/// OnCompleteHideProcess to _object, which must not be null.
	/// </summary>
	IEnumerator LeaveDeckBatchToHideProcess(GameObject _object)
	{
		if (_battleReadyState != BattleReadyState.BRS_MAIN)
		{
			ChangeState(BattleReadyState.BRS_MAIN);
			yield return new WaitForSeconds(0.2f);
		}
		if (_objectMainButtons.activeInHierarchy == true)
			_objectMainButtons.SendMessage("SetHide");
		if (_objectDeckEffectList.activeInHierarchy == true)
			_objectDeckEffectList.SetActive(false);
		gameObject.SendMessage("OnCloseAutoDeckBatchTip");
		_object.SendMessage("OnCompleteHideProcess");
	}

	/// <summary>
	/// Replays the ready start and the start click through SendMessage, so every component on this
	/// object with those method names runs them too.
	/// </summary>
	void OnProcessBattleRepeat()
	{
		gameObject.SendMessage("SetBattleReadyStart");
		gameObject.SendMessage("OnMainButtonsByStartClick");
	}

	/// <summary>
	/// Skips validation and the server request: the state becomes battle start and the completion
	/// runs at once.
	/// </summary>
	void OnProcessDuelBattleStart()
	{
		ChangeState(BattleReadyState.BRS_BATTLE_START);
		gameObject.SendMessage("OnBattleStartComplete");
	}

	/// <summary>
	/// Leaves character select for character change when select is open; any other state is left
	/// alone.
	/// </summary>
	void OnProcessWorldBossBattleInfo()
	{
		if (_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_SELECT)
			OnCharChangeCancel();
	}

	/// <summary>
	/// The only place where states change, apart from SetBattleReadyStart. A call for the current
	/// state returns before anything runs. Otherwise tooltips close and the screen fades out, and
	/// the new state's Change method cleans up after the old state; main and battle start both tear
	/// down the old panel. The field is then updated and ChangeStateAfterProcess broadcasts it. The
	/// Change methods receive the field before it is overwritten, so they get the previous state.
	/// </summary>
	void ChangeState(BattleReadyState _state)
	{
		if (_battleReadyState == _state)
			return;
		ChangeStateBeforeProcess();
		switch (_state)
		{
		case BattleReadyState.BRS_MAIN:
		case BattleReadyState.BRS_BATTLE_START:
			ChangeMainPrevState(_battleReadyState);
			break;
		case BattleReadyState.BRS_CHAR_CHANGE:
			ChangeCharChange(_battleReadyState);
			break;
		case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
			ChangeCharChangeDeckOut(_battleReadyState);
			break;
		case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
			ChangeCharChangeSelect(_battleReadyState);
			break;
		case BattleReadyState.BRS_CHAR_SEQUENCE:
			ChangeCharSequence(_battleReadyState);
			break;
		case BattleReadyState.BRS_SET_EFFECT:
			ChangeSetEffect(_battleReadyState);
			break;
		case BattleReadyState.BRS_FRIEND_CHANGE:
			ChangeFriendChange(_battleReadyState);
			break;
		case BattleReadyState.BRS_FRIEND_CHANGE_SELECT:
			ChangeFriendChangeSelect(_battleReadyState);
			break;
		case BattleReadyState.BRS_SAVE_DECK_SELECT:
			ChangeDeckSaveSelect(_battleReadyState);
			break;
		case BattleReadyState.BRS_CUSTOM_BATCH_SELECT:
			ChangeCustomBatchSelect(_battleReadyState);
			break;
		}
		_battleReadyState = _state;
		ChangeStateAfterProcess();
	}

	/// <summary>
	/// Runs before every real state change. Select, deck-out, sequence and friend select fade back
	/// in inside their own Change methods.
	/// </summary>
	void ChangeStateBeforeProcess()
	{
		gameObject.SendMessage("OnCloseAllTooltip");
		gameObject.SendMessage("SetBlackFadeOut");
	}

	/// <summary>
	/// Cancels button selections that do not belong to the new state. The state cannot be both
	/// character change and friend change, so one of the two checks always hides the sort window if
	/// it is active.
	/// </summary>
	void ChangeStateAfterProcess()
	{
		if (_battleReadyState != BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT &&
			_objectCharChangeDeckOutButton.activeInHierarchy == true)
			_objectCharChangeDeckOutButton.SendMessage("OnSelectCancel");
		if (_battleReadyState != BattleReadyState.BRS_CHAR_CHANGE)
		{
			if (_objectCharChangeCharSortButton.activeInHierarchy == true)
				_objectCharChangeCharSortButton.SendMessage("OnSelectCancel");
			if (_objectInvenSortWindow.activeInHierarchy == true)
				_objectInvenSortWindow.SendMessage("SetHide");
		}
		if (_battleReadyState != BattleReadyState.BRS_FRIEND_CHANGE)
		{
			if (_objectFriendChangeFriendSortButton.activeInHierarchy == true)
				_objectFriendChangeFriendSortButton.SendMessage("OnSelectCancel");
			if (_objectInvenSortWindow.activeInHierarchy == true)
				_objectInvenSortWindow.SendMessage("SetHide");
		}
		// The state goes to help, the team grid, the game manager and the main buttons, in that
		// order.
		gameObject.SendMessage("ChangeStateByHelp", _battleReadyState);
		gameObject.SendMessage("SetBattleReadyStateToTeamGrid", _battleReadyState);
		_objectGameManager.SendMessage("SetBattleReadyState", _battleReadyState);
		if (_objectMainButtons.activeInHierarchy == true)
			_objectMainButtons.SendMessage("SetButtonSelect", _battleReadyState);
		if (_objectNewStarDuelWindow != null && _objectNewStarDuelWindow.activeInHierarchy == true)
		{
			if (_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE ||
				_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_SELECT ||
				_battleReadyState == BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT)
			{
				_objectNewStarDuelWindow.SendMessage("OnCharChangeEnter");
			}
			else
			{
				_objectNewStarDuelWindow.SendMessage("OnCharChangeExit");
			}
		}
		if (_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy == true &&
			_battleReadyState == BattleReadyState.BRS_MAIN)
			_objectWidgetMain.SendMessage("CheckPartyRaidStartButton");
		// Every state change sets the local order view, ending any world view.
		BattlePlayManager.SetSequenceLocalView(true);
	}

	/// <summary>
	/// Closes whatever the previous state opened. In the character change states arena keeps its
	/// inventory and window but still hides the cost and deck selection. Leaving the order panel
	/// commits the sequence, which needs owner play data.
	/// </summary>
	void ChangeMainPrevState(BattleReadyState _prevState)
	{
		BattlePlayData ownerPlayData = BattlePlayManager.GetOwnerPlayData();
		switch (_prevState)
		{
		case BattleReadyState.BRS_CHAR_CHANGE:
		case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
		case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
			if (BattlePlayManager.IsArena() == true)
			{

			}
			else
			{
				_objectCharChangeInvenGrid.SendMessage("OnUnSelect");
				_objectCharChangeWindow.SendMessage("SetHide");
				_objectCharChangeInvenPanel.SendMessage("SetHide");
			}
			gameObject.SendMessage("OnOwnerCostHide");
			gameObject.SendMessage("OnOwnerDeckUnSelecting");
			break;
		case BattleReadyState.BRS_CHAR_SEQUENCE:
			gameObject.SendMessage("OnOwnerCharSequenceStateHide");
			_objectCharSequence.SendMessage("SetHide");
			ownerPlayData.CommitSequence();
			break;
		case BattleReadyState.BRS_SET_EFFECT:
			_objectSetEffectWindow.SendMessage("SetHide");
			_objectSetEffectPanel.SendMessage("SetHide");
			break;
		case BattleReadyState.BRS_FRIEND_CHANGE:
		case BattleReadyState.BRS_FRIEND_CHANGE_SELECT:
			_objectFriendChangeInvenGrid.SendMessage("OnUnSelect");
			gameObject.SendMessage("OnOwnerFriendUnSelecting");
			_objectFriendChangeWindow.SendMessage("SetHide");
			_objectFriendChangeInvenPanel.SendMessage("SetHide");
			break;
		case BattleReadyState.BRS_SAVE_DECK_SELECT:
			_objectCustomBatchSaveWindow.SetActive(false);
			break;
		case BattleReadyState.BRS_CUSTOM_BATCH_SELECT:
			_objectCustomBatchWindow.SendMessage("SetHide");
			_objectCustomBatchListPanel.SendMessage("SetHide");
			break;
		}
	}

	/// <summary>
	/// Cleans up after deck-out, select or set effect, then opens the character window and
	/// inventory with the cost display. The sort window is switched off in every case.
	/// </summary>
	void ChangeCharChange(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_MAIN:
			break;
		case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
			gameObject.SendMessage("OnOwnerDeckUnSelecting");
			break;
		case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
			if (_objectGameWidgetArena != null && _objectGameWidgetArena.activeInHierarchy == true)
			{
				_objectGameWidgetArena.SendMessage("ResetCharContain");
			}
			if (_objectCharChangeInvenGrid.activeInHierarchy == true)
				_objectCharChangeInvenGrid.SendMessage("OnUnSelect");
			gameObject.SendMessage("OnOwnerDeckUnSelecting");
			if (_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy == true)
			{
				// World boss or training and party raid enable widget 1 when select is left; other
				// modes leave the widget unchanged.
				int _widgetChangeIndex = -1;
				if (BattlePlayManager.IsWorldBossOrTraing() == true)
					_widgetChangeIndex = 1;
				else if (BattlePlayManager.IsPartyRaidMode() == true)
					_widgetChangeIndex = 1;
				if (_widgetChangeIndex >= 0)
					_objectWidgetMain.SendMessage("EnableWidget", _widgetChangeIndex);
			}
			break;
		case BattleReadyState.BRS_SET_EFFECT:
			_objectSetEffectWindow.SendMessage("SetHide");
			_objectSetEffectPanel.SendMessage("SetHide");
			break;
		}
		// Arena sends OnCloseProcess instead of opening the window, and outside arena the window
		// opens only when it is not active itself.
		if (BattlePlayManager.IsArena() == true)
		{
			gameObject.SendMessage("OnCloseProcess");
		}
		else
		{
			if (_objectCharChangeWindow.activeSelf == false)
			{
				_objectCharChangeWindow.SetActive(true);
				_objectCharChangeWindow.SendMessage("SetShow", _windowShowSecods);
				_objectCharChangeInvenPanel.SetActive(true);
				_objectCharChangeInvenPanel.SendMessage("SetShow", _windowShowSecods);
				gameObject.SendMessage("OnOwnerCostShow");
			}
		}
		_objectInvenSortWindow.SetActive(false);
	}

	/// <summary>
	/// Coming from select clears it first; then fade in and OnOwnerDeckSelecting with false.
	/// </summary>
	void ChangeCharChangeDeckOut(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_CHAR_CHANGE_SELECT:
			_objectCharChangeInvenGrid.SendMessage("OnUnSelect");
			gameObject.SendMessage("OnOwnerDeckUnSelecting");
			break;
		}
		gameObject.SendMessage("SetBlackFadeIn");
		gameObject.SendMessage("OnOwnerDeckSelecting", false);
	}

	/// <summary>
	/// Coming from deck-out clears it first; then fade in and OnOwnerDeckSelecting with true.
	/// </summary>
	void ChangeCharChangeSelect(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_CHAR_CHANGE_DECK_OUT:
			gameObject.SendMessage("OnOwnerDeckUnSelecting");
			break;
		}
		gameObject.SendMessage("SetBlackFadeIn");
		gameObject.SendMessage("OnOwnerDeckSelecting", true);
	}

	/// <summary>
	/// Shows the order panel only if it is not active yet, and asks this object's components to
	/// show the order state.
	/// </summary>
	void ChangeCharSequence(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_MAIN:
			break;
		}
		gameObject.SendMessage("SetBlackFadeIn");
		if (_objectCharSequence.activeInHierarchy == false)
		{
			_objectCharSequence.SetActive(true);
			_objectCharSequence.SendMessage("SetShow", _windowShowSecods);
		}
		gameObject.SendMessage("OnOwnerCharSequenceStateShow");
	}

	/// <summary>
	/// Shows the set effect window and panel when they are not already active.
	/// </summary>
	void ChangeSetEffect(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_MAIN:
			break;
		}
		if (_objectSetEffectWindow.activeInHierarchy == false)
		{
			_objectSetEffectWindow.SetActive(true);
			_objectSetEffectWindow.SendMessage("SetShow", _windowShowSecods);
			_objectSetEffectPanel.SetActive(true);
			_objectSetEffectPanel.SendMessage("SetShow", _windowShowSecods);
		}
	}

	/// <summary>
	/// Coming from friend select clears that selection. The friend window and inventory are shown
	/// if hidden, and the sort window is switched off.
	/// </summary>
	void ChangeFriendChange(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_MAIN:
			break;
		case BattleReadyState.BRS_FRIEND_CHANGE_SELECT:
			_objectFriendChangeInvenGrid.SendMessage("OnUnSelect");
			gameObject.SendMessage("OnOwnerFriendUnSelecting");
			break;
		}
		if (_objectFriendChangeWindow.activeInHierarchy == false)
		{
			_objectFriendChangeWindow.SetActive(true);
			_objectFriendChangeWindow.SendMessage("SetShow", _windowShowSecods);
			_objectFriendChangeInvenPanel.SetActive(true);
			_objectFriendChangeInvenPanel.SendMessage("SetShow", _windowShowSecods);
		}
		_objectInvenSortWindow.SetActive(false);
	}

	void ChangeFriendChangeSelect(BattleReadyState _prevState)
	{
		gameObject.SendMessage("SetBlackFadeIn");
		gameObject.SendMessage("OnOwnerFriendSelecting");
	}

	void ChangeDeckSaveSelect(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_MAIN:
			break;
		}
		_objectCustomBatchSaveWindow.SetActive(true);
	}

	void ChangeCustomBatchSelect(BattleReadyState _prevState)
	{
		switch (_prevState)
		{
		case BattleReadyState.BRS_MAIN:
			break;
		}
		if (_objectCustomBatchWindow.activeInHierarchy == false)
		{
			_objectCustomBatchWindow.SetActive(true);
			_objectCustomBatchWindow.SendMessage("SetShow", _windowShowSecods);
			_objectCustomBatchListPanel.SetActive(true);
			_objectCustomBatchListPanel.SendMessage("SetShow", _windowShowSecods);
		}
	}

	void LoadLobbyScene()
	{
		LoadingManager.LoadLevelAsync(LevelType.LT_LOBBY);
	}

	/// <summary>
	/// Activates the list before sending, since an inactive object would not receive the message.
	/// </summary>
	void UpdateSetEffectList(TeamType _teamType)
	{
		_objectDeckEffectList.SetActive(true);
		_objectDeckEffectList.SendMessage("UpdateSetEffectList", _teamType);
	}

	void OnOwnerFirstCharSelect()
	{
		if (_objectCharChangeInvenGrid.activeInHierarchy == true)
			_objectCharChangeInvenGrid.SendMessage("OnFixedFirstCharSelect");
	}

	/// <summary>
	/// Refreshes the grid, the cost help, the set effects and the mode widgets after a character
	/// leaves the deck, and plays the deck-out sound.
	/// </summary>
	void OnOwnerCharDeckOut()
	{
		if (_objectCharChangeInvenGrid.activeInHierarchy == true)
			_objectCharChangeInvenGrid.SendMessage("UpdateGridItem");
		gameObject.SendMessage("ChangeCostHelp");
		UpdateSetEffectList(BattlePlayManager.GetOwnerTeam());
		GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._deckOutCharacter);
		CheckWidgetByBattleModeType();
	}

	/// <summary>
	/// Passes the selected deck slot to the inventory grid and, in arena, to the arena widget.
	/// </summary>
	void OnChangeDeckCharGridIndex(int _selectGrid)
	{
		if (_objectCharChangeInvenGrid.activeInHierarchy == true)
			_objectCharChangeInvenGrid.SendMessage("OnChangeDeckCharGridIndex", _selectGrid);
		if (BattlePlayManager.IsArena() == true)
		{
			_objectGameWidgetArena.SendMessage("OnChangeDeckCharGridIndex", _selectGrid);
		}
		CheckWidgetByBattleModeType();
	}

	void OnChangeFriendCharGridIndex(int _selectGrid)
	{
		if (_objectFriendChangeInvenGrid.activeInHierarchy == true)
			_objectFriendChangeInvenGrid.SendMessage("OnChangeFriendCharGridIndex", _selectGrid);
	}

	void OnChangeSaveDeckClose()
	{
		ChangeState(BattleReadyState.BRS_MAIN);
	}

	/// <summary>
	/// Only devil castle and the two world boss modes have widget updates; other modes do nothing.
	/// </summary>
	void CheckWidgetByBattleModeType()
	{
		switch ((BattleModeType)BattlePlayManager.GetBattleModeType())
		{
		case BattleModeType.BATTLE_MODE_DEVIL_CASTLE:
			CheckDevilCastleSpecialTerms();
			break;
		case BattleModeType.BATTLE_MODE_WORLD_BOSS:
		case BattleModeType.BATTLE_MODE_WORLD_BOSS_TRAINNING:
			CheckWorldBossDefaultPoint();
			break;
		}
	}

	/// <summary>
	/// Sends one icon for each special term index from 1 to 3 inclusive, and only while the main
	/// widget is active.
	/// </summary>
	void CheckDevilCastleSpecialTerms()
	{
		DevilCastleModeBasic basic = BattlePlayManager.GetDevilCastleModeBasic();
		if (basic == null) return;
		if (_objectWidgetMain != null && _objectWidgetMain.activeInHierarchy == true)
		{
			for (int i = 1, iCount = 3; i <= iCount; ++i)
			{
				DevilCastleSpecialTermsBasic term = basic.GetSpecialTermsBasic(i);
				_objectWidgetMain.SendMessage("SetDevilCastleIcon", DevilCastleManager.GetGameWidgetDevilCastleInfo(term._type, term._value));
			}
		}
	}

	void CheckWorldBossDefaultPoint()
	{
		WorldBossManager.SetDefaultPoint();
	}

	/// <summary>
	/// Opens the box with this object as target and records the kind so OnMsgOk restores the start
	/// button. With no FindObjectManager instance nothing is recorded.
	/// </summary>
	void OnFailedMissionComplete()
	{
		if (FindObjectManager.instance != null)
		{
			_msgType = BattleReadyExtendMsgType.BREMT_WORLDBOSS_MISSION_COMPLETE;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2751), gameObject, MsgBoxType.MSG_SHADOW_OK,
				0.0f, MsgCommandType.MCT_NONE));
		}
	}

	/// <summary>
	/// Same for a timeout; OnMsgOk sends this kind back to the lobby.
	/// </summary>
	void OnFailedTimeOut()
	{
		if (FindObjectManager.instance != null)
		{
			_msgType = BattleReadyExtendMsgType.BREMT_WORLDBOSS_TIMEOUT;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(4001), gameObject, MsgBoxType.MSG_SHADOW_OK,
				0.0f, MsgCommandType.MCT_NONE));
		}
	}

	/// <summary>
	/// Each listed refresh failure clears CurrentPartyIndex and sets the exit-to-lobby prompt. Any
	/// other result leaves textLocalCode at 0 and shows nothing.
	/// </summary>
	void OnFailedPartyRaidRefresh(int _resultType)
	{
		if (FindObjectManager.instance != null)
		{
			int textLocalCode = 0;
			GameObject procObject = null;
			switch ((PartyRaidRefreshRequestResult)_resultType)
			{
			case PartyRaidRefreshRequestResult.PR_INVALID_PARTY:
				textLocalCode = 6654;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidRefreshRequestResult.PR_ALREADY_COMPLETE:
				textLocalCode = 6655;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidRefreshRequestResult.PR_NOT_JOIN_PARTY:
				textLocalCode = 6693;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidRefreshRequestResult.PR_TIME_OUT:
				textLocalCode = 6645;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			}
			if (textLocalCode != 0)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(textLocalCode), procObject, MsgBoxType.MSG_SHADOW_OK,
					0.0f, MsgCommandType.MCT_NONE));
			}
		}
	}

	/// <summary>
	/// Returns to main first, then shows the failure text. The invalid, already complete, not
	/// joined and time out results target this object, set exit-to-lobby and clear the party index.
	/// The rest show a box with no target and keep the index.
	/// </summary>
	void OnFailedPartyRaidStart(int _resultType)
	{
		ChangeState(BattleReadyState.BRS_MAIN);
		if (FindObjectManager.instance != null)
		{
			int textLocalCode = 0;
			GameObject procObject = null;
			switch ((PartyRaidBattleStartRequestResult)_resultType)
			{
			case PartyRaidBattleStartRequestResult.PRBSR_NOT_ENOUGH_AP:
				textLocalCode = 6542;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_INVALID_PARTY:
				textLocalCode = 6654;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_ALREADY_COMPLETE:
				textLocalCode = 6655;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_NOT_JOIN_PARTY:
				textLocalCode = 6693;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_ALREADY_PLAY:
				textLocalCode = 6643;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_CHAR_LIMIT:
				textLocalCode = 6644;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_TIME_OUT:
				textLocalCode = 6645;
				procObject = gameObject;
				_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
				PartyRaidManager.CurrentPartyIndex = 0;
				break;
			case PartyRaidBattleStartRequestResult.PRBSR_OTHER_USER_BATTLE:
				textLocalCode = 6646;
				break;
			}
			if (textLocalCode != 0)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(textLocalCode), procObject, MsgBoxType.MSG_SHADOW_OK,
					0.0f, MsgCommandType.MCT_NONE));
			}
		}
	}

	/// <summary>
	/// Refreshes the party raid widget, then returns to main.
	/// </summary>
	void RefreshPartyRaidWidget()
	{
		_objectWidgetMain.SendMessage("RefreshPartyRaidWidget");
		ChangeState(BattleReadyState.BRS_MAIN);
	}

	/// <summary>
	/// In party raid, and not during battle start, requests the party member list;
	/// OnCompleteBanCheck then looks for the user in it.
	/// </summary>
	void OnBanAlarm()
	{
		if (BattlePlayManager.IsPartyRaidMode() == true)
		{
			if (_battleReadyState == BattleReadyState.BRS_BATTLE_START) return;
			WebServerModule.instance.Request(new PartyRaidUserDataListRequest(BattlePlayManager.GetPartyInvenBasic(), null,
				new WebRequestBasic.RequestCompleteDelegate(OnCompleteBanCheck)));
		}
	}

	/// <summary>
	/// If the user's index is in the member list nothing happens. Otherwise PartyRaidManager exits
	/// the party and the exit-to-lobby prompt opens.
	/// </summary>
	void OnCompleteBanCheck()
	{
		PartyInvenBasic pib = BattlePlayManager.GetPartyInvenBasic();
		if (pib == null) return;
		for (int i = 0, iCount = pib.MemberInfoList.Count; i < iCount; ++i)
		{
			if (pib.MemberInfoList[i]._ownerIndex == UserDataManager.UserData.GetUserIndex())
				return;
		}
		PartyRaidManager.ExitCurrentParty(pib.Index);
		if (FindObjectManager.instance != null)
		{
			_msgType = BattleReadyExtendMsgType.BREMT_PARTY_RAID_EXIT_LOBBY;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6693), gameObject, MsgBoxType.MSG_SHADOW_OK,
				0.0f, MsgCommandType.MCT_NONE));
		}
	}
}
