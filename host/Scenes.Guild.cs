// The guild's part of the lobby: the guild button and its window (home, find, create, board), and the
// PVP menu's guild war and territory links with their windows; and the battle scene's objects those
// two battles use. Plain objects of the stand-in where the scene would set a field (Kit.Fill).
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyGuild()
		{
			GameObject _guildWindow = BuildGuildWindow();
			LobbyButtonGuild _guildButton = AddChild<LobbyButtonGuild>(s_modals.transform.parent.gameObject, "LobbyButtonGuild", true);
			_guildButton._objectTabWindow = _guildWindow;
			_guildButton._isTab = true;
			_guildButton._tabIndex = (int)GuildWindowMainMenuIndex.GWMMI_SYSTEM_GUILD_BUTTON;
			Slot(UIMoveTargetWindowsType.UTWT_GUILD, _guildWindow);
			// The guild ranking button (its tab 1): the guild war's ranking in the top ranking window.
			AddChild<LobbyButtonGuild>(s_modals.transform.parent.gameObject, "LobbyButtonGuildRanking", true)._tabIndex = 1;
			BuildGuildBoardWindow();
			BuildGuildWar();
			BuildTerritory();
		}

		/// <summary>
		/// The PVP menu's territory link and TerritorialExpansion: the area list (TerritorialItemList with its camera),
		/// the object info and its four state panels, the shop, the log, the reward list and the defence relocation window.
		/// </summary>
		static void BuildTerritory()
		{
			GameObject _window = Child(s_modals, "TerritorialExpansion", false);
			TerritorialExpansion _expansion = Fill(Add<TerritorialExpansion>(_window));
			LootingClearCount(Fill(Add<TerritoryLobbyObjectController>(_window))._objectLootingTerritoryButton);
			Fill(Add<BackButtonSetter>(_window));

			TerritorialItemList _list = Fill(Add<TerritorialItemList>(_expansion._objectTerritorialList));
			_list._objectOwner = _window;
			Fill(Add<TerritorialStaticCamera>(_list._camera.gameObject))._camera = _list._camera;

			TerritorialObjectInfo _info = Add<TerritorialObjectInfo>(_expansion._objectTerritorialObjectInfo);
			// The area's defender slots, as many as an area holds (TerritorialBasicList's _defenceCharLimit, 5): each a button
			// whose character icon takes its image, its tap sending the panel OnCharIconClick, which opens the lobby's hero card.
			_info._objectCharCardSimpleWindow = Lobby("CharCardSimpleWindow");
			_info._objectCharIconList = new GameObject[5];
			for (int i = 0; i < _info._objectCharIconList.Length; i++)
			{
				GameObject _button = Child(_info.gameObject, "CharButton" + i, true);
				TerritorialOccupiedInfoCharButton _slot = Fill(Add<TerritorialOccupiedInfoCharButton>(_button));
				Tap(_button, _slot, "OnIconClick");
				Sprites(_slot._objectCharIcon);
				_slot._objectMainWindow = _info.gameObject;
				_info._objectCharIconList[i] = _button;
			}
			Fill(_info);
			_info._objectTerritorialExpansion = _window;
			// The area's title, owner and defence record take their texts; the empty area's extraction and exp lines theirs.
			Labels(_info._objectTitle, _info._objectUserName, _info._objectDefenceInfo);
			TerritorialObjectInfoEmpty _empty = Fill(Add<TerritorialObjectInfoEmpty>(_info._objectEmpty));
			_empty._objectExpansion = _window;
			Labels(_empty._objectInfo, _empty._objectExpInfo);
			// The extracting and finished panels' texts take their texts; the instant return's button (its tap) its colours and layout.
			TerritorialObjectInfoExtraction _extraction = Fill(Add<TerritorialObjectInfoExtraction>(_info._objectExtraction));
			_extraction._objectExpansion = _window;
			Labels(_extraction._objectTimeInfo, _extraction._objectLootingInfo, _extraction._objectExpInfo, _extraction._objectReturnCoolTimeText);
			Fill(Add<ButtonEnable>(Tap(_extraction._objectReturnButton, _extraction, "OnClickImmediatelyComplete")));
			Fill(Add<ChildWidgetSort>(_extraction._objectReturnButton));
			TerritorialObjectInfoComplete _complete = Fill(Add<TerritorialObjectInfoComplete>(_info._objectComplete));
			_complete._objectExpansion = _window;
			Labels(_complete._objectLootingInfo, _complete._objectExpInfo);
			TerritorialObjectInfoLooting _looting = Fill(Add<TerritorialObjectInfoLooting>(_info._objectLooting));
			_looting._objectExpansion = _window;
			// The looting panel's info and time take their texts, its enter button (its tap) its colours (SetWidgetColor), and its
			// star rewards (the loot of a one-, two- and three-star win) their amounts.
			Labels(_looting._objectInfo, _looting._objectCompleteTime);
			Fill(Add<ButtonEnable>(Tap(_looting._objectEnterButton, _looting, "OnClickEnter")));
			StarRewardInfo(_looting._objectStarRewardInfo);
			BuildTerritorialRewardList(_expansion._objectRewardListWindow);

			// The trade shop: its goods list as the main shop's, its refresh button (the table's refresh price) and countdown;
			// its ModalWindow answers its close.
			ShopWindow _trade = Add<ShopWindow>(Modal(_expansion._objectShopWindow));
			_trade._objectUiMoveController = s_uiMoveController.gameObject;
			_trade._objectGoodsList = GoodsPanel(_trade.gameObject);
			Fill(_trade);
			// Its tutorial button, which the tab sends the trade table's tutorial group.
			Fill(Add<TutorialPopButton>(_trade._objectTutorialButton));
			Part<TabUseGoodsList>(_trade._objectTabUseGoodsList).gameObject.SetActive(true);
			TerritoryShopRefreshButton _refresh = Fill(Add<TerritoryShopRefreshButton>(_trade._objectRefreshButton));
			Labels(_refresh._objectRefreshCount, _trade._objectTerritoryTradeRemainSec);
			Sprites(_refresh._objectGoodsIcon);
			Fill(Add<ChildWidgetSort>(_refresh.gameObject));
			// The looting's re-search button: its animation while the search goes, its price (the table's refresh gold).
			TerritorySearchButton _reSearch = Fill(Add<TerritorySearchButton>(_expansion._objectReSearchButton));
			Labels(_reSearch._objectSearchGold);
			Activate(Fill(Add<ChildWidgetSort>(_reSearch.gameObject)));
			// The battle log: its info text, and its list of battles (TerritoryLogGridItem rows) in its scroll panel.
			TerritoryLogContain _log = Fill(Add<TerritoryLogContain>(_expansion._objectLogView));
			Add<ModalWindow>(_log.gameObject);
			_log._objectTerritorialList = _list.gameObject;
			_log._objectTerritorialExpansion = _window;
			Labels(_log._objectInfoText);
			GameObject _logPanel = ListPanel(_log._objectInventory);
			Add<UIWrapContent>(_log._objectInventory);
			TerritoryLogInventory _logList = Add<TerritoryLogInventory>(_log._objectInventory);
			_logList._objectOwner = _log.gameObject;
			_logList._objectPanel = _logPanel;
			Fill(_logList);
			_log._objectInventory.SetActive(true);
			// The expert reward after a return: its line, the defenders' result icons, its fade.
			TerritorialExpertReward _expert = Fill(Add<TerritorialExpertReward>(_expansion._objectTerritoryExpertReward));
			Labels(_expert._objectGetRewardMent);
			Add<ActiveFadeProcess>(_expert.gameObject);
			Add<FadeEffectRecursive>(_expert.gameObject);
			Fill(Add<TerritoryDefenceRelocationWindow>(_expansion._objectTerritoryDefenceRelocationWindow))._objectTerritorialExpansion = _window;
			Slot(UIMoveTargetWindowsType.UTWT_TERRITORY, _window);
			MainWindow(LobbyWindowType.LWT_TERROTPRIAL_EXPANSION, _window);

			TerritorialMenuButtonLink _link = AddChild<TerritorialMenuButtonLink>(s_pvpMenu, "TerritorialMenuButtonLink", true);
			_link._objectPVPMenu = s_pvpMenu;
			_link._objectTerritorialWindow = _window;
			_link._objectUiMoveController = s_uiMoveController.gameObject;
		}

		/// <summary>The loot of a one-, two- and three-star win (TerritoryObjectStarRewardInfo): their amounts take their texts.</summary>
		static void StarRewardInfo(GameObject _object)
		{
			TerritoryObjectStarRewardInfo _stars = Add<TerritoryObjectStarRewardInfo>(_object);
			_stars._objectStarReward = new GameObject[3];
			for (int i = 0; i < _stars._objectStarReward.Length; ++i)
			{
				_stars._objectStarReward[i] = Child(_stars.gameObject, "Star" + (i + 1), true);
			}
			Labels(_stars._objectStarReward);
			Activate(_stars);
		}

		/// <summary>
		/// The territory's reward list window (its reward list button's): an area tab for each of the table's two areas, a
		/// reward row for each of the four duel tiers (TerritorialBasicList's tier rows), the player's last tier; it closes
		/// by its own close (OnClose).
		/// </summary>
		static void BuildTerritorialRewardList(GameObject _window)
		{
			TerritorialRewardList _list = Add<TerritorialRewardList>(_window);
			_list._transformAreaTabItems = new Transform[2];
			for (int i = 0; i < _list._transformAreaTabItems.Length; ++i)
			{
				_list._transformAreaTabItems[i] = Child(_window, "AreaTab" + i, true).transform;
			}
			_list._transformRewardInfoItems = new Transform[4];
			for (int i = 0; i < _list._transformRewardInfoItems.Length; ++i)
			{
				_list._transformRewardInfoItems[i] = Child(_window, "RewardInfo" + i, true).transform;
			}
			Fill(_list);
			Labels(_list._objectLastTierName);
			Sprites(_list._objectLastTierIcon);
			Activate(Fill(Add<ChildLabelSort>(_list._objectLastTierSort)));
		}

		/// <summary>The PVP menu's guild war link and GuildWarObjectManager with its lobby, map and season reward windows; the map holds the castle info.</summary>
		static void BuildGuildWar()
		{
			GuildWarObjectManager _manager = AddChild<GuildWarObjectManager>(s_modals, "GuildWarObjectManager", false);
			GuildWarsCastleInfo _castleInfo = AddChild<GuildWarsCastleInfo>(_manager._objectGuildwarMapWindow, "GuildWarsCastleInfo", false);
			GuildWarsCastleInfoMyTeam _myTeam = Fill(Add<GuildWarsCastleInfoMyTeam>(_castleInfo._objectMyTeam));
			Activate(Fill(Add<ChildWidgetSort>(_myTeam._objectSort)));
			CastleLog(_myTeam._objectLogList);
			CastleEnemyTeam(_castleInfo._objectEnemyTeam);
			// The enemy castle's battle button (SetButtonEnable: on while the castle can be attacked) enters its battle.
			GameObject _battleButton = _castleInfo._objectEnemyTeam.GetComponent<GuildWarsCastleInfoEnemyTeam>()._objectBattleButton;
			_battleButton.GetComponent<ButtonEnable>()._collider = Tap(_battleButton, _castleInfo, "OnClickBattleEnter").GetComponent<BoxCollider>();
			GuildwarMapWindow _map = Add<GuildwarMapWindow>(_manager._objectGuildwarMapWindow);
			_map._objectCastleInfo = _castleInfo.gameObject;
			// The scene's castle marker, copied for each castle.
			GuildWarsCastle _castle = AddChild<GuildWarsCastle>(Child(_map.gameObject, "Castles", true), "GuildWarsCastle", false);
			Add<BoxCollider>(_castle.gameObject);
			Activate(Fill(Add<ChildWidgetSort>(_castle._objectSort)));
			_map._objectCastleItem = _castle.gameObject;
			_map._objectMatchEffect = AddChild<GuildwarMatchEffect>(_map.gameObject, "GuildwarMatchEffect", false).gameObject;
			Fill(_map);
			// The castle owner's formation: the player card's guild war tab.
			PlayerCard(_map.gameObject);

			// The back key's entry; the manager's own OnClose answers the close (back to the lobby panel while the defence deck is set).
			Fill(Add<BackButtonSetter>(_manager.gameObject))._disableOnCloseFun = true;
			BuildGuildWarLobby(_manager);
			// The war's log button: the battle log while matched, else the last war's end result.
			GuildBattleLobbyLogWindowSelector _logButton = Add<GuildBattleLobbyLogWindowSelector>(Child(_manager.gameObject, "LobbyLogButton", true));
			_logButton._objectBattleLogWindow = BuildGuildWarBattleLog();
			_logButton._objectPrevResultWindow = BuildGuildWarEndResult();
			// The season reward window: its season summary (the effect), and its card's reward line takes its text.
			GuildwarSeasonResultWindow _season = Add<GuildwarSeasonResultWindow>(Modal(_manager._objectSeasonRewardWindow));
			_season._objectGuildObjectManager = _manager.gameObject;
			Fill(Add<GuildwarSeasonRewardEff>(Fill(_season)._objectResultEffect));
			Labels(_season._objectCardParent);

			GuildBattleButtonLink _link = AddChild<GuildBattleButtonLink>(s_pvpMenu, "GuildBattleButtonLink", true);
			_link._objectPVPMenu = s_pvpMenu;
			_link._objectGuildWarObjectWindow = _manager.gameObject;
			MainWindow(LobbyWindowType.LWT_GUILDWAR, _manager.gameObject);
		}

		/// <summary>
		/// An enemy castle's panel (the map's castle info, the ready window's castle tooltip): its base, two-star and three-star
		/// points, and its defence log.
		/// </summary>
		static void CastleEnemyTeam(GameObject _object)
		{
			GuildWarsCastleInfoEnemyTeam _enemyTeam = Fill(Add<GuildWarsCastleInfoEnemyTeam>(_object));
			_enemyTeam._labelGradePoint = new UILabel[3];
			for (int i = 0; i < _enemyTeam._labelGradePoint.Length; ++i)
			{
				_enemyTeam._labelGradePoint[i] = Add<UILabel>(Child(_enemyTeam.gameObject, "GradePoint" + i, true));
			}
			Activate(Fill(Add<ChildWidgetSort>(_enemyTeam._objectSort)));
			Fill(Add<ButtonEnable>(_enemyTeam._objectBattleButton));
			CastleLog(_enemyTeam._objectLogList);
		}

		/// <summary>A castle panel's defence log: GuildWarsCastleLogItemList's rows, its panel beside them.</summary>
		static void CastleLog(GameObject _logList)
		{
			TabList<GuildWarsCastleLogItemList>(_logList);
		}

		/// <summary>
		/// The war's battle log window: a tab for the player's guild and one for the enemy's, each a list of the members'
		/// attacks (GuildWarsBattleLogItemList), the attacks left and the empty mark; a row's info opens the player card.
		/// </summary>
		static GameObject BuildGuildWarBattleLog()
		{
			GuildWarsBattleLogWindow _log = Add<GuildWarsBattleLogWindow>(Modal(Child(s_modals, "GuildWarsBattleLogWindow", false)));
			PlayerCard(_log.gameObject);
			GameObject _myTeam = BattleLogContain<GuildWarsBattleLogMyTeamContain>(_log.gameObject);
			GameObject _enemyTeam = BattleLogContain<GuildWarsBattleLogEnemyTeamContain>(_log.gameObject);
			AddTabWindow(_log.gameObject, _myTeam, _enemyTeam);
			// The list that its close hides and its tab shows again.
			_log._objectGrid = _myTeam.GetComponent<GuildWarsBattleLogMyTeamContain>()._objectItemList;
			return Fill(_log).gameObject;
		}

		/// <summary>
		/// The war's end result (the log button's while not matched): the win, loss or draw, the guild's points, and the
		/// player's own attacks as a battle log row; it closes by its own close.
		/// </summary>
		static GameObject BuildGuildWarEndResult()
		{
			GuildWarsBattleEndResultWindow _result = AddChild<GuildWarsBattleEndResultWindow>(s_modals, "GuildWarsBattleEndResultWindow", false);
			// The row as the battle log's prefab holds it.
			GuildWarsBattleLogGridItem _myHistory = Object.Instantiate((GameObject)Resources.Load("Prefabs/GuildGUI/GuildWarsBattleLogGridItem")).GetComponent<GuildWarsBattleLogGridItem>();
			_myHistory.transform.SetParent(_result.transform, false);
			_myHistory.gameObject.SetActive(false);
			_result._objectMyHistory = _myHistory.gameObject;
			return _result.gameObject;
		}

		/// <summary>A battle log tab: its contain (the attacks left take their text) and its list of rows, its panel beside it.</summary>
		static GameObject BattleLogContain<T>(GameObject _window) where T : Component
		{
			T _contain = Add<T>(Child(_window, typeof(T).Name, false));
			GameObject _list = Child(_contain.gameObject, "ItemList", false);
			typeof(T).GetField("_objectItemList").SetValue(_contain, _list);
			Fill(_contain);
			Labels((GameObject)typeof(T).GetField("_objectAttackCount").GetValue(_contain));
			GameObject _panel = ListPanel(_list);
			Add<UIWrapContent>(_list);
			GuildWarsBattleLogItemList _items = Add<GuildWarsBattleLogItemList>(_list);
			_items._objectPanel = _panel;
			_items._objectOwner = _window;
			Fill(_items);
			return _contain.gameObject;
		}

		/// <summary>
		/// The guild war's lobby window (shown while the guild is not matched): its script and state changer (the lobby and
		/// defence deck panels), the lobby panel's matching state (join and cancel buttons), the member list on its panel,
		/// the searching effect, and the player card that a member row's info opens.
		/// </summary>
		static void BuildGuildWarLobby(GuildWarObjectManager _manager)
		{
			GameObject _lobby = _manager._objectGuildwarLobbyWindow;
			GuildBattleLobbyStateChanger _changer = Add<GuildBattleLobbyStateChanger>(_lobby);
			_changer._objectBackButtonSetter = _manager.gameObject;
			Fill(_changer);
			Fill(Add<GuildBattleLobbyShowEndHide>(_changer._objLobby));
			Fill(Add<GuildBattleLobbyShowEndHide>(_changer._objDeckSetting));
			_changer._objLobby.SetActive(true);
			_changer._objDeckSetting.SetActive(true);
			GuildwarLobbyMatchingState _state = Fill(Add<GuildwarLobbyMatchingState>(_changer._objLobby));
			_state._objectGuildBattleLobbyWindow = _lobby;
			GameObject _members = Child(_changer._objLobby, "MemberGrid", true);
			GameObject _panel = ListPanel(_members);
			Add<UIWrapContent>(_members);
			GuildBattleLobbyMemberGridList _list = Add<GuildBattleLobbyMemberGridList>(_members);
			_list._objectPanel = _panel;
			_list._objectLobbyWindow = _lobby;
			Fill(_list);
			GuildwarLobbyWindow _window = Add<GuildwarLobbyWindow>(_lobby);
			// The join button's tap applies; it takes its state (SetButtonEnable: off until enough members are chosen), hidden
			// until the state shows it.
			Fill(TapButton(_state._objectJoinButton, _window, "OnClickJoin")).gameObject.SetActive(false);
			_window._objectGuildWarObjectManager = _manager.gameObject;
			_window._objectMatchingState = _state.gameObject;
			_window._objectMemberGridList = _members;
			GuildBattleSerchingEffect _serching = AddChild<GuildBattleSerchingEffect>(_lobby, "GuildBattleSerchingEffect", false);
			_serching._objectParent = _lobby;
			_window._objectSerchingEffect = _serching.gameObject;
			PlayerCard(_lobby);
		}

		/// <summary>"GuildWindow - Modal": the main window's tab window (my guild, find, invitation) and its panels.</summary>
		static GameObject BuildGuildWindow()
		{
			GameObject _window = Found(Child(s_modals, "GuildWindow - Modal", false));
			GuildWindow _guild = Fill(Add<GuildWindow>(_window));
			Fill(Add<ShowGuildInfoModal>(_window))._objectGuildInfoModal = BuildGuildInfoModal(_window);
			// GuildContain hands a member row's card tap on to the window.
			PlayerCard(_window);
			Add<ShowGuildManagerWindow>(_window)._objectGuildManagerModal = BuildGuildManagerWindow(_window);
			BuildGuildMasterChange(_window);

			GameObject _main = _guild._objectMainWindow;
			GrowTabWindowSelecter _selecter = Add<GrowTabWindowSelecter>(_main);
			GuildTabWindow _tabs = AddChild<GuildTabWindow>(_main, "GuildTabWindow", true);
			_selecter._objectTabWindow = _tabs.gameObject;
			_tabs._objectWindowSelector = _main;

			GuildContain _contain = AddChild<GuildContain>(_main, "GuildContain", false);
			_contain._objectGuildWindow = _window;
			_guild._objectGuildContain = _contain.gameObject;
			_contain._objectMyGuild = BuildMyGuild(_contain.gameObject, _window);
			_contain._objectNewGuild = BuildNewGuild(_contain.gameObject, _window);
			// The new guild's create button, shown: its price and the player's gold, or below the level its lock line (UpdateGuildButton);
			// its tap creates the guild while its state (SetButtonEnable) is on.
			NewGuild _new = _contain._objectNewGuild.GetComponent<NewGuild>();
			CreateGuildButton _create = _new._objectGuildCreateButton.GetComponent<CreateGuildButton>();
			Labels(_create._objectLockText);
			Fill(Add<ChildLabelSort>(_create._objectSort));
			TapButton(_create.gameObject, _new, "CreateGuild");

			FindGuildContain _find = AddChild<FindGuildContain>(_main, "FindGuildContain", false);
			_find._objectGuildWindow = _window;
			TabList<FindGuildGridList>(_find._objectGrid, "_objectcontain", _find.gameObject);
			// The search reads the typed name from the input's label.
			_find._inputLabel.label = _find._guildName;
			InvitationContain _invitation = AddChild<InvitationContain>(_main, "InvitationContain", false);
			_invitation._objectGuildWindow = _window;
			TabList<InvitationGridList>(_invitation._objectGrid, "_objectcontain", _invitation.gameObject);
			GameObject _system = BuildGuildwarRankContain(_main, _window);
			// The player's applications (a fifth tab, beside the invitations): their count and list, each cancelled by its row.
			PendingContain _pending = AddChild<PendingContain>(_main, "PendingContain", false);
			_pending._objectGuildWindow = _window;
			Labels(_pending._objectGuildCount);
			TabList<PendingGridList>(_pending._objectGrid, "_objectcontain", _pending.gameObject);

			// The main tab (my guild, or a new guild without one) is always shown and titled by
			// _labelMainTapTitle; the others are placed by GuildWindowMainMenuIndex.
			GameObject[] _panels = { _contain.gameObject, _find.gameObject, _invitation.gameObject, _system, _pending.gameObject };
			_tabs._objectButtonList = new GameObject[_panels.Length];
			for (int i = 0; i < _panels.Length; ++i)
			{
				GuildTabbutton _button = AddChild<GuildTabbutton>(_tabs.gameObject, "GuildTabbutton" + i, true);
				Add<BoxCollider>(_button.gameObject);
				_button._uniqueIndex = i;
				_button._containObejct = _panels[i];
				_button._objectGuildContain = _contain.gameObject;
				_tabs._objectButtonList[i] = _button.gameObject;
			}
			_guild._labelMainTapTitle = _tabs._objectButtonList[0].GetComponent<GuildTabbutton>()._labelTitle;
			_guild._transTabButtonList = new Transform[3];
			_guild._transTabButtonList[(int)GuildWindowMainMenuIndex.GWMMI_SYSTEM_GUILD_BUTTON] = _tabs._objectButtonList[3].transform;
			_guild._transTabButtonList[(int)GuildWindowMainMenuIndex.GWMMI_FIND_BUTTON] = _tabs._objectButtonList[1].transform;
			_guild._transTabButtonList[(int)GuildWindowMainMenuIndex.GWMMI_INVITATION_BUTTON] = _tabs._objectButtonList[2].transform;
			_guild._objectEventReciveList = new GameObject[0];
			// The level preview button: the guild levels' benefits (GuildLevelPrevList) in a modal that closes by its own close.
			GameObject _levelPrev = Modal(Child(s_modals, "GuildLevelPrevWindow", false));
			GameObject _levelList = Child(_levelPrev, "GuildLevelPrevList", true);
			GameObject _levelPanel = ListPanel(_levelList);
			Add<UIWrapContent>(_levelList);
			Fill(Add<GuildLevelPrevList>(_levelList))._objectPanel = _levelPanel;
			Add<ShowGuildLevelPrevList>(Child(_main, "GuildLevelPrevButton", true))._objectGuildLevelPrevList = _levelPrev;
			Add<GuildPostButton>(_guild._objectGuildPostButton)._objectNew = Child(_guild._objectGuildPostButton, "New", false);
			return _window;
		}

		/// <summary>
		/// The member management window (MyGuild's management button): its tab window's two tabs, the members and the
		/// join requests, each a ManagementContain with its list of ManagementItem rows; a row's info opens the player card.
		/// </summary>
		static GameObject BuildGuildManagerWindow(GameObject _guildWindow)
		{
			GuildMemberManagerWindow _manager = Add<GuildMemberManagerWindow>(Child(s_modals, "GuildMemberManagerWindow", false));
			_manager._objectGuildWindow = _guildWindow;
			PlayerCard(_manager.gameObject);
			_manager._objectTabWindow = Child(_manager.gameObject, "TabWindow", true);
			GameObject _members = ManagementContain<GuildMenagementGridList>(_manager, ManagementType.MT_MEMBER);
			GameObject _waiting = ManagementContain<GuildWaitingMemberGridList>(_manager, ManagementType.MT_WAITMEMBER);
			_manager._objectTabButtonList = new System.Collections.Generic.List<GameObject>(AddTabWindow(_manager._objectTabWindow, _members, _waiting)._objectButtonList);
			return Fill(_manager).gameObject;
		}

		/// <summary>
		/// The master's hand-over modal (a master leaving with members left: a row of ManagementItem a member to appoint) and
		/// the long-absent master's dismission modal (the old and new master's icons and names); each closes by its own close.
		/// </summary>
		static void BuildGuildMasterChange(GameObject _guildWindow)
		{
			ShowGuildMasterChangeModal _show = Add<ShowGuildMasterChangeModal>(_guildWindow);
			GuildMasterChangeModal _change = Add<GuildMasterChangeModal>(Modal(Child(s_modals, "GuildMasterChangeModal", false)));
			_change._objectGuildWindow = _guildWindow;
			PlayerCard(_change.gameObject);
			_change._objectGrid = Child(_change.gameObject, "Grid", false);
			GameObject _panel = ListPanel(_change._objectGrid);
			Add<UIWrapContent>(_change._objectGrid);
			GuildMasterChangeGridList _members = Add<GuildMasterChangeGridList>(_change._objectGrid);
			_members._objectPanel = _panel;
			_members._objectContain = _change.gameObject;
			Fill(_members);
			_show._objectGuildMasterChangeModal = _change.gameObject;
			GuildMasterDismissionModal _dismission = Add<GuildMasterDismissionModal>(Modal(Child(s_modals, "GuildMasterDismissionModal", false)));
			PlayerCard(_dismission.gameObject);
			_show._objectGuildMasterDismissionModal = Fill(_dismission).gameObject;
		}

		/// <summary>A management tab: its ManagementContain (title, type) and its list of rows, whose empty notice takes its text.</summary>
		static GameObject ManagementContain<T>(GuildMemberManagerWindow _manager, ManagementType _type) where T : Component
		{
			ManagementContain _contain = Add<ManagementContain>(Child(_manager._objectTabWindow, _type + "Contain", false));
			_contain._type = _type;
			_contain._objectMemberManagerWindow = _manager.gameObject;
			_contain._objectGrid = Child(_contain.gameObject, "Grid", false);
			Fill(_contain);
			GameObject _panel = ListPanel(_contain._objectGrid);
			Add<UIWrapContent>(_contain._objectGrid);
			T _list = Add<T>(_contain._objectGrid);
			typeof(T).GetField("_objectPanel").SetValue(_list, _panel);
			typeof(T).GetField("_objectContain").SetValue(_list, _contain.gameObject);
			Labels((GameObject)typeof(T).GetField("_objectEmpty").GetValue(Fill(_list)));
			return _contain.gameObject;
		}

		/// <summary>
		/// The member's third tab, the guild war's ranks (GuildwarRankContain): its season labels and their sort, a small tab
		/// window of the guilds' ranking and the members' points, and one of the war's battle and season rewards.
		/// </summary>
		static GameObject BuildGuildwarRankContain(GameObject _main, GameObject _window)
		{
			GuildwarRankContain _rank = Add<GuildwarRankContain>(Child(_main, "GuildwarRankContain", false));

			SmallGuildRankingContain _guilds = Add<SmallGuildRankingContain>(Child(_rank.gameObject, "SmallGuildRankingContain", false));
			_guilds._objectMyGuildItem = Child(_guilds.gameObject, "MyGuildItem", false);
			Fill(Add<SmallGuildRankingGridListItem>(_guilds._objectMyGuildItem));
			Fill(Add<ChildWidgetSort>(_guilds._objectMyGuildItem));
			_guilds._objectGrid = TabList<SmallGuildRankingGridList>(Child(_guilds.gameObject, "SmallGuildRankingGridList", false), "_objectGuildWindow", _window);
			SmallGuildMemberPointRankContain _points = Add<SmallGuildMemberPointRankContain>(Child(_rank.gameObject, "SmallGuildMemberPointRankContain", false));
			_points._objectGrid = TabList<SmallGuildMemberPointRankGridList>(Child(_points.gameObject, "SmallGuildMemberPointRankGridList", false), "_objectGuildWindow", _window);
			_rank._objectGuildwarRankSmallTabWindow = SmallTabWindow(_rank.gameObject, "RankSmallTabWindow", _guilds.gameObject, _points.gameObject);

			// The battle reward's three boxes (win, lose, draw), each under its parent with its label.
			SmallGuildBattleRewardContain _battleReward = Add<SmallGuildBattleRewardContain>(Child(_rank.gameObject, "SmallGuildBattleRewardContain", false));
			for (int i = 0; i < 3; ++i)
			{
				_battleReward._iconParents[i] = Child(_battleReward.gameObject, "IconParent" + i, true).transform;
				_battleReward._labels[i] = Add<UILabel>(Child(_battleReward.gameObject, "Label" + i, true));
			}
			SmallGuildBattleSeasonRewardContain _seasonReward = Add<SmallGuildBattleSeasonRewardContain>(Child(_rank.gameObject, "SmallGuildBattleSeasonRewardContain", false));
			_seasonReward._objectGrid = TabList<SmallGuildBattleSeasonRewardGridList>(Child(_seasonReward.gameObject, "SmallGuildBattleSeasonRewardGridList", false), "_objectGuildWindow", null);
			_rank._objectGuildwarRewardSmallTabWindow = SmallTabWindow(_rank.gameObject, "RewardSmallTabWindow", _battleReward.gameObject, _seasonReward.gameObject);
			Fill(Add<ChildWidgetSort>(Fill(_rank)._objectDateInfoSort));
			return _rank.gameObject;
		}

		/// <summary>A small tab window (its tab index chosen by SelectTabIndex): a tab a contain, moved under it.</summary>
		static GameObject SmallTabWindow(GameObject _parent, string _name, params GameObject[] _contains)
		{
			GameObject _tabs = Child(_parent, _name, false);
			foreach (GameObject _contain in _contains)
			{
				_contain.transform.SetParent(_tabs.transform, false);
			}
			AddTabWindow(_tabs, _contains);
			Add<GrowTabWindowSelecter>(_tabs)._objectTabWindow = _tabs;
			return _tabs;
		}

		/// <summary>The other guild's info modal (its base info, member list and join button), opened by a found guild's row.</summary>
		static GameObject BuildGuildInfoModal(GameObject _window)
		{
			GuildInfoModal _modal = AddChild<GuildInfoModal>(s_modals, "GuildInfoModal", false);
			_modal._objectGuildWindow = _window;
			Add<ModalWindow>(_modal.gameObject);
			// Its member count and an application's remaining time take their texts.
			Labels(_modal._objectMemberCount, _modal._objectRemainingText);
			Labels(Fill(Add<GuildBaseInfoView>(_modal._objectGuildBaseInfoView))._objectExp);
			_modal._objectGuildBaseInfoView.SetActive(true);
			GameObject _panel = ListPanel(_modal._objectGrid);
			Add<UIWrapContent>(_modal._objectGrid);
			OtherGuildInfoGridList _members = Add<OtherGuildInfoGridList>(_modal._objectGrid);
			_members._objectPanel = _panel;
			_members._objectParent = _modal.gameObject;
			Fill(_members);
			// A member row's Info opens his player card.
			PlayerCard(_modal.gameObject);
			return _modal.gameObject;
		}

		static GameObject BuildMyGuild(GameObject _contain, GameObject _window)
		{
			MyGuild _my = AddChild<MyGuild>(_contain, "MyGuild", false);
			_my._objectGuildWindow = _window;
			GuildButtons _buttons = Fill(Add<GuildButtons>(_my._objectGuildButtons));
			Labels(_buttons._objectSecession);
			// The master's level-up button: its tap levels the guild up, while it has the exp (SetButtonEnable).
			TapButton(_buttons._objectGuildLevelUp, _my, "OnClickGuildLevelUp");
			AdmissionSwitch(_buttons._objectAdmissionTypeButton, _my);
			Labels(Fill(Add<GuildBaseInfoView>(_my._objectGuildBaseInfoView))._objectExp);
			GameObject _memberPanel = ListPanel(_my._objectGuildMemberList);
			Add<UIWrapContent>(_my._objectGuildMemberList);
			GuildMemberGridList _members = Add<GuildMemberGridList>(_my._objectGuildMemberList);
			_members._objectPanel = _memberPanel;
			// The rows' taps (a member's card, the attendance, the dismission) go to GuildContain, which hands them on.
			_members._objectContain = _contain;
			Fill(_members);
			GuildAttendanceInfo _attendance = Fill(Add<GuildAttendanceInfo>(_my._objectAttendanceInfo));
			_attendance._objectMyGuildContaion = _my.gameObject;
			// Its receive button: its tap takes today's attendance reward, once the player has checked in and not yet taken it
			// (SetButtonEnable).
			TapButton(_attendance._objectReciveButton, _my, "OnClickReward");
			// The guild levels' reward list (GuildRewardGridList with its scroll) on its panel beside the view, switched with the
			// view (GuildModalOnOff); a row's claim tells MyGuild to check today's reward again.
			GameObject _rewardGrid = Child(_contain, "GuildRewardGridList", false);
			GameObject _rewardPanel = ListPanel(_rewardGrid);
			_rewardPanel.SetActive(false);
			Add<GridListScroll>(_rewardGrid);
			GuildRewardGridList _rewards = Add<GuildRewardGridList>(_rewardGrid);
			_rewards._objectPanel = _rewardPanel;
			_rewards._objectMyGuild = _my.gameObject;
			GuildModalOnOff _onOff = Add<GuildModalOnOff>(_my.gameObject);
			_onOff._objectModalPanel = _rewardPanel;
			_onOff._objectRewardGrid = _rewardGrid;
			Fill(Add<ChildWidgetSort>(_my._sortIntroductTitle));
			Fill(Add<ChildWidgetSort>(_my._sortNoticeTitle));
			foreach (GameObject _receiver in new[] { _my._objectGuildButtons, _my._objectGuildBaseInfoView, _my._objectAttendanceInfo, _my._sortIntroductTitle, _my._sortNoticeTitle })
			{
				_receiver.SetActive(true);
			}
			return _my.gameObject;
		}

		static GameObject BuildNewGuild(GameObject _contain, GameObject _window)
		{
			NewGuild _new = Fill(Add<NewGuild>(Child(_contain, "NewGuild", false)));
			_new._objectGuildWindow = _window;
			GameObject _markPanel = ListPanel(_new._objectGuildMarkGrid);
			Add<UIWrapContent>(_new._objectGuildMarkGrid);
			GuildMarkGridList _marks = Add<GuildMarkGridList>(_new._objectGuildMarkGrid);
			_marks._objectPanel = _markPanel;
			_marks._ownerWindow = _new.gameObject;
			Fill(_marks);
			Fill(Add<CreateGuildButton>(_new._objectGuildCreateButton));
			AdmissionSwitch(_new._objectAdmissionTypeButton, _new);
			return _new.gameObject;
		}

		/// <summary>
		/// The join-type switch (ToggleButton), active: its icon shows the state it is set to (SetCheck), on for free joining, off
		/// for joining by approval; its tap flips it and tells _target's SelectedGuildAdmission.
		/// </summary>
		static void AdmissionSwitch(GameObject _button, MonoBehaviour _target)
		{
			ToggleButton _switch = Add<ToggleButton>(_button);
			Add<BoxCollider>(_button);
			_switch._targetObject = _target.gameObject;
			_switch._callFunction = "SelectedGuildAdmission";
			_switch._itemIcon = Child(_button, "Icon", true);
			Sprites(_switch._itemIcon);
			_switch._checkItemName = "button_on";
			_switch._unCheckItemName = "button_off";
			_button.SetActive(true);
		}

		static void BuildGuildBoardWindow()
		{
			GuildBoardWindow _board = AddChild<GuildBoardWindow>(s_modals, "GuildBoardWindow", false);
			Found(_board.gameObject);
			GameObject _boardPanel = ListPanel(_board._objectGird);
			Add<UIWrapContent>(_board._objectGird);
			GuildBoardGridInventory _posts = Add<GuildBoardGridInventory>(_board._objectGird);
			_posts._objectPanel = _boardPanel;
			_posts._objectBoardWindoiw = _board.gameObject;
			Fill(_posts);
			Sprites(Fill(Add<GuildIcon>(_board._objectIcon))._objectIcon);
			// A post's nickname opens the writer's player card.
			PlayerCard(_board.gameObject);
			Fill(Add<ChildWidgetSort>(_board._objectTitleSort));
		}

		/// <summary>
		/// A guild list T on its grid object (a small tab's inactive until its tab shows it): in its scroll panel (ListPanel), a
		/// wrap content with T, whose owner field _ownerField, where T has it, takes _owner (the tab's contain its rows report
		/// to, or the guild window their taps go to).
		/// </summary>
		static GameObject TabList<T>(GameObject _grid, string _ownerField = null, GameObject _owner = null) where T : Component
		{
			GameObject _panel = ListPanel(_grid);
			Add<UIWrapContent>(_grid);
			T _list = Add<T>(_grid);
			typeof(T).GetField("_objectPanel").SetValue(_list, _panel);
			if (_ownerField != null)
			{
				typeof(T).GetField(_ownerField)?.SetValue(_list, _owner);
			}
			Fill(_list);
			return _grid;
		}

		/// <summary>A vertical list's scroll panel (the list's _objectPanel), standing where the list stood, with the list under it.</summary>
		static GameObject ListPanel(GameObject _list)
		{
			GameObject _panel = ScrollPanel(_list.transform.parent.gameObject, "Panel", UIScrollView.Movement.Vertical);
			_list.transform.SetParent(_panel.transform, false);
			return _panel;
		}

		/// <summary>
		/// The battle scene's guild war and territory parts: the ready window's mode tooltip widgets (the castle point
		/// info, the territory reward info) and the castle tooltip it finds.
		/// </summary>
		static partial void BuildBattleGuild(GameObject _gameManager)
		{
			GameObject _readyWindow = _gameManager.GetComponent<GameReadyManager>()._objectBattleReadyExtendWindow;
			BattleReadyExtendModeToolTip _modeTip = _readyWindow.GetComponent<BattleReadyExtendModeToolTip>();
			Fill(Add<GuildwarBattleReadyExtendPointInfo>(_modeTip._objectGuildwarBattleReadyWidget));
			// The territory reward info: its amount and sort, and its tooltip (the star rewards), which closes by its own close.
			TerritoryBattleRewardInfo _rewardInfo = Fill(Add<TerritoryBattleRewardInfo>(_modeTip._objectTerritoryBattleRewardInfo));
			Labels(_rewardInfo._objectRewardCount);
			Fill(Add<ChildWidgetSort>(_rewardInfo._objectRewardInfo));
			StarRewardInfo(Fill(Add<TerritoryBattleRewardInfoTooltip>(_rewardInfo._objectRewardInfoTooltip))._objectStarRewardInfo);
			// The castle tooltip: the castle's panel as the map's castle info shows it (its points and defence log).
			GameObject _tooltip = Found(Fill(Add<GuildWarBattleReadyTooltip>(Child(s_modals, "GuildwarReadyCastleTooltip", false))).gameObject);
			CastleEnemyTeam(_tooltip);
		}
	}
}
