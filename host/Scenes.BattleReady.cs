// The battle scene's ready window parts that its buttons open: the main buttons, the set bonus list, the friend list,
// the list sort window and its buttons, the saved-deck save window, the hero tooltip and the state tip; and the battle's
// widgets that a tap reaches: the speed button, a touched hero's tooltip and buff list; the large talk window; the repeat
// settings' max-level options and buttons; the background battle window's reward list and buttons.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The sort window's buttons: everything, each character type, then level and cost (their values as sort types).</summary>
		static readonly CharSortType[] s_readySortTypes = { CharSortType.CIST_STAR, CharSortType.CIST_ATTACK, CharSortType.CIST_DEFENCE, CharSortType.CIST_MAGIC,
			CharSortType.CIST_SUPPORT, CharSortType.CIST_BATTLE_LEVEL, CharSortType.CIST_BATTLE_COST };

		/// <summary>
		/// The ready window's parts that its buttons open, beside its lists (ReadyWindowLists): the set bonus list (and its set's
		/// tooltip) and the friend list, each in its sliding panel beside its window; the sort buttons of the character and friend windows and
		/// the sort window they open; the saved-deck save window; the main buttons; the hero tooltip and the state tip.
		/// </summary>
		static void ReadyWindowParts(BattleReadyExtendWindow _ready, BattleReadyExtendModeToolTip _toolTip, GameObject _gameManager)
		{
			GameObject _object = _ready.gameObject;
			_ready._objectSetEffectWindow = Child(_object, "SetEffectWindow", false);
			Add<ObjectMoveShowAndHide>(_ready._objectSetEffectWindow);
			BattleReadyExtendSetEffect _setEffect = ReadyList<BattleReadyExtendSetEffect>(_object, "SetEffectPanel");
			_setEffect._ownerWindow = _object;
			_ready._objectSetEffectPanel = _setEffect._objectPanel;
			_ready._objectSetEffectGrid = _setEffect.gameObject;
			// The set's tooltip that a row's help opens (found by name): its name and what it gives.
			Found(AddChild<DeckSetTooltip>(_object, "TeamSetEffectTooltip", false).gameObject);

			_ready._objectFriendChangeWindow = Child(_object, "FriendChangeWindow", false);
			Add<ObjectMoveShowAndHide>(_ready._objectFriendChangeWindow);
			BattleReadyExtendFriendInven _friends = ReadyList<BattleReadyExtendFriendInven>(_object, "FriendChangeInvenPanel");
			_friends._ownerWindow = _object;
			_ready._objectFriendChangeInvenPanel = _friends._objectPanel;
			_ready._objectFriendChangeInvenGrid = _friends.gameObject;

			_ready._objectCharChangeCharSortButton = SortButton(_ready._objectCharChangeWindow, _object, "OnCharChangeByCharSort", "OnCharChangeByCharSortCancel");
			_ready._transformCharSortButton = _ready._objectCharChangeCharSortButton.transform;
			_ready._objectFriendChangeFriendSortButton = SortButton(_ready._objectFriendChangeWindow, _object, "OnFriendChangeByFriendSort", "OnFriendChangeByFriendSortCancel");
			_ready._transformFriendSortButton = _ready._objectFriendChangeFriendSortButton.transform;
			_ready._objectInvenSortWindow = InvenSortWindow(_object);
			_ready._transformInvenSortWindow = _ready._objectInvenSortWindow.transform;

			_ready._objectCustomBatchSaveWindow = ReadyDeckSaveWindow(_object);
			ReadyMainButtons(_ready);

			// The hero tooltip (a placed, listed or friend's hero), which slides in and sorts its skill labels.
			SlotToolTip(_toolTip._objectSkillTooltip, _gameManager, _object);
			// The state tip: the help line of each state, on the tooltip's place.
			BattleReadyExtendStateTip _stateTip = Add<BattleReadyExtendStateTip>(_toolTip._objectBattleReadyStateTip);
			_stateTip._objectBattleReadyTip = _toolTip._objectBattleReadyTip;
			Fill(_stateTip);
		}

		/// <summary>A sort button of a change window: its press opens the sort window (_select), a second press closes it.</summary>
		static GameObject SortButton(GameObject _window, GameObject _ready, string _select, string _unSelect)
		{
			BattleReadyExtendInvenSortButton _button = Add<BattleReadyExtendInvenSortButton>(Child(_window, "SortButton", true));
			_button._objectBattleReadyExtendWindow = _ready;
			_button._selectFunction = _select;
			_button._unSelectFunction = _unSelect;
			return Fill(_button).gameObject;
		}

		/// <summary>
		/// The sort window, inactive, which slides in and out: a button for each sort type (s_readySortTypes), its background
		/// taking its sprite and its title its text; the character list shows all seven, the friend list the first five (the
		/// filters by type).
		/// </summary>
		static GameObject InvenSortWindow(GameObject _ready)
		{
			GameObject _object = Child(_ready, "InvenSortWindow", false);
			Add<ObjectMoveShowAndHide>(_object);
			BattleReadyExtendInvenSortWindow _window = Add<BattleReadyExtendInvenSortWindow>(_object);
			_window._objectBattleReadyExtendWindow = _ready;
			_window._invenCharCount = s_readySortTypes.Length;
			_window._invenFriendCount = 5;
			_window._objectButtonList = new GameObject[s_readySortTypes.Length];
			string[] _titles = { "All", TypeNames[0], TypeNames[1], TypeNames[2], TypeNames[3] };
			for (int i = 0; i < s_readySortTypes.Length; i++)
			{
				BattleReadyExtendInvenSortItem _item = AddChild<BattleReadyExtendInvenSortItem>(_object, "SortItem" + i, true);
				_item._sortType = s_readySortTypes[i];
				_item._objectEventTrigger = _object;
				_item._eventFunction = "OnSelectButton";
				_item._selectImage = "btn_sort_select";
				_item._unSelectImage = "btn_sort_normal";
				Sprites(_item._objectBackground);
				_item._labelTitle.text = i < _titles.Length ? _titles[i] : string.Empty;
				_window._objectButtonList[i] = _item.gameObject;
			}
			Fill(_window);
			return _object;
		}

		/// <summary>A ready window's saved-deck save window (the lobby's and the battle scene's), inactive: its slots to choose and save into.</summary>
		static GameObject ReadyDeckSaveWindow(GameObject _ready)
		{
			CustomDeckSaveWindow _save = AddChild<CustomDeckSaveWindow>(_ready, "CustomDeckSaveWindow", false);
			_save._objectBattleReadyExtendWindow = _ready;
			CustomDeckSaveInventory _inventory = AddChild<CustomDeckSaveInventory>(_save.gameObject, "ItemList", true);
			for (int i = 0; i < CharDeckInfoData._customDeckSaveWindowScreenCount; ++i)
			{
				CustomDeckSaveButton _slot = AddChild<CustomDeckSaveButton>(_inventory.gameObject, "Slot" + i, false);
				_slot._uiInputBox.label = Add<UILabel>(_slot._uiInputBox.gameObject);
				_inventory._objectSlotList.Add(_slot.gameObject);
			}
			_save._objectItemList = _inventory.gameObject;
			// Its page buttons (each tap shows the slots of the page before or after) and its save button (into the chosen slot).
			Tap(_save._objectPrevPageButton, _save, "OnClickPrevPage");
			Tap(_save._objectNextPageButton, _save, "OnClickNextPage");
			Tap(_inventory._objectSaveButton, _save, "OnSaveClick");
			return _save.gameObject;
		}

		/// <summary>
		/// The main buttons (BattleReadyExtendMainButtons, sliding in and out), inactive until the window shows them: the start
		/// button (its cost and the movement owned), the character change (its count of characters placed), sequence, set bonus
		/// (its count of sets), friend, saved deck and save buttons, each with its selected background; the auto deck and
		/// repeat buttons; the other modes' save and revert buttons stay plain.
		/// </summary>
		static void ReadyMainButtons(BattleReadyExtendWindow _ready)
		{
			GameObject _object = Child(_ready.gameObject, "MainButtons", false);
			Add<ObjectMoveShowAndHide>(_object);
			BattleReadyExtendMainButtons _buttons = Add<BattleReadyExtendMainButtons>(_object);
			_buttons._objectStartButton = ReadyStartButton(_object);
			// The start button's tap starts the battle; it takes none while its mode has it off (its collider: the party raid's
			// wave not in play).
			Add<UIButton>(_buttons._objectStartButton).onClick.Add(new EventDelegate(_ready, "OnMainButtonsByStartClick"));
			_ready._objectMainButtonsByStart = _buttons._objectStartButton;
			_buttons._objectCharChange = AddChild<BattleReadyExtendCharChangeButton>(_object, "CharChangeButton", true).gameObject;
			_buttons._objectSequence = Child(_object, "SequenceButton", true);
			_buttons._objectSetEffect = Child(_object, "SetEffectButton", true);
			_buttons._objectFriend = Child(_object, "FriendButton", true);
			_buttons._objectCustomBatch = Child(_object, "CustomBatchButton", true);
			_buttons._objectSaveDeck = Child(_object, "SaveDeckButton", true);
			_buttons._objectSelectedButtons = new[] { _buttons._objectStartButton, _buttons._objectCharChange, _buttons._objectSequence, _buttons._objectSetEffect,
				_buttons._objectFriend, _buttons._objectCustomBatch, _buttons._objectSaveDeck };
			foreach (GameObject _button in _buttons._objectSelectedButtons)
			{
				SelectButton(_button);
			}
			BattleReadyExtendSetEffectButton _setEffect = Add<BattleReadyExtendSetEffectButton>(_buttons._objectSetEffect);
			_setEffect._labelCount = Add<UILabel>(Child(_buttons._objectSetEffect, "_labelCount", true));
			Fill(Add<BattleReadyExtendFriendButton>(_buttons._objectFriend));
			_buttons._objectAutoDeckBatchButton = AddChild<BattleReadyExtendAutoDeckBatchButton>(_object, "AutoDeckBatchButton", true).gameObject;
			_buttons._objectBattleRepeatButton = AddChild<BattleReadyExtendRepeatButton>(_object, "BattleRepeatButton", true).gameObject;
			Fill(_buttons);
			_buttons._transformButtons = System.Array.ConvertAll(new[] { _buttons._objectStartButton, _buttons._objectCharChange, _buttons._objectSequence,
				_buttons._objectSetEffect, _buttons._objectFriend, _buttons._objectCustomBatch, _buttons._objectSaveDeck, _buttons._objectAutoDeckBatchButton,
				_buttons._objectBattleRepeatButton }, _button => _button.transform);
			_ready._objectMainButtons = _object;
		}

		/// <summary>A button that shows itself selected (SetSelected) by its background's sprite.</summary>
		static void SelectButton(GameObject _button)
		{
			BattleReadyExtendSelectButton _select = Fill(Add<BattleReadyExtendSelectButton>(_button));
			_select._selectImage = "btn_select";
			_select._unSelectImage = "btn_normal";
			Sprites(_select._objectBackground);
		}

		/// <summary>
		/// A start button (BattleReadyExtendStartButton) that shows the mode's cost and the movement owned, sorting its labels: its
		/// cost icon and count (or the line that no plays are left), and the spend effect that rises from it at the start (its
		/// icon with no sprite yet, its labels sorted), and its own collider, which it turns off where its mode can't start.
		/// </summary>
		static GameObject ReadyStartButton(GameObject _parent)
		{
			BattleReadyExtendStartButton _start = Add<BattleReadyExtendStartButton>(Child(_parent, "StartButton", true));
			_start._boxCollider = Add<BoxCollider>(_start.gameObject);
			Fill(_start);
			Sprites(_start._objectIcon);
			Labels(_start._objectCount, _start._objectDisableTitle);
			Fill(Add<ChildLabelSort>(_start.gameObject));
			BattleReadyExtendCurrencyEffect _effect = Fill(Add<BattleReadyExtendCurrencyEffect>(_start._objectCurrencyEffect));
			_effect._spriteIcon.spriteName = string.Empty;
			Fill(Add<ChildLabelSort>(_effect.gameObject));
			return _start.gameObject;
		}

		/// <summary>
		/// A hero's tooltip on _object (BattleReadySlotToolTip), which slides in (SetShow) and sorts its labels: the hero's icon
		/// under its parent, the name and help taking their texts, the six stats' icons and values (attack or support, health,
		/// defence, critical rate, critical damage, dodge), the skill's name, target and turns, the death mark and the buff icons'
		/// parent; a tap outside closes it through the ready window or, in battle, the game manager.
		/// </summary>
		static BattleReadySlotToolTip SlotToolTip(GameObject _object, GameObject _gameManager, GameObject _ready)
		{
			Add<ObjectMoveShowAndHide>(_object);
			Fill(Add<ChildLabelSort>(_object));
			BattleReadySlotToolTip _tip = Add<BattleReadySlotToolTip>(_object);
			_tip._objectGameManager = _gameManager;
			_tip._objectBattleReadyExtendWindow = _ready;
			_tip._objectStatIcons = new GameObject[6];
			_tip._objectStatValues = new GameObject[6];
			for (int i = 0; i < 6; i++)
			{
				_tip._objectStatIcons[i] = Child(_object, "StatIcon" + i, true);
				_tip._objectStatValues[i] = Child(_object, "StatValue" + i, true);
			}
			Sprites(_tip._objectStatIcons);
			Labels(_tip._objectStatValues);
			Fill(_tip);
			Labels(_tip._objectCharName, _tip._objectCharHelp);
			Sprites(_tip._objectCharImage);
			return _tip;
		}

		/// <summary>
		/// The large talk window ("LargeTalkWindow - Modal", found by name), inactive: LargeTalkWindow with its two speakers'
		/// panels, the background taking its sprite, the speakers' name plates taking their texts, the line's label, the black
		/// bars; its slides take time. Its fade-out's CloseObject goes to its ModalWindow, which closes it; the back key's
		/// OnClose goes to the window's own (its next line), as the battle's script window's.
		/// </summary>
		static GameObject LargeTalkWindowObject(GameObject _parent)
		{
			GameObject _window = Child(_parent, "LargeTalkWindow - Modal", false);
			LargeTalkWindow _talk = Add<LargeTalkWindow>(_window);
			_talk._slideInDuration = 0.3f;
			_talk._blackSidebarSlideInDuration = 0.3f;
			_talk._npcSlideInDuration = 0.3f;
			Fill(_talk);
			Sprites(_talk._backGroundObject);
			Labels(_talk._leftNameObject, _talk._rightNameObject);
			Add<ModalWindow>(_window)._disableOnCloseFun = true;
			return _window;
		}

		/// <summary>
		/// The background battle window (found by name), inactive, with its result's reward list: BackgroundBattleRewardGrid on
		/// its UIWrapContent (whose rows are its only children) in its panel; its count's buttons, start button and progress lines;
		/// its BackButtonSetter registers it with the open windows, which its start closes.
		/// </summary>
		static GameObject BackgroundBattleWindowObject(GameObject _parent)
		{
			BackgroundBattleWindow _window = Add<BackgroundBattleWindow>(Child(_parent, "BackgroundBattleWindow", false));
			GameObject _panel = Child(_window.gameObject, "ResultPanel", true);
			Add<UIPanel>(_panel);
			GameObject _grid = Child(_panel, "ResultGrid", false);
			Add<UIWrapContent>(_grid);
			Fill(Add<BackgroundBattleRewardGrid>(_grid))._objectPanel = _panel;
			_window._objectResultGrid = _grid;
			_window._objectSimpleGrid = BackgroundBattleSimpleGrid(_window.gameObject);
			Fill(_window);
			Fill(Add<BackButtonSetter>(_window.gameObject));
			// Its count's minus and plus buttons take their state, its start button shows the stage's cost, its progress
			// lines take their texts.
			LabelButton(_window._objectMinusButton);
			LabelButton(_window._objectPlusButton);
			BackgroundBattleStartButton _start = Fill(Add<BackgroundBattleStartButton>(_window._objectStartButton));
			Sprites(_start._objectIcon);
			Labels(_start._objectCount, _window._objectCurrentCountInfo, _window._objectCurrentRepeatCount);
			Fill(Add<ChildLabelSort>(_start.gameObject));
			return _window.gameObject;
		}

		/// <summary>
		/// The repeat settings' max-level options (the stop check, and its all-max and one-max types), active and tapped: each a
		/// ButtonEnableByType that takes its state (SetButtonByType: locked, selected, unselected, read as the state's value),
		/// its collider off while locked, its lock or check mark shown, its background coloured by state; the count's minus and
		/// plus buttons and the battle button.
		/// </summary>
		static void RepeatOptionButtons(BattleRepeatSettingWindow _setting)
		{
			foreach ((GameObject _option, string _handler) in new[] { (_setting._objectBattleCharMaxLevelStopCheck, "OnClickMaxLevelOption"),
				(_setting._objectBattleCharMaxLevelStopType[0], "OnClickAllMax"), (_setting._objectBattleCharMaxLevelStopType[1], "OnClickOneMax") })
			{
				ButtonEnableByType _button = Add<ButtonEnableByType>(Tap(_option, _setting, _handler));
				_button._collider = _option.GetComponent<BoxCollider>();
				_button._objectIcons = new[] { Child(_option, "LockMark", false), Child(_option, "CheckMark", false), null };
				_button._buttonBackColors = new[] { Color.gray, Color.white, Color.white };
				_button._buttonLabelTopColors = new[] { Color.gray, Color.white, Color.white };
				_button._buttonLabelBotColors = new[] { Color.gray, Color.white, Color.white };
				Fill(_button);
			}
			// Its count's minus and plus buttons take their state, and its battle button shows the stage's cost; its tap starts the repeat.
			LabelButton(_setting._objectMinusButton);
			LabelButton(_setting._objectPlusButton);
			_setting._objectBattleButton = ReadyStartButton(_setting.gameObject);
			Add<UIButton>(_setting._objectBattleButton).onClick.Add(new EventDelegate(_setting, "OnClickBattleStart"));
			_setting._objectBattleButton.SetActive(false);
		}

		/// <summary>
		/// The battle's widgets that a tap reaches: the speed button (GameSpeedButton, its icon by speed: normal, fast, half),
		/// which slides in once the battle starts; a touched hero's tooltip (SlotToolTip) and buff list (GameWidgetCharBuffList),
		/// each inactive until a touch opens them.
		/// </summary>
		static void BattleWidgetParts(GameWidgetMain _main, GameGridTouchManager _touch, GameObject _widgets, GameObject _gameManager, GameObject _ready)
		{
			GameObject _speed = Child(_main.gameObject, "SpeedButton", false);
			Add<ObjectMoveShowAndHide>(_speed);
			GameSpeedButton _button = Add<GameSpeedButton>(_speed);
			_button._objectGameWidgetMain = _main.gameObject;
			_button._spriteItemName = new[] { "btn_speed_normal", "btn_speed_fast", "btn_speed_half" };
			Fill(_button);
			Sprites(_button._itemIcon);
			_main._objectSpeedButton = _speed;

			GameObject _tooltip = Child(_widgets, "BattleCharTooltip", false);
			SlotToolTip(_tooltip, _gameManager, _ready);
			_touch._objectBattleStartCharTooltip = _tooltip;
			GameWidgetCharBuffList _buffs = Add<GameWidgetCharBuffList>(Child(_widgets, "BattleCharBuffList", false));
			Add<ObjectMoveShowAndHide>(_buffs.gameObject);
			_buffs._objectBattleCharDataToolTip = _tooltip;
			_touch._objectBattleStartCharBuffList = Fill(_buffs).gameObject;
			_touch._objectBattleStartWidgetMain = _main.gameObject;
		}
	}
}
