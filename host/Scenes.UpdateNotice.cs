// The update notice (a festival row of type 24 opens it in the festival window): UpdateEventNoticeWindow, one of the
// festival manager's default windows (found by its prefab name), with its title, contents, background, NPC and its list of
// notices (UpdateEventNoticeItemList of UpdateEventNoticeGridItem rows), whose shortcut moves through the lobby's controller.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildUpdateNotice()
		{
			UpdateEventNoticeWindow _window = Add<UpdateEventNoticeWindow>(Child(s_modals, "UpdateEventNoticeWindow", false));
			Add<ModalWindow>(_window.gameObject);
			_window._objectUiMoveController = s_uiMoveController.gameObject;
			_window._objectNpc = Child(_window.gameObject, "Npc", false);
			Add<QusetNpcController>(_window._objectNpc);
			UpdateEventNoticeItemList _list = PanelList<UpdateEventNoticeItemList>(_window.gameObject, "NoticeList", "_objectOwnerWindow", _window.gameObject);
			_window._objectItemList = _list.gameObject;
			Fill(_window);
			Labels(_window._objectTitle, _window._objectContents);
			Sprites(_window._objectBackground);
			s_festivalManager._objectDefaultWindow = new System.Collections.Generic.List<GameObject>(s_festivalManager._objectDefaultWindow) { _window.gameObject }.ToArray();
		}
	}
}
