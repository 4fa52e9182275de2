// The lobby's character, soul item and equipment windows: the character inventory (UIMoveController
// slot 0) with its card window (slot 28), growth window and grow effect; the soul item window (slot
// 42) with its slot and character select windows, grow window and shop; the equipment window (slot
// 33) with its grow, enchant and smelting windows; the dictionary (slot 8); and the pop-ups that the
// scripts find by name.
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyCharacters()
		{
			ValueTooltips();
			GameObject _messageBox = s_findList.Find(_o => _o.name == "MessageBox");
			GameObject _changeStatBox = Found(MessageBoxObject<EquipmentChangeStatMessgaeBox>(s_modals, "EquipmentChangeStatMessageBox"));
			EquipmentChangeStatMessgaeBox _changeStat = _changeStatBox.GetComponent<EquipmentChangeStatMessgaeBox>();
			_changeStat._labelList = Rows<EqupmentChangeStateLabel>(_changeStatBox, 8);
			_changeStat._objectButtons = Rows<EqupmentChangeButton>(_changeStatBox, 2);
			// Each button's plain label (where no cost is shown) takes its text (SetText): take off, equip, change; its cost's
			// currency icon its image.
			foreach (EqupmentChangeButton _button in _changeStat._objectButtons)
			{
				Labels(_button._objectNormalLabel);
				Sprites(_button._objectElementIcon);
			}
			_changeStat._spriteBackground = new[] { AddChild<UISprite>(_changeStatBox, "Background", true) };
			_changeStat._windowHeight = new int[1];
			GameObject _awakenBox = Found(MessageBoxObject<CharNotAwakenMessage>(s_modals, "AwakenMessageBox"));
			// Its rows: a material's (or the gold's) name, needed and owned counts and icon, each row under one sorted parent.
			CharNotAwakenMessage _awaken = _awakenBox.GetComponent<CharNotAwakenMessage>();
			for (int i = 0; i < 4; ++i)
			{
				GameObject _row = Child(_awakenBox, "Row" + i, true);
				_awaken.ItemName.Add(AddChild<UILabel>(_row, "ItemName", false).gameObject);
				_awaken.ItemCount.Add(AddChild<UILabel>(_row, "ItemCount", false).gameObject);
				_awaken.ItemOwnCount.Add(AddChild<UILabel>(_row, "ItemOwnCount", false).gameObject);
				// Its icon takes the material's (or the gold's) image.
				_awaken.Itemicon.Add(Child(_row, "Itemicon", false));
				Sprites(_awaken.Itemicon[i]);
			}

			// The windows closed by message (OnClose, CloseObject): the modal ones through their ModalWindow, the others their BackButtonSetter.
			ManagerModals _modalManager = s_modals.GetComponent<ManagerModals>() ?? Add<ManagerModals>(s_modals);
			GameObject _lobbyRoot = s_modals.transform.parent.gameObject;

			// Characters: inventory, card, growth (contains indexed by GrowthWindowType) and its effect.
			CharInventoryWindow _charInventory = AddChild<CharInventoryWindow>(s_modals, "CharInventoryWindow - Modal", false);
			Found(Slot(UIMoveTargetWindowsType.UTWT_CHAR_INVENTORY, _charInventory.gameObject));
			Add<ModalWindow>(_charInventory.gameObject)._parent = _modalManager;
			// Its simple and detailed views: each a panel with the pooled list of rows of six cells (CharInventory's row width).
			CharInventoryController _charController = Add<CharInventoryController>(Child(_charInventory.gameObject, "CharInvenController", true));
			_charController._objectSimpleViewPanel = Child(_charController.gameObject, "SimpleViewPanel", false);
			_charController._objectDetailViewPanel = Child(_charController.gameObject, "DetailViewPanel", false);
			foreach (bool _simple in new[] { true, false })
			{
				CharInventory _list = Grid<CharInventory>(_simple ? _charController._objectSimpleViewPanel : _charController._objectDetailViewPanel, "CharInventoryList", true);
				_list._ownerWindow = _charInventory.gameObject;
				_list._gridItemPrefabName = _simple ? "CharInventoryGridItem_x6" : "CharInventoryDetailGridItem_x6";
				if (_simple)
				{
					_charController._objectSimpleViewitemList = _list.gameObject;
				}
				else
				{
					_charController._objectDetailViewitemList = _list.gameObject;
				}
			}
			_charInventory._objectCharInvenController = Fill(_charController).gameObject;
			// Its simple and detailed view buttons switch the view, the shown view's lit (SetWidgetColor).
			TapButton(_charController._objectSimpleViewButton, _charController, "OnClickSimpleView");
			TapButton(_charController._objectDetailViewButton, _charController, "OnClickDetailView");
			// Its title's count (a label its text is set on, sorted by its row) and its sell footer, as the soul item window's.
			Labels(_charInventory._objectTitleInvenCount);
			ChildLabelSort _countSort = Add<ChildLabelSort>(_charInventory._objectTitleInvenCount);
			_countSort._sortObject = new[] { _charInventory._objectTitleInvenCount.GetComponent<UILabel>() };
			_countSort._sortOffset = new float[1];
			SellFooter(_charInventory._objectSellUI);
			_charInventory._objectMessageBox = _messageBox;
			// Its lock and favourite modes' panel, whose info text names the mode.
			Labels(Fill(Add<CharInventoryManagementModeContain>(_charInventory._objectManagementModeContain))._objectInfoText);
			// The lobby's leader portrait: its tap opens the character inventory.
			LobbyButtonLeaderChar _leader = Add<LobbyButtonLeaderChar>(Child(_lobbyRoot, "LeaderCharButton", false));
			// Its picture takes the leader's icon.
			_leader._objectSprite = Child(_leader.gameObject, "Sprite", true);
			Sprites(_leader._objectSprite);
			Add<LobbyButtonTabLink>(_leader.gameObject)._objectTabWindow = _charInventory.gameObject;
			Fill(_leader.GetComponent<LobbyButtonTabLink>());
			_leader.gameObject.SetActive(true);

			CharCardModalWindow _card = AddChild<CharCardModalWindow>(s_modals, "CharCardWindow", false);
			Found(Slot(UIMoveTargetWindowsType.UTWT_CHAR_CARD_WINDOW, _card.gameObject));
			Add<ModalWindow>(_card.gameObject)._parent = _modalManager;
			_card._objectMsgBox = _messageBox;
			_card.AwakenMessageBox = _awakenBox.GetComponent<CharNotAwakenMessage>();
			// Its tutorial button, which the card sends its viewer's tutorial group (the player's hero, another's).
			Fill(Add<TutorialPopButton>(_card._objectTutorialButton));
			// Its voice button, which the card sends the character's voice (SetVoiceFile: the design's NPC), plays it on a tap.
			LobbyVoicePlayer _voice = Fill(Add<LobbyVoicePlayer>(_card._objectVoicePlay));
			Tap(_voice.gameObject, _voice, "OnclickVoicePlay");
			// The popular characters' lists (the pvp part's, built before) open this card for a row's hero.
			foreach (PopularCharItemList _popular in s_modals.transform.parent.GetComponentsInChildren<PopularCharItemList>(true))
			{
				_popular._objectCharCardWindow = _card.gameObject;
			}
			// The card's ability panels (CharAbillty): the costume panel's button opens the costume list for the character,
			// the costume shop window (slot 39), which the shop's builder makes after this one: it is given once the lobby is loaded.
			CharAbillty _abillty = Fill(Add<CharAbillty>(_card._objectCharAbillty));
			// Each panel takes the card's browse to another character (SetChangeAction's SetAbilltyItemChange) through its
			// CharAbilltyItemChange, which hands the character on to the panel's own setters.
			foreach (GameObject _panel in new[] { _abillty._objectAbilltyInfo, _abillty._objectSkillInfo, _abillty._objectEquipInfo, _abillty._objectEvolutionInfo,
				_abillty._objectAwakenInfo, _abillty._objectCharSetInfo, _abillty._objectCharCostumeInfo, _abillty._objectSoulItemInfo })
			{
				Add<CharAbilltyItemChange>(_panel);
			}
			// Its ability panel (the exp rate takes its text) and skill panel (its labels sorted).
			Labels(Fill(Add<CharAbilltyInfo>(_abillty._objectAbilltyInfo))._objectCharExpRate);
			Fill(Add<ChildLabelSort>(Fill(Add<CharAbilltySkillInfo>(_abillty._objectSkillInfo))._objectSort));
			CharCostumeInfo _costumeInfo = Fill(Add<CharCostumeInfo>(_abillty._objectCharCostumeInfo));
			// Its costume's name and owned count take their texts, its icon the costume's image; the count stands under the
			// costume button, which the panel hides for a character with no costume.
			_costumeInfo._costumeCount.transform.SetParent(_costumeInfo._costumeButton.transform, false);
			Labels(_costumeInfo._costumeName, _costumeInfo._costumeCount);
			Sprites(_costumeInfo._charCostumeIcon);
			// Its evolution and awakening panels: the stars now and next (or the completed text), the evolve and awaken buttons
			// (their taps the card's), the awakened form's icon (its tap opens the hero card).
			CharAbilltyEvolutionInfo _evolutionInfo = Fill(Add<CharAbilltyEvolutionInfo>(_abillty._objectEvolutionInfo));
			Labels(_evolutionInfo._objectComplete);
			Add<UIButton>(_evolutionInfo._objectButton).onClick.Add(new EventDelegate(_card, "OnEvolutionClick"));
			CharAilltyAwakenInfo _awakenInfo = Fill(Add<CharAilltyAwakenInfo>(_abillty._objectAwakenInfo));
			Labels(_awakenInfo._objectComplete);
			Add<UIButton>(_awakenInfo._objectButton).onClick.Add(new EventDelegate(_card, "OnAwakenClick"));
			// Each button and the compared stars stand in their panel's icon part, which the panel hides with the forms it compares
			// (the completed text shows).
			_evolutionInfo._objectButton.transform.SetParent(_evolutionInfo._objectIconContain.transform, false);
			_awakenInfo._objectButton.transform.SetParent(_awakenInfo._objectIconContain.transform, false);
			_evolutionInfo._spriteCurrentStar.transform.SetParent(_evolutionInfo._objectIconContain.transform, false);
			_evolutionInfo._spriteNextStar.transform.SetParent(_evolutionInfo._objectIconContain.transform, false);
			_awakenInfo._spriteCurrentStar.transform.SetParent(_awakenInfo._objectIconContain.transform, false);
			_awakenInfo._spriteNextStar.transform.SetParent(_awakenInfo._objectIconContain.transform, false);
			CharDisplayIconItem _awakenIcon = Fill(Add<CharDisplayIconItem>(_awakenInfo._objectIconAwaken));
			// It shows in the panel's icon part, which the panel shows when the character has an awakened form.
			_awakenIcon.transform.SetParent(_awakenInfo._objectIconContain.transform, false);
			Activate(_awakenIcon);
			Sprites(_awakenIcon._objectCharIcon);
			Add<UIButton>(_awakenIcon.gameObject).onClick.Add(new EventDelegate(_awakenIcon, "OnClickSetCharIcon"));
			// Its soul item panel: three slots, each with its icon's parent, state, name and level; an icon's tap (the
			// SoulItemIcon's IconSelectTrigger) sends the card OnSoulItemClick with the slot. The slots, the soul item button
			// and the set label stand in its _objectSoulItemInfo, which a character with no soul items swaps for the "none" panel.
			CharAbilltySoulItemInfo _soulItemInfo = Add<CharAbilltySoulItemInfo>(_abillty._objectSoulItemInfo);
			_soulItemInfo._objectCharCardWindow = _card.gameObject;
			GameObject _slots = _soulItemInfo._objectSoulItemInfo = Child(_soulItemInfo.gameObject, "_objectSoulItemInfo", true);
			_soulItemInfo._objectSoulItemButton = Child(_slots, "_objectSoulItemButton", false);
			_soulItemInfo._labelSetInfo = AddChild<UILabel>(_slots, "_labelSetInfo", true);
			_soulItemInfo._iconParent = new Transform[3];
			_soulItemInfo._labelUsingState = new UILabel[3];
			_soulItemInfo._labelSlotName = new UILabel[3];
			_soulItemInfo._objectSoulItemLevel = new GameObject[3];
			for (int i = 0; i < 3; ++i)
			{
				_soulItemInfo._iconParent[i] = Child(_slots, "Slot" + i, true).transform;
				_soulItemInfo._labelUsingState[i] = AddChild<UILabel>(_slots, "UsingState" + i, true);
				_soulItemInfo._labelSlotName[i] = AddChild<UILabel>(_slots, "SlotName" + i, true);
				_soulItemInfo._objectSoulItemLevel[i] = Child(_slots, "Level" + i, false);
				Labels(_soulItemInfo._objectSoulItemLevel[i]);
			}
			Fill(_soulItemInfo);
			System.Action<UnityEngine.SceneManagement.Scene, UnityEngine.SceneManagement.LoadSceneMode> _costumeLink = null;
			_costumeLink = (_scene, _mode) =>
			{
				UnityEngine.SceneManagement.SceneManager.sceneLoaded -= _costumeLink;
				_costumeInfo._costumeWindow = s_uiMoveController._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_COSTUME_SHOP];
			};
			UnityEngine.SceneManagement.SceneManager.sceneLoaded += _costumeLink;
			_charInventory._objectCharCardWindow = _card.gameObject;

			GrowthWindow _grow = AddChild<GrowthWindow>(s_modals, "CharGrowWindow - Modal", false);
			Add<ModalWindow>(_grow.gameObject)._parent = _modalManager;
			_grow._objectContainList = new System.Collections.Generic.List<GameObject>(new GameObject[(int)GrowthWindowType.NONE_MAX]);
			_charInventory._objectGrowthWindow = _grow.gameObject;
			_card._objectGrowWindow = _grow.gameObject;

			GrowEffectWindow _growEffect = AddChild<GrowEffectWindow>(s_modals, "CharGrowEffectWindow", false);
			_growEffect._objectGrowWindow = _grow.gameObject;
			// Evolution and awakening (2, 3) send one character's code: both show its before and after, in the one effect.
			_growEffect._effectPrefabsName = new[] { "GrowEffectLevelup", "GrowEffectSkillup", "GrowEffectWakeup", "GrowEffectWakeup", "GrowEffectCombination", "GrowEffectSkillup", "GrowEffectSkillTransmission" };
			_growEffect._objectCombinationWindow = CombinationWindow(_charInventory, _growEffect.gameObject, _modalManager);

			CharGrowInventory _growInventory = Grid<CharGrowInventory>(_grow.gameObject, "CharGrowInventory", false);

			LevelUpContain _levelUp = AddChild<LevelUpContain>(_grow.gameObject, "LevelUpContain", false);
			// Its button's gold cost takes its text, as skill up's.
			Labels(_levelUp._objectLevelupGold);
			_grow._objectContainList[(int)GrowthWindowType.GWT_LEVEL_UP] = _levelUp.gameObject;
			_levelUp._objectInventory = _growInventory.gameObject;
			_levelUp._objectMainModalWindow = _grow.gameObject;
			_levelUp._objectCharGrowEffectWindow = _growEffect.gameObject;
			CharLevelupTargetItemList _levelUpTargets = Grid<CharLevelupTargetItemList>(_levelUp.gameObject, "TargetItemList", true);
			_levelUpTargets._objectLevelupContain = _levelUp.gameObject;
			_levelUpTargets._objectMainWindow = _grow.gameObject;
			_levelUpTargets._objectGrowInventory = _growInventory.gameObject;
			// Its rows' taps (a target selected, a material's or the target's info) go to the list itself, as each target list's.
			_levelUpTargets._objectParent = _levelUpTargets.gameObject;
			_levelUpTargets._objectGrowEffectWindow = _growEffect.gameObject;
			_levelUp._objectTargetItemList = _levelUpTargets.gameObject;

			SkillLevelUpContain _skillUp = AddChild<SkillLevelUpContain>(_grow.gameObject, "SkillLevelUpContain", false);
			Labels(_skillUp._objectSkillupGold);
			_grow._objectContainList[(int)GrowthWindowType.GWT_SKILL_UP] = _skillUp.gameObject;
			_skillUp._objectInventory = _growInventory.gameObject;
			_skillUp._objectMainModalWindow = _grow.gameObject;
			_skillUp._objectGrowEffectWindow = _growEffect.gameObject;
			CharSkillupTargetItemList _skillUpTargets = Grid<CharSkillupTargetItemList>(_skillUp.gameObject, "TargetItemList", true);
			_skillUpTargets._objectSkillupContain = _skillUp.gameObject;
			_skillUpTargets._objectMainWindow = _grow.gameObject;
			_skillUpTargets._objectGrowInventory = _growInventory.gameObject;
			_skillUpTargets._objectParent = _skillUpTargets.gameObject;
			_skillUpTargets._objectGrowEffectWindow = _growEffect.gameObject;
			_skillUp._objectTargetItemList = _skillUpTargets.gameObject;

			CharSynthesisContain _synthesis = AddChild<CharSynthesisContain>(_grow.gameObject, "SynthesisContain", false);
			Labels(_synthesis._objectSynthesisGold);
			_grow._objectContainList[(int)GrowthWindowType.GWT_SYNTHESIS] = _synthesis.gameObject;
			_synthesis._objectInventory = _growInventory.gameObject;
			_synthesis._objectMainModalWindow = _grow.gameObject;
			CharSynthesisTargetItemList _synthesisTargets = Grid<CharSynthesisTargetItemList>(_synthesis.gameObject, "TargetItemList", true);
			_synthesisTargets._objectSynthesisContain = _synthesis.gameObject;
			_synthesisTargets._objectMainWindow = _grow.gameObject;
			_synthesisTargets._objectGrowInventory = _growInventory.gameObject;
			_synthesisTargets._objectParent = _synthesisTargets.gameObject;
			_synthesis._objectTargetItemList = _synthesisTargets.gameObject;

			CharSkillTransmissionContaion _transmission = AddChild<CharSkillTransmissionContaion>(_grow.gameObject, "SkillTransmissionContain", false);
			// The list's title, the counts left, and the button's jewel price take their texts.
			Labels(_transmission._objectCharListTitle, _transmission._objectTotalRemainCountInfo, _transmission._objectTransmissionButton);
			// The ticket button (shown once a giver is chosen): its tap transmits with a ticket; greyed while the player has none
			// (SetButtonEnable), its collider kept on (SetColliderEnable).
			TapButton(_transmission._objectTransmissionTicketButton, _transmission, "OnClickTransmissionTicket");
			_grow._objectContainList[(int)GrowthWindowType.GWT_SKILL_TRANSMISSION] = _transmission.gameObject;
			_transmission._objectInventory = _growInventory.gameObject;
			_transmission._objectMainModalWindow = _grow.gameObject;
			_transmission._objectGrowEffectWindow = _growEffect.gameObject;

			// Evolution and awakening: one contain script, told apart by its type.
			foreach (GrowthWindowType _type in new[] { GrowthWindowType.GWT_EVOLUTION, GrowthWindowType.GWT_AWAKEN })
			{
				CharEvolutionContain _evolution = AddChild<CharEvolutionContain>(_grow.gameObject, _type == GrowthWindowType.GWT_EVOLUTION ? "EvolutionContain" : "AwakenContain", false);
				_evolution._containType = _type;
				_grow._objectContainList[(int)_type] = _evolution.gameObject;
				_evolution._objectInventory = _growInventory.gameObject;
				_evolution._objectMainModalWindow = _grow.gameObject;
				_evolution._objectGrowEffectWindow = _growEffect.gameObject;
				_evolution._objectMsgBox = _messageBox;
				_evolution._charCardWindow = _card.gameObject;
			}

			// Soul items.
			SoulItemWindow _soulItemWindow = AddChild<SoulItemWindow>(s_modals, "SoulItemWindow", false);
			Found(Slot(UIMoveTargetWindowsType.UTWT_SOUL_ITEM_INVENTORY, _soulItemWindow.gameObject));
			Fill(Add<BackButtonSetter>(_soulItemWindow.gameObject));
			// Its title's count ("4/100") takes its text.
			Labels(_soulItemWindow._objectTitleInvenCount);
			// Its sell and dismantle footer: the type label with the count (a label its texts are set on).
			SellFooter(_soulItemWindow._objectSellUI);
			InvenSelectButtons(_soulItemWindow, _soulItemWindow._objectCharChangeButton, _soulItemWindow._objectInvenSelectPrev, _soulItemWindow._objectInvenSelectNext);
			_card._objectSoulItemWindow = _soulItemWindow.gameObject;
			AddChild<LobbyButtonSoulItem>(_lobbyRoot, "SoulItemButton", true)._objectTabWindow = _soulItemWindow.gameObject;
			SoulItemSlotSelectWindow _slotSelect = AddChild<SoulItemSlotSelectWindow>(s_modals, "SoulItemSlotSelectWindow", false);
			// Its three slot buttons take their state and texts, each tap choosing its slot; a disabled one takes no tap.
			foreach ((GameObject _slotButton, string _handler) in new[] { (_slotSelect._objectSlot1Button, "OnClickSlot1"), (_slotSelect._objectSlot2Button, "OnClickSlot2"),
				(_slotSelect._objectSlot3Button, "OnClickSlot3") })
			{
				TapLabelButton(_slotButton, _slotSelect, _handler);
			}
			Found(_slotSelect.gameObject);
			Fill(Add<BackButtonSetter>(_slotSelect.gameObject));
			// The character select window: the pooled list of a soul item's characters, its rows' taps answered by the window.
			SoulItemCharSelectWindow _charSelect = Add<SoulItemCharSelectWindow>(Child(s_modals, "SoulItemCharSelectWindow", false));
			SoulItemCharSelectGrid _charSelectGrid = Grid<SoulItemCharSelectGrid>(_charSelect.gameObject, "SoulItemCharSelectGrid", false);
			_charSelectGrid._objectParent = _charSelect.gameObject;
			_charSelect._objectGrid = _charSelectGrid.gameObject;
			Found(Fill(_charSelect).gameObject);
			Fill(Add<BackButtonSetter>(_charSelect.gameObject));
			SoulItemInventory _soulItemInventory = Grid<SoulItemInventory>(_soulItemWindow.gameObject, "SoulItemInvenGrid", false);
			_soulItemInventory._ownerWindow = _soulItemWindow.gameObject;
			_soulItemWindow._objectInvenGrid = _soulItemInventory.gameObject;
			GrowthWindow _soulItemGrow = AddChild<GrowthWindow>(s_modals, "SoulItemGrowWindow - Modal", false);
			Add<ModalWindow>(_soulItemGrow.gameObject)._parent = _modalManager;
			Found(_soulItemGrow.gameObject);
			// The soul item grow window's one contain (opened as 0): level up.
			SoulItemGrowEffectWindow _soulItemGrowEffect = AddChild<SoulItemGrowEffectWindow>(s_modals, "SoulItemGrowEffectWindow", false);
			_soulItemGrowEffect._objectSoulItemGrowWindow = _soulItemGrow.gameObject;
			_soulItemGrowEffect._effectPrefabsName = new string[(int)GrowType.GT_SIZE];
			_soulItemGrowEffect._effectPrefabsName[(int)GrowType.GT_GROW_SOULITEM] = "SoulItemGrowEffectLevelup";
			SoulItemGrowInventory _soulItemGrowInventory = Grid<SoulItemGrowInventory>(_soulItemGrow.gameObject, "SoulItemGrowInventory", false);
			SoulItemLevelupContain _soulItemLevelUp = AddChild<SoulItemLevelupContain>(_soulItemGrow.gameObject, "SoulItemLevelupContain", false);
			Labels(_soulItemLevelUp._objectLevelupGold);
			_soulItemGrow._objectContainList = new System.Collections.Generic.List<GameObject> { _soulItemLevelUp.gameObject };
			_soulItemLevelUp._objectInventory = _soulItemGrowInventory.gameObject;
			SoulItemLevelupTargetItemList _soulItemTargets = Grid<SoulItemLevelupTargetItemList>(_soulItemLevelUp.gameObject, "TargetItemList", true);
			_soulItemTargets._objectLevelupContain = _soulItemLevelUp.gameObject;
			_soulItemTargets._objectMainWindow = _soulItemGrow.gameObject;
			_soulItemTargets._objectGrowInventory = _soulItemGrowInventory.gameObject;
			_soulItemTargets._objectGrowEffectWindow = _soulItemGrowEffect.gameObject;
			_soulItemLevelUp._objectTargetItemList = _soulItemTargets.gameObject;
			SoulItemLevelupTargetSelectWindow _soulItemSelect = AddChild<SoulItemLevelupTargetSelectWindow>(_soulItemGrow.gameObject, "SoulItemLevelupTargetSelectWindow", false);
			SoulItemLevelupSelectItemList _soulItemSelectList = Grid<SoulItemLevelupSelectItemList>(_soulItemSelect.gameObject, "SelectItemList", true);
			_soulItemSelectList._objectLevelUpContain = _soulItemLevelUp.gameObject;
			_soulItemSelect._objectSelectItemList = _soulItemSelectList.gameObject;
			_soulItemLevelUp._objectLevelupSelectWindow = _soulItemSelect.gameObject;
			ViewerCardWindow _viewerCard = AddChild<ViewerCardWindow>(s_modals, "ViewerCardWindow", false);
			Found(_viewerCard.gameObject);
			_card._objectViewerCardWindow = _viewerCard.gameObject;
			SoulItemShopWindow _soulItemShop = AddChild<SoulItemShopWindow>(s_modals, "SoulItemShopWindow", false);
			// Its close tap (its ModalWindow's OnClose) closes it.
			ShopModal(_soulItemShop.gameObject);
			_soulItemShop._objectMainInfo = s_uiMoveController.transform.parent.GetComponent<LobbyCreator>()._objectMainInfo;
			LobbyBarWindow(_soulItemShop.gameObject, BackgroundType.BG_SOULITEM_SHOP);
			// Its goods tabs: a tab button for each tab the goods table names (three at most here), its tap answered by the shop.
			SoulItemShopTabButtonList _soulItemTabs = AddChild<SoulItemShopTabButtonList>(_soulItemShop.gameObject, "TabButtonList", false);
			_soulItemTabs._objectTabButtonList = new GameObject[3];
			for (int i = 0; i < _soulItemTabs._objectTabButtonList.Length; ++i)
			{
				SoulItemShopTabButton _tab = Add<SoulItemShopTabButton>(Child(_soulItemTabs.gameObject, "TabButton" + i, true));
				_tab._objectSoulItemShopWindow = _soulItemShop.gameObject;
				// Its mark for goods the player can buy (SetGoodsTabIndex).
				Fill(Add<SoulItemShopTabButtonCheckNew>(_tab.gameObject));
				_soulItemTabs._objectTabButtonList[i] = Fill(_tab).gameObject;
			}
			_soulItemShop._objectTabButtonList = _soulItemTabs.gameObject;
			SoulItemShopGoodsList _goodsList = AddChild<SoulItemShopGoodsList>(_soulItemShop.gameObject, "GoodsList", false);
			_goodsList._objectOwner = _soulItemShop.gameObject;
			_soulItemShop._objectGoodsList = _goodsList.gameObject;
			_soulItemShop._objectSoulItemBuyEffect = SoulItemBuyEffectObject(_soulItemShop.gameObject);
			_soulItemShop._objectSixDevilStarSoulItemSelectWindow = LegendSoulItemSelect(_soulItemShop.gameObject, "SixDevilStarSoulItemSelectWindow");
			_soulItemShop._objectDominusOctoSoulItemSelectWindow = LegendSoulItemSelect(_soulItemShop.gameObject, "DominusOctoSoulItemSelectWindow");
			LobbyTabLink(s_modals.transform.parent.gameObject, "SoulItemShopButton", _soulItemShop.gameObject);

			// Equipment.
			EquipmentWindow _equipmentWindow = AddChild<EquipmentWindow>(s_modals, "EquipmentWindow", false);
			Found(Slot(UIMoveTargetWindowsType.UTWT_RUNE_INVENTORY, _equipmentWindow.gameObject));
			Fill(Add<BackButtonSetter>(_equipmentWindow.gameObject));
			_equipmentWindow._objectMessageBox = _messageBox;
			// Its title's rune count, and its sell footer (sell and dismantle modes).
			Labels(_equipmentWindow._objectTitleInvenCount);
			SellFooter(_equipmentWindow._objectSellUI);
			InvenSelectButtons(_equipmentWindow, _equipmentWindow._objectCharChangeButton, _equipmentWindow._objectInvenSelectPrev, _equipmentWindow._objectInvenSelectNext);
			AddChild<LobbyButtonRune>(_lobbyRoot, "RuneButton", true)._objectTabWindow = _equipmentWindow.gameObject;
			// The rune slot picker that the equipment menu finds by name; it answers the menu with the slot tapped.
			Found(AddChild<EquipSlotSelectWindow>(s_modals, "EquipmentSlotSelectWindow", false).gameObject);
			Fill(Add<BackButtonSetter>(s_findList[s_findList.Count - 1]));
			EquipmentInventory _equipInventory = Grid<EquipmentInventory>(_equipmentWindow.gameObject, "EquipInvenGrid", false);
			_equipInventory._ownerWindow = _equipmentWindow.gameObject;
			_equipmentWindow._objectInvenGrid = _equipInventory.gameObject;
			// Its one tab (the window itself): the tap that sends the window SelectWindow, which builds its grid.
			AddTabWindow(_equipmentWindow.gameObject, _equipmentWindow.gameObject);
			_card._objectEquipmentWindow = _equipmentWindow.gameObject;
			_charInventory._objectEquipmentWindow = _equipmentWindow.gameObject;

			GrowthWindow _equipGrow = AddChild<GrowthWindow>(s_modals, "EquipmentGrowWindow - Modal", false);
			Add<ModalWindow>(_equipGrow.gameObject)._parent = _modalManager;
			Found(_equipGrow.gameObject);
			_equipGrow._objectContainList = new System.Collections.Generic.List<GameObject>(new GameObject[(int)EquipmentGrowWindowType.NONE_MAX]);
			EquipmentGrowEffectWindow _equipGrowEffect = AddChild<EquipmentGrowEffectWindow>(s_modals, "EquipmentGrowEffectWindow", false);
			_equipGrowEffect._objectEquipGrowWindow = _equipGrow.gameObject;
			_equipGrowEffect._effectPrefabsName = new[] { "EquipmentGrowEffectGrowthup" };
			EquipmentGrowInventory _equipGrowInventory = Grid<EquipmentGrowInventory>(_equipGrow.gameObject, "EquipmentGrowInventory", false);
			EquipGrowthupContain _growthup = AddChild<EquipGrowthupContain>(_equipGrow.gameObject, "EquipGrowthupContain", false);
			_equipGrow._objectContainList[(int)EquipmentGrowWindowType.EGWT_GROW] = _growthup.gameObject;
			_growthup._objectInventory = _equipGrowInventory.gameObject;
			Labels(_growthup._objectGrowthupGold);
			EquipGrowthupTargetItemList _growthupTargets = Grid<EquipGrowthupTargetItemList>(_growthup.gameObject, "TargetItemList", true);
			_growthupTargets._objectContain = _growthup.gameObject;
			_growthupTargets._objectMainWindow = _equipGrow.gameObject;
			_growthupTargets._objectGrowInventory = _equipGrowInventory.gameObject;
			_growthupTargets._objectGrowEffectWindow = _equipGrowEffect.gameObject;
			// Its rows' taps and a material's removal (SetCurrencyButton, the gold button's) go to the list itself, as each target list's.
			_growthupTargets._objectParent = _growthupTargets.gameObject;
			_growthup._objectTargetItemList = _growthupTargets.gameObject;
			EquipUpgradeContain _upgrade = AddChild<EquipUpgradeContain>(s_modals, "EquipmentUpgradeWindow", false);
			// Its close (OnClickUpgradeClose sends OnClose) closes it through its modal, outside the stack: the card moves it with itself.
			Add<ModalWindow>(_upgrade.gameObject);
			_card._objectEquipUpgradeWindow = Found(_upgrade.gameObject);
			_upgrade._objectCharCardWindow = _card.gameObject;
			_upgrade._equipmentInventory = _equipInventory.gameObject;
			_upgrade._objectEquipmentContain = _equipmentWindow.gameObject;
			// One row for each of the three random option slots (the sub code's digits).
			_upgrade._objectRanOptionList = new[] { Child(_upgrade.gameObject, "RanOption0", false), Child(_upgrade.gameObject, "RanOption1", false), Child(_upgrade.gameObject, "RanOption2", false) };
			System.Array.ForEach(_upgrade._objectRanOptionList, _option => RuneOptionIcon(_option));
			// Its result effect: it plays the upgrade's effect, shows its OK (and retry) when the effect is done, and its OK closes it.
			Fill(Add<EquipUpgradeResultEffect>(_upgrade._objectResultEff));
			EquipmentSmeltingWindow _smelting = AddChild<EquipmentSmeltingWindow>(s_modals, "EquipmentSmeltingWindow", false);
			_card._objectEquipSmeltingWindow = Found(_smelting.gameObject);
			// Its tab bar: a tab's press (or the window's OnFixedSelect on open) tells the window CurrentSelectIndex.
			BattleLogTabWindow _smeltingTabs = AddChild<BattleLogTabWindow>(_smelting.gameObject, "TabWindow", true);
			_smeltingTabs._objectWindowSelector = _smelting.gameObject;
			_smeltingTabs._objectButtonList = new GameObject[2];
			for (int i = 0; i < _smeltingTabs._objectButtonList.Length; ++i)
			{
				BattleLogTabButton _tab = AddChild<BattleLogTabButton>(_smeltingTabs.gameObject, "TabButton" + i, true);
				Add<BoxCollider>(_tab.gameObject);
				_tab._uniqueIndex = i;
				_smeltingTabs._objectButtonList[i] = _tab.gameObject;
			}
			_smelting._obejctTabWindow = _smeltingTabs.gameObject;
			EquipmentSmeltingContain _smeltingContain = AddChild<EquipmentSmeltingContain>(_smelting.gameObject, "SmeltingContain", false);
			_smeltingContain._objectParent = _smelting.gameObject;
			// One row for each of the three random option slots (the sub code's digits).
			_smeltingContain._objectRanOptionList = new[] { Child(_smeltingContain.gameObject, "RanOption0", false), Child(_smeltingContain.gameObject, "RanOption1", false), Child(_smeltingContain.gameObject, "RanOption2", false) };
			System.Array.ForEach(_smeltingContain._objectRanOptionList, _option => RuneOptionIcon(_option));
			// Its material's icon and count.
			Sprites(_smeltingContain._objectResourceIcon);
			Labels(_smeltingContain._objectResourceIcon);
			// Its second tab (EquipmentSmeltingWindowType 1): option smelting.
			EquipmentOptionSmeltingContain _optionSmelting = AddChild<EquipmentOptionSmeltingContain>(_smelting.gameObject, "OptionSmeltingContain", false);
			_optionSmelting._objectParent = _smelting.gameObject;
			// Its sub option line, its material's icon and count.
			Sprites(_optionSmelting._objectResourceIcon);
			Labels(_optionSmelting._objectResourceIcon, _optionSmelting._objectSub);
			_smelting._objectContain = new[] { _smeltingContain.gameObject, _optionSmelting.gameObject };
			RuneValues(_upgrade, _smelting);
			// Their result effects, as the upgrade window's: each plays its smelting's effect, then shows its OK, which closes it.
			Fill(Add<EquipmentSmeltingResultEffect>(_smeltingContain._objectResultEff));
			Fill(Add<EquipmentOptionSmeltingResultEffect>(_optionSmelting._objectResultEff));
			_smelting._objectCharCardWindow = _card.gameObject;
			_smelting._equipmentInventory = _equipInventory.gameObject;
			Add<ModalWindow>(AddChild<EquipEnchantWindow>(s_modals, "EquipEnchantWindow", false).gameObject)._parent = _modalManager;

			// The dictionary (slot 8): a tab window that takes SelectTabIndex; tab 0 the character
			// collection book, tab 1 the soul item book (DictionaryLobbyButtonType's order).
			GameObject _dictionary = Child(s_modals, "DictionaryWindow", false);
			Slot(UIMoveTargetWindowsType.UTWT_DICTIONARY, _dictionary);
			Add<GrowTabWindowSelecter>(_dictionary)._objectTabWindow = _dictionary;
			Fill(Add<BackButtonSetter>(_dictionary));
			// The lobby's dictionary button: opens it on its first tab.
			LobbyButtonTabLink _dictionaryLink = LobbyTabLink(_lobbyRoot, "DictionaryButton", _dictionary);
			_dictionaryLink._isTab = true;

			// The character book: a sort button (with its new and issue icons) for each filter type of
			// CharDictionaryBasicList (0, 1), the pooled grid of card rows, and the reward window.
			CharSetContain _charSet = Add<CharSetContain>(Child(_dictionary, "CharSetContain", false));
			_charSet._objectGridPanel = Child(_charSet.gameObject, "GridPanel", false);
			DictionaryCharGridList _charGrid = Grid<DictionaryCharGridList>(_charSet._objectGridPanel, "DictionaryCharGridList", true);
			_charGrid._uiWrapContent = _charGrid.GetComponent<UIWrapContent>();
			_charGrid._objectContain = _charSet.gameObject;
			for (int i = 0; i < 2; ++i)
			{
				DictionaryCharGridItemListOut _row = Add<DictionaryCharGridItemListOut>(Child(_charGrid.gameObject, "Row" + i, false));
				_row._objectGridItemIconList = new System.Collections.Generic.List<GameObject>();
				for (int j = 0; j < _charGrid._lineMaxChar; ++j)
				{
					DictionaryCharGridItem _cardItem = Add<DictionaryCharGridItem>(Child(_row.gameObject, "Card" + j, false));
					DictionaryCharCollectionButton _collection = Add<DictionaryCharCollectionButton>(Child(_cardItem.gameObject, "CollectionButton", true));
					_collection._objectOwner = _cardItem.gameObject;
					_cardItem._objectCollectionButton = Fill(_collection).gameObject;
					// Its tap opens the character's collection rewards; none for a character without any (SetColliderEnable).
					TapButton(_collection.gameObject, _collection, "OnClickDictionaryReward");
					// Its progress ("1/2") takes its text.
					Labels(_collection._objectProgress);
					DictionaryCharStoryButton _story = Add<DictionaryCharStoryButton>(Child(_cardItem.gameObject, "StoryButton", true));
					_story._objectOwner = _cardItem.gameObject;
					_cardItem._objectStoryButton = Fill(_story).gameObject;
					// As the card's illustration button: its tap opens it; greyed, and no tap, for a character with no illustration.
					TapLabelButton(_story.gameObject, _story, "OnClickStory");
					// Its progress ("2/2": the illustration and sub-stories seen) takes its text.
					Labels(_story._objectProgress);
					// Its "new" badge (DictionaryNewIcon) shows its sub-stories' title.
					NewIcon(_story._objectNewCharIcon);
					// Name colours by star (1-7), read as star - 1; the name takes its text.
					_cardItem._colorNormalChar = NameColors(NameNormal);
					_cardItem._colorAwakeChar = NameColors(NameAwake);
					_cardItem._colorAwakenCompletChar = NameColors(NameAwakenComplete);
					_cardItem._objectNewChar = NewIcon(Child(_cardItem.gameObject, "NewChar", false));
					Labels(Fill(_cardItem)._objectCharName);
					_row._objectGridItemIconList.Add(_cardItem.gameObject);
				}
			}
			_charSet._objectGridList = _charGrid.gameObject;
			_charSet._objectCardWindow = _card.gameObject;
			_charSet._objectSortButtonList = new GameObject[2];
			_charSet._NewCharIconList = new GameObject[2];
			_charSet._objectIssueIconList = new GameObject[2];
			for (int i = 0; i < 2; ++i)
			{
				GridItemSortButton _sort = Add<GridItemSortButton>(Child(_charSet.gameObject, "SortButton" + i, false));
				_sort._objectEventTrigger = _charSet.gameObject;
				_sort._sortTypeIndex = i;
				_charSet._objectSortButtonList[i] = Fill(_sort).gameObject;
				_charSet._NewCharIconList[i] = NewIcon(Child(_charSet.gameObject, "NewCharIcon" + i, false));
				_charSet._objectIssueIconList[i] = Child(_charSet.gameObject, "IssueIcon" + i, false);
			}
			DictionaryCharRewardWindow _reward = Add<DictionaryCharRewardWindow>(Child(_dictionary, "DictionaryCharRewardWindow", false));
			DictionaryCharRewardItemList _rewardList = Grid<DictionaryCharRewardItemList>(_reward.gameObject, "DictionaryCharRewardItemList", false);
			_rewardList._objectRewardWindow = _reward.gameObject;
			_reward._objectItemList = _rewardList.gameObject;
			_reward._objectCharSetContain = _charSet.gameObject;
			_reward._objectDictionaryCharItemList = _charGrid.gameObject;
			Fill(_reward);
			_charSet._objectDictionaryRewardWindow = _reward.gameObject;
			Fill(_charSet);

			// The soul item book: a sort button and new icon for its one filter type (0), the pooled
			// grid of rows of two cells (a character and its three soul item slots).
			SoulItemSetContain _soulItemSet = Add<SoulItemSetContain>(Child(_dictionary, "SoulItemSetContain", false));
			_soulItemSet._objectGridPanel = Child(_soulItemSet.gameObject, "GridPanel", false);
			DictionarySoulItemGridList _soulItemGrid = Grid<DictionarySoulItemGridList>(_soulItemSet._objectGridPanel, "DictionarySoulItemGridList", true);
			_soulItemGrid._uiWrapContent = _soulItemGrid.GetComponent<UIWrapContent>();
			_soulItemGrid._objectContain = _soulItemSet.gameObject;
			for (int i = 0; i < 2; ++i)
			{
				DictionarySoulItemGridItemListOut _row = Add<DictionarySoulItemGridItemListOut>(Child(_soulItemGrid.gameObject, "Row" + i, false));
				_row._objectGridItemIconList = new System.Collections.Generic.List<GameObject>();
				for (int j = 0; j < _soulItemGrid._lineMaxChar; ++j)
				{
					DictionarySoulItemGridItem _cell = Add<DictionarySoulItemGridItem>(Child(_row.gameObject, "Cell" + j, false));
					_cell._soulItemIconPos = new Vector3[3];
					_cell._colorNormalChar = NameColors(NameNormal);
					_cell._colorAwakeChar = NameColors(NameAwake);
					_cell._colorAwakenCompletChar = NameColors(NameAwakenComplete);
					Labels(Fill(_cell)._objectCharName);
					// Its "new" badge (DictionaryNewIcon) shows its set's title.
					NewIcon(_cell._objectNewIcon);
					_row._objectGridItemIconList.Add(_cell.gameObject);
				}
			}
			_soulItemSet._objectGridList = _soulItemGrid.gameObject;
			_soulItemSet._objectCardWindow = _card.gameObject;
			GridItemSortButton _soulItemSort = Add<GridItemSortButton>(Child(_soulItemSet.gameObject, "SortButton0", false));
			_soulItemSort._objectEventTrigger = _soulItemSet.gameObject;
			_soulItemSet._objectSortButtonList = new[] { Fill(_soulItemSort).gameObject };
			_soulItemSet._NewCharIconList = new[] { NewIcon(Child(_soulItemSet.gameObject, "NewCharIcon0", false)) };
			Fill(_soulItemSet);
			AddTabWindow(_dictionary, _charSet.gameObject, _soulItemSet.gameObject);
			CharacterCardWindows(_card, _viewerCard, _grow, _modalManager, _messageBox);
			GrowthWindows(_grow, _levelUp, _skillUp);
			EquipmentWindows(_upgrade, _smeltingContain, _optionSmelting, _modalManager);
			IllustrationWindows(_card, _charSet, _modalManager);
		}

		/// <summary>
		/// A pooled grid (the script with its UIWrapContent): its fields' plain objects stand beside it,
		/// so that the grid's children are only the rows it makes.
		/// </summary>
		static T Grid<T>(GameObject _parent, string _name, bool _active) where T : Component
		{
			GameObject _grid = Child(_parent, _name, _active);
			Add<UIWrapContent>(_grid);
			return Fill(Add<T>(_grid));
		}

		/// <summary>A script's serialized rows (plain classes of widgets): each widget an active child, each object an inactive one.</summary>
		static T[] Rows<T>(GameObject _parent, int _count) where T : new()
		{
			T[] _rows = new T[_count];
			for (int i = 0; i < _count; ++i)
			{
				_rows[i] = new T();
				foreach (System.Reflection.FieldInfo _field in typeof(T).GetFields())
				{
					if (_field.FieldType == typeof(GameObject))
					{
						_field.SetValue(_rows[i], Child(_parent, _field.Name + i, false));
					}
					else if (typeof(Component).IsAssignableFrom(_field.FieldType))
					{
						_field.SetValue(_rows[i], Child(_parent, _field.Name + i, true).AddComponent(_field.FieldType));
					}
				}
			}
			return _rows;
		}

		/// <summary>
		/// A rune or soul item window's previous and next character buttons (OnClickPrev, OnClickNext), which stand with its
		/// character change (shown for a character's window): each takes its state (SetButtonEnable), off at the list's ends.
		/// </summary>
		static void InvenSelectButtons(MonoBehaviour _window, GameObject _charChange, GameObject _prev, GameObject _next)
		{
			foreach ((GameObject _button, string _handler) in new[] { (_prev, "OnClickPrev"), (_next, "OnClickNext") })
			{
				_button.transform.SetParent(_charChange.transform, false);
				TapButton(_button, _window, _handler);
			}
		}

		/// <summary>
		/// An inventory's sell footer: ManagerInvenSellMode with its count, the sell total's gold icon and value and the sell
		/// button's word (labels its texts are set on, the icon its image), the icon and value laid out in a row.
		/// </summary>
		static void SellFooter(GameObject _sellUI)
		{
			ManagerInvenSellMode _sellMode = Add<ManagerInvenSellMode>(_sellUI);
			_sellMode._objectSellCount = Child(_sellUI, "SellCount", true);
			Labels(_sellMode._objectSellCount);
			Fill(_sellMode);
			Labels(_sellMode._objectValueLabel, _sellMode._objectSellButtonLabel);
			Sprites(_sellMode._objectValueSprite);
			ChildWidgetSort _valueSort = Add<ChildWidgetSort>(_sellMode._objectSort);
			_valueSort._sortObject = new[] { _sellMode._objectValueSprite, _sellMode._objectValueLabel };
			_valueSort._sortOffset = new float[2];
			Activate(_valueSort);
		}

		/// <summary>
		/// A legend goods' select window of the soul item shop (closed by its ModalWindow): a place for each of its three
		/// buttons, which it makes from their prefab; a button's buy goes through the window, whose buy hands the shop its effect.
		/// </summary>
		static GameObject LegendSoulItemSelect(GameObject _shop, string _name)
		{
			LegendSoulItemSelectWindow _window = Add<LegendSoulItemSelectWindow>(Child(_shop, _name, false));
			Add<ModalWindow>(_window.gameObject);
			_window._objectSoulItemShopWindow = _shop;
			_window._transformButtonPositions = new Transform[3];
			for (int i = 0; i < _window._transformButtonPositions.Length; i++)
			{
				_window._transformButtonPositions[i] = Child(_window.gameObject, "ButtonPosition" + i, true).transform;
			}
			return Fill(_window).gameObject;
		}

		/// <summary>
		/// The soul item shop's buy effect: its link back to the shop (buy again, the tab's currencies), the bought soul
		/// item's and its character's names, its animation's player, its buy-again button's check and price icon, and the
		/// result list of a buy of several (SoulItemBuyResultWindow, closed by its ModalWindow, ten rows whose names and
		/// character icon take their texts and images).
		/// </summary>
		static GameObject SoulItemBuyEffectObject(GameObject _shop)
		{
			SoulItemBuyEffect _effect = Add<SoulItemBuyEffect>(Child(_shop, "SoulItemBuyEffect", false));
			_effect._objectSoulItemShopWindow = _shop;
			_effect._labelName = new[] { Add<UILabel>(Child(_effect.gameObject, "Name", true)) };
			_effect._labelCharName = new[] { Add<UILabel>(Child(_effect.gameObject, "CharName", true)) };
			Fill(_effect);
			Fill(Add<AnimationCustomLoopPlay>(_effect._objectAnim))._animation = _effect._animation;
			Fill(Add<ScoutShopItemCheckIssue>(_effect._objectMoreBuyButton));
			Sprites(_effect._objectPriceIcon);
			SoulItemBuyResultWindow _result = Add<SoulItemBuyResultWindow>(Child(_effect.gameObject, "SoulItemBuyResultWindow", false));
			Add<ModalWindow>(_result.gameObject);
			_result._objectResultItemList = new List<GameObject>();
			for (int i = 0; i < 10; i++)
			{
				SoulItemBuyResultItem _row = Fill(Add<SoulItemBuyResultItem>(Child(_result.gameObject, "ResultItem" + i, true)));
				Labels(_row._objectItemName, _row._objectCharName);
				Sprites(_row._objectCharIcon);
				_result._objectResultItemList.Add(_row.gameObject);
			}
			_effect._objectAllReciveResult = _result.gameObject;
			return _effect.gameObject;
		}
	}
}
