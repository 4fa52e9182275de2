// The tutorial window (which a tutorial button opens on its group) and its replays: its lesson list (TutorialGrid of TutorialGridListItem rows, scrolled by GridListScroll)
// and the lesson player (NewbieTutorialManager) that a row's tap starts and that reopens the window at its end.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The tutorial window (TutorialManagerModal, found by name), which a tutorial button's tap opens on its group: its panel
		/// and its list's panel fade in.
		/// </summary>
		static void TutorialWindow()
		{
			GameObject _modal = Found(Child(s_modals, "TutorialWindow - Modal", false));
			TutorialManagerModal _window = Fill(Add<TutorialManagerModal>(_modal));
			Add<UIPanel>(_window._objectPanel);
			Add<UIPanel>(_window._objectGridPanel);
		}

		static void BuildTutorialReplay()
		{
			GameObject _modal = s_findList.Find(_object => _object.name == "TutorialWindow - Modal");
			TutorialManagerModal _window = _modal.GetComponent<TutorialManagerModal>();
			GameObject _panel = ScrollPanel(_window._objectGridPanel, "ListPanel", UIScrollView.Movement.Vertical);
			TutorialGrid _grid = Add<TutorialGrid>(Child(_panel, "TutorialGrid", true));
			Add<GridListScroll>(_grid.gameObject);
			_grid._ownerWindow = _modal;
			_grid._objectPanel = _panel;
			Object.Destroy(_window._newbieTutoManager);
			_window._newbieTutoManager = NewbieTutorial(s_modals);
			// The window a lesson hides while it plays and shows again at its end: the tutorial window itself.
			Object.Destroy(_window._objectActive);
			_window._objectActive = _modal;
		}

		/// <summary>
		/// A newbie tutorial's lesson player (NewbieTutorialManager, inactive until a lesson is set up; a replayed lesson's and
		/// a stage's tutorial, which the ready screen's question button opens): its guide's icon and name, the lesson's text,
		/// the help pop-up it places and the focus it points.
		/// </summary>
		static GameObject NewbieTutorial(GameObject _parent)
		{
			NewbieTutorialManager _manager = Add<NewbieTutorialManager>(Child(_parent, "NewbieTutorialManager", false));
			_manager._objectFoucs = AddChild<OnlyButtonFocusInfo>(_manager.gameObject, "Focus", true).gameObject;
			Fill(_manager);
			Add<nguiSpriteChanger>(_manager._spriteNpcIcon.gameObject)._uiSprite = _manager._spriteNpcIcon;
			return _manager.gameObject;
		}
	}
}
