// The prefabs the character, soul item and equipment windows load: the viewers (with their small
// menus; the shop and the prologue show goods in the same ones), the focus effect, and the pooled
// grid rows and target items of the inventories.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterCharacters()
		{
			// Type names by character type (1-4) and name colours by star (1-7), each read as value - 1.
			CharDetailViewer _detail = Kit.Fill(Resource("Prefabs/ViewerGUI/CharacterDetailViewer").AddComponent<CharDetailViewer>());
			_detail._stringTypeName = Kit.TypeNames;
			_detail._colorNormalCharName = Kit.NameColors(Kit.NameNormal);
			_detail._colorAwakeCharName = Kit.NameColors(Kit.NameAwake);
			_detail._colorAwakenCompletCharName = Kit.NameColors(Kit.NameAwakenComplete);
			// Its picture takes the character's card image, its type background the type's.
			Kit.Sprites(_detail._objectCharacter, _detail._objectCharTypeBack);
			// Its illustration shows the character's NPC (ShowNpc).
			Kit.NpcViewer(_detail._objectCharIllustviewer);
			// Its illustration and battle image buttons switch its view; each takes no tap while its own view shows
			// (SetColliderEnable), the illustration's none for a character without one (SetButtonEnable).
			Kit.TapButton(_detail._objectIllustViewButton, _detail, "OnCharIllustration");
			Kit.TapButton(_detail._objectBattleImageViewButton, _detail, "OnBattleImage");
			// The viewer's view is the CharDisplay that names the character, as the battle pause card's.
			Kit.ViewerDisplay(Kit.Fill(Resource("Prefabs/ViewerGUI/CharacterViewer").AddComponent<CharacterViewer>()));

			GameObject _soulItemViewer = Resource("Prefabs/ViewerGUI/SoulItemViewer");
			SoulItemViewer _soulViewer = Kit.Fill(_soulItemViewer.AddComponent<SoulItemViewer>());
			// Its character's icon takes its image.
			Kit.Sprites(_soulViewer._objectCharIcon);
			// Its info (level, name, character, exp), stats and slot type.
			Kit.SoulItemInfo(_soulViewer._objectSoulItemInfo).gameObject.SetActive(true);
			Kit.SoulItemStat(_soulViewer._objectStat);
			Kit.Fill(_soulViewer._objectTypeInfo.AddComponent<SoulItemTypeInfo>());
			_soulViewer._objectTypeInfo.SetActive(true);
			SoulItemViewerSmallMenu _soulMenu = Part<SoulItemViewerSmallMenu>(_soulItemViewer, "SoulItemSmallMenu");
			// The menus find their message box in the scene when it is unset.
			_soulMenu._objectChangeStatMessageBox = null;
			_soulViewer._objectSoulItemSmallMenu = _soulMenu.gameObject;
			// Its lock button's image, switched between the locked and the unlocked sprite.
			Kit.Sprites(_soulMenu._objectLockButton);
			_soulMenu._stringLock = "icon_lock";
			_soulMenu._stringUnLock = "icon_unlock";
			_soulViewer._objectSoulItemSmallMenu.SetActive(false);

			GameObject _equipViewer = Resource("Prefabs/ViewerGUI/EquipmentViewer");
			EquipmentViewer _viewer = Kit.Fill(_equipViewer.AddComponent<EquipmentViewer>());
			_viewer._stringWindowLine = new[] { string.Empty };
			Kit.RuneStat(_viewer._objectStat);
			// Its rune's image with its background by grade (1-7, read as grade - 1), as the rune icon's; its level "+n".
			Kit.Sprites(_viewer._objectIcon);
			EquipBackground _viewerBackground = Kit.Fill(_viewer._objectIcon.AddComponent<EquipBackground>());
			Kit.Sprites(_viewerBackground._objectBackground);
			_viewerBackground._spritePathGrade = System.Array.ConvertAll(new string[7], _path => "GUI1*rune_bg");
			Kit.Labels(_viewer._objectLevel);
			CharEquipmentSmallMenu _equipMenu = Part<CharEquipmentSmallMenu>(_equipViewer, "EquipmentSmallMenu");
			_equipMenu._objectEquipmentChangeStatMessageBox = null;
			_viewer._objectEquipmentSmallMenu = _equipMenu.gameObject;
			_viewer._objectEquipmentSmallMenu.SetActive(false);

			Resource("Prefabs/Effect/EquipFocus_eff");
			// The soul item shop's salesman (its table names none).
			Bundle("npc_none");
			GameObject _levelupTarget = Resource("Prefabs/CharUpgrade/CharLevelupTargetGridItem");
			Kit.Fill(_levelupTarget.AddComponent<CharLevelupTargetGridItem>())._objectStuffIconArray = Icons(_levelupTarget, 10);
			// The exp left to the top level and the exp the materials give, as labels.
			Kit.Labels(_levelupTarget.GetComponent<CharLevelupTargetGridItem>()._objectRemainExp, _levelupTarget.GetComponent<CharLevelupTargetGridItem>()._objectGainExp);
			// Its gauge: the level the materials reach, its exp rate and bar, and the stats after (attack or support, max HP) with
			// their gains, each row's labels sorted.
			LevelUpGauge _levelupGauge = Kit.Fill(_levelupTarget.GetComponent<CharLevelupTargetGridItem>()._objectLevelUpGauge.AddComponent<LevelUpGauge>());
			_levelupGauge.gameObject.SetActive(true);
			Kit.Labels(_levelupGauge._objectLevel, _levelupGauge._objectExpRate);
			_levelupGauge._objectCharacterGrowStatInfo.SetActive(true);
			CharacterGrowStatInfo _growStat = Kit.Fill(_levelupGauge._objectCharacterGrowStatInfo.AddComponent<CharacterGrowStatInfo>());
			Kit.Labels(_growStat._objectAfterValue1, _growStat._objectAfterValue2, _growStat._objectIncreaseValue1, _growStat._objectIncreaseValue2);
			Kit.Sprites(_growStat._objectStatIcon1, _growStat._objectStatIcon2);
			Kit.Fill(_growStat._objectSort1.AddComponent<ChildLabelSort>())._sortObject = new[] { _growStat._objectAfterValue1.GetComponent<UILabel>(), _growStat._objectIncreaseValue1.GetComponent<UILabel>() };
			Kit.Fill(_growStat._objectSort2.AddComponent<ChildLabelSort>())._sortObject = new[] { _growStat._objectAfterValue2.GetComponent<UILabel>(), _growStat._objectIncreaseValue2.GetComponent<UILabel>() };
			// Its tap, as the character icons': the card's soul item slots take it. Its image, slot background and max-level
			// overlay take their images.
			GameObject _soulItemIcon = Resource("Prefabs/Icon/SoulItemIcon");
			_soulItemIcon.AddComponent<IconSelectTrigger>();
			SoulItemIcon _soulItemIconScript = Kit.Fill(_soulItemIcon.AddComponent<SoulItemIcon>());
			Kit.Sprites(_soulItemIconScript._objectIcon, _soulItemIconScript._objectTypeBackground, _soulItemIconScript._objectTypeActive);
			// Its marks as a material: disabled (SetDisable) and not usable (SetUsable).
			Kit.Fill(_soulItemIcon.AddComponent<IconSetResource>());
			// The soul item shop's legend select button: its character and currency icons take their images, its price its text,
			// and its buy button lays out its labels (Sort).
			LegendSoulItemSelectButton _legendButton = Kit.Fill(Resource("Prefabs/SoulItemWindow/LegendStarSoulItemSelectButton").AddComponent<LegendSoulItemSelectButton>());
			Kit.Sprites(_legendButton._objectCharIcon, _legendButton._objectCurrenyIcon);
			Kit.Labels(_legendButton._objectBuyCount);
			Kit.Fill(_legendButton._objectBuyButton.AddComponent<ChildLabelSort>());
			// The dictionary's character reward row: its button as the book's story button (greyed, and no tap, once claimed; its
			// tap claims the reward), its button's word and its condition take their texts.
			DictionaryCharRewardGridItem _rewardRow = Kit.Fill(Resource("Prefabs/DictionaryGUI/DictionaryCharRewardGridItem").AddComponent<DictionaryCharRewardGridItem>());
			Kit.TapLabelButton(_rewardRow._objectRewardButton, _rewardRow, "OnClickGetReward");
			Kit.Labels(_rewardRow._objectRewardButtonText, _rewardRow._objectSuccessConditionText);
			// The rune icon: its tap sends its row's OnSelectTrigger with its unique index (a viewer's rune slot opens the rune's
			// card or tooltip); its images take the rune's, its level its text, its background the grade's (by grade 1-7).
			GameObject _equipIconPrefab = Resource("Prefabs/Icon/EquipIcon");
			_equipIconPrefab.AddComponent<IconSelectTrigger>();
			EquipIcon _equipIcon = Kit.Fill(_equipIconPrefab.AddComponent<EquipIcon>());
			Kit.Sprites(_equipIcon._objectIcon1, _equipIcon._objectIcon2);
			Kit.Labels(_equipIcon._objectLevel);
			GradeBackground(_equipIcon._objectBackground);
			// Its marks as a material, as the soul item icon's.
			Kit.Fill(_equipIconPrefab.AddComponent<IconSetResource>());
			// Level up's effect: a result icon (GrowEffectLevelupCharItem) under each of its parents, one for each of the target list's four rows;
			// its level, stat title, stat values, percents and gains take their texts.
			GameObject _levelupEffectPrefab = Resource("Prefabs/Effect/GrowEffectLevelup");
			GrowEffectLevelup _levelupEffect = Kit.Fill(_levelupEffectPrefab.AddComponent<GrowEffectLevelup>());
			_levelupEffect._transformCharIconArray = System.Array.ConvertAll(Icons(_levelupEffectPrefab, 4), _icon => _icon.transform);
			Kit.Labels(_levelupEffect._objectLevel, _levelupEffect._objectTitleMainState, _levelupEffect._objectMainStateValue, _levelupEffect._objectMainSupportPer,
				_levelupEffect._objectHealthValue, _levelupEffect._objectAddMainStat, _levelupEffect._objectAddMainSupportPer, _levelupEffect._objectAddHealthStat);
			// Its character's card image.
			Kit.Sprites(_levelupEffect._objectChar);
			// Its result icon's level, exp rate and success line take their texts.
			GrowEffectLevelupCharItem _levelupItem = Kit.Fill(Resource("Prefabs/CharUpgrade/GrowEffectLevelupCharItem").AddComponent<GrowEffectLevelupCharItem>());
			Kit.Labels(_levelupItem._objectLevel, _levelupItem._objectExpRate, _levelupItem._objectCharLevelupSuccessType);
			GameObject _skillUpTarget = Resource("Prefabs/CharUpgrade/CharSkillupTargetGridItem");
			Kit.Fill(_skillUpTarget.AddComponent<CharSkillUpTargetGridItem>())._objectStuffIconArray = Icons(_skillUpTarget, 10);
			GameObject _synthesisTarget = Resource("Prefabs/CharUpgrade/CharSynthesisTargetGridItem");
			CharShythesisTargetGridItem _synthesisItem = Kit.Fill(_synthesisTarget.AddComponent<CharShythesisTargetGridItem>());
			_synthesisItem._objectStuffIconArray = Icons(_synthesisTarget, 2);
			// The box the two materials make: its image and name.
			Kit.Sprites(_synthesisItem._objectRandomBoxIcon);
			Kit.Labels(_synthesisItem._objectRandomBoxName);
			// Skill up's effect: the skill range icon and four buff icons, each under its parent.
			GameObject _skillUpEffectPrefab = Resource("Prefabs/Effect/GrowEffectSkillup");
			Kit.Fill(_skillUpEffectPrefab.AddComponent<GrowEffectSkillup>())._iconParent = System.Array.ConvertAll(Icons(_skillUpEffectPrefab, 5), _icon => _icon.transform);
			Kit.Fill(Resource("Prefabs/Effect/GrowEffectWakeup").AddComponent<GrowEffectWakeup>());
			// Combination's effect: the new character's card, then its close button.
			Kit.Fill(Resource("Prefabs/Effect/GrowEffectCombination").AddComponent<CombinationEffect>());
			GameObject _transmissionEffectPrefab = Resource("Prefabs/Effect/GrowEffectSkillTransmission");
			Kit.Fill(_transmissionEffectPrefab.AddComponent<GrowEffectSkillTransmission>())._iconParent = System.Array.ConvertAll(Icons(_transmissionEffectPrefab, 5), _icon => _icon.transform);
			// Grade up's target row: the current and the next grade (icons 0, 1) and ten material slots.
			GameObject _growthupTarget = Resource("Prefabs/CharEquipmentWindow/EquipGrowthupTargetGridItem");
			EquipGrowthupTargetGridItem _growthupItem = Kit.Fill(_growthupTarget.AddComponent<EquipGrowthupTargetGridItem>());
			_growthupItem._objectGradeIcon = System.Array.ConvertAll(Icons(_growthupTarget, 2), _icon => Kit.RuneGradeIcon(_icon).gameObject);
			_growthupItem._transformTargetEquipIcon = new[] { Icons(_growthupTarget, 1)[0].transform, Icons(_growthupTarget, 1)[0].transform };
			_growthupItem._objectStuffIconArray = Icons(_growthupTarget, 10);
			// Rune backgrounds by grade (1-7, read as grade - 1).
			EquipmentGrowEffectGrowthup _growthupEffect = Kit.Fill(Resource("Prefabs/Effect/EquipmentGrowEffectGrowthup").AddComponent<EquipmentGrowEffectGrowthup>());
			_growthupEffect._spritePathGrade = new string[7];
			// Its rune's grade and main values (two main option rows, the sub line), before and after.
			Kit.RuneGradeIcon(_growthupEffect._objectGradeIcon);
			EquipMainValue _mainValue = Kit.FillArrays(_growthupEffect._objectMainValue.AddComponent<EquipMainValue>());
			Kit.Sprites(_mainValue._objectMainIcon);
			Kit.Labels(_mainValue._objectSub);
			// Rune upgrade's effect (a success's or a failure's, by its animation): the icon, option, value and gain slots of
			// the two main options, a row and an animation for each of the three random option slots.
			GameObject _upgradeEffectPrefab = Resource("Prefabs/Effect/EquipmenUpgrade_eff");
			EquipmentUpgradeEffect _upgradeEffect = _upgradeEffectPrefab.AddComponent<EquipmentUpgradeEffect>();
			_upgradeEffect._spriteRuneIcon = Slots<UISprite>(_upgradeEffectPrefab, 2);
			_upgradeEffect._objectMainOption = Icons(_upgradeEffectPrefab, 2);
			_upgradeEffect._objectMainOptionValue = Icons(_upgradeEffectPrefab, 2);
			_upgradeEffect._objectAddMainOptionValue = Icons(_upgradeEffectPrefab, 2);
			_upgradeEffect._spriteMainOptionIcon = Slots<UISprite>(_upgradeEffectPrefab, 2);
			_upgradeEffect._labelMainOption = Slots<UILabel>(_upgradeEffectPrefab, 2);
			_upgradeEffect._labelMainOptionValue = Slots<UILabel>(_upgradeEffectPrefab, 2);
			_upgradeEffect._labelAddMainOptionValue = Slots<UILabel>(_upgradeEffectPrefab, 2);
			_upgradeEffect._objectRanOptionList = Icons(_upgradeEffectPrefab, 3);
			_upgradeEffect._objectAnimationList = Icons(_upgradeEffectPrefab, 3);
			System.Array.ForEach(_upgradeEffect._objectRanOptionList, _option => Kit.RuneOptionIcon(_option));
			Kit.Fill(_upgradeEffect);
			Kit.RuneGradeIcon(_upgradeEffect._objectRuneGradeMainIcon);
			// Smelting's effect: two rows, an animation and a grade icon for each of the three random option slots; the grade
			// icons' atlas and sprite by option grade (3-6, and 10 a closed slot).
			GameObject _smeltingEffectPrefab = Resource("Prefabs/Effect/EquipmentSmelting_eff");
			EquipmentSmeltingEffect _smeltingEffect = _smeltingEffectPrefab.AddComponent<EquipmentSmeltingEffect>();
			_smeltingEffect._objectRanOptionList = Icons(_smeltingEffectPrefab, 3);
			_smeltingEffect._objectRanOptionList2 = Icons(_smeltingEffectPrefab, 3);
			_smeltingEffect._objectAnimationList = Icons(_smeltingEffectPrefab, 3);
			_smeltingEffect._effectOptionGradeList = Slots<UISprite>(_smeltingEffectPrefab, 3);
			_smeltingEffect._spritePathGradeAtlas = System.Array.ConvertAll(new string[11], _path => string.Empty);
			_smeltingEffect._spritePathGradeName = System.Array.ConvertAll(new string[11], _path => string.Empty);
			System.Array.ForEach(_smeltingEffect._objectRanOptionList, _option => Kit.RuneOptionIcon(_option));
			System.Array.ForEach(_smeltingEffect._objectRanOptionList2, _option => Kit.RuneOptionIcon(_option));
			Kit.Fill(_smeltingEffect);
			Kit.RuneGradeIcon(_smeltingEffect._objectRuneGradeMainIcon);
			// Option smelting's effect: its rune's grade and the smelted sub option's line.
			GameObject _optionSmeltingEffectPrefab = Resource("Prefabs/Effect/EquipmentOptionSmelting_eff");
			EquipmentOptionSmeltingEffect _optionSmeltingEffect = Kit.Fill(_optionSmeltingEffectPrefab.AddComponent<EquipmentOptionSmeltingEffect>());
			Kit.RuneGradeIcon(_optionSmeltingEffect._objectRuneGradeMainIcon);
			Kit.Labels(_optionSmeltingEffect._objectResult);
			// The three effects' backgrounds by grade (1-7, read as grade - 1).
			foreach (GameObject _effectPrefab in new[] { _upgradeEffectPrefab, _smeltingEffectPrefab, _optionSmeltingEffectPrefab })
			{
				Kit.Fill(_effectPrefab.AddComponent<EquipBackground>())._spritePathGrade = new string[7];
			}
			// The two smelting effects' main option lines (SmeltingEffectResultMainValue): two rows' icon, name, value and gain
			// ("(▲n)"), and the sub option's line.
			foreach (GameObject _mainOption in new[] { _smeltingEffect._objectMainOption, _optionSmeltingEffect._objectMainOption })
			{
				SmeltingEffectResultMainValue _resultMain = Kit.FillArrays(_mainOption.AddComponent<SmeltingEffectResultMainValue>());
				Kit.Sprites(_resultMain._objectMainIcon);
				Kit.Labels(_resultMain._objectSub);
			}
			// Soul item level up's target row: ten material slots; its effect.
			GameObject _soulItemTarget = Resource("Prefabs/SoulItemWindow/SoulItemLevelupTargetGridItem");
			Kit.Fill(_soulItemTarget.AddComponent<SoulItemLevelupTargetGridItem>())._objectStuffIconArray = Icons(_soulItemTarget, 10);
			// Its gauge: the level the materials reach and the exp into it, with its bar; the exp left to the top level and the
			// exp the materials give, as labels.
			SoulItemLevelupTargetGridItem _soulItemRow = _soulItemTarget.GetComponent<SoulItemLevelupTargetGridItem>();
			LevelUpGauge _soulItemGauge = Kit.Fill(_soulItemRow._objectLevelUpGauge.AddComponent<LevelUpGauge>());
			_soulItemGauge.gameObject.SetActive(true);
			Kit.Labels(_soulItemGauge._objectLevel, _soulItemGauge._objectExpRate, _soulItemRow._objectRemainExp, _soulItemRow._objectGainExp);
			// Its soul item's character icon.
			Kit.Sprites(_soulItemRow._objectCharIcon);
			// Its two stat rows, and a result icon for each of up to three targets.
			GameObject _soulItemEffectPrefab = Resource("Prefabs/Effect/SoulItemGrowEffectLevelup");
			SoulItemGrowEffectLevelup _soulItemEffect = Kit.Fill(_soulItemEffectPrefab.AddComponent<SoulItemGrowEffectLevelup>());
			_soulItemEffect._spriteTypeIcon = new[] { Kit.AddChild<UISprite>(_soulItemEffectPrefab, "TypeIcon0", true), Kit.AddChild<UISprite>(_soulItemEffectPrefab, "TypeIcon1", true) };
			_soulItemEffect._labelTypeTitle = new[] { Kit.AddChild<UILabel>(_soulItemEffectPrefab, "TypeTitle0", true), Kit.AddChild<UILabel>(_soulItemEffectPrefab, "TypeTitle1", true) };
			_soulItemEffect._objectTypeValue = Icons(_soulItemEffectPrefab, 2);
			_soulItemEffect._objectTypeAddValue = Icons(_soulItemEffectPrefab, 2);
			_soulItemEffect._objectTypeValueSort = Icons(_soulItemEffectPrefab, 2);
			_soulItemEffect._objectMainSupportPer = Icons(_soulItemEffectPrefab, 2);
			_soulItemEffect._objectAddSupportPer = Icons(_soulItemEffectPrefab, 2);
			_soulItemEffect._transformSoulItemIconArray = System.Array.ConvertAll(Icons(_soulItemEffectPrefab, 3), _icon => _icon.transform);
			// Its soul item's image, its level, and each stat row's value, gain and percent signs take their images and texts.
			Kit.Sprites(_soulItemEffect._objectSoulItem);
			Kit.Labels(_soulItemEffect._objectLevel);
			Kit.Labels(_soulItemEffect._objectTypeValue);
			Kit.Labels(_soulItemEffect._objectTypeAddValue);
			Kit.Labels(_soulItemEffect._objectMainSupportPer);
			Kit.Labels(_soulItemEffect._objectAddSupportPer);
			Kit.Fill(Resource("Prefabs/SoulItemWindow/GrowEffectLevelupSoulItemItem").AddComponent<GrowEffectLevelupSoulItemItem>());

			// Pooled grid rows: the inventories take each row's GridItemListOut, its cells the player's taps.
			// Each rune cell: one row for each of the three random option slots (the sub code's digits).
			Row<EquipGridItem>("Prefabs/CharEquipmentWindow/EquipGridItem_x4", 4, _cell =>
			{
				_cell._objectRanOptionList = Icons(_cell.gameObject, 3);
				_cell._objectMainGradeIcon = Kit.RuneGradeIcon(Kit.Child(_cell.gameObject, "MainGradeIcon", false)).gameObject;
				// Its level "+n", the sell price's or the dismantle's resource icon, and its grade's background.
				Kit.Fill(_cell);
				Kit.Labels(_cell._objectEquipLevel);
				Kit.Sprites(_cell._objectResouceIcon);
				GradeBackground(_cell._objectMainGradeBackground);
			});
			// The grow window's material cells: the rune's grade, its background and level "+n".
			Row<EquipmentGrowGridItem>("Prefabs/CharEquipmentWindow/EquipGridItem_x3", 3, _cell =>
			{
				_cell._objectMainGradeIcon = Kit.RuneGradeIcon(Kit.Child(_cell.gameObject, "MainGradeIcon", false)).gameObject;
				Kit.Fill(_cell);
				Kit.Labels(_cell._objectEquipLevel);
				GradeBackground(_cell._objectMainGradeBackground);
			});
			Row<EquipGrowthupGridItem>("Prefabs/CharEquipmentWindow/EquipGrowthupGridItem_x4", 4, _cell =>
			{
				_cell._objectRanOptionList = Icons(_cell.gameObject, 3);
				_cell._objectMainGradeIcon = Kit.RuneGradeIcon(Kit.Child(_cell.gameObject, "MainGradeIcon", false)).gameObject;
			});
			// The growth windows' material cells: their state ("Usable"/"Not usable"), the exp they give and their deck state take their
			// texts, as a combination recipe's cell its pieces' count ("2/2"); a recipe's cell marks an event recipe with its time left
			// (EventCombinationItem, which each cell's reset, SetDisable, clears).
			Row<CharGridItem>("Prefabs/ManagerGUI/CharGridItem_x3", 3, _cell =>
			{
				Kit.Labels(Kit.Fill(_cell)._objectStuffState, _cell._objectExp, _cell._objectDeckStateLabel, _cell._objectCondition);
				Kit.Fill(_cell.gameObject.AddComponent<EventCombinationItem>());
			});
			// The soul item window's rows (SoulItemInventory) and the soul item grow window's material rows (SoulItemGrowInventory);
			// their character icons, and in sell mode the gold icon, take their images.
			Row<SoulItemGridItem>("Prefabs/ManagerGUI/SoulItemInvenGridItem_x3", 3, _cell =>
			{
				_cell._objectSoulItemInfo = Kit.SoulItemInfo(Kit.Child(_cell.gameObject, "SoulItemInfo", false)).gameObject;
				Kit.Sprites(Kit.Fill(_cell)._objectCharIcon, _cell._objectResouceIcon);
			});
			Row<SoulItemGrowGridItem>("Prefabs/ManagerGUI/SoulItemGridItem_x3", 3, _cell => Kit.Sprites(Kit.Fill(_cell)._objectCharIcon));
			// The character inventory's rows of six (its simple and detailed views); name colours by star (1-7), read as star - 1; the name
			// and deck state take their texts, the sell mode's price its gold icon and value.
			Row<CharInventoryGridItem>("Prefabs/ManagerGUI/CharInventoryGridItem_x6", 6, _cell =>
			{
				_cell._colorNormalChar = Kit.NameColors(Kit.NameNormal);
				_cell._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
				_cell._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
				Kit.Labels(Kit.Fill(_cell)._objectCharName, _cell._objectDeckStateLabel);
				PricePart(_cell._objectSaleModeItem);
			});
			// Each detailed cell: its two rune slots and three soul item slots.
			Row<CharInventoryDetailGridItem>("Prefabs/ManagerGUI/CharInventoryDetailGridItem_x6", 6, _cell =>
			{
				_cell._colorNormalChar = Kit.NameColors(Kit.NameNormal);
				_cell._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
				_cell._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
				_cell._objectRuneSlotInfoArray = new GameObject[2];
				for (int i = 0; i < 2; ++i)
				{
					// Each rune slot: its tap opens the rune's card; a row for each of its three options (main, second main, sub) and sub grade icons.
					GameObject _slot = new GameObject("RuneSlot" + i);
					_slot.transform.SetParent(_cell.transform, false);
					CharInventoryRuneSlotInfo _slotInfo = _slot.AddComponent<CharInventoryRuneSlotInfo>();
					// Each option row's icon and text (coloured as a main or a sub option); each sub grade icon by option grade (3-6;
					// 10 and -1 a locked slot, its unlock level the lock's text); the rune's grade icon.
					_slotInfo._objectRuneOptionInfoArray = Icons(_slot, 3);
					foreach (GameObject _option in _slotInfo._objectRuneOptionInfoArray)
					{
						CharInventoryRuneOptionInfo _optionInfo = Kit.Fill(_option.AddComponent<CharInventoryRuneOptionInfo>());
						Kit.Sprites(_optionInfo._objectOptionIcon);
						Kit.Labels(_optionInfo._objectOptionText);
					}
					_slotInfo._objectRuneSubGradeSimpleIconArray = Icons(_slot, 3);
					System.Array.ForEach(_slotInfo._objectRuneSubGradeSimpleIconArray, _grade => Kit.RuneSubGradeIcon(_grade));
					_slotInfo._objectRuneMainGradeIcon = Kit.RuneGradeIcon(Kit.Child(_slot, "RuneMainGradeIcon", true)).gameObject;
					_cell._objectRuneSlotInfoArray[i] = Kit.Fill(_slotInfo).gameObject;
				}
				// Its soul item slots (1-3): each one's icon and level ("Lv." or max, and the level).
				_cell._objectSoulItemInfoArray = Icons(_cell.gameObject, 3);
				for (int i = 0; i < 3; ++i)
				{
					CharInventorySoulItemInfo _soulItem = _cell._objectSoulItemInfoArray[i].AddComponent<CharInventorySoulItemInfo>();
					_soulItem._slotState = (SoulItemSlotState)(i + 1);
					Kit.Labels(Kit.Fill(_soulItem)._objectLevel);
				}
				Kit.Labels(Kit.Fill(_cell)._objectCharName, _cell._objectDeckStateLabel);
				PricePart(_cell._objectSaleModeItem);
				// The notice that stands in the soul item slots' place for a character that hasn't awakened.
				Kit.Add<UILabel>(_cell._objectDisableSoulItemInfoText).text = "Soul items open once the character awakens.";
			});
			foreach (string _row in new[] { "Prefabs/CharEquipmentWindow/EquipEnchantGridItem_x6", "Prefabs/SoulItemWindow/SoulItemLevelupGridItem_x4" })
			{
				Kit.Fill(Resource(_row).AddComponent<GridItemListOut>());
			}
			// The soul item's character select row: the character, its three soul item slots (level label, slot button, icon parent).
			GameObject _charSelectItem = Resource("Prefabs/SoulItemWindow/SoulItemCharSelectGridItem");
			SoulItemCharSelectGridItem _charSelect = _charSelectItem.AddComponent<SoulItemCharSelectGridItem>();
			_charSelect._objectLevel = Icons(_charSelectItem, 3);
			// Each slot's level label takes its text ("Lv." and the level).
			Kit.Labels(_charSelect._objectLevel);
			_charSelect._objectSlotButton = Icons(_charSelectItem, 3);
			// Its slot buttons take their state and texts, each tap choosing its slot; a disabled one takes no tap.
			for (int i = 0; i < _charSelect._objectSlotButton.Length; i++)
			{
				Kit.TapLabelButton(_charSelect._objectSlotButton[i], _charSelect, "OnClickSlot" + (i + 1));
			}
			_charSelect._parent = System.Array.ConvertAll(Icons(_charSelectItem, 3), _icon => _icon.transform);
			// Name colours by star (1-7), read as star - 1.
			_charSelect._colorNormalChar = Kit.NameColors(Kit.NameNormal);
			_charSelect._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
			_charSelect._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
			Kit.Fill(_charSelect);
			// Its deck state ("In another deck") takes its text.
			Kit.Labels(_charSelect._objectDeckStateLabel);

			// The card's windows' rows: a skill preview row (its range icon and four buff icons), a place
			// where the character is got, a post (its title's labels sorted).
			Kit.Fill(Resource("Prefabs/SkillPreviewWindow/SkillPreviewGridItem").AddComponent<SkillPreviewGridItem>());
			// A place's go button, whose tap takes the player there.
			PlaceGridItem _place = Kit.Fill(Resource("Prefabs/CharacterViewerGetCharPlaceWindow/PlaceListItem").AddComponent<PlaceGridItem>());
			Kit.Tap(_place._objectButton, _place, "OnClickPlaceGo");
			GameObject _postPrefab = Resource("Prefabs/ReviewWindowGui/ReviewGridItem");
			ReviewGridItem _post = _postPrefab.AddComponent<ReviewGridItem>();
			_post._objectTitleSort = Part<ChildLabelSort>(_postPrefab, "TitleSort").gameObject;
			Kit.Fill(_post);

			// The growth target select windows' rows of four; name colours by star (1-7), read as star - 1; the name takes its text.
			Row<CharLevelupGridItem>("Prefabs/CharUpgrade/CharLevelupGridItem_x4", 4, _cell =>
			{
				_cell._colorNormalChar = Kit.NameColors(Kit.NameNormal);
				_cell._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
				_cell._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
				Kit.Labels(Kit.Fill(_cell)._objectCharName);
			});
			Row<CharSkillupGridItem>("Prefabs/CharUpgrade/CharSkillupGridItem_x4", 4, _cell =>
			{
				_cell._colorNormalChar = Kit.NameColors(Kit.NameNormal);
				_cell._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
				_cell._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
				Kit.Labels(Kit.Fill(_cell)._objectCharName);
			});
			// Skill up's result row, likewise.
			GrowEffectSkillupCharItem _skillUpResult = Resource("Prefabs/CharUpgrade/GrowEffectSkillUpCharItem").AddComponent<GrowEffectSkillupCharItem>();
			_skillUpResult._colorNormalChar = Kit.NameColors(Kit.NameNormal);
			_skillUpResult._colorAwakeChar = Kit.NameColors(Kit.NameAwake);
			_skillUpResult._colorAwakenCompletChar = Kit.NameColors(Kit.NameAwakenComplete);
			Kit.Labels(Kit.Fill(_skillUpResult)._objectCharName);
			// Character 101's illustration (its design's NPC, right-facing too), and the tournament waiting room's figure of
			// a player not yet entered (the NPC's last character 5).
			Bundle("npc101_1");
			Bundle("npc101_5");
			// The illustration's sub-story row: its title takes its text, its show button its state (SetWidgetColor; a tap on a
			// greyed one tells the story is locked).
			IllustrationSubStoryGridItem _subStory = Kit.Fill(Resource("Prefabs/IllustartionWindow/IllustrationSubStoryGridItem").AddComponent<IllustrationSubStoryGridItem>());
			_subStory._charIconScale = Vector3.one;
			Kit.Labels(_subStory._objectTitle);
			Kit.LabelButton(Kit.Tap(_subStory._objectShowButton, _subStory, "OnClickShowStory"));
		}

		/// <summary>A pooled grid row: its GridItemListOut lists _count cells, each a child carrying T (set up by _setup, then filled).</summary>
		static void Row<T>(string _path, int _count, System.Action<T> _setup) where T : Component
		{
			GameObject _row = Resource(_path);
			GridItemListOut _out = _row.AddComponent<GridItemListOut>();
			_out._itemList = new GameObject[_count];
			for (int i = 0; i < _count; ++i)
			{
				GameObject _item = new GameObject("Item" + i);
				_item.transform.SetParent(_row.transform, false);
				T _cell = _item.AddComponent<T>();
				_setup?.Invoke(_cell);
				Kit.Fill(_cell);
				_out._itemList[i] = _item;
			}
		}

		/// <summary>
		/// A sell-mode cell's price: one object that takes the gold icon (ChangeSpriteByPath, MakePixelPerfect) and the price
		/// (SetText), held by an icon and a label under it, laid out in a row (Sort).
		/// </summary>
		static void PricePart(GameObject _part)
		{
			GameObject _icon = Kit.Child(_part, "Icon", true);
			GameObject _value = Kit.Child(_part, "Value", true);
			Kit.Add<nguiSpriteChanger>(_part)._uiSprite = Kit.Add<UISprite>(_icon);
			Kit.Add<nguiTextChanger>(_part)._uiLabel = Kit.Add<UILabel>(_value);
			ChildWidgetSort _sort = Kit.Add<ChildWidgetSort>(_part);
			_sort._sortObject = new[] { _icon, _value };
			_sort._sortOffset = new float[2];
		}

		/// <summary>A row of _count blank slots under _prefab, each carrying T.</summary>
		static T[] Slots<T>(GameObject _prefab, int _count) where T : Component
		{
			return System.Array.ConvertAll(Icons(_prefab, _count), _icon => _icon.AddComponent<T>());
		}

		/// <summary>A rune's background by grade (EquipBackground, 1-7, read as grade - 1), active: its image "GUI1*rune_bg".</summary>
		static void GradeBackground(GameObject _object)
		{
			EquipBackground _background = Kit.Fill(_object.AddComponent<EquipBackground>());
			Kit.Sprites(_background._objectBackground);
			_background._spritePathGrade = System.Array.ConvertAll(new string[7], _path => "GUI1*rune_bg");
			_object.SetActive(true);
		}

		/// <summary>A row of _count blank icon slots under _prefab.</summary>
		static GameObject[] Icons(GameObject _prefab, int _count)
		{
			GameObject[] _icons = new GameObject[_count];
			for (int i = 0; i < _count; ++i)
			{
				_icons[i] = new GameObject("Icon" + i);
				_icons[i].transform.SetParent(_prefab.transform, false);
			}
			return _icons;
		}
	}
}
