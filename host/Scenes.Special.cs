// The lobby's special modes (rune, growth, event): the special-mode window (UIMoveController slot 10,
// which SetSpecialModeLobby opens for the three modes, and the lobby's reopened window LWT_SPECIAL)
// with its tabs, its stage list and NPC, the battle starter, and the lobby's special-mode menu whose
// three links open the window. In scene 7, the result window's stage starter for its retry.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbySpecial()
		{
			GameObject _root = Child(s_modals, "Special", true);
			SpecialModeBattleStarter _starter = AddChild<SpecialModeBattleStarter>(_root, "SpecialModeBattleStarter", true);
			s_uiMoveController._objectSpecialModeBattleStarter = _starter.gameObject;

			SpecialModeWindow _window = Window<SpecialModeWindow>(_root, "SpecialModeWindow");
			GameObject _object = _window.gameObject;
			_window._objectSpecialModeBattleStater = _starter.gameObject;
			// The mode's issue marks that its link hands on (SetIssueType), cleared once the window has been open a while.
			Add<TotalIssueClear>(_window.gameObject)._issueType = new IssueType[0];
			// A tab a week day (the growth mode's seven); each tab's panel selects its tab in the window.
			GameObject[] _contains = new GameObject[7];
			for (int i = 0; i < _contains.Length; i++)
			{
				SpecialModeContain _contain = Window<SpecialModeContain>(_object, "SpecialModeContain" + i);
				_contain._objectGrowthModeWindow = _object;
				_contain._tabIndex = i;
				_contains[i] = _contain.gameObject;
			}
			TabWindow _tabs = AddTabWindow(Child(_object, "TabWindow", true), _contains);
			foreach (GameObject _button in _tabs._objectButtonList)
			{
				Add<BoxCollider>(_button);
			}
			_window._objectTabWindow = _tabs.gameObject;
			_window._tabButtonList = _tabs._objectButtonList;
			SpecialModeItemList _list = WrapList<SpecialModeItemList>(_object, "ItemListGrid");
			_list._ownerWindow = _object;
			_window._objectItemListGrid = _list.gameObject;
			_window._objectNpc = AddChild<SpecialModeNpc>(_object, "SpecialModeNpc", true).gameObject;
			// Its time left and the growth mode's wins left take their texts.
			Labels(_window._objectRemainSecLabel, _window._objectGrowthPlayCount);
			// Its tutorial button, which the mode sends its tutorial group (rune, growth, event).
			Fill(Add<TutorialPopButton>(_window._objectTutorialButton));
			Fill(Add<BackButtonSetter>(_object));
			Slot(UIMoveTargetWindowsType.UTWT_SPECIAL_MODE_RUNE_LOBBY, _object);

			MainWindow(LobbyWindowType.LWT_SPECIAL, _object);

			// The lobby's special-mode menu: a link a mode, each opening the window and closing the menu.
			GameObject _menu = Child(_root, "SpecialModeMenu", false);
			LobbyTabLink(_root, "SpecialModeButton", _menu);
			foreach (SpecialModeType _type in new[] { SpecialModeType.SMT_RUNE, SpecialModeType.SMT_GROWTH, SpecialModeType.SMT_EVENT })
			{
				SpecialModeMenuButtonLink _link = Add<SpecialModeMenuButtonLink>(Child(_menu, "SpecialModeLink" + _type, true));
				_link._type = _type;
				_link._objectSpecialModeWindow = _object;
				_link._objectMenuParent = _menu;
				_link._issueType = new IssueType[0];
				Fill(_link);
				Part<BackgroundBattleStateInfo>(_link._objectBackgroundBattleInfo);
				// The lock's caution takes its text (SetText); OnEnable hides it first.
				Labels(_link._objectCautionButton);
				_link._objectCautionButton.SetActive(false);
				if (_type != SpecialModeType.SMT_EVENT)
				{
					// Only the event link shows the event's reward character.
					_link._objectCharSprite = null;
				}
			}
		}

		/// <summary>Scene 7's part for these modes: the stage starter the result window's retry sends the stage to.</summary>
		static partial void BuildBattleSpecial(GameObject _gameManager)
		{
			ResultWindow _result = _gameManager.GetComponent<GameResultStepManager>()._objectResultWindow.GetComponent<ResultWindow>();
			SpecialModeBattleStarter _starter = Add<SpecialModeBattleStarter>(Child(_result.transform.parent.gameObject, "SpecialModeBattleStarter", true));
			_starter._objectMsgBox = _result._objectMsgBox;
			_starter._objectLargeTalkWindow = _result._objectLargeTalkWindow;
			_result._objectSpecialModeBattleStater = _starter.gameObject;
		}
	}
}
