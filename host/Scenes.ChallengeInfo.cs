// The challenge modes' info windows, tooltips and players' cards (world boss, devil castle, party raid, escort): the
// windows their buttons open, with the lists, labels and cards their scripts send to.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// A wrapped list under its own scrolled panel (UIPanel, a vertical UIScrollView, and ScrollPanelInit, which takes
		/// the Init and SetMovePanel the list sends), which is the list's _objectPanel; the list's only children are its rows.
		/// </summary>
		static T PanelList<T>(GameObject _parent, string _name) where T : Component
		{
			GameObject _panel = Child(_parent, _name + "Panel", true);
			Add<UIPanel>(_panel);
			Add<UIScrollView>(_panel).movement = UIScrollView.Movement.Vertical;
			Add<ScrollPanelInit>(_panel);
			GameObject _object = Child(_panel, _name, true);
			Add<UIWrapContent>(_object);
			T _list = Add<T>(_object);
			typeof(T).GetField("_objectPanel")?.SetValue(_list, _panel);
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
			_total._objectGrid = _totalList.gameObject;
			Fill(_total);
			WorldBossGroupRewardContain _group = Add<WorldBossGroupRewardContain>(Child(_window, "GroupRewardContain", false));
			WorldBossGroupRewardList _groupList = PanelList<WorldBossGroupRewardList>(_group.gameObject, "Grid");
			_group._objectPanel = _groupList._objectPanel;
			_group._objectGrid = _groupList.gameObject;
			AddTabWindow(_window, _total.gameObject, _group.gameObject);
			return _window;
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
	}
}
