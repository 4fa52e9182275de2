// Character combination: its window (CharCombinationContain, slot 24 UTWT_COMBINATION), which the character inventory's
// combination and piece combination buttons open on their tabs.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>
		/// The combination window in slot 24 (its tab sent as CurrentSelectIndex: 0 character, 1 piece): the recipes' and then
		/// the materials' list (CharCombinationInventory, rows of three CharGridItems) in its scroll panel, the target icon and
		/// four material icons (CharacterGrowStuffIcon), its cost bar (whose action button combines), its titles, its tutorial
		/// button and its currency button's parent; the combination's effect is the grow effect window's. The inventory's two
		/// combination buttons (LobbyButtonTabLink) open it on their tabs. Its ModalWindow answers its close.
		/// </summary>
		static GameObject CombinationWindow(CharInventoryWindow _inventory, GameObject _growEffect, ManagerModals _modalManager)
		{
			GameObject _window = Child(s_modals, "CharCombinationWindow - Modal", false);
			CharCombinationContain _combination = Add<CharCombinationContain>(_window);
			Add<ModalWindow>(_window)._parent = _modalManager;
			Slot(UIMoveTargetWindowsType.UTWT_COMBINATION, _window);
			_combination._objectInventory = PanelList<CharCombinationInventory>(_window, "CharCombinationInventory").gameObject;
			CharacterGrowStuffIcon _target = AddChild<CharacterGrowStuffIcon>(_window, "TargetIcon", true);
			_combination._targetIconObject = _target.gameObject;
			_combination._transformTargetIcon = _target.transform;
			_combination._objectStuffIconList = new GameObject[4];
			for (int i = 0; i < 4; ++i)
			{
				_combination._objectStuffIconList[i] = AddChild<CharacterGrowStuffIcon>(_window, "StuffIcon" + i, false).gameObject;
			}
			_combination._objectCurrency = GrowCurrencyBar(Child(_window, "Currency", true)).gameObject;
			_combination._objectTutorialButton = AddChild<TutorialPopButton>(_window, "TutorialButton", false).gameObject;
			_combination._objectGrowEffectWindow = _growEffect;
			_combination._objectCharSimpleWindow = s_findList.Find(_object => _object.name == "CharCardSimpleWindow");
			Fill(_combination);
			foreach (GameObject _button in new[] { _inventory._objectCharCombinationButton, _inventory._objectPieceCombinationButton })
			{
				LobbyButtonTabLink _link = Add<LobbyButtonTabLink>(_button);
				_link._objectTabWindow = _window;
				_link._isTab = true;
				_link._tabIndex = _button == _inventory._objectCharCombinationButton ? 0 : 1;
				_link._callFunction = string.Empty;
			}
			return _window;
		}
	}
}
