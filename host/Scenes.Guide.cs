// The battle guide (GuideWindow): the lobby's, opened by its shortcut slot (UTWT_GUIDE) and the newbie tip of the lobby's
// right-hand buttons, and the battle scene's, opened by the battle log's "how to get stronger" and its rows' guide buttons.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The lobby's guide in the shortcut slot UTWT_GUIDE, and the newbie tip (LobbyRightButtonController._objectNewbieHoneyTip,
		/// shown until the tip's campaign stage) whose tap opens it on its "getting stronger" tab (1).
		/// </summary>
		static void BuildLobbyGuide()
		{
			GameObject _guide = Slot(UIMoveTargetWindowsType.UTWT_GUIDE, GuideWindow(s_modals, s_uiMoveController.gameObject));
			Add<ModalWindow>(_guide)._parent = s_modals.GetComponent<ManagerModals>() ?? Add<ManagerModals>(s_modals);
			GameObject _tip = s_findList.Find(_object => _object.name == "LobbyRightButtonController").GetComponent<LobbyRightButtonController>()._objectNewbieHoneyTip;
			GuideNewbieHoneyTipButton _button = Add<GuideNewbieHoneyTipButton>(_tip);
			_button._objectTabWindow = _guide;
			_button._isTab = true;
			_button._tabIndex = 1;
			_button._callFunction = string.Empty;
			_tip.SetActive(true);
		}

		/// <summary>
		/// An inactive guide window under _parent: a tab button for each of the table's two tabs (each a GuideNewbieHoneyTipButton
		/// sending the window its tab), the topics' list (GuideItemList, whose rows' taps select a topic) in its scroll panel, the
		/// topic's title, text and preview, the next and previous buttons, and the shortcut button.
		/// </summary>
		static GameObject GuideWindow(GameObject _parent, GameObject _uiMoveController)
		{
			GameObject _window = Child(_parent, "GuideWindow - Modal", false);
			GuideWindow _guide = Add<GuideWindow>(_window);
			_guide._objectUiMoveController = _uiMoveController;
			_guide._tabButtonList = new GameObject[2];
			for (int i = 0; i < _guide._tabButtonList.Length; i++)
			{
				GuideNewbieHoneyTipButton _tab = AddChild<GuideNewbieHoneyTipButton>(_window, "TabButton" + i, false);
				_tab._isTab = true;
				_tab._tabIndex = i;
				_tab._objectTabWindow = _window;
				_tab._callFunction = string.Empty;
				// Its title (TabButton: SetTitle); its press takes the selected look, and gives the other tab the normal one.
				Add<TabButton>(_tab.gameObject)._labelTitle = Add<UILabel>(Child(_tab.gameObject, "Title", true));
				_guide._tabButtonList[i] = _tab.gameObject;
			}
			_guide._objectGrid = PanelList<GuideItemList>(_window, "GuideItemList", "_objectParent", _window, false).gameObject;
			Fill(_guide);
			TapLabelButton(_guide._objectNextGuideButton, _guide, "OnClickNextButton");
			TapLabelButton(_guide._objectPrevGuideButton, _guide, "OnClickPrevButton");
			return _window;
		}
	}
}
