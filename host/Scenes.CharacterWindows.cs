// The windows that the character card's and the growth screens' buttons open: the card's skill preview, stat preview,
// where-to-get, help and posts windows and its next/prev buttons; level up's and skill up's target select windows, the
// growth window's character card, evolution's cost bar and skill up's result window; the rune upgrade's and smelting's
// repeat settings and alarms, smelting's preview, option smelting's option info and the resource tooltip; the
// illustration window of the card and the dictionary.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		/// <summary>The card's windows, each a modal closed by its ModalWindow; the evolution contains' stat preview is the card's.</summary>
		static void CharacterCardWindows(CharCardModalWindow _card, ViewerCardWindow _viewerCard, GrowthWindow _grow, ManagerModals _modalManager, GameObject _messageBox)
		{
			// The skill preview (FindObjectManager finds it by name too): a row for each skill level, in the pooled list
			// under its scroll panel.
			SkillPreivewWindow _skillPreview = Add<SkillPreivewWindow>(Child(s_modals, "SkillPreviewWindow - modal", false));
			Add<ModalWindow>(_skillPreview.gameObject)._parent = _modalManager;
			GameObject _skillPanel = ScrollPanel(_skillPreview.gameObject, "Panel", UIScrollView.Movement.Vertical);
			GameObject _skillGrid = Child(_skillPanel, "SkillPreviewGrid", true);
			Add<UIWrapContent>(_skillGrid);
			SkillPreviewGrid _skillList = Add<SkillPreviewGrid>(_skillGrid);
			_skillList._objectPanel = _skillPanel;
			Fill(_skillList);
			_skillPreview._objectGrid = _skillGrid;
			_card._objectSkillPreviewWindow = Found(Fill(_skillPreview).gameObject);

			// The stat preview: its level and grade buttons take their state, its star its image.
			CharAbilltySimulatorWindow _simulator = Add<CharAbilltySimulatorWindow>(Child(s_modals, "CharAbilltySimulatorWindow", false));
			Add<ModalWindow>(_simulator.gameObject)._parent = _modalManager;
			Fill(_simulator);
			foreach (GameObject _button in new[] { _simulator._objectLevelAddButton, _simulator._objectLevelMinusButton, _simulator._objectGradeAddButton, _simulator._objectGradeMinusButton })
			{
				LabelButton(_button)._collider = Add<BoxCollider>(_button);
			}
			Sprites(_simulator._objectCurrentStar);
			_card._objectAbilltySimultorWindow = _simulator.gameObject;
			foreach (GrowthWindowType _type in new[] { GrowthWindowType.GWT_EVOLUTION, GrowthWindowType.GWT_AWAKEN })
			{
				_grow._objectContainList[(int)_type].GetComponent<CharEvolutionContain>()._objectAbilltySimultorWindow = _simulator.gameObject;
			}

			// Where to get the character: the pooled list of its places (GetCharPlaceGrid and its scroll), whose go button
			// moves to the place through the lobby's UIMoveController and closes the modals. In the lobby it has no result
			// window (the battle's holds one).
			CharacterViewerGetCharPlaceWindow _place = Add<CharacterViewerGetCharPlaceWindow>(Child(s_modals, "CharGetPlaceWindow", false));
			Add<ModalWindow>(_place.gameObject)._parent = _modalManager;
			_place._objectUiMoveController = s_uiMoveController.gameObject;
			_place._objectModal = s_modals;
			GameObject _placePanel = ScrollPanel(_place.gameObject, "Panel", UIScrollView.Movement.Vertical);
			GetCharPlaceGrid _placeGrid = Add<GetCharPlaceGrid>(Child(_placePanel, "PlaceGrid", true));
			Add<GridListScroll>(_placeGrid.gameObject);
			_placeGrid._objectGetCharPlaceWindow = _place.gameObject;
			_placeGrid._objectPanel = _placePanel;
			_placeGrid._objectNullLabel = Child(_place.gameObject, "NullLabel", false);
			_place._objectPlaceList = _placeGrid.gameObject;
			Fill(_place)._objectResultWindow = null;
			_card._objectCharGetPlaceWindow = _place.gameObject;
			_viewerCard._objectCharGetPlaceWindow = _place.gameObject;

			// The ability help: its stat page and its skill page (CharAbilltyHelpWindowType's order).
			CharAbilltyHelpWindow _help = Add<CharAbilltyHelpWindow>(Child(s_modals, "CharAbilltyHelpWindow", false));
			Add<ModalWindow>(_help.gameObject)._parent = _modalManager;
			_help._objectHelpWindow = new[] { Child(_help.gameObject, "StatHelp", false), Child(_help.gameObject, "SkillHelp", false) };
			_card._objectAbilltyHelpWindow = _help.gameObject;

			ReviewWindowObject(s_modals, _messageBox).GetComponent<ModalWindow>()._parent = _modalManager;

			// The next and previous character buttons, under their parent: each takes its state, and a disabled one no tap.
			foreach ((GameObject _button, string _handler) in new[] { (_card._objectInvenSelectPrev, "OnClickPrev"), (_card._objectInvenSelectNext, "OnClickNext") })
			{
				_button.transform.SetParent(_card._objectInvenSelectButtonParent.transform, false);
				TapLabelButton(_button, _card, _handler);
			}
		}

		/// <summary>
		/// The posts (found by name): the board's title, icon and info, its two tabs (all posts, the player's own), the
		/// input, and the pooled list of posts (ReviewGrideInventory and its scroll) under its scroll panel: the lobby's (the
		/// card's, under its modal manager) and the battle's (the ready screen's and the result's post buttons).
		/// </summary>
		static GameObject ReviewWindowObject(GameObject _parent, GameObject _messageBox)
		{
			ReviewWindow _review = Add<ReviewWindow>(Child(_parent, "ReviewWindow", false));
			Add<ModalWindow>(_review.gameObject);
			_review._objectMsgBox = _messageBox;
			GameObject _reviewPanel = ScrollPanel(_review.gameObject, "Panel", UIScrollView.Movement.Vertical);
			ReviewGrideInventory _posts = Add<ReviewGrideInventory>(Child(_reviewPanel, "ReviewGrid", true));
			Add<GridListScroll>(_posts.gameObject);
			_posts._objectPanel = _reviewPanel;
			_posts._scriptScrollView = _reviewPanel.GetComponent<UIScrollView>();
			_posts._objectReviewPostsWindow = _review.gameObject;
			_review._objectGird = _posts.gameObject;
			_review._objectTabTypeButton = new GameObject[2];
			for (int i = 0; i < _review._objectTabTypeButton.Length; ++i)
			{
				_review._objectTabTypeButton[i] = AddChild<ReviewTabButton>(_review.gameObject, "TabButton" + i, true).gameObject;
			}
			_review._objectSort = AddChild<ChildLabelSort>(_review.gameObject, "TitleSort", true).gameObject;
			Fill(_review);
			Sprites(_review._objectIcon);
			Labels(_review._objectReviewInfo);
			_review._objectReviewInfo.SetActive(false);
			return Found(_review.gameObject);
		}

		/// <summary>The growth window's select windows, its character card, the evolution and awakening's cost bars, skill up's result.</summary>
		static void GrowthWindows(GrowthWindow _grow, LevelUpContain _levelUp, SkillLevelUpContain _skillUp)
		{
			// Level up's and skill up's target select windows: each the pooled list of the characters to pick (rows of
			// four), its sort button (its labels sorted) and arrow, and its selection count.
			GameObject _levelUpSelect = SelectWindow<CharLevelupTargetSelectWindow, CharLevelupSelectItemList>(_grow.gameObject, "CharLevelupTargetSelectWindow");
			_levelUpSelect.GetComponent<CharLevelupTargetSelectWindow>()._objectSelectItemList.GetComponent<CharLevelupSelectItemList>()._objectLevelUpContain = _levelUp.gameObject;
			_levelUp._objectLevelupCharSelectWindow = _levelUpSelect;
			GameObject _skillUpSelect = SelectWindow<CharSkillupTargetSelectWindow, CharSkillupSelectItemList>(_grow.gameObject, "CharSkillupTargetSelectWindow");
			_skillUpSelect.GetComponent<CharSkillupTargetSelectWindow>()._objectSelectItemList.GetComponent<CharSkillupSelectItemList>()._objectSkillUpContain = _skillUp.gameObject;
			_skillUp._objectSkillupCharSelectWindow = _skillUpSelect;

			// The target's card (ShowCharViewer): the lobby's hero card, as the battle pause's.
			_grow._objectCharSimpleWindow = s_findList.Find(_object => _object.name == "CharCardSimpleWindow");

			// Evolution's and awakening's cost bar: the gold and title labels (sorted), and four material icons with their
			// places for one to four materials.
			foreach (GrowthWindowType _type in new[] { GrowthWindowType.GWT_EVOLUTION, GrowthWindowType.GWT_AWAKEN })
			{
				CharEvolutionContain _evolution = _grow._objectContainList[(int)_type].GetComponent<CharEvolutionContain>();
				GrowCurrencyBar(_evolution._objectCurrency);
			}

			// Skill up's result (found by name): a result row (GrowEffectSkillUpCharItem) under each of its four parents.
			CharSkillupResultWindow _result = Add<CharSkillupResultWindow>(Child(s_modals, "CharSkillupResultWindow - Modal", false));
			_result._transformPrant = new Transform[4];
			for (int i = 0; i < _result._transformPrant.Length; ++i)
			{
				_result._transformPrant[i] = Child(_result.gameObject, "Parent" + i, true).transform;
			}
			Found(_result.gameObject);
			Fill(Add<ModalWindow>(_result.gameObject));
		}

		/// <summary>
		/// A growth cost bar (CharacterGrowCurrencyBar) on _object: the gold and title labels (sorted), and four material icons with
		/// their places for one to four materials; its action button's tap sends its trigger its event function.
		/// </summary>
		static CharacterGrowCurrencyBar GrowCurrencyBar(GameObject _object)
		{
			CharacterGrowCurrencyBar _bar = Add<CharacterGrowCurrencyBar>(_object);
			_bar._objectResourceIcon = new GameObject[4];
			_bar._transformResourceIcon = new Transform[4];
			for (int i = 0; i < 4; ++i)
			{
				GrowthResourceIcon _icon = Add<GrowthResourceIcon>(Child(_bar.gameObject, "ResourceIcon" + i, false));
				_icon._objectGrowCurrency = _bar.gameObject;
				_bar._objectResourceIcon[i] = Fill(_icon).gameObject;
				_bar._transformResourceIcon[i] = _icon.transform;
			}
			_bar._resourcePosition1Piece = new Vector3[4];
			_bar._resourcePosition2Piece = new Vector3[4];
			_bar._resourcePosition3Piece = new Vector3[4];
			_bar._resourcePosition4Piece = new Vector3[4];
			Fill(Add<ChildLabelSort>(_bar.gameObject));
			// A material's press shows its tooltip (its name and help), its release hides it.
			Fill(Add<CharacterGrowToolTip>(_bar.gameObject));
			return Fill(_bar);
		}

		/// <summary>A growth target select window (W) over its pooled list (L) of rows of four, under _parent.</summary>
		static GameObject SelectWindow<W, L>(GameObject _parent, string _name) where W : Component where L : Component
		{
			GameObject _window = Child(_parent, _name, false);
			W _script = Add<W>(_window);
			L _list = Grid<L>(_window, "SelectItemList", true);
			Labels(_list.GetType().GetField("_objectSelectCount").GetValue(_list) as GameObject);
			_script.GetType().GetField("_objectSelectItemList").SetValue(_script, _list.gameObject);
			_script.GetType().GetField("_objectSortButton").SetValue(_script, AddChild<ChildLabelSort>(_window, "SortButton", true).gameObject);
			Fill(_script);
			Sprites(_script.GetType().GetField("_objectSortButtonImage").GetValue(_script) as GameObject);
			return _window;
		}

		/// <summary>A rune window's action button (EquipUpgradeActionButton): its gold and the player's (UpdateGoldState), its labels sorted.</summary>
		static GameObject ActionButton(GameObject _button)
		{
			Fill(Add<EquipUpgradeActionButton>(_button));
			Fill(Add<ChildLabelSort>(_button));
			return _button;
		}

		/// <summary>The rune upgrade's and smelting's windows that their buttons open.</summary>
		static void EquipmentWindows(EquipUpgradeContain _upgrade, EquipmentSmeltingContain _smelting, EquipmentOptionSmeltingContain _optionSmelting, ManagerModals _modalManager)
		{
			// Upgrade: its potion toggle (its name, icon, count and info labels), its upgrade button's gold, its repeat setting (count
			// buttons, the three target grades' buttons, its upgrade button's gold) and the alarm that counts its repeats.
			EquipUpgradePromoteValue _promote = Fill(Add<EquipUpgradePromoteValue>(_upgrade._objectTogglePromote));
			Activate(_promote);
			Sprites(_promote._objectPromoteIcon);
			ActionButton(_upgrade._objectSortActionButton).SetActive(true);
			// Its result's retry button (shown while the rune has a next grade) shows the gold the next upgrade takes, as the smeltings'.
			ActionButton(_upgrade._objectResultEff.GetComponent<EquipUpgradeResultEffect>()._objectRetryButton);
			EquipUpgradeRepeatSettingWindow _upgradeRepeat = Add<EquipUpgradeRepeatSettingWindow>(Child(s_modals, "EquipUpgradeRepeatSettingWindow", false));
			_upgradeRepeat._objectEquipUpgradeWindow = _upgrade.gameObject;
			Fill(_upgradeRepeat);
			RepeatCountButtons(_upgradeRepeat._objectMinusButton, _upgradeRepeat._objectPlusButton);
			// Each target grade's button, tapped, by state (ButtonEnableStateType: its colours by state, its lock or check mark
			// shown, its collider off while locked).
			foreach ((GameObject _option, string _handler) in new[] { (_upgradeRepeat._objectOption1, "OnClickOption1"),
				(_upgradeRepeat._objectOption2, "OnClickOption2"), (_upgradeRepeat._objectOption3, "OnClickOption3") })
			{
				ButtonEnableByType _byType = Add<ButtonEnableByType>(Tap(_option, _upgradeRepeat, _handler));
				_byType._collider = _option.GetComponent<BoxCollider>();
				_byType._objectIcons = new[] { Child(_option, "LockMark", false), Child(_option, "CheckMark", false), null };
				Fill(_byType);
			}
			Fill(Add<EquipUpgradeActionButton>(_upgradeRepeat._objectUpgradeActionButton));
			_upgradeRepeat._objectUpgradeActionButton.SetActive(true);
			_upgrade._objectEquipUpgradeRepeatSettingWindow = _upgradeRepeat.gameObject;
			Fill(Add<EquipUpgradeRepeatAlarm>(_upgrade._objectEquipUpgradeRepeatAlarm))._objectUpgradeWindow = _upgrade.gameObject;

			// Smelting: its preview (the option values of each option grade, 0-6, at a chosen upgrade level), its repeat
			// setting and alarm.
			EquipmentSmeltingPreviewWindow _preview = Add<EquipmentSmeltingPreviewWindow>(Child(s_modals, "EquipmentSmeltingPreviewWindow", false));
			Add<ModalWindow>(_preview.gameObject)._parent = _modalManager;
			for (int i = 0; i < _preview._objectGradeItemList.Length; ++i)
			{
				EquipSmeltingReviewOptionGradeItem _grade = Add<EquipSmeltingReviewOptionGradeItem>(Child(_preview.gameObject, "GradeItem" + i, true));
				Fill(_grade);
				Activate(RuneOptionIcon(_grade._objectGradIcon));
				Sprites(_grade._objectOptionIcon1, _grade._objectOptionIcon2);
				Labels(_grade._objectOptionTextName1, _grade._objectOptionTextName2, _grade._objectOptionTextValue1, _grade._objectOptionTextValue2);
				_preview._objectGradeItemList[i] = _grade.gameObject;
			}
			Fill(_preview);
			RepeatCountButtons(_preview._objectMinusButton, _preview._objectPlusButton);
			_smelting._objectEquipmentSmeltingPreviewWindow = _preview.gameObject;
			EquipSmeltingRepeatSettingWindow _smeltingRepeat = Add<EquipSmeltingRepeatSettingWindow>(Child(s_modals, "EquipSmeltingRepeatSettingWindow", false));
			_smeltingRepeat._objectEquipSmeltingWindow = _smelting.gameObject;
			Fill(_smeltingRepeat);
			RepeatCountButtons(_smeltingRepeat._objectMinusButton, _smeltingRepeat._objectPlusButton);
			Fill(Add<EquipUpgradeActionButton>(_smeltingRepeat._objectSortActionButton));
			// Both smeltings' buttons and their results' retry buttons show the gold they take and the player's.
			ActionButton(_smelting._objectSortActionButton);
			ActionButton(_optionSmelting._objectSortActionButton);
			ActionButton(_smelting._objectResultEff.GetComponent<EquipmentSmeltingResultEffect>()._objectRetryButton);
			ActionButton(_optionSmelting._objectResultEff.GetComponent<EquipmentOptionSmeltingResultEffect>()._objectRetryButton);
			_smelting._objectEquipSmeltingRepeatSettingWindow = _smeltingRepeat.gameObject;
			Fill(Add<EquipSmeltingRepeatAlarm>(_smelting._objectEquipSmeltingRepeatAlarm))._objectUpgradeWindow = _smelting.gameObject;

			// Option smelting's option info: a row (icon, name, value) for each rune of the option group.
			EquipSubOptionInfoWindow _optionInfo = Fill(Add<EquipSubOptionInfoWindow>(Child(s_modals, "EquipSubOptionInfoWindow", false)));
			Add<ModalWindow>(_optionInfo.gameObject)._parent = _modalManager;
			for (int i = 0; i < 3; ++i)
			{
				GameObject _row = Child(_optionInfo.gameObject, "Row" + i, true);
				GameObject _icon = Child(_row, "Icon", true);
				Sprites(_icon);
				_optionInfo._objectIconList.Add(_icon);
				_optionInfo._labelName.Add(AddChild<UILabel>(_row, "Name", true));
				_optionInfo._labelValue.Add(AddChild<UILabel>(_row, "Value", true));
			}
			_optionSmelting._objectEquipmentOptionSmeltingPreviewWindow = _optionInfo.gameObject;

			// The resource tooltip (found by name), which both smeltings' material taps open.
			Found(AddChild<ResourceTooltip>(s_modals, "ResourceTooltip", false).gameObject);
		}

		/// <summary>A count's minus and plus buttons: each takes its state, a disabled one no tap.</summary>
		static void RepeatCountButtons(params GameObject[] _buttons)
		{
			foreach (GameObject _button in _buttons)
			{
				LabelButton(_button)._collider = Add<BoxCollider>(_button);
			}
		}

		/// <summary>
		/// The illustration (the card's and the character book's): the character's name and illustration (its NPC), the voice
		/// button, and its story tab (IllustrationMainStoryContain, selected by SelectTabIndex 0) with the character's text, and
		/// its sub-story tab.
		/// </summary>
		static void IllustrationWindows(CharCardModalWindow _card, CharSetContain _charSet, ManagerModals _modalManager)
		{
			IllustrationWindow _illustration = Add<IllustrationWindow>(Child(s_modals, "IllustrationWindow", false));
			Add<ModalWindow>(_illustration.gameObject)._parent = _modalManager;
			_illustration._objectScrollPanel = ScrollPanel(_illustration.gameObject, "Panel", UIScrollView.Movement.Vertical);
			Fill(_illustration);
			Labels(_illustration._objectCharName, _illustration._objectActorName);
			Fill(Add<IllustrationNpcController>(_illustration._objectNpcPrefab));
			_illustration._objectNpcPrefab.SetActive(true);
			Fill(Add<ChildLabelSort>(_illustration._objectSort));
			_illustration._objectSort.SetActive(true);
			// Its voice button plays the illustration's voice (SetVoiceFile) on a tap.
			LobbyVoicePlayer _voice = Fill(Add<LobbyVoicePlayer>(_illustration._objectPlayVoice));
			Tap(_voice.gameObject, _voice, "OnclickVoicePlay");
			IllustrationMainStoryContain _story = Add<IllustrationMainStoryContain>(_illustration._objectMainStoryContain);
			_story._objectPanel = ScrollPanel(_story.gameObject, "Panel", UIScrollView.Movement.Vertical);
			Labels(Fill(_story)._objectCharText);
			_story._objectCharText.SetActive(false);
			Add<GrowTabWindowSelecter>(_illustration.gameObject)._objectTabWindow = _illustration.gameObject;
			AddTabWindow(_illustration.gameObject, _story.gameObject, IllustrationSubStories(_illustration, _card));
			_card._objectIllustrationWindow = _illustration.gameObject;
			// The card's illustration button opens it; it takes its state: greyed, and no tap, for a character with no illustration.
			TapLabelButton(_card._objectIllustrationButton, _card, "OnClickIllustration");
			_charSet._objectIllustrationWindow = _illustration.gameObject;
		}

		/// <summary>
		/// The illustration's sub-story tab (IllustrationSubStoryContain): the character's sub-story list (rows of
		/// IllustrationSubStoryGridItem, whose show button opens the story in the lobby's large talk window and whose heroes'
		/// icons open the card) in its scroll panel, or its empty message.
		/// </summary>
		static GameObject IllustrationSubStories(IllustrationWindow _illustration, CharCardModalWindow _card)
		{
			IllustrationSubStoryContain _contain = Add<IllustrationSubStoryContain>(Child(_illustration.gameObject, "SubStoryContain", true));
			IllustrationSubStoryItemList _stories = PanelList<IllustrationSubStoryItemList>(_contain.gameObject, "SubStoryItemList", null, null, false);
			_stories._objectLargeTalkWindow = s_findList.Find(_object => _object.name == "LargeTalkWindow - Modal");
			_stories._objectCardWindow = _card.gameObject;
			_stories._objectIssueIcon = _illustration._objectSubStoryIssueIcon;
			_contain._objectItemList = _stories.gameObject;
			return Fill(_contain).gameObject;
		}
	}
}
