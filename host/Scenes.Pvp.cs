// The PVP menu's arena, duel and new-star duel entries and their windows, the mode ranking window and
// the player info card; the arena's friendly-match, battle history and tournament windows and the
// first-place window; in the battle scene, the arena's battle manager and its replay's.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyPvp()
		{
			GameObject _root = Child(s_modals, "PvpWindows", true);
			// The PVP button's lock: a tap while locked tells the campaign stage that opens it.
			Fill(Add<LobbyButtonBanState>(s_pvpMenu.transform.parent.Find("PVPButton").gameObject))._type = LobbyButtonType.LBT_PVP;

			ArenaTournamentCheerStatusWindow _cheerStatus = BuildCheerStatusWindow(_root);
			GameObject _arenaWindow = Slot(UIMoveTargetWindowsType.UTWT_ARENA, BuildArenaWindow(_root));
			ArenaMenuButtonLink _arenaLink = AddChild<ArenaMenuButtonLink>(s_pvpMenu, "ArenaMenuButton", true);
			_arenaLink._objectPVPMenu = s_pvpMenu;
			_arenaLink._objectArenaWindow = _arenaWindow;
			_arenaLink._objectArenaTournamentWindow = Child(_root, "ArenaTournamentWindow", false);
			Labels(_arenaLink._objectTitle, _arenaLink._objectTitleUnder, _arenaLink._objectSubTitle);

			GameObject _duelWindow = Slot(UIMoveTargetWindowsType.UTWT_DUEL_MAIN, BuildDuelWindow(_root));
			DuelManuButtonLink _duelLink = AddChild<DuelManuButtonLink>(s_pvpMenu, "DuelMenuButton", true);
			_duelLink._objectPVPMenu = s_pvpMenu;
			_duelLink._objectDuelMainWindow = _duelWindow;

			GameObject _newStarWindow = Slot(UIMoveTargetWindowsType.UTWT_NEW_STAR_DUEL_MAIN, BuildNewStarDuelWindow(_root));
			NewStarDuelModeButtonLink _newStarLink = AddChild<NewStarDuelModeButtonLink>(s_pvpMenu, "NewStarDuelModeButton", true);
			_newStarLink._objectPvpModeMenu = s_pvpMenu;
			_newStarLink._objectNewStarDuelMainWindow = _newStarWindow;
			Labels(_newStarLink._objectTitle, _newStarLink._objectInfo);

			Slot(UIMoveTargetWindowsType.UTWT_RANKING, BuildTopRankingWindow(_root));
			BuildPlayerInfoCardWindow(_root);
			BuildArenaMoreWindows(_root, _arenaWindow.GetComponent<ArenaWindow>(), _cheerStatus);

			// The windows the lobby reopens after each mode's battle.
			MainWindow(LobbyWindowType.LWT_ARENA, _arenaWindow);
			MainWindow(LobbyWindowType.LWT_ARENA_TOURNAMENT, _arenaLink._objectArenaTournamentWindow);
			MainWindow(LobbyWindowType.LWT_DUEL_MAIN, _duelWindow);
			MainWindow(LobbyWindowType.LWT_NEW_STAR_DUEL_MAIN, _newStarWindow);
		}

		/// <summary>The close a modal window answers (OnClose, CloseObject), in the lobby's modal list.</summary>
		static GameObject Modal(GameObject _window)
		{
			ManagerModals _manager = s_modals.GetComponent<ManagerModals>() ?? Add<ManagerModals>(s_modals);
			Add<ModalWindow>(_window)._parent = _manager;
			return _window;
		}

		static GameObject BuildArenaWindow(GameObject _root)
		{
			GameObject _window = Child(_root, "ArenaWindow", false);
			ArenaWindow _arena = Add<ArenaWindow>(_window);
			ArenaMatchingButton _matchingButton = AddChild<ArenaMatchingButton>(_window, "MatchingButton", true);
			_matchingButton._objectArenaWindow = _window;
			_arena._objectMatchingButton = _matchingButton.gameObject;
			ArenaWeekResultWindow _weekResult = AddChild<ArenaWeekResultWindow>(_window, "ArenaWeekResultWindow", false);
			_weekResult._objectArenaWindow = _window;
			_weekResult._objectWeekResultEffect = AddChild<ArenaWeekResultEffect>(_weekResult.gameObject, "WeekResultEffect", false).gameObject;
			_arena._objectWeekResultWindow = Modal(_weekResult.gameObject);
			// Its reward line (the reward's "Received ..." text) takes its text.
			Labels(_weekResult._objectCardParent);
			_arena._objectRankingButton = AddChild<ArenaPhaseRankingButton>(_window, "RankingButton", true).gameObject;
			BuildArenaContains(_arena);
			BuildArenaInfoContain(_window);
			Fill(_arena);

			GameObject _matching = Found(Child(_root, "ArenaMatchingWindow", false));
			Labels(Fill(Add<ArenaMachingWindow>(_matching))._objectState);
			return _window;
		}

		/// <summary>
		/// The arena window's contains: the NPC with its help text; the rank, rating and daily wins with the
		/// reward list window (a tier a row); the registered characters (an icon each) with their select window
		/// (rows of four characters, whose register saves the choice); the phase list; the cheer status button.
		/// Their labels take their texts (SetText), as the shop's do.
		/// </summary>
		static void BuildArenaContains(ArenaWindow _arena)
		{
			GameObject _window = _arena.gameObject;
			_arena._objectNpcContain = NpcContain(_window);

			GameObject _rewardWindow = RewardListWindow(_window);
			ArenaRewardInfoContain _rewardInfo = Add<ArenaRewardInfoContain>(Child(_window, "RewardInfoContain", true));
			_rewardInfo._objectRewardWindow = _rewardWindow;
			_arena._objectRewardInfoContain = Fill(_rewardInfo).gameObject;
			Labels(_rewardInfo._objectRank, _rewardInfo._objectRating, _rewardInfo._objectDailyWinRewardInfo);

			GameObject _selectWindow = UsableCharSelectWindow(_window);
			ArenaUsableCharContain _usable = Add<ArenaUsableCharContain>(Child(_window, "UsableCharContain", true));
			_usable._objectArenaWindow = _window;
			_usable._objectUsableCharSelectWindow = _selectWindow;
			_arena._objectUsableCharContain = Fill(_usable).gameObject;

			GameObject _phasePanel = ScrollPanel(_window, "PhasePanel", UIScrollView.Movement.Vertical);
			GameObject _phaseList = Child(_phasePanel, "PhaseItemList", true);
			Add<UIWrapContent>(_phaseList);
			Add<ArenaPhaseItemList>(_phaseList)._objectPanel = _phasePanel;
			_arena._objectPhaseItemList = _phaseList;

			_arena._objectCheerResultButton = CheerStatusButton(_window);
		}

		/// <summary>The reward list window (a tier a row) of the arena window or the tournament, closed by its own close.</summary>
		static GameObject RewardListWindow(GameObject _parent)
		{
			GameObject _rewardWindow = Child(_parent, "ArenaRewardListWindow", false);
			GameObject _rewardPanel = ScrollPanel(_rewardWindow, "Panel", UIScrollView.Movement.Vertical);
			GameObject _rewardGrid = Child(_rewardPanel, "RewardGridList", true);
			Add<UIWrapContent>(_rewardGrid);
			Add<ArenaRewardGridList>(_rewardGrid)._objectPanel = _rewardPanel;
			ArenaRewardListWindow _rewardList = Fill(Add<ArenaRewardListWindow>(_rewardWindow));
			_rewardList._objectItemList = _rewardGrid;
			Labels(_rewardList._objectInfoText);
			return _rewardWindow;
		}

		/// <summary>The registered characters' select window: rows of four characters, whose register saves the choice.</summary>
		static GameObject UsableCharSelectWindow(GameObject _parent)
		{
			GameObject _selectWindow = Child(_parent, "ArenaUsableCharSelectWindow", false);
			GameObject _selectPanel = ScrollPanel(_selectWindow, "Panel", UIScrollView.Movement.Vertical);
			GameObject _selectGrid = Child(_selectPanel, "UsableCharSelectItemList", true);
			Add<UIWrapContent>(_selectGrid);
			ArenaUsableCharSelectItemList _selectList = Add<ArenaUsableCharSelectItemList>(_selectGrid);
			_selectList._objectPanel = _selectPanel;
			_selectList._objectOwnerWindow = _selectWindow;
			Labels(Fill(_selectList)._objectSelectInfoText);
			Fill(Add<ArenaUsableCharSelectWindow>(_selectWindow))._objectItemList = _selectGrid;
			return _selectWindow;
		}

		/// <summary>
		/// The cheer status window that the arena window's and the tournament's cheer buttons open: a cell a group the
		/// player may cheer (made by the window), the champion cheer's name, the last tournament's cheer reward and the
		/// reward button; their labels take their texts.
		/// </summary>
		static ArenaTournamentCheerStatusWindow BuildCheerStatusWindow(GameObject _root)
		{
			GameObject _window = Child(_root, "ArenaTournamentCheerStatusWindow", false);
			ArenaTournamentCheerStatusWindow _status = Add<ArenaTournamentCheerStatusWindow>(_window);
			ArenaTournamentCheerCompleteRewardButton _reward = Add<ArenaTournamentCheerCompleteRewardButton>(Child(_window, "CheerCompleteRewardButton", true));
			// Its two buttons are the cheer buttons (BuildArenaMoreWindows), which it sets again after the reward.
			_reward._objectIssue = Child(_reward.gameObject, "Issue", false);
			Fill(TapButton(_reward.gameObject, _reward, "OnClickGetReward"));
			_status._objectCheerCompleteRewardButton = _reward.gameObject;
			_status._objectPrevCheerRewardInfo = PrevCheerRewardInfo(_window);
			// Its help tooltip (the help button's) with the line its saved label holds; its close.
			ArenaTournamentCheerHelpTooltip _help = AddChild<ArenaTournamentCheerHelpTooltip>(_window, "HelpTooltip", false);
			Add<UILabel>(Child(_help.gameObject, "HelpText", true)).text = "Cheer one player in each group and a champion. When your players win, you share the cheer reward.";
			_status._objectHelpTooltip = _help.gameObject;
			// The champion cheer's name is coloured (SetWidgetColor) as a button's label.
			LabelButton(Fill(_status)._objectChampionCheerName);
			return _status;
		}

		/// <summary>A cheer status button of the arena window or the tournament (BuildArenaMoreWindows hands it the cheer status window); its count takes its text.</summary>
		static GameObject CheerStatusButton(GameObject _window)
		{
			ArenaTournamentCheerStatusButton _button = Add<ArenaTournamentCheerStatusButton>(Child(_window, "CheerStatusButton", true));
			Fill(Add<ChildLabelSort>(_button.gameObject));
			Labels(Fill(_button)._objectCheerStatus);
			return _button.gameObject;
		}

		/// <summary>
		/// The arena window's info contain, whose training button opens the AI modal: a list (a row an AI of the
		/// AI table) whose row's tap sends the chosen AI to the modal, which closes by its own close.
		/// </summary>
		static void BuildArenaInfoContain(GameObject _window)
		{
			ArenaInfoContain _info = Add<ArenaInfoContain>(Child(_window, "InfoContain", true));
			GameObject _modal = Modal(Child(_window, "ArenaModeAiModal", false));
			GameObject _panel = ScrollPanel(_modal, "Panel", UIScrollView.Movement.Vertical);
			GameObject _grid = Child(_panel, "AiItemList", false);
			Add<UIWrapContent>(_grid);
			ArenaAiItemList _list = Add<ArenaAiItemList>(_grid);
			_list._objectPanel = _panel;
			_list._ownerWindow = _modal;
			Add<ArenaModeAiModal>(_modal)._objectGrid = _grid;
			_info._objectAiModeModal = _modal;
			Fill(_info);
		}

		/// <summary>
		/// The arena's further windows: the friendly-match list, the battle history, the tournament (its and the arena window's
		/// cheer buttons open the cheer status window, whose reward button sets them again); and the ranking window's first-place window.
		/// </summary>
		static void BuildArenaMoreWindows(GameObject _root, ArenaWindow _arena, ArenaTournamentCheerStatusWindow _cheerStatus)
		{
			BuildArenaFriendlyMatch(_arena);
			BuildArenaBattleHistory(_arena.gameObject);
			ArenaTournamentWindow _tournament = BuildArenaTournamentWindow(_root.transform.Find("ArenaTournamentWindow").gameObject);
			ArenaTournamentCheerCompleteRewardButton _reward = _cheerStatus._objectCheerCompleteRewardButton.GetComponent<ArenaTournamentCheerCompleteRewardButton>();
			_reward._objectCheerStatusButton = _tournament._objectCheerStatusButton;
			_reward._objectArenaCheerResultButton = _arena._objectCheerResultButton;
			// Both cheer buttons open the cheer status window.
			_tournament._objectCheerStatusButton.GetComponent<ArenaTournamentCheerStatusButton>()._objectCheerStatusWindow = _cheerStatus.gameObject;
			_arena._objectCheerResultButton.GetComponent<ArenaTournamentCheerStatusButton>()._objectCheerStatusWindow = _cheerStatus.gameObject;
			_arena._objectTournamentCheerGetReward = CheerGetReward(_arena.gameObject, _cheerStatus.gameObject);
			BuildTop1stRankingWindow(_root);
		}

		/// <summary>
		/// The tournament's cheer reward (the arena window's opening with one due): the season champion as an NPC with his name
		/// (his card on a tap), an icon a reward; its close lets the opening go on; its cheer status button opens that window.
		/// </summary>
		static GameObject CheerGetReward(GameObject _arena, GameObject _cheerStatus)
		{
			ArenaTournamentCheerGetReward _reward = Add<ArenaTournamentCheerGetReward>(Child(_arena, "ArenaTournamentCheerGetReward", false));
			PlayerCard(_reward.gameObject);
			_reward._objectTournamentCheerStatusWindow = _cheerStatus;
			Fill(_reward);
			Add<QusetNpcController>(_reward._objectNpc);
			Labels(_reward._objectChampionName);
			_reward._objectChampionName.SetActive(false);
			return _reward.gameObject;
		}

		/// <summary>
		/// The arena window's friendly-match button and list window: a tab window (friends, guild members)
		/// whose contains show one wrap list, rows of which start the friendly matching.
		/// </summary>
		static void BuildArenaFriendlyMatch(ArenaWindow _arena)
		{
			FriendlyMatch(_arena.gameObject, _arena._objectFriendlyMatchListWindow, false);
		}

		/// <summary>
		/// A friendly-match button of the arena window or the tournament (_tournament) and the list window it opens, through its
		/// window's OnClickFriendlyMatchListWindow; the list's cool time goes to the button of its window.
		/// </summary>
		static void FriendlyMatch(GameObject _owner, GameObject _window, bool _tournament)
		{
			ArenaFriendlyMatchingButton _button = AddChild<ArenaFriendlyMatchingButton>(_owner, "FriendlyMatchingButton", true);
			_button._objectEventTrigger = _owner;
			Labels(_button._objectButtonText);
			// Its tap opens the list; it takes no tap during the match's cool time (SetButtonEnable).
			TapButton(_button.gameObject, _button, "OnClickFriendlyMatching");

			Fill(Add<BackButtonSetter>(_window));
			Add<GrowTabWindowSelecter>(_window)._objectTabWindow = _window;
			GameObject _list = Child(_window, "FriendlyMatchList", false);
			Add<UIWrapContent>(_list);
			Add<ShowGamePlayerInfoCard>(_list);
			ArenaFriendlyMatchList _matchList = Add<ArenaFriendlyMatchList>(_list);
			_matchList._objectMatchListWindow = _window;
			_matchList._objectArenaFriendlyMatchingButton = _tournament ? Child(_window, "ArenaFriendlyMatchingButton", false) : _button.gameObject;
			// The wrap list's children are its rows alone.
			_matchList._objectPanel = Child(_window, "Panel", true);
			_matchList._objectTournamentFriendlyMatchingButton = _tournament ? _button.gameObject : Child(_window, "TournamentFriendlyMatchingButton", false);
			ArenaFriendlyMatchFriendContain _friends = Add<ArenaFriendlyMatchFriendContain>(Child(_window, "FriendContain", false));
			_friends._objectGrid = _list;
			ArenaFriendlyMatchGuildMemberContain _members = Add<ArenaFriendlyMatchGuildMemberContain>(Child(_window, "GuildMemberContain", false));
			_members._objectGrid = _list;
			AddTabWindow(_window, Fill(_friends).gameObject, Fill(_members).gameObject);
		}

		/// <summary>The NPC (SetNpc: its model and name) with its help text (SetHelpText), as the arena's and the tournament's windows show it.</summary>
		static GameObject NpcContain(GameObject _window)
		{
			ArenaNpcContain _npc = AddChild<ArenaNpcContain>(_window, "NpcContain", true);
			QuestNpc(_npc._objectNpc);
			Labels(_npc._objectNpcName);
			return _npc.gameObject;
		}

		/// <summary>
		/// The tournament window (the arena link opens it in the tournament's open week): the group list
		/// (16 cells, two one-versus-one slots, the final), whose selected group the match info contain
		/// shows as a bracket of match items from the group's entry list; the cheer status button.
		/// </summary>
		static ArenaTournamentWindow BuildArenaTournamentWindow(GameObject _window)
		{
			ArenaTournamentWindow _tournament = Add<ArenaTournamentWindow>(_window);
			_tournament._objectCheerStatusButton = CheerStatusButton(_window);
			_tournament._objectNpcContain = NpcContain(_window);
			// The group cells run sideways in their panel's horizontal scroll view.
			GameObject _panel = ScrollPanel(_window, "GroupPanel", UIScrollView.Movement.Horizontal);
			GameObject _list = Child(_panel, "GroupItemList", true);
			Add<UIWrapContent>(_list);
			ArenaTournamentGroupItemList _groups = Add<ArenaTournamentGroupItemList>(_list);
			_groups._objectTournamentWindow = _window;
			_groups._objectPanel = _panel;
			_tournament._objectGroupItemList = _list;

			ArenaTournamentMatchInfoContain _matchInfo = Add<ArenaTournamentMatchInfoContain>(Child(_window, "MatchInfoContain", false));
			_matchInfo._objectTournamentWindow = _window;
			// The bracket's seven match positions (four first-round matches, two next, the last).
			_matchInfo._transformItemPosArrayFor8 = new Transform[7];
			for (int i = 0; i < _matchInfo._transformItemPosArrayFor8.Length; ++i)
			{
				_matchInfo._transformItemPosArrayFor8[i] = Child(_matchInfo.gameObject, "ItemPos" + i, true).transform;
			}
			// The final's item, active so that it takes its trigger (SetEventTrigger), which the contain sends before it hides it.
			_matchInfo._objectFinalMatchInfoItem = Prefabs.MatchInfoLabels(AddChild<ArenaTournamentMatchInfoItem>(_matchInfo.gameObject, "FinalMatchInfoItem", true)).gameObject;
			_tournament._objectMatchInfoContain = Fill(_matchInfo).gameObject;
			Labels(_matchInfo._objectGroupTitle);
			GameObject _root = _window.transform.parent.gameObject;
			_tournament._objectMatchDetailInfoWindow = _matchInfo._objectMatchDetailInfoWindow = MatchDetailInfoWindow(_root, _tournament);
			_tournament._objectRemainTimerContain = RemainTimerContain(_window);
			_tournament._objectPlayerInfoContain = PlayerInfoContain(_window);
			_tournament._objectUsableCharRegisterButton = UsableCharRegisterButton(_window);
			ArenaTournamentUpperRoundAdvanceWindow _advance = AddChild<ArenaTournamentUpperRoundAdvanceWindow>(_window, "UpperRoundAdvanceWindow", false);
			Labels(_advance._objectTitle, _advance._objectTitleUnder);
			_tournament._objectUpperRoundAdvanceWindow = _advance.gameObject;
			_tournament._objectTournamentWaitingRoomWindow = WaitingRoomWindow(_root, _tournament);
			_tournament._objectRewardListWindow = TournamentRewardWindow(_root);
			_tournament._objectFriendlyMatchListWindow = Child(_window, "FriendlyMatchListWindow", false);
			FriendlyMatch(_window, _tournament._objectFriendlyMatchListWindow, true);
			return Fill(_tournament);
		}

		/// <summary>
		/// The tournament's match detail (a match item's tap, in the bracket and the waiting room): both players' details (rank,
		/// name, cheers, duel tier, last access, last tournament; the info, cheer and champion vote buttons), whose info opens
		/// the player's card; the observer button; its close.
		/// </summary>
		static GameObject MatchDetailInfoWindow(GameObject _root, ArenaTournamentWindow _tournament)
		{
			GameObject _window = Modal(Child(_root, "ArenaTournamentMatchDetailInfoWindow", false));
			ArenaTournamentMatchDetailInfoWindow _detail = Add<ArenaTournamentMatchDetailInfoWindow>(_window);
			PlayerCard(_window);
			_detail._objectPlayerDetailInfo1 = PlayerDetailInfo(_window, "PlayerDetailInfo1", _tournament.gameObject);
			_detail._objectPlayerDetailInfo2 = PlayerDetailInfo(_window, "PlayerDetailInfo2", _tournament.gameObject);
			_detail._objectGroupItemList = _tournament._objectGroupItemList;
			_detail._objectCheerStatusButton = _tournament._objectCheerStatusButton;
			ArenaTournamentObserverButton _observer = AddChild<ArenaTournamentObserverButton>(_window, "ObserverButton", false);
			_observer._objectDetailInfoWindow = _window;
			_observer._objectArenaTournamentWindow = _tournament.gameObject;
			TapLabelButton(_observer.gameObject, _observer, "OnClickObserverEnter");
			Labels(_observer._objectStateText);
			_detail._objectObserverButton = _observer.gameObject;
			Fill(_detail);
			return _window;
		}

		static GameObject PlayerDetailInfo(GameObject _window, string _name, GameObject _tournamentWindow)
		{
			ArenaTournamentPlayerDetailInfo _info = AddChild<ArenaTournamentPlayerDetailInfo>(_window, _name, true);
			_info._objectArenaTournamentWindow = _tournamentWindow;
			_info._colorAccessTimeGreen = new Color(0.2f, 0.8f, 0.3f);
			_info._colorAccessTimeNormal = Color.white;
			Labels(_info._objectPlayerRank, _info._objectPlayerName, _info._objectReceiveCheerCount, _info._objectDuelTierName, _info._objectAccessTime, _info._objectPrevTournamentRank);
			Sprites(_info._objectDuelTierIcon);
			Fill(Add<ChildLabelSort>(_info._objectDuelSort));
			// Its buttons, each tapped and taking its state (SetButtonEnable), hidden until the player's details show them.
			foreach ((GameObject _button, string _handler) in new[] { (_info._objectInfoButton, "OnClickInfo"), (_info._objectCheerButton, "OnClickCheer"),
				(_info._objectCheerCancelButton, "OnClickCheerCancel"), (_info._objectChampionVoteButton, "OnClickChampionVote"), (_info._objectChampionVoteCancelButton, "OnClickChampionVoteCancel") })
			{
				Fill(TapButton(_button, _info, _handler)).gameObject.SetActive(false);
			}
			_info._objectInfoButton.SetActive(true);
			return _info.gameObject;
		}

		/// <summary>A tournament timer (its remaining time, then its end's title), which tells its window when it runs out.</summary>
		static GameObject RemainTimerContain(GameObject _window)
		{
			ArenaTournamentRemainTimerContain _timer = AddChild<ArenaTournamentRemainTimerContain>(_window, "RemainTimerContain", true);
			Labels(_timer._objectRemainTime);
			return _timer.gameObject;
		}

		/// <summary>The tournament player's entry: his group, rank and rating.</summary>
		static GameObject PlayerInfoContain(GameObject _window)
		{
			ArenaTournamentPlayerInfoContain _info = AddChild<ArenaTournamentPlayerInfoContain>(_window, "PlayerInfoContain", false);
			Labels(_info._objectInfo, _info._objectRank, _info._objectRating);
			Fill(Add<ChildLabelSort>(_info._objectSort));
			return _info.gameObject;
		}

		/// <summary>The registered characters' button (its issue mark while they can't play) and its select window.</summary>
		static GameObject UsableCharRegisterButton(GameObject _window)
		{
			ArenaUsableCharRegisterButton _button = AddChild<ArenaUsableCharRegisterButton>(_window, "UsableCharRegisterButton", true);
			_button._objectUsableCharSelectWindow = UsableCharSelectWindow(_window);
			return _button.gameObject;
		}

		/// <summary>
		/// The tournament's waiting room (a match ready): the player's and the opponent's contains (their leader as an NPC, their
		/// names; the usable characters a spectator sees), the match item (its tap opens the match detail), the player's entry,
		/// the registered characters' button, and the timer whose end starts the match (the lobby's matching window).
		/// </summary>
		static GameObject WaitingRoomWindow(GameObject _root, ArenaTournamentWindow _tournament)
		{
			GameObject _window = Child(_root, "ArenaTournamentWaitingRoomWindow", false);
			ArenaTournamentWaitingRoomWindow _room = Add<ArenaTournamentWaitingRoomWindow>(_window);
			_room._objectArenaTournamentWindow = _tournament.gameObject;
			_room._objectMatchDetailInfoWindow = _tournament._objectMatchDetailInfoWindow;
			_room._objectOwnerPlayerContain = WaitingRoomPlayerContain(_window, TeamType.TEAM_BLUE);
			_room._objectEnemyPlayerContain = WaitingRoomPlayerContain(_window, TeamType.TEAM_RED);
			_room._objectMatchInfoItem = Prefabs.MatchInfoLabels(AddChild<ArenaTournamentMatchInfoItem>(_window, "MatchInfoItem", true)).gameObject;
			_room._objectPlayerInfoContain = PlayerInfoContain(_window);
			_room._objectRemainTimerContain = RemainTimerContain(_window);
			_room._objectUsableCharRegisterButton = UsableCharRegisterButton(_window);
			_room._objectUsableCharSelectWindow = _room._objectUsableCharRegisterButton.GetComponent<ArenaUsableCharRegisterButton>()._objectUsableCharSelectWindow;
			return Fill(_room).gameObject;
		}

		static GameObject WaitingRoomPlayerContain(GameObject _window, TeamType _team)
		{
			ArenaTournamentWaitingRoomPlayerContain _contain = AddChild<ArenaTournamentWaitingRoomPlayerContain>(_window, _team + "PlayerContain", true);
			Add<QusetNpcController>(_contain._objectNpc);
			_contain._objectNpc.SetActive(true);
			Labels(_contain._objectPlayerName);
			ArenaTournamentWaitingRoomPlayerUsableCharContain _chars = Add<ArenaTournamentWaitingRoomPlayerUsableCharContain>(_contain._objectUsableCharContain);
			_chars._teamType = _team;
			Fill(_chars);
			return _contain.gameObject;
		}

		/// <summary>
		/// The ranking window's first-place button (Top1stButton) and "Top1stRankingWindow - Modal", whose grid
		/// (a TopRankingGrid) lists the mode's first-place history, and the card opener its player rows send ShowPlayerInfoCard.
		/// </summary>
		static void BuildTop1stRankingWindow(GameObject _root)
		{
			TopRankingWindow _ranking = _root.transform.Find("TopRankingWindow - Modal").GetComponent<TopRankingWindow>();
			Fill(Add<Top1stButton>(_ranking._objectTop1stButton));

			GameObject _window = Modal(Found(Child(_root, "Top1stRankingWindow - Modal", false)));
			Top1stRankingWindow _top1st = Add<Top1stRankingWindow>(_window);
			Add<ShowGamePlayerInfoCard>(_window);
			_top1st._objectRankingGrid = Child(_window, "RankingGrid", false);
			Add<UIWrapContent>(_top1st._objectRankingGrid);
			TopRankingGrid _grid = Add<TopRankingGrid>(_top1st._objectRankingGrid);
			_grid._objectWindow = _window;
			// The wrap list's children are its rows alone.
			_grid._objectPanel = Child(_window, "Panel", true);
			Labels(Fill(_top1st)._objectTitle, _top1st._objectHelpText);
		}

		/// <summary>
		/// The arena window's battle history button and window: a tab a BattleHistoryBasicList row, the
		/// previous phase's arena matches (ArenaPrevPhaseBattleHistoryContain) in a wrap list whose rows
		/// open the match's detail window (the replay's entry).
		/// </summary>
		static void BuildArenaBattleHistory(GameObject _arena)
		{
			GameObject _window = Child(_arena, "BattleHistoryWindow", false);
			ShowBattleHistoryButton _button = Add<ShowBattleHistoryButton>(Child(_arena, "BattleHistoryButton", true));
			_button._objectBattleHistoryWindow = _window;
			_button._returnLobbyWindowType = LobbyWindowType.LWT_ARENA;
			_button._defaultTabType = BattleModeType.BATTLE_MODE_ARENA;
			Fill(_button);

			ArenaPrevPhaseBattleHistoryContain _contain = Add<ArenaPrevPhaseBattleHistoryContain>(Child(_window, "ArenaPrevPhaseBattleHistoryContain", false));
			GameObject _list = Child(_contain.gameObject, "ArenaBattleHistoryItemList", true);
			_contain._objectItemList = _list;
			Add<UIWrapContent>(_list);
			Add<ShowGamePlayerInfoCard>(_list);
			ArenaBattleHistoryItemList _items = Add<ArenaBattleHistoryItemList>(_list);
			// The wrap list's children are its rows alone.
			_items._objectPanel = Child(_window, "Panel", true);
			_items._objectEmptyMessage = Child(_window, "EmptyMessage", false);
			_items._labelComent = Add<UILabel>(Child(_window, "Coment", true));
			ArenaBattleHistoryDetailWindow _detail = Add<ArenaBattleHistoryDetailWindow>(Child(_window, "ArenaBattleHistoryDetailWindow", false));
			_items._objectHistoryDetailInfoWindow = Fill(_detail).gameObject;
			Labels(_detail._objectTitle, _detail._objectBlueID, _detail._objectRedID, _detail._objectBlueRank, _detail._objectRedRank, _detail._objectBlueRating, _detail._objectRedRating);

			BattleHistoryWindow _history = Add<BattleHistoryWindow>(_window);
			Fill(Add<BackButtonSetter>(_window));
			_history._objectHistoryContainArray = new[] { Fill(_contain).gameObject };
			Fill(_history);
		}

		/// <summary>
		/// The popular-character window: a tab window (duel, new-star duel) that takes SelectTabIndex, its help text by tab; each
		/// tab's contain shows its list (PopularCharItemList, a PopularCharGridItem row a hero).
		/// </summary>
		static GameObject PopularCharWindow(GameObject _parent)
		{
			GameObject _window = Child(_parent, "PopularCharWindow", false);
			Labels(Fill(Add<PopularCharWindow>(_window))._objectHelpText);
			Fill(Add<BackButtonSetter>(_window));
			TabWindow _tabs = Add<TabWindow>(_window);
			Add<GrowTabWindowSelecter>(_window)._objectTabWindow = _window;
			PopularCharTabType[] _types = { PopularCharTabType.PCTT_DUEL, PopularCharTabType.PCTT_NEWSTAR_DUEL };
			_tabs._objectButtonList = new GameObject[_types.Length];
			_tabs._objectContainList = new GameObject[_types.Length];
			for (int i = 0; i < _types.Length; ++i)
			{
				TabButton _tab = AddChild<TabButton>(_window, "Tab" + i, true);
				_tab._uniqueIndex = i;
				PopularCharTab(_tab.gameObject, _types[i]);
				_tabs._objectButtonList[i] = _tab.gameObject;
				PopularCharDuelContain _contain = AddChild<PopularCharDuelContain>(_window, _types[i].ToString(), false);
				_contain._tabType = _types[i];
				_contain._objectItemList = PopularCharItemList(_contain.gameObject);
				_tabs._objectContainList[i] = _contain.gameObject;
			}
			return _window;
		}

		/// <summary>A popular-character tab's list: its rows (made by the list) in a panel, and its empty notice.</summary>
		static GameObject PopularCharItemList(GameObject _contain)
		{
			GameObject _panel = ScrollPanel(_contain, "Panel", UIScrollView.Movement.Vertical);
			GameObject _grid = Child(_panel, "PopularCharItemList", true);
			Add<UIWrapContent>(_grid);
			PopularCharItemList _list = Add<PopularCharItemList>(_grid);
			_list._objectPanel = _panel;
			// The rows send their info taps (OnClickInfo) to the list.
			_list._objectParent = _grid;
			Fill(_list);
			return _grid;
		}

		/// <summary>
		/// A duel's (or the new-star duel's) reward window: a tab window (the week's rewards, the battle rewards) whose contains
		/// show one wrap list (DuelRewardGridList) of the mode's tier table, a DuelRankingRewardItem row a tier; the week's help
		/// takes its text.
		/// </summary>
		static GameObject DuelRewardWindow(GameObject _parent)
		{
			GameObject _window = Child(_parent, "DuelRewardWindow", false);
			Fill(Add<BackButtonSetter>(_window));
			Add<GrowTabWindowSelecter>(_window)._objectTabWindow = _window;
			GameObject _panel = ScrollPanel(_window, "Panel", UIScrollView.Movement.Vertical);
			GameObject _grid = Child(_panel, "DuelRewardGridList", false);
			Add<UIWrapContent>(_grid);
			Add<DuelRewardGridList>(_grid)._objectPanel = _panel;
			DuelWeekRewardContain _week = Add<DuelWeekRewardContain>(Child(_window, "DuelWeekRewardContain", false));
			_week._objectGrid = _grid;
			Labels(Fill(_week)._objectHelpText);
			DuelBattleRewardContain _battle = Add<DuelBattleRewardContain>(Child(_window, "DuelBattleRewardContain", false));
			_battle._objectGrid = _grid;
			AddTabWindow(_window, _week.gameObject, _battle.gameObject);
			return _window;
		}

		/// <summary>
		/// A duel window's battle history (its opening and refresh show it, sliding in): a tab window (the defences, the attacks:
		/// DuelHistoryContain) whose contains show one wrap list (DuelHistoryGrid, a DuelGridItem row a battle) and the week's odds;
		/// a tab's press tells the duel window (_parent) its index (CurrentSelectIndex), which its refresh selects again.
		/// </summary>
		static GameObject DuelHistoryWindow(GameObject _parent)
		{
			GameObject _window = Child(_parent, "DuelHistory", false);
			ObjectMoveShowAndHide _move = Add<ObjectMoveShowAndHide>(_window);
			_move._showSeconds = _move._hideSeconds = 0.3f;
			_move._hidePosition = new Vector3(0f, -500f, 0f);
			GameObject _panel = ScrollPanel(_window, "Panel", UIScrollView.Movement.Vertical);
			GameObject _grid = Child(_panel, "DuelHistoryGrid", false);
			Add<UIWrapContent>(_grid);
			DuelHistoryGrid _history = Add<DuelHistoryGrid>(_grid);
			_history._objectPanel = _panel;
			_history._objectHistoryDeckWindow = HistoryDeckWindow(_parent);
			Fill(_history);
			WeekOddsWidget _odds = AddChild<WeekOddsWidget>(_window, "WeekOddsWidget", true);
			DuelHistoryContaionType[] _types = { DuelHistoryContaionType.DHCT_DEF_HISTORY, DuelHistoryContaionType.DHCT_ATT_HISTORY };
			GameObject[] _contains = new GameObject[_types.Length];
			for (int i = 0; i < _types.Length; ++i)
			{
				DuelHistoryContain _contain = Add<DuelHistoryContain>(Child(_window, _types[i].ToString(), false));
				_contain._type = _types[i];
				_contain._objectGrid = _grid;
				_contain._objectWeekOddsWidget = _odds.gameObject;
				_contains[i] = _contain.gameObject;
			}
			BattleLogTabWindow _tabs = Add<BattleLogTabWindow>(_window);
			_tabs._objectWindowSelector = _parent;
			_tabs._objectButtonList = new GameObject[_contains.Length];
			for (int i = 0; i < _contains.Length; ++i)
			{
				BattleLogTabButton _tab = AddChild<BattleLogTabButton>(_window, "TabButton" + i, true);
				Add<BoxCollider>(_tab.gameObject);
				_tab._uniqueIndex = i;
				_tab._containObejct = _contains[i];
				_tabs._objectButtonList[i] = _tab.gameObject;
			}
			return _window;
		}

		/// <summary>
		/// A duel window's week result (its week reward on opening): the week's tier, rating and rank with an icon a reward
		/// (DuelWeekResultEffect), then, a tap each, a reward's card and its line; the last tap closes it.
		/// </summary>
		static GameObject DuelWeekResultWindow(GameObject _parent)
		{
			GameObject _window = Modal(Child(_parent, "DuelWeekResultWindow", false));
			DuelWeekResultWindow _result = Add<DuelWeekResultWindow>(_window);
			DuelWeekResultEffect _effect = AddChild<DuelWeekResultEffect>(_window, "WeekResultEffect", false);
			Sprites(_effect._objectWeekTierIcon);
			Labels(_effect._objectTitle, _effect._objectRank);
			_result._objectWeekResultEffect = _effect.gameObject;
			Fill(_result);
			Labels(_result._objectCardParent, _result._objectWeekCardResultTitle);
			return _window;
		}

		static GameObject BuildDuelWindow(GameObject _root)
		{
			GameObject _window = Child(_root, "DuelModeWindow", false);
			DuelModeWindow _duel = Add<DuelModeWindow>(_window);
			_duel._objectPopularCharWindow = PopularCharWindow(_window);
			_duel._objectRewardWindow = DuelRewardWindow(_window);
			_duel._objectDuelHistory = _duel._objectDuelHistoryTabWindow = DuelHistoryWindow(_window);
			_duel._objectWeekRewardEffect = DuelWeekResultWindow(_window);
			_duel._objectBattleStartButton = StartButton(_window);
			Fill(_duel);
			_duel._objectTransfom = new GameObject[0];
			// Its tutorial button, which the main and the deck setting screens send their tutorial groups.
			Fill(Add<TutorialPopButton>(_duel._objectTutorialButton));
			return _window;
		}

		static GameObject BuildNewStarDuelWindow(GameObject _root)
		{
			GameObject _window = Child(_root, "NewStarDuelWindow", false);
			NewStarDuelWindow _duel = Add<NewStarDuelWindow>(_window);
			_duel._objectPopularCharWindow = PopularCharWindow(_window);
			_duel._objectRewardWindow = DuelRewardWindow(_window);
			_duel._objectDuelHistory = _duel._objectDuelHistoryTabWindow = DuelHistoryWindow(_window);
			_duel._objectWeekRewardEffect = DuelWeekResultWindow(_window);
			_duel._objectBanCharListWindow = Modal(Child(_window, "NewStarDuelBanCharWindow", false));
			NewStarDuelBanCharWindow _ban = Add<NewStarDuelBanCharWindow>(_duel._objectBanCharListWindow);
			_ban._transformCurrentCharIcons = new[] { Child(_ban.gameObject, "Current", true).transform };
			_ban._transformNextCharIcons = new[] { Child(_ban.gameObject, "Next", true).transform };
			Fill(_ban);
			_duel._objectBattleStartButton = StartButton(_window);
			Fill(_duel);
			_duel._objectTransfom = new GameObject[0];
			// Its tutorial button, which the main and the deck setting screens send their tutorial groups.
			Fill(Add<TutorialPopButton>(_duel._objectTutorialButton));
			// The week's banned characters (SetData): an icon a ban of the reply's week list.
			NewStarDuelBanCharWidget _banWidget = Add<NewStarDuelBanCharWidget>(_duel._objectBanCharWidget);
			_banWidget._transformCharIcons = new[] { Child(_duel._objectBanCharWidget, "BanChar", true).transform };
			return _window;
		}

		/// <summary>
		/// A duel window's start button: the window sends it its state (SetButton), an empty deck or a break
		/// disabling its collider; it sends Sort to its label sort.
		/// </summary>
		static GameObject StartButton(GameObject _window)
		{
			DuelModeWindowStartButton _button = AddChild<DuelModeWindowStartButton>(_window, "BattleStartButton", true);
			Fill(Add<ChildLabelSort>(_button.gameObject));
			// Its sword count takes its text, its currency icon its image.
			Labels(_button._objectCount);
			Sprites(_button._objectIcon);
			return _button.gameObject;
		}

		/// <summary>"TopRankingWindow - Modal": the window, its season and ranking grids, and the card opener.</summary>
		static GameObject BuildTopRankingWindow(GameObject _root)
		{
			GameObject _window = Modal(Found(Child(_root, "TopRankingWindow - Modal", false)));
			TopRankingWindow _ranking = Add<TopRankingWindow>(_window);
			Add<ShowGamePlayerInfoCard>(_window);
			_ranking._objectRankingGrid = Child(_window, "RankingGrid", false);
			Add<UIWrapContent>(_ranking._objectRankingGrid);
			Fill(Add<TopRankingGrid>(_ranking._objectRankingGrid))._objectWindow = _window;
			_ranking._objectSeasonGrid = Child(_window, "SeasonGrid", false);
			Add<UIWrapContent>(_ranking._objectSeasonGrid);
			Fill(Add<TopRankingSeasonGrid>(_ranking._objectSeasonGrid))._ownerWindow = _window;
			Fill(_ranking);
			// The notice of an empty ranking and the mode's help.
			Labels(_ranking._objectEmptyRanking, _ranking._objectHelpText);
			// Its tutorial button, which the ranking's mode sends its tutorial.
			Fill(Add<TutorialPopButton>(_ranking._objectTutorialButton));
			return _window;
		}

		/// <summary>"PlayerInfoCardWindow": the user info tab (GPIUT_INFO), the duel tab (GPIUT_DUEL, with its tiers) and the guild war tab (GPIUT_GUILDWAR) with their panels.</summary>
		static void BuildPlayerInfoCardWindow(GameObject _root)
		{
			GameObject _window = Modal(Found(Child(_root, "PlayerInfoCardWindow", false)));
			PlayerInfoCardWindow _card = Add<PlayerInfoCardWindow>(_window);
			_card._objectButtonList = new GameObject[4];
			_card._objectContainList = new[]
			{
				AddChild<PlayerUserInfoContain>(_window, "PlayerUserInfoContain", false).gameObject,
				AddChild<PlayerUserInfoDuelContain>(_window, "PlayerUserInfoDuelContain", false).gameObject,
				AddChild<PlayerUserInfoGuildWarContain>(_window, "PlayerUserInfoGuildWarContain", false).gameObject,
				AddChild<PlayerUserInfoNewStarDuelContain>(_window, "PlayerUserInfoNewStarDuelContain", false).gameObject,
			};
			for (int i = 0; i < _card._objectButtonList.Length; ++i)
			{
				TabButton _tab = AddChild<TabButton>(_window, "Tab" + (GamePlayerInfoUITab)i, true);
				_tab._uniqueIndex = i;
				_card._objectButtonList[i] = _tab.gameObject;
			}
			// The user info's frame, thanks, guild and achievement labels take their texts.
			PlayerUserInfoContain _info = _card._objectContainList[0].GetComponent<PlayerUserInfoContain>();
			Labels(_info._otherUserLeaderFrameShowButton, _info._objectThankyouPoint, _info._objectGuild, _info._objectAchievement);
			Sprites(_info._objectAchievement);
			// The guild's name, level and mark, its labels' sort.
			CardGuild(_info._objectGuild);
			Fill(Add<ChildLabelSort>(_info._objectGuild));
			PlayerUserInfoDuelContain _duel = _card._objectContainList[1].GetComponent<PlayerUserInfoDuelContain>();
			PlayerDeck(_duel._objectPlayerDeck);
			// The duel tab's tiers (the duel's, the week's and the last week's top): tier name, rating and rank labels, the
			// tier icon, their sort.
			foreach (GameObject _tierObject in new[] { _duel._objectDuel, _duel._objectWeekDuel, _duel._objectEndTopDuel })
			{
				PlayerInfoDuelContaionDuelTier _tier = Fill(Add<PlayerInfoDuelContaionDuelTier>(_tierObject));
				Labels(_tier._objectTierName, _tier._objectRating, _tier._objectRank);
				Sprites(_tier._objectTierIcon);
				Fill(Add<ChildLabelSort>(_tierObject));
			}
			// The guild war tab (GPIUT_GUILDWAR): the player's deck (the blue side's grid), his name and level with their sort, the
			// mode's background, and his guild as the first tab's.
			PlayerUserInfoGuildWarContain _guildWar = _card._objectContainList[2].GetComponent<PlayerUserInfoGuildWarContain>();
			PlayerDeck(_guildWar._objectPlayerDeck);
			Fill(Add<ChildLabelSort>(_guildWar._objectUserTitleSort));
			Sprites(_guildWar._objectBackground);
			CardGuild(_guildWar._objectGuild);
			NewStarDuelTab(_card._objectContainList[3].GetComponent<PlayerUserInfoNewStarDuelContain>());
		}

		/// <summary>A card tab's deck (GamePlayerInfoDeck): a grid of icons, the blue side's.</summary>
		static void PlayerDeck(GameObject _object)
		{
			Fill(Add<DuelHistoryDeckGrid>(Fill(Add<GamePlayerInfoDeck>(_object))._objectDeckGrid))._battleTeamType = TeamType.TEAM_BLUE;
		}

		/// <summary>A card's guild (GamePlayerInfoCardGuild: SetGuildName, SetGuildLevel, SetInfo, SetMarkLine): its mark's images.</summary>
		static void CardGuild(GameObject _object)
		{
			GamePlayerInfoCardGuild _guild = Fill(Add<GamePlayerInfoCardGuild>(_object));
			Sprites(_guild._objectMarkIcon, _guild._objectMarkLine);
		}

		/// <summary>
		/// The card's new-star duel tab (GPIUT_NEWSTAR_DUEL): the player's deck (a grid of icons, the blue side's), his name and
		/// level with their sort, the mode's background, and his tiers (the mode's, the week's, the last week's top).
		/// </summary>
		static void NewStarDuelTab(PlayerUserInfoNewStarDuelContain _newStar)
		{
			PlayerDeck(_newStar._objectPlayerDeck);
			Fill(Add<ChildLabelSort>(_newStar._objectUserTitleSort));
			Sprites(_newStar._objectBackground);
			foreach (GameObject _tierObject in new[] { _newStar._objectNewStarDuel, _newStar._objectWeekNewStarDuel, _newStar._objectEndTopNewStarDuel })
			{
				PlayerInfoNewstarDuelContainNewstarDuelTier _tier = Fill(Add<PlayerInfoNewstarDuelContainNewstarDuelTier>(_tierObject));
				Labels(_tier._objectTierName, _tier._objectRating, _tier._objectRank);
				Sprites(_tier._objectTierIcon);
				Fill(Add<ChildLabelSort>(_tierObject));
			}
		}

		/// <summary>
		/// The duel's and the new-star duel's battle intro (DuelModeBattleManager: match effect, then both
		/// decks placed) and the arena's battle room (ArenaBattleManager), on the battle scene's "_GameManager".
		/// </summary>
		static partial void BuildBattlePvp(GameObject _gameManager)
		{
			GameObject _readyWindow = _gameManager.GetComponent<GameReadyManager>()._objectBattleReadyExtendWindow;
			GameObject _widgetMain = _gameManager.GetComponent<GameManager>()._objectWidgetMain;
			Transform _highPanel = Child(_readyWindow, "HighPanel", true).transform;

			// The duel intro places both decks through the ready window's field control, which hands each
			// placement to its team's grid.
			BattleReadyExtendFieldControll _field = _readyWindow.GetComponent<BattleReadyExtendFieldControll>();
			if (_field._objectBlueTeamGrid.GetComponent<BattleGridBatch>() == null)
			{
				_field._objectBlueTeamGrid = _gameManager.GetComponent<GameManager>()._objectGridBlue;
				_field._objectRedTeamGrid = _gameManager.GetComponent<GameManager>()._objectGridRed;
			}

			DuelModeBattleManager _duel = Add<DuelModeBattleManager>(_gameManager);
			_duel._objectGameManager = _gameManager;
			_duel._objectBattleReadyWindow = _readyWindow;
			_duel._objectWidgetMain = _widgetMain;
			_duel._transformBattleReadyHighPanel = _highPanel;
			Fill(_duel);

			ArenaBattleManager _arena = Add<ArenaBattleManager>(_gameManager);
			_arena._objectMsgBox = FindObjectManagerObject("MessageBox");
			_arena._objectBattleReadyWindow = _readyWindow;
			_arena._transformBattleReadyHighPanel = _highPanel;
			GameWidgetArena _widgetArena = AddChild<GameWidgetArena>(_widgetMain.transform.parent.gameObject, "GameWidgetArena", true);
			_widgetArena._objectBattleReadyExtendWindow = _readyWindow;
			ArenaBattleGuideContain _guide = AddChild<ArenaBattleGuideContain>(_widgetArena.gameObject, "BattleGuideContain", true);
			_guide._objectBattleReadyExtendWindow = _readyWindow;
			_widgetArena._objectBattleGuideContain = Fill(_guide).gameObject;
			// The opponent's turn and the draft's guide (the characters left to place this turn, text 1810) take their texts.
			Labels(_guide._objectEnemyTurnProgress, _guide._objectProgressGuideText);
			_widgetArena._objectBattleCharContain = ArenaCharContain(_widgetArena.gameObject, _readyWindow);
			_widgetArena._objectBattleSequenceContain = AddChild<ArenaBattleSequenceContain>(_widgetArena.gameObject, "BattleSequenceContain", true).gameObject;
			_widgetArena._objectArenaEnemyGiveUpWindow = EnemyGiveUpWindow(_widgetArena.gameObject, _gameManager);
			_arena._objectGameWidgetArena = Fill(_widgetArena).gameObject;
			// The give-up button (its tap: OnClickGiveUp) shows in the draft, as the emoticon button does.
			_widgetArena._objectGiveUpButton.SetActive(true);
			ArenaEmoticons(_widgetArena);
			_readyWindow.GetComponent<BattleReadyExtendWindow>()._objectGameWidgetArena = _widgetArena.gameObject;
			_readyWindow.GetComponent<BattleReadyExtendModeToolTip>()._objectGameWidgetArena = _widgetArena.gameObject;
			Fill(_arena);
			BuildBattleArenaHistory(_gameManager, _readyWindow, _widgetMain, _highPanel);
		}

		/// <summary>
		/// The arena battle's emoticon button, which opens its contain's select window (a cell an emoticon of the table, made by
		/// the contain), and the contain, which shows the chosen emoticon over its team's side; the button's cool time takes its text.
		/// </summary>
		static void ArenaEmoticons(GameWidgetArena _widget)
		{
			ArenaBattleEmoticonContain _contain = Add<ArenaBattleEmoticonContain>(Child(_widget.gameObject, "BattleEmoticonContain", true));
			_contain._objectEmoticonSelectWindow = Child(_contain.gameObject, "EmoticonSelectWindow", false);
			_contain._transformIconParent = Child(_contain._objectEmoticonSelectWindow, "IconParent", true).transform;
			ArenaBattleEmoticonButton _button = Add<ArenaBattleEmoticonButton>(Child(_widget.gameObject, "EmoticonButton", true));
			_button._objectBattleEmoticonContain = _contain.gameObject;
			Labels(Fill(_button)._objectButtonText);
			Fill(TapButton(_button.gameObject, _button, "OnClickEmoticon"));
			_contain._objectEmoticonButton = _button.gameObject;
			_widget._objectBattleEmoticonContain = Fill(_contain).gameObject;
			_widget._objectEmoticonButton = _button.gameObject;
		}

		/// <summary>The arena replay's intro (ArenaHistoryBattleManager: match effect, then both recorded decks placed).</summary>
		static void BuildBattleArenaHistory(GameObject _gameManager, GameObject _readyWindow, GameObject _widgetMain, Transform _highPanel)
		{
			ArenaHistoryBattleManager _history = Add<ArenaHistoryBattleManager>(_gameManager);
			_history._objectGameManager = _gameManager;
			_history._objectBattleReadyWindow = _readyWindow;
			_history._objectWidgetMain = _widgetMain;
			_history._transformBattleReadyHighPanel = _highPanel;
		}

		/// <summary>
		/// The arena's character panels: each team's usable characters (the player's, from arenaUsableCharSelect,
		/// placed on its grid through the ready window; the enemy's, from the match), the one on turn in front.
		/// </summary>
		static GameObject ArenaCharContain(GameObject _widgetArena, GameObject _readyWindow)
		{
			ArenaBattleCharContain _charContain = AddChild<ArenaBattleCharContain>(_widgetArena, "BattleCharContain", true);
			_charContain._transformActive = Child(_widgetArena, "ActiveCharContain", true).transform;
			_charContain._objectBlueUsableCharContain = ArenaUsableCharContain(_charContain.gameObject, TeamType.TEAM_BLUE, _readyWindow);
			_charContain._objectRedUsableCharContain = ArenaUsableCharContain(_charContain.gameObject, TeamType.TEAM_RED, _readyWindow);
			return _charContain.gameObject;
		}

		static GameObject ArenaUsableCharContain(GameObject _parent, TeamType _team, GameObject _readyWindow)
		{
			ArenaBattleUsableCharContain _contain = AddChild<ArenaBattleUsableCharContain>(_parent, _team + "UsableCharContain", true);
			_contain._teamType = _team;
			_contain._objectBattleReadyExtendWindow = _readyWindow;
			_contain._firstLineIconCount = 8;
			_contain._objectAnimEffArray = new GameObject[0];
			// Its turn timer takes its text.
			Labels(Fill(_contain)._objectTurnRemainTime);
			return _contain.gameObject;
		}

		/// <summary>An object of the scene being built that FindObjectManager will find by that name.</summary>
		static GameObject FindObjectManagerObject(string _name)
		{
			return s_findList.Find(_object => _object.name == _name);
		}
	}
}
