// The challenge modes' info windows, tooltips and players' cards (world boss, devil castle, party raid, escort): the
// windows their buttons open, with the lists, labels and cards their scripts send to.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// A wrapped list under its own scrolled panel (UIPanel, a UIScrollView of _movement, vertical unless told, and
		/// ScrollPanelInit, which takes the Init and SetMovePanel the list sends), which is the list's _objectPanel; the list's
		/// only children are its rows.
		/// Its owner field _ownerField, where given, takes _owner (the window or contain its rows report to); a list that its
		/// window's code shows (SetActive) is built inactive.
		/// </summary>
		internal static T PanelList<T>(GameObject _parent, string _name, string _ownerField = null, GameObject _owner = null, bool _active = true,
			UIScrollView.Movement _movement = UIScrollView.Movement.Vertical) where T : Component
		{
			GameObject _panel = ScrollPanel(_parent, _name + "Panel", _movement);
			GameObject _object = Child(_panel, _name, _active);
			Add<UIWrapContent>(_object);
			T _list = Add<T>(_object);
			typeof(T).GetField("_objectPanel")?.SetValue(_list, _panel);
			if (_ownerField != null)
			{
				typeof(T).GetField(_ownerField).SetValue(_list, _owner);
			}
			return Fill(_list);
		}

		/// <summary>The player card's opener (ShowGamePlayerInfoCard) on an object whose script sends it ShowPlayerInfoCard or OpenMyInfoCard.</summary>
		static void PlayerCard(GameObject _object)
		{
			Add<ShowGamePlayerInfoCard>(_object)._objectPlayerInfoCardWindow = Lobby("PlayerInfoCardWindow");
		}

		/// <summary>
		/// The world boss's reward list: a tab window (SelectTabIndex picks its tab) of the point rewards by grade (the
		/// three rewards' names and icons over the grades' list) and the groups' rewards.
		/// </summary>
		static GameObject WorldBossRewardList(GameObject _parent)
		{
			GameObject _window = Child(_parent, "RewardListWindow", false);
			Fill(Add<ModalWindow>(_window));
			Add<GrowTabWindowSelecter>(_window)._objectTabWindow = _window;
			WorldBossTotalRewardContain _total = Add<WorldBossTotalRewardContain>(Child(_window, "TotalRewardContain", false));
			_total._objectRewardName = new GameObject[3];
			_total._transformRewardIcon = new Transform[3];
			for (int i = 0; i < 3; i++)
			{
				_total._objectRewardName[i] = Child(_total.gameObject, "RewardName" + i, true);
				_total._transformRewardIcon[i] = Child(_total.gameObject, "RewardIcon" + i, true).transform;
			}
			Labels(_total._objectRewardName);
			WorldBossTotalRewardList _totalList = PanelList<WorldBossTotalRewardList>(_total.gameObject, "Grid");
			_total._objectPanel = _totalList._objectPanel;
			ListView(_totalList._objectPanel, 5);
			_total._objectGrid = _totalList.gameObject;
			Fill(_total);
			WorldBossGroupRewardContain _group = Add<WorldBossGroupRewardContain>(Child(_window, "GroupRewardContain", false));
			WorldBossGroupRewardList _groupList = PanelList<WorldBossGroupRewardList>(_group.gameObject, "Grid");
			_group._objectPanel = _groupList._objectPanel;
			ListView(_groupList._objectPanel, 4);
			_group._objectGrid = _groupList.gameObject;
			AddTabWindow(_window, _total.gameObject, _group.gameObject, WorldBossMissionReward(_window));
			return _window;
		}

		/// <summary>The reward list's third tab: the mission's and the boss finish's reward, each an icon under its place and a text.</summary>
		static GameObject WorldBossMissionReward(GameObject _window)
		{
			WorldBossMissionRewardContain _mission = AddChild<WorldBossMissionRewardContain>(_window, "MissionRewardContain", false);
			Labels(_mission._objectMissionRewardText, _mission._objectFinishRewardText);
			return _mission.gameObject;
		}

		/// <summary>The world boss lobby's row of today's plays (WorldBossMyPointContain, an item a play, right to left): each play's number and points.</summary>
		static void WorldBossMyPoint(WorldBossLobbyInfo _info)
		{
			Fill(Add<WorldBossMyPointContain>(_info._objectMyPointCotain))._distance = 100f;
			_info._objectMyPointCotain.SetActive(true);
		}

		/// <summary>
		/// Scene 7's world boss battle info (WorldBossBattleInfoContain, in a boss battle): the boss type's title, the boss's
		/// icon, its health left (counting to a new value while it pulses) and its health bar with its rate; it slides in as
		/// the widget sends SetShow.
		/// </summary>
		static void WorldBossBattleInfo(GameWidgetMainWorldBoss _widget)
		{
			WorldBossBattleInfoContain _info = Fill(Add<WorldBossBattleInfoContain>(_widget._objectWorldBossBattleInfoContain));
			Labels(_info._objectTitle, _info._objectRemainPoint, _info._objectProgressRate);
			Sprites(_info._objectBossIcon, _info._objectProgressImage);
			ObjectMoveShowAndHide _move = Add<ObjectMoveShowAndHide>(_info.gameObject);
			_move._showSeconds = 0.25f;
			_move._hideSeconds = 0.25f;
			GameObjectRepeatScale _pulse = Add<GameObjectRepeatScale>(_info.gameObject);
			_pulse._transform = _info.transform;
			_pulse._normalizeScale = Vector3.one;
			_pulse._scaleChangeTime = 0.2f;
			_pulse._scaleChangeSize = new Vector3(1.2f, 1.2f, 1f);
		}

		/// <summary>
		/// The world boss's info window: the bosses' list (its rows' tap selects one; its stat info opens the boss's card),
		/// the boss's description under its text panel, and its image.
		/// </summary>
		static GameObject WorldBossInfo(GameObject _parent)
		{
			WorldBossInfoWindow _window = Add<WorldBossInfoWindow>(Child(_parent, "BossInfoWindow", false));
			Fill(Add<ModalWindow>(_window.gameObject));
			GameObject _textPanel = Child(_window.gameObject, "TextPanel", true);
			Add<UIPanel>(_textPanel);
			Add<UIScrollView>(_textPanel).movement = UIScrollView.Movement.Vertical;
			Add<ScrollPanelInit>(_textPanel);
			_window._objectTextPanel = _textPanel;
			_window._objectInfo = Child(_textPanel, "Info", true);
			WorldBossInfoList _list = PanelList<WorldBossInfoList>(_window.gameObject, "Grid");
			_list._objectTextPanel = _textPanel;
			_window._objectGrid = _list.gameObject;
			Fill(_window);
			Labels(_window._objectInfo);
			Sprites(_window._objectBackground);
			return _window.gameObject;
		}

		/// <summary>The world boss lobby's cards: the boss's help opens the lobby's hero card; the top user's and the rankings' rows open the player card.</summary>
		static void WorldBossCards(WorldBossModeWindow _window)
		{
			// The hero card's boss name, which a world boss's card shows in place of the hero's.
			GameObject _bossName = Lobby("CharCardSimpleWindow").GetComponent<CharCardSimpleWindow>()._objectCharacterViewer.GetComponent<CharacterViewer>()._objectView.GetComponent<CharDisplay>()._objectWorldBossName;
			Labels(_bossName);
			_bossName.SetActive(false);
			PlayerCard(_window._objectLobbyInfo);
			PlayerCard(_window._objectMyGroupRankingList);
			PlayerCard(_window._objectTopRankingWindow.GetComponent<WorldBossTopRankingWindow>()._objectItemList);
		}

		/// <summary>
		/// The devil castle floor info's score tooltip (DevilCastleScoreTooltip, closed by its tap or the back key): its three
		/// rows of labels, each laid out by its ChildLabelSort on the tooltip's first SetInfo.
		/// </summary>
		static void DevilCastleScoreTooltip(DevilCastleRewardInfo _info)
		{
			DevilCastleScoreTooltip _tooltip = Add<DevilCastleScoreTooltip>(_info._objectScoreTooltip);
			_tooltip._objectSortA = LabelSort(_tooltip.gameObject, "SortA");
			_tooltip._objectSortB = LabelSort(_tooltip.gameObject, "SortB");
			_tooltip._objectSortInfo = LabelSort(_tooltip.gameObject, "SortInfo");
		}

		/// <summary>A row of two labels that its ChildLabelSort lays out (Sort), side by side.</summary>
		static GameObject LabelSort(GameObject _parent, string _name)
		{
			ChildLabelSort _sort = Add<ChildLabelSort>(Child(_parent, _name, true));
			GameObject[] _labels = { Child(_sort.gameObject, "Label0", true), Child(_sort.gameObject, "Label1", true) };
			Labels(_labels);
			_sort._sortObject = System.Array.ConvertAll(_labels, _label => _label.GetComponent<UILabel>());
			_sort._sortOffset = new float[_labels.Length];
			return _sort.gameObject;
		}

		/// <summary>
		/// The devil castle's top user: the user info opens the player card; the deck's five icons (each a button whose
		/// character icon takes its image, its tap sending the top user info OnCharIconClick) open the lobby's hero card;
		/// the score and name rows are laid out by their ChildLabelSort.
		/// </summary>
		static void DevilCastleTopUser(DevilCastleTopUserInfo _topUser)
		{
			PlayerCard(_topUser.gameObject);
			_topUser._objectCardSimpleWindow = Lobby("CharCardSimpleWindow");
			_topUser._objectDeckCharIconList = new GameObject[5];
			for (int i = 0; i < _topUser._objectDeckCharIconList.Length; i++)
			{
				GameObject _button = Child(_topUser._objectTopUserInfo, "DeckCharIcon" + i, true);
				DevilCastleDeckCharIconButton _icon = Fill(Add<DevilCastleDeckCharIconButton>(_button));
				Tap(_button, _icon, "OnIconClick");
				Sprites(_icon._objectCharIcon);
				_icon._objectMainWindow = _topUser.gameObject;
				_topUser._objectDeckCharIconList[i] = _button;
			}
			SortLabels(_topUser._objectScoreSort, _topUser._objectScore);
			SortLabels(_topUser._objectNameSort, _topUser._objectUserName);
		}

		/// <summary>A ChildLabelSort on _sort that lays out the labels given.</summary>
		static void SortLabels(GameObject _sort, params GameObject[] _labels)
		{
			ChildLabelSort _sorter = Add<ChildLabelSort>(_sort);
			_sorter._sortObject = System.Array.ConvertAll(_labels, _label => _label.GetComponent<UILabel>());
			_sorter._sortOffset = new float[_labels.Length];
			_sort.SetActive(true);
		}

		/// <summary>
		/// Scene 7's devil castle reward info, which the widget's reward button opens on the floor played: as the lobby's
		/// (the floor's title and best score, an anchor for each reward item, its score tooltip), with its close button.
		/// </summary>
		static GameObject DevilCastleBattleRewardInfo(GameObject _parent)
		{
			DevilCastleRewardInfo _info = Add<DevilCastleRewardInfo>(Child(_parent, "DevilCastleRewardInfo", false));
			_info._transformRewardInfoItems = new Transform[4];
			for (int i = 0; i < _info._transformRewardInfoItems.Length; ++i)
			{
				_info._transformRewardInfoItems[i] = Child(_info.gameObject, "RewardInfoItem" + i, true).transform;
			}
			Fill(_info);
			Labels(_info._objectTitle, _info._objectScore);
			DevilCastleScoreTooltip(_info);
			return _info.gameObject;
		}
			/// <summary>
		/// The party raid's windows: the public tab's name search (its input shows the typed name on the label the search
		/// reads), the setting window's labels, the hunt info's level tabs and enemy list, a member's card, the reward window's
		/// labels and the damage help tooltip of the party's and the reward window.
		/// </summary>
		static void PartyRaidParts(PartyRaidPublicTabContain _public, PartyRaidSettingWindow _setting, PartyRaidHuntInfoWindow _hunt, PartyRaidPartyInfoWindow _info, PartyRaidRewardWindow _reward)
		{
			_public._input.label = _public._findID;
			Labels(_setting._objectDungeonName, _setting._objectDungeonLevelText, _setting._objectMemberCountText, _setting._objectSortButtonText);
			Sprites(_setting._objectDungeonIcon);
			// Its search button's tap searches by the terms chosen (greyed while they are unchanged, SetWidgetColor).
			Add<ButtonEnable>(Tap(_setting._objectSortButton, _setting, "OnClickSort"));

			// The hunt info's tabs (one a level, 1-3, shown as far as the dungeon has levels): their taps and the window's
			// SelectTabIndex (through its GrowTabWindowSelecter) reach the window's OnSelect, which sets the level.
			Add<GrowTabWindowSelecter>(_hunt.gameObject)._objectTabWindow = _hunt.gameObject;
			_hunt._objectTabButtonArray = new GameObject[3];
			for (int i = 0; i < _hunt._objectTabButtonArray.Length; i++)
			{
				TabButton _tab = AddChild<TabButton>(_hunt.gameObject, "TabButton" + i, true);
				_tab._uniqueIndex = i + 1;
				_tab._objectParent = _hunt.gameObject;
				_hunt._objectTabButtonArray[i] = _tab.gameObject;
			}
			// The enemies of the level's waves, nine icons a row; an icon's tap shows the lobby's hero card.
			PartyRaidHuntInfoContain _contain = _hunt._objectHuntInfoContain.GetComponent<PartyRaidHuntInfoContain>();
			PartyRaidEnemyCharIconList _enemies = PanelList<PartyRaidEnemyCharIconList>(_contain.gameObject, "EnemyList");
			_enemies._objectCardModalWindow = Lobby("CharCardSimpleWindow");
			_contain._objectCharIconList = _enemies.gameObject;

			PlayerCard(_info.gameObject);
			// The reward window's dungeon name and level, its progress rate and its result's title take their texts.
			Labels(_reward._objectDungeonName, _reward._objectDungeonLevel, _reward._objectProgressRate, _reward._objectRaidResultTitle);
			RaidLevelColor(_reward._objectDungeonLevel);
			_info._objectDamageTooltip = DamageTooltip(_info.gameObject);
			_reward._objectDamageTooltip = DamageTooltip(_reward.gameObject);
		}

		/// <summary>The party raid's damage help (PartyRaidCutLineDamageTooltip), whose text names the cut line.</summary>
		static GameObject DamageTooltip(GameObject _parent)
		{
			PartyRaidCutLineDamageTooltip _tooltip = Window<PartyRaidCutLineDamageTooltip>(_parent, "DamageTooltip");
			Labels(_tooltip._objectHelpText);
			return _tooltip.gameObject;
		}
		/// <summary>
		/// Scene 7's world boss widget: its characters' point row (WorldBossCharPointContain, an item a character about its
		/// pivot, sliding in as the widget sends SetShow) and the point detail window its button opens (a row a character
		/// under its parent, its description and total; closed by its ModalWindow).
		/// </summary>
		static void WorldBossBattleParts(GameWidgetMainWorldBoss _widget)
		{
			WorldBossBattleInfo(_widget);
			WorldBossCharPointContain _contain = Part<WorldBossCharPointContain>(_widget._objectCharPointContain);
			_contain._distance = 100f;
			ObjectMoveShowAndHide _move = Add<ObjectMoveShowAndHide>(_contain.gameObject);
			_move._showSeconds = 0.25f;
			_move._hideSeconds = 0.25f;
			WorldBossCharPointDetailWindow _detail = Part<WorldBossCharPointDetailWindow>(_widget._obejctWorldBossPointDetailInfoWindow);
			_detail._itemDistance = 80f;
			Fill(Add<ModalWindow>(_detail.gameObject));
			Labels(_detail._objectDescText, _detail._objectTotalPoint);
		}
}
}
