// The challenge modes' part of the lobby (world boss, devil castle, party raid, escort): the four mode
// links in the challenge menu, each mode's window with the windows and lists its scripts send to.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyChallenge()
		{
			GameObject _root = Child(s_modals, "Challenge", true);
			BuildWorldBoss(_root);
			BuildDevilCastle(_root);
			BuildPartyRaid(_root);
			BuildEscort(_root);
			BuildPopularCharRewardAndInvite(_root);
		}

		/// <summary>An inactive window (or part) carrying T, filled.</summary>
		static T Window<T>(GameObject _parent, string _name) where T : Component
		{
			return AddChild<T>(_parent, _name, false);
		}

		/// <summary>A pop-up window carrying T and the ModalWindow whose OnClose (its close tap, or the message it sends itself) closes it.</summary>
		static T Modal<T>(GameObject _parent, string _name) where T : Component
		{
			T _window = Window<T>(_parent, _name);
			Fill(Add<ModalWindow>(_window.gameObject));
			return _window;
		}

		/// <summary>A mode's main window's BackButtonSetter: the back key's OnClose closes it.</summary>
		static void BackButton(GameObject _window)
		{
			Fill(Add<BackButtonSetter>(_window));
		}

		/// <summary>A part carrying T on an existing placeholder child (a field Fill made), filled.</summary>
		static T Part<T>(GameObject _object) where T : Component
		{
			return Fill(Add<T>(_object));
		}

		/// <summary>
		/// A wrapped list: its own active object with UIWrapContent (added before T, which takes it in
		/// Awake), whose only children are the rows it makes; the parts Fill made for its fields, and
		/// its panel with UIPanel, stand beside it.
		/// </summary>
		static T WrapList<T>(GameObject _parent, string _name) where T : Component
		{
			GameObject _object = Child(_parent, _name, true);
			Add<UIWrapContent>(_object);
			T _list = Fill(Add<T>(_object));
			System.Reflection.FieldInfo _panel = typeof(T).GetField("_objectPanel");
			if (_panel != null)
			{
				GameObject _panelObject = Child(_parent, _name + "Panel", true);
				Add<UIPanel>(_panelObject);
				_panel.SetValue(_list, _panelObject);
			}
			return _list;
		}

		/// <summary>
		/// A list panel's view as a saved prefab's clips it: _rows rows of the list's (default) row size, not the whole
		/// screen, so a list scrolls over a table longer than its view (the training list's, its _maxScreenCount).
		/// </summary>
		static void ListView(GameObject _panel, int _rows)
		{
			_panel.GetComponent<UIPanel>().baseClipRegion = new Vector4(0f, 0f, Screen.width, _rows * 100f);
		}

		/// <summary>
		/// Scene 7's part for these modes: the world boss's point manager and widget, the party raid's
		/// widget, under the main widget, and the devil castle's (each hides itself outside its mode);
		/// the escort target's gauges on the ready window and the result's bottom row, and the escort result's buttons; the
		/// devil castle's and the world boss's starters, for the result's retry.
		/// </summary>
		static partial void BuildBattleChallenge(GameObject _gameManager)
		{
			// Its own root, active before the widgets wake, as the world boss widget finds it then.
			Activate(Fill(Add<GameBattlePointManager>(Root("GameBattlePointManager"))));
			GameWidgetMain _widgetMain = _gameManager.GetComponent<GameManager>()._objectWidgetMain.GetComponent<GameWidgetMain>();
			GameWidgetMainWorldBoss _worldBoss = Part<GameWidgetMainWorldBoss>(_widgetMain._objectWorldBossWidget);
			WorldBossBattleParts(_worldBoss);
			// The battle's points and their title.
			Labels(_worldBoss._objectPoint, _worldBoss._objectPointTitle);
			_worldBoss.gameObject.SetActive(true);
			GameWidgetPartyRaid _partyRaid = Add<GameWidgetPartyRaid>(_widgetMain._objectPartyRaidWidget);
			// The ready window, whose field places the wave that the arrows show and whose set effects follow it, and its start button,
			// which starts only the wave in play.
			GameObject _readyWindow = _gameManager.GetComponent<GameReadyManager>()._objectBattleReadyExtendWindow;
			_partyRaid._objectBattleReadyWindow = _readyWindow;
			_partyRaid._objectBattleReadyExtendStartButton = _readyWindow.GetComponent<BattleReadyExtendWindow>()._objectMainButtonsByStart;
			Fill(_partyRaid);
			// The dungeon's info (its name, icon, level and progress) and the wave selector (the wave and its arrows), each under the
			// panel that the battle's start hides.
			foreach (GameObject _part in new[] { _partyRaid._objectDungeonName, _partyRaid._objectDungeonIcon, _partyRaid._objectDungeonLevel, _partyRaid._uiProgressBar.gameObject, _partyRaid._objectProgressRate })
			{
				_part.transform.SetParent(_partyRaid._objectDungeonInfo.transform, false);
			}
			foreach (GameObject _part in new[] { _partyRaid._objectWaveText, _partyRaid._objectPrevWaveArrow, _partyRaid._objectNextWaveArrow })
			{
				_part.transform.SetParent(_partyRaid._objectWaveSelector.transform, false);
			}
			Labels(_partyRaid._objectDungeonName, _partyRaid._objectDungeonLevel, _partyRaid._objectWaveText, _partyRaid._objectProgressRate);
			Sprites(_partyRaid._objectDungeonIcon);
			RaidLevelColor(_partyRaid._objectDungeonLevel);
			// Each arrow's tap shows the wave before or after; it takes its state (SetButtonEnable: its collider off past the waves it
			// can show).
			TapButton(_partyRaid._objectPrevWaveArrow, _partyRaid, "OnClickPrevWave");
			TapButton(_partyRaid._objectNextWaveArrow, _partyRaid, "OnClickNextWave");
			_partyRaid.gameObject.SetActive(true);
			// The devil castle's widget on the main widget itself, which the condition updates (SetDevilCastleIcon) go to:
			// its root, hidden outside the mode, holds a place for each condition icon (the clear's, then terms 1-3).
			GameWidgetMainDevilCastle _devilCastle = Add<GameWidgetMainDevilCastle>(_widgetMain.gameObject);
			_devilCastle._objectWidget = Child(_widgetMain.gameObject, "DevilCastleWidget", true);
			_devilCastle._objectRewardInfo = DevilCastleBattleRewardInfo(_devilCastle._objectWidget);
			_devilCastle._transformDevilIcons = new Transform[4];
			for (int i = 0; i < _devilCastle._transformDevilIcons.Length; ++i)
			{
				_devilCastle._transformDevilIcons[i] = Child(_devilCastle._objectWidget, "DevilCastleIcon" + i, true).transform;
			}
			EscortGauge(_gameManager.GetComponent<GameReadyManager>()._objectBattleReadyExtendWindow.GetComponent<BattleReadyExtendWindow>()._objectEscortTargetHealth, EscortTargetGaugeType.ETGT_READY);
			GameResultStepManager _resultStep = _gameManager.GetComponent<GameResultStepManager>();
			EscortGauge(_resultStep._objectResultResward.GetComponent<ResultReward>()._objectBottomResult.GetComponent<ResultBottomObejct>()._objectEscortItem, EscortTargetGaugeType.ETGT_RESULT);
			// The escort result's buttons: after a win its next stage's or safe area's (named by SetText), after a loss retry and OK.
			EscortButtonList _escortButtons = Part<EscortButtonList>(_resultStep._objectResultWindow.GetComponent<ResultWindow>()._objectEscortButtonList);
			Labels(_escortButtons._objectNextStageButton, _escortButtons._objectSafetyAreaButton);
			// The devil castle's and the world boss's starters, which the result's retry hands the mode's next battle to.
			ResultWindow _result = _resultStep._objectResultWindow.GetComponent<ResultWindow>();
			_result._objectDevilCastleModeBattleStarter = Add<DevilCastleModeBattleStarter>(Child(_result.transform.parent.gameObject, "DevilCastleModeBattleStarter", true)).gameObject;
			_result._objectWorldBossModeBattleStarter = Add<WorldBossModeBattleStarter>(Child(_result.transform.parent.gameObject, "WorldBossModeBattleStarter", true)).gameObject;
		}

		/// <summary>
		/// A party raid level's label, whose PartyRaidLevelTextColor gives it its level's gradation (SetLevelColor): Normal's green,
		/// Hard's orange, Hell's red (the table's three levels).
		/// </summary>
		internal static void RaidLevelColor(GameObject _label)
		{
			PartyRaidLevelTextColor _color = Add<PartyRaidLevelTextColor>(_label);
			_color._objectLevelText = _label;
			_color._colorTopArray = new[] { new Color(0.7f, 1f, 0.6f), new Color(1f, 0.85f, 0.4f), new Color(1f, 0.5f, 0.45f) };
			_color._colorBottomArray = new[] { new Color(0.3f, 0.8f, 0.3f), new Color(1f, 0.55f, 0.1f), new Color(0.85f, 0.15f, 0.15f) };
		}

		/// <summary>
		/// The escort target's gauge on an inactive placeholder (EscortTargetGauge, which fills it on Awake: the target's
		/// icon taking ChangeSpriteByPath, its health label and gauge, on the result its name); the ready window's slides in
		/// and out as the window sends it SetShow and SetHide.
		/// </summary>
		static void EscortGauge(GameObject _object, EscortTargetGaugeType _type)
		{
			EscortTargetGauge _gauge = Part<EscortTargetGauge>(_object);
			_gauge._gaugeType = _type;
			Sprites(_gauge._objectIcon);
			if (_type == EscortTargetGaugeType.ETGT_READY)
			{
				ObjectMoveShowAndHide _move = Add<ObjectMoveShowAndHide>(_object);
				_move._showSeconds = 0.25f;
				_move._hideSeconds = 0.25f;
			}
		}

		static void BuildWorldBoss(GameObject _root)
		{
			WorldBossModeWindow _window = Window<WorldBossModeWindow>(_root, "WorldBossModeWindow");
			_window._objectMoveMenu = new GameObject[0];
			GameObject _object = _window.gameObject;

			WorldBossLobbyCreator _creator = Window<WorldBossLobbyCreator>(_object, "WorldBossLobbyCreator");
			Part<WorldBossLobbyChar>(_creator._objectBossPrefab);
			Part<TiledMapChanger>(_creator._objectTiledMapChanger)._objectTiled1List = new GameObject[0];
			_creator._objectBossPrefab.SetActive(true);
			_creator._objectTiledMapChanger.SetActive(true);
			_window._objectWorldBossLobbyCreator = _creator.gameObject;

			WorldBossTrainingWindow _training = Modal<WorldBossTrainingWindow>(_object, "WorldBossTrainingWindow");
			WorldBossTrainingGridList _trainingList = WrapList<WorldBossTrainingGridList>(_training.gameObject, "Grid");
			ListView(_trainingList._objectPanel, 4);
			_training._objectGrid = _trainingList.gameObject;
			_window._objectBossTrainingWindow = _training.gameObject;

			WorldBossPointRefreshWindow _refresh = Modal<WorldBossPointRefreshWindow>(_object, "WorldBossPointRefreshWindow");
			WorldBossPointRefreshGridList _refreshList = WrapList<WorldBossPointRefreshGridList>(_refresh.gameObject, "Grid");
			ListView(_refreshList._objectPanel, 5);
			_refresh._objectGrid = _refreshList.gameObject;
			_window._objectBossPointRefreshWindow = _refresh.gameObject;

			WorldBossTopRankingWindow _ranking = Modal<WorldBossTopRankingWindow>(_object, "WorldBossTopRankingWindow");
			_ranking._objectItemList = WrapList<WorldBossTopRankingList>(_ranking.gameObject, "ItemList").gameObject;
			_window._objectTopRankingWindow = _ranking.gameObject;

			WorldBossLobbyInfo _info = AddChild<WorldBossLobbyInfo>(_object, "LobbyInfo", true);
			_info._objectWorldBossWindow = _object;
			WorldBossMyPoint(_info);
			// The boss's level and name, the progress's title, rate and bar, the time left, the player's total, best and next
			// grade's points, and the world's top points and their holder.
			Labels(_info._objectBossLevel, _info._objectBossName, _info._objectProgressTitle, _info._objectProgressCount, _info._objectRemainTime, _info._objectTotalPoint,
				_info._objectNextGradePoint, _info._objectMyTopPoint, _info._objectWorldTopPoint, _info._objectWorldTopUserId);
			Sprites(_info._objectProgressBarIcon, _info._objectProgressBarImage);
			_window._objectLobbyInfo = _info.gameObject;
			WorldBossMyGroupRankingList _groupList = WrapList<WorldBossMyGroupRankingList>(_object, "MyGroupRankingList");
			// The player's group ("Group 1").
			Labels(_groupList._objectGroupNumber);
			_window._objectMyGroupRankingList = _groupList.gameObject;
			_window._objectCompleteAlram = Window<WorldBossCompleteAlram>(_object, "CompleteAlram").gameObject;
			_window._objectGetReward = Window<WorldBossGetReward>(_object, "GetReward").gameObject;
			_window._objectRankRefresh = Window<WorldBossGroupRefresh>(_object, "RankRefresh").gameObject;
			_window._objectBossInfoWindow = WorldBossInfo(_object);
			_window._objectRewardListWindow = WorldBossRewardList(_object);
			Fill(_window);
			// The mission line under the boss.
			Labels(_window._objectMissionNoticeText);
			// The enter button: its tap enters the boss's battle; it takes no tap once the boss has no health left (SetButtonEnable).
			TapButton(_window._objectEnterButton, _window, "OnClickBattleEnter");
			WorldBossCards(_window);
			BackButton(_object);
			Slot(UIMoveTargetWindowsType.UTWT_WORLD_BOSS, _object);
			MainWindow(LobbyWindowType.LWT_WORLD_BOSS, _object);

			WorldBossModeButtonLink _link = AddChild<WorldBossModeButtonLink>(s_challengeMenu, "WorldBossModeButton", true);
			_link._objectWorldBossWindow = _object;
			_link._objectMenuParent = s_challengeMenu;
			// The banner's boss name, info and time left take their texts by SetText.
			Labels(_link._objectBossName, _link._objectBossInfo, _link._objectRemainTime);
		}

		static void BuildDevilCastle(GameObject _root)
		{
			DevilCastleWindow _window = Window<DevilCastleWindow>(_root, "DevilCastleWindow");
			GameObject _object = _window.gameObject;

			DevilCastleTopUserInfo _topUser = AddChild<DevilCastleTopUserInfo>(_object, "TopUserInfo", true);
			// The top player's score and name take their text by SetText.
			Labels(_topUser._objectScore, _topUser._objectUserName);
			DevilCastleTopUser(_topUser);
			_window._objectTopUserInfo = _topUser.gameObject;
			DevilCastleRewardInfo _reward = AddChild<DevilCastleRewardInfo>(_object, "RewardInfo", true);
			_reward._transformRewardInfoItems = new Transform[4];
			for (int i = 0; i < _reward._transformRewardInfoItems.Length; ++i)
			{
				_reward._transformRewardInfoItems[i] = Child(_reward.gameObject, "RewardInfoItem" + i, true).transform;
			}
			_window._objectRewardInfo = _reward.gameObject;
			// The floor's title and best score take their text by SetText (a locked floor shows them beside its caution).
			Labels(_reward._objectTitle, _reward._objectScore);
			DevilCastleScoreTooltip(_reward);

			// The floor list under its panel, a vertical scroll view that the list's moves drive (floors go up
			// from floor 1; the rows wrap as the panel moves); the list's only children are its rows.
			GameObject _panel = Child(_object, "ItemListPanel", true);
			Add<UIPanel>(_panel);
			Add<UIScrollView>(_panel).movement = UIScrollView.Movement.Vertical;
			Add<ScrollPanelInit>(_panel);
			GameObject _listObject = Child(_panel, "ItemList", true);
			Add<UIWrapContent>(_listObject);
			DevilCastleItemList _list = Add<DevilCastleItemList>(_listObject);
			_list._objectPanel = _panel;
			Fill(_list);
			_list._objectParent = _list.gameObject;
			_list._objectDevilCastleWindow = _object;
			Add<UIWidget>(_list._objectMoveBackground);
			Part<DevilCastleMoveBackground>(_list._objectMoveBackground).gameObject.SetActive(true);
			DevilCastleScoreRewardInfo _scoreReward = Window<DevilCastleScoreRewardInfo>(_object, "ScoreRewardWindow");
			_scoreReward._transformScoreRewardInfoItems = new Transform[3];
			for (int i = 0; i < _scoreReward._transformScoreRewardInfoItems.Length; ++i)
			{
				_scoreReward._transformScoreRewardInfoItems[i] = Child(_scoreReward.gameObject, "ScoreRewardInfoItem" + i, true).transform;
			}
			_list._objectScoreRewardWindow = _scoreReward.gameObject;
			_reward._objectScoreRewardPopup = _scoreReward.gameObject;
			_scoreReward._objectRewardInfoWindow = _reward.gameObject;
			_scoreReward._objectGridItemList = _list.gameObject;
			// Its reward button's tap claims the reached tiers (greyed, it tells there is none to claim).
			Fill(TapButton(_scoreReward._objectRewardButton, _scoreReward, "OnClickReward"));
			Labels(_scoreReward._objectTitle);
			DevilCastleFriendWindow _friend = Window<DevilCastleFriendWindow>(_object, "DevilCastleFriendWindow");
			_friend._objectFriendList = WrapList<DevilCastleFriendList>(_friend.gameObject, "FriendList").gameObject;
			_list._objectFriendWindow = _friend.gameObject;
			_window._objectItemList = _list.gameObject;

			DevilCastleBriefBlock _brief = Window<DevilCastleBriefBlock>(_object, "BriefBlock");
			_brief._objectItemList = _list.gameObject;
			_window._objectBriefBlock = _brief.gameObject;
			Fill(_window);
			BackButton(_object);
			Slot(UIMoveTargetWindowsType.UTWT_DEVIL_CASTLE, _object);
			MainWindow(LobbyWindowType.LWT_DEVIL_CASTLE, _object);

			DevilCastleModeButtonLink _link = AddChild<DevilCastleModeButtonLink>(s_challengeMenu, "DevilCastleModeButton", true);
			_link._objectDevilCastleWindow = _object;
			_link._objectMenuParent = s_challengeMenu;
		}

		static void BuildPartyRaid(GameObject _root)
		{
			GameObject _object = Child(_root, "PartyRaidModeWindow", false);
			Add<TabWindow>(_object);
			PartyRaidModeWindow _window = Fill(Add<PartyRaidModeWindow>(_object));
			PartyRaidNpcContainer _npc = Part<PartyRaidNpcContainer>(_window._objectNpcContainer);
			_npc.gameObject.SetActive(true);
			// Its NPC, the guide.
			_npc._npcName = "npc1_6";
			QuestNpc(_npc._objectNpc);

			// The reward window the history list opens, and the lists of the three tabs (public, guild, history).
			PartyRaidRewardWindow _reward = Window<PartyRaidRewardWindow>(_root, "PartyRaidRewardWindow");
			_reward._iconDisableEffect = "PartyRaidRewardIconDisable";
			PartyRaidPublicTabContain _public = AddChild<PartyRaidPublicTabContain>(_object, "PublicTab", false);
			// The refresh button's text, its cool time counting down.
			Labels(_public._objectRefreshButtonText);
			_public._objectItemGrid = PartyList(_object, "PublicPartyList", _reward, _window);
			PartyRaidCreateWindow _create = Modal<PartyRaidCreateWindow>(_object, "PartyRaidCreateWindow");
			Labels(_create._objectPartyName, _create._objectDungeonName, _create._objectDungeonLevelText, _create._objectMemberCountText);
			_public._objectCreateWindow = _create.gameObject;
			PartyRaidSettingWindow _setting = Modal<PartyRaidSettingWindow>(_object, "PartyRaidSettingWindow");
			_setting._objectPublicTabContain = _public.gameObject;
			_public._objectSettingWindow = _setting.gameObject;
			PartyRaidGuildTabContain _guild = AddChild<PartyRaidGuildTabContain>(_object, "GuildTab", false);
			_guild._objectItemGrid = PartyList(_object, "GuildPartyList", _reward, _window);
			PartyRaidHistoryTabContain _history = AddChild<PartyRaidHistoryTabContain>(_object, "HistoryTab", false);
			// Its help line (the hours a reward is kept) takes its text.
			Labels(_history._objectHelpText);
			_history._objectItemGrid = PartyList(_object, "HistoryPartyList", _reward, _window);
			_reward._objectPartyList = _history._objectItemGrid;
			AddTabWindow(_object, _public.gameObject, _guild.gameObject, _history.gameObject);

			PartyRaidHuntInfoWindow _hunt = Modal<PartyRaidHuntInfoWindow>(_object, "PartyRaidHuntInfoWindow");
			_hunt._objectItemList = PanelList<PartyRaidHuntInfoItemList>(_hunt.gameObject, "ItemList").gameObject;
			_hunt._objectHuntInfoContain = AddChild<PartyRaidHuntInfoContain>(_hunt.gameObject, "HuntInfoContain", true).gameObject;
			_hunt._objectTabButtonArray = new GameObject[0];
			_window._objectHuntInfoWindow = _hunt.gameObject;
			BackButton(_object);
			Slot(UIMoveTargetWindowsType.UTWT_PARTY_RAID, _object);
			MainWindow(LobbyWindowType.LWT_PARTY_RAID, _object);

			// The party's own window and the invite window, which FindObjectManager opens by name. The party's window closes as the
			// battle's script window does: its ModalWindow ignores OnClose, so the back key's goes to the window's own.
			PartyRaidPartyInfoWindow _info = Fill(Add<PartyRaidPartyInfoWindow>(Found(Child(s_modals, "PartyRaidPartyInfoWindow", false))));
			Add<WindowDepth>(_info.gameObject);
			Add<ModalWindow>(_info.gameObject)._disableOnCloseFun = true;
			// Its labels, its wave count's and its buttons' take their text.
			Labels(_info._objectTitle, _info._objectDungeonLevel, _info._objectPartyName, _info._objectProgressRate, _info._objectRemainTime);
			RaidLevelColor(_info._objectDungeonLevel);
			PartyRaidWaveInfo _wave = AddChild<PartyRaidWaveInfo>(_info.gameObject, "WaveInfo", true);
			Labels(_wave._objectWaveCount);
			_info._objectWaveInfo = _wave.gameObject;
			PartyRaidPartyInfoButtonContainer _buttons = AddChild<PartyRaidPartyInfoButtonContainer>(_info.gameObject, "ButtonContainer", true);
			Labels(_buttons._objectJoinText, _buttons._objectAdvertiseText, _buttons._objectBattleEnterText);
			_buttons._objectPartyRaidModeWindow = _object;
			_buttons._objectPartyRaidInfoWindow = _info.gameObject;
			// Its join, advertise and battle buttons, each taking its state (SetButtonEnable), hidden until the window's state shows
			// it (SetButton).
			foreach ((GameObject _button, string _handler) in new[] { (_buttons._objectJoinButton, "OnClickJoin"), (_buttons._objectAdvertiseButton, "OnClickAdvertise"),
				(_buttons._objectBattleEnterButton, "OnClickBattleEnter") })
			{
				TapButton(_button, _buttons, _handler);
				_button.SetActive(false);
			}
			_info._objectButtonContainer = _buttons.gameObject;
			PartyRaidInviteWindow _invite = Fill(Add<PartyRaidInviteWindow>(Found(Child(s_modals, "PartyRaidInviteWindow", false))));
			Fill(Add<ModalWindow>(_invite.gameObject));
			PartyRaidInvitePartyList _inviteList = WrapList<PartyRaidInvitePartyList>(_invite.gameObject, "PartyList");
			_inviteList._objectInviteWindow = _invite.gameObject;
			_invite._objectPartyList = _inviteList.gameObject;

			PartyRaidParts(_public, _setting, _hunt, _info, _reward);

			PartyRaidModeButtonLink _link = AddChild<PartyRaidModeButtonLink>(s_challengeMenu, "PartyRaidModeButton", true);
			_link._objectPartyRaidWindow = _object;
			_link._objectMenuParent = s_challengeMenu;
		}

		/// <summary>
		/// A tab's party list (wrapped), whose history rows open the reward window. It is awake before the
		/// window first opens, as a saved scene's list is (made as an active object, then put in the window):
		/// within the refresh cool time the window's OnEnable fills the public list at once.
		/// </summary>
		static GameObject PartyList(GameObject _parent, string _name, PartyRaidRewardWindow _reward, PartyRaidModeWindow _window)
		{
			GameObject _object = new GameObject(_name);
			Add<UIWrapContent>(_object);
			PartyRaidPartyList _list = Add<PartyRaidPartyList>(_object);
			_object.transform.SetParent(_parent.transform, false);
			GameObject _panel = Child(_parent, _name + "Panel", true);
			Add<UIPanel>(_panel);
			_list._objectPanel = _panel;
			Fill(_list);
			// Its line for a list with no party takes its text.
			Labels(_list._objectEmptyMessage);
			_list._objectRewardWindow = _reward.gameObject;
			_list._objectNpcContainer = _window._objectNpcContainer;
			return _object;
		}

		static void BuildEscort(GameObject _root)
		{
			EscortInformationWindow _window = Window<EscortInformationWindow>(_root, "EscortInformationWindow");
			GameObject _object = _window.gameObject;
			_window._objectMsgBox = Lobby("MessageBox");
			_window._objectChashMessageBox = Lobby("CurrencyUseMessageBox");

			// The map: a scrolled background (UIWidget, BoxCollider) under its panel, inactive until the window opens it.
			EscortMapManager _map = Window<EscortMapManager>(_object, "EscortMapManager");
			_map._objectEscortInfoWindow = _object;
			_map._objectMessageBox = _window._objectMsgBox;
			Add<UIPanel>(_map._objectPanel);
			_map._objectBackground.SetActive(true);
			Add<UIWidget>(_map._objectBackground);
			Add<BoxCollider>(_map._objectBackground);
			_window._objectMapManager = _map.gameObject;
			Fill(_window);
			// The escorted character's portrait.
			Sprites(_window._objectEscortIcon);
			BackButton(_object);
			Slot(UIMoveTargetWindowsType.UTWT_ESCORT, _object);
			MainWindow(LobbyWindowType.LWT_ESCORT_BATTLE, _object);

			EscortMenuButtonLink _link = AddChild<EscortMenuButtonLink>(s_challengeMenu, "EscortButton", true);
			_link._objectCallengeMenu = s_challengeMenu;
			_link._objectEscortWindow = _object;
		}

		/// <summary>
		/// The world boss's popular-character window (a tab window: SelectTabIndex with the boss type's
		/// PopularCharTabType) and the contains of its entry reward window; the party invite from a
		/// friend's card (the devil castle's friend list opens the card, whose other-user part carries the
		/// invite button).
		/// </summary>
		static void BuildPopularCharRewardAndInvite(GameObject _root)
		{
			WorldBossModeWindow _boss = _root.GetComponentInChildren<WorldBossModeWindow>(true);
			GameObject _popular = _boss._objectPopularCharWindow;
			Labels(Fill(Add<PopularCharWindow>(_popular))._objectHelpText);
			Fill(Add<ModalWindow>(_popular));
			TabWindow _tabs = Add<TabWindow>(_popular);
			Add<GrowTabWindowSelecter>(_popular)._objectTabWindow = _popular;
			int _count = (int)PopularCharTabType.PCTT_WORLDBOSS_DEFENCE + 1;
			_tabs._objectButtonList = new GameObject[_count];
			_tabs._objectContainList = new GameObject[_count];
			for (int i = 0; i < _count; ++i)
			{
				TabButton _tab = AddChild<TabButton>(_popular, "Tab" + i, true);
				_tab._uniqueIndex = i;
				PopularCharTab(_tab.gameObject, (PopularCharTabType)i);
				_tabs._objectButtonList[i] = _tab.gameObject;
				PopularCharDuelContain _contain = AddChild<PopularCharDuelContain>(_popular, ((PopularCharTabType)i).ToString(), false);
				_contain._tabType = (PopularCharTabType)i;
				PopularCharItemList _list = WrapList<PopularCharItemList>(_contain.gameObject, "ItemList");
				_list._objectParent = _list.gameObject;
				_contain._objectItemList = _list.gameObject;
				_tabs._objectContainList[i] = _contain.gameObject;
			}

			// The last season's reward card: the boss's name, the score, the group's rank and name take their texts.
			WorldBossGetReward _reward = _boss._objectGetReward.GetComponent<WorldBossGetReward>();
			Labels(_reward._objectTitle);
			WorldBossGetRewardTotalContain _total = Part<WorldBossGetRewardTotalContain>(_reward._objectTotalContain);
			_total.gameObject.SetActive(true);
			Labels(_total._objectScore);
			WorldBossGetRewardGroupContain _group = Part<WorldBossGetRewardGroupContain>(_reward._objectGroupContain);
			_group.gameObject.SetActive(true);
			Labels(_group._objectRank, _group._objectGroupNumber);
			Part<WorldBossGetRewardMissionContain>(_reward._objectMissionContain).gameObject.SetActive(true);

			GameObject _card = Lobby("PlayerInfoCardWindow");
			Add<PlayerInfoOtherUserInviteParty>(_card.GetComponentInChildren<PlayerUserInfoContain>(true)._objectOtherUserInfo);
			DevilCastleFriendList _friends = _root.GetComponentInChildren<DevilCastleFriendList>(true);
			Add<ShowGamePlayerInfoCard>(_friends.gameObject)._objectPlayerInfoCardWindow = _card;
		}

		/// <summary>A lobby object already in the find list (the message boxes), by name.</summary>
		static GameObject Lobby(string _name)
		{
			return s_findList.Find(_found => _found.name == _name);
		}
	}
}
