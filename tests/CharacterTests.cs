using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The character, soul item and equipment jobs from the lobby the host reaches: each opens its
/// window through the lobby's shortcut controller, taps through, and checks what the server got
/// and what the code applied.
/// </summary>
public class CharacterTests
{
	static GameObject Window(string _name)
	{
		return FindObjectManager.instance.GetObject(_name);
	}

	/// <summary>The equipment inventory: the lobby's rune button, then the window's tab, which builds its grid.</summary>
	static EquipmentWindow OpenEquipmentInventory()
	{
		LobbyStart.Find<LobbyButtonRune>().SendMessage("OnClick");
		EquipmentWindow _equipment = Window("EquipmentWindow").GetComponent<EquipmentWindow>();
		LobbyStart.RunUntil(() => _equipment.gameObject.activeInHierarchy);
		_equipment.GetComponent<TabWindow>()._objectButtonList[0].SendMessage("OnPress", true);
		LobbyStart.RunUntil(() => _equipment._objectInvenGrid.activeSelf);
		return _equipment;
	}

	/// <summary>The soul item inventory: the lobby's soul item button, open on its grid.</summary>
	static SoulItemWindow OpenSoulItemInventory()
	{
		LobbyStart.Find<LobbyButtonSoulItem>().SendMessage("OnClick");
		SoulItemWindow _soulItems = Window("SoulItemWindow").GetComponent<SoulItemWindow>();
		LobbyStart.RunUntil(() => _soulItems.gameObject.activeInHierarchy && _soulItems._objectInvenGrid.activeSelf);
		return _soulItems;
	}

	/// <summary>The lobby's leader portrait opens the character inventory; the cell of the character at _index opens its card.</summary>
	internal static CharCardModalWindow OpenCharacterCard(uint _index)
	{
		LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
		LobbyStart.RunUntil(() => Shows<CharInventoryGridItem>(_index) != null);
		Cell<CharInventoryGridItem>(_index).OnClickCharIcon();
		CharCardModalWindow _card = Window("CharCardWindow").GetComponent<CharCardModalWindow>();
		Assert.True(_card.gameObject.activeInHierarchy);
		return _card;
	}

	/// <summary>The active cell of type T that shows the entry at inventory index _index (its data's GetIndex), or null.</summary>
	static T Shows<T>(uint _index) where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(_cell => _cell.gameObject.activeInHierarchy && Shown(_cell) == _index);
	}

	/// <summary>That cell, as the player taps the one that shows it.</summary>
	static T Cell<T>(uint _index) where T : Component
	{
		T _cell = Shows<T>(_index);
		Assert.NotNull(_cell);
		return _cell;
	}

	/// <summary>The inventory index of what a cell shows: the GetIndex of its data field that has one.</summary>
	static uint Shown(Component _cell)
	{
		foreach (FieldInfo _field in _cell.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic))
		{
			object _data = _field.GetValue(_cell);
			MethodInfo _getIndex = _field.FieldType.GetMethod("GetIndex", System.Type.EmptyTypes);
			if (_data != null && _getIndex != null && _getIndex.ReturnType == typeof(uint))
			{
				return (uint)_getIndex.Invoke(_data, null);
			}
		}
		return 0;
	}

	/// <summary>The yes of the lobby's yes/no box: the box answers its target with OnMsgOk. Returns the question it showed.</summary>
	static string Yes()
	{
		GameObject _box = Window("MessageBox");
		LobbyStart.RunUntil(() => _box.activeInHierarchy);
		string _question = _box.GetComponent<MessageBox>()._labelMent.text;
		_box.GetComponent<MessageBox>().OnOk();
		return _question;
	}

	[Fact]
	public void EquipmentDisassemblyReachesServerAndRemovesTheRune()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _runes = EquipInvenManager.GetCount();
			int _resources = ItemInvenManager.GetItemInvenByCode(1).GetCount();
			EquipmentWindow _equipment = OpenEquipmentInventory();
			GameObject _window = _equipment.gameObject;
			_equipment.OnClickDisassembleModeOpen();
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(1) != null);
			Cell<EquipGridItem>(1).OnClickEquipIcon();
			_equipment.OnClickSellOrDisassemble();
			Yes();
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(1) == null);

			Assert.Contains("\"inven_index\":\"1\"", _session.Requests("disassembleEquip").Single());
			Assert.Equal(_runes - 1, EquipInvenManager.GetCount());
			Assert.Equal(_resources + 5, ItemInvenManager.GetItemInvenByCode(1).GetCount());
		}
	}

	[Fact]
	public void EquipmentSellReachesServerAndGivesTheGold()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			EquipmentWindow _equipment = OpenEquipmentInventory();
			GameObject _window = _equipment.gameObject;
			_equipment.OnClickSellModeOpen();
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(1) != null);
			Cell<EquipGridItem>(1).OnClickEquipIcon();
			int _gold = UserDataManager.UserData.GetGold();
			_equipment.OnClickSellOrDisassemble();
			// The question names the rune by its row's name.
			Assert.DoesNotContain("None Code", Yes());
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(1) == null);

			Assert.Contains("\"inven_index\":\"1\"", _session.Requests("sellEquip").Single());
			Assert.Equal(_gold + 50, UserDataManager.UserData.GetGold());
		}
	}

	[Fact]
	public void SoulItemSellReachesServerAndGivesTheGold()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			SoulItemWindow _soulItems = OpenSoulItemInventory();
			GameObject _window = _soulItems.gameObject;
			_soulItems.OnClickSellModeOpen();
			// The sell mode's label names soul items.
			Assert.StartsWith("Sell soul items (0/", _soulItems._objectSellUI.GetComponent<ManagerInvenSellMode>()._objectSellCount.GetComponent<UILabel>().text);
			LobbyStart.RunUntil(() => Shows<SoulItemGridItem>(2) != null);
			Cell<SoulItemGridItem>(2).OnClickSoulItemIcon();
			// The footer totals the soul item's price.
			Assert.Equal("110", LobbyStart.Text(_soulItems._objectSellUI.GetComponent<ManagerInvenSellMode>()._objectValueLabel));
			string[] _before = LobbyStart.Text(_soulItems._objectTitleInvenCount).Split('/');
			int _gold = UserDataManager.UserData.GetGold();
			_soulItems.OnClickSellOrDisassemble();
			// The question names the soul item by its row's full name.
			Assert.DoesNotContain("None Code", Yes());
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetSoulItemInvenByIndex(2) == null);
			// The window's title count ("4/100": soul items held, bag size) drops by the one sold.
			Assert.Equal((int.Parse(_before[0]) - 1) + "/" + _before[1], LobbyStart.Text(_soulItems._objectTitleInvenCount));

			Assert.Contains("{\"soul_item_inven_index\":\"2\"}", _session.Requests("sellSoulItem").Single());
			Assert.Equal(_gold + 110, UserDataManager.UserData.GetGold());
		}
	}

	[Fact]
	public void CharacterCardReadsItsTypeSkillAndPower()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Character 1 wears soul items (its card shows their slots, by name); its card's close tap, then the recovery
			// character at level 1: its cell's name, its card's type, max level, skill turns and target, and power (support
			// value 0.5), and none of character 1's slots.
			CharCardModalWindow _card = OpenCharacterCard(1);
			CharAbilltySoulItemInfo _soulItems = _card.GetComponentInChildren<CharAbilltySoulItemInfo>();
			// Its illustration shows the knight's NPC.
			Assert.StartsWith("npc101_1", _card.GetComponentInChildren<CharDetailViewer>()._objectCharIllustviewer.transform.GetChild(0).name);
			Assert.Equal("Weapon", _soulItems._labelSlotName[0].text);
			Assert.True(_soulItems._labelSlotName[0].gameObject.activeInHierarchy);
			// Its costume panel names the knight's costume (by his design) and counts the looks he has of it.
			CharCostumeInfo _costume = _card.GetComponentInChildren<CharCostumeInfo>();
			Assert.Equal("Parade Armor\nKnight", LobbyStart.Text(_costume._costumeName));
			Assert.Equal("1/2", LobbyStart.Text(_costume._costumeCount));
			// Its tutorial button opens the tutorial window on the player's hero card's lesson.
			Assert.Equal("Your hero's card", LobbyStart.TutorialLesson(_card._objectTutorialButton));
			// Its voice button steps through the knight's lines (the voice each tap plays), then from the first again.
			Assert.Equal(new[] { "voice101_1", "voice101_2", "voice101_3", "voice101_1" }, Enumerable.Range(0, 4).Select(_tap => { _card._objectVoicePlay.SendMessage("OnClick"); return SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_VOICE); }));
			_card.GetComponent<ModalWindow>().OnClose();
			Cell<CharInventoryGridItem>(4).OnClickCharIcon();
			Assert.Equal("Cleric", LobbyStart.Text(Cell<CharInventoryGridItem>(4)._objectCharName));
			// Its icon in the list reads its level, its picture its design's.
			Assert.Equal("Lv.1", LobbyStart.Text(Cell<CharInventoryGridItem>(4).GetComponentInChildren<IconLevel>()._objectLevel));
			Assert.Equal("icon_104", Cell<CharInventoryGridItem>(4).GetComponentInChildren<IconChar>()._objectChar.GetComponent<UISprite>().spriteName);
			Assert.False(_soulItems._labelSlotName[0].gameObject.activeInHierarchy);
			Assert.DoesNotContain(_soulItems.GetComponentsInChildren<IconSelectTrigger>(), _icon => _icon.gameObject.activeInHierarchy);
			Assert.Equal("Max Lv.30", _card.GetComponentInChildren<CharAbilltyInfo>()._labelCharMaxLevel.text);
			// The cleric has no costume: the panel reads the basic look with his name.
			Assert.Equal("Basic costume\nCleric", LobbyStart.Text(_costume._costumeName));
			// And no count of looks: the knight's stays hidden with the costume button.
			Assert.False(_costume._costumeCount.activeInHierarchy);
			Assert.Equal("Recovery", _card.GetComponentInChildren<CharDetailViewer>()._labelTypeName.text);
			CharAbilltySkillInfo _skill = _card.GetComponentInChildren<CharAbilltySkillInfo>();
			Assert.Equal("4 turns", _skill._labelSkillCool.text);
			Assert.Equal("Front", _skill._labelSkillTarget.text);
			Assert.Equal("50%", _card.GetComponentInChildren<CharAbilltyInfo>()._labelMagicValueTotal.text);
			// The Mage's panel names his look's costume.
			_card.GetComponent<ModalWindow>().OnClose();
			Cell<CharInventoryGridItem>(3).OnClickCharIcon();
			Assert.Equal("Tower Robe\nMage", LobbyStart.Text(_costume._costumeName));
		}
	}

	/// <summary>
	/// The card's skill panel of the knight whose skill adds a buff (character 30): the buff icon's tap shows the buff's
	/// tooltip, and the skill's range icon's tap its range (its turns, targets and the cells it hits).
	/// </summary>
	[Fact]
	public void CharacterCardsBuffAndRangeIconsOpenTheirTooltips()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CharAbilltySkillInfo _skill = OpenCharacterCard(30).GetComponentInChildren<CharAbilltySkillInfo>();
			// The awakening's buff slot (the one locked) shows its buff under its words while the knight is not awakened.
			IconBuff _awakening = _skill.GetComponentsInChildren<IconBuff>().Single(_icon => _icon._objectLock.activeInHierarchy);
			Assert.Equal("Opens on awakening", LobbyStart.Text(_awakening._objectLock));
			Assert.True(_awakening._objectIcon.activeInHierarchy);
			LobbyStart.TapIcon(_skill, 4);
			SkillBuffTooltip _buff = LobbyStart.Find<SkillBuffTooltip>();
			Assert.Equal(new[] { "Knight's Resolve", "Buff", "On skill use", "Steels the knight for the rest of the battle." },
				new[] { _buff._labelBuffTitle, _buff._labelSkillType, _buff._labelApplyTime, _buff._labelBuffInfo }.Select(_label => _label.text));
			_buff.GetComponent<ModalWindow>().OnClose();

			_skill.GetComponentInChildren<SkillRangeUI>().OnClickRangeIcon();
			Assert.Equal("4 turns: front enemy\n1 enemies hit", LobbyStart.Find<SkillRangeTooltip>()._labelRangeInfo.text);
		}
	}

	[Fact]
	public void CharacterLevelUpTakesTwoMaterialsPickedFromTheList()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CharCardModalWindow _card = OpenCharacterCard(2);
			_card.OnLevelUpClick();
			LevelUpContain _levelUp = LobbyStart.Find<LevelUpContain>();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(6) != null);
			// Each material cell reads the exp it gives.
			Assert.Equal(new[] { "100", "3000" }, new uint[] { 6, 5 }.Select(_index => LobbyStart.Text(Cell<CharGridItem>(_index)._objectExp)));
			Cell<CharGridItem>(6).OnClickCharIcon();
			Cell<CharGridItem>(5).OnClickCharIcon();
			// The row reads the exp they give together, the button the gold the two cost.
			Assert.Equal("Experience gained: 3100", LobbyStart.Text(LobbyStart.Find<CharLevelupTargetGridItem>()._objectGainExp));
			Assert.Equal("200", LobbyStart.Text(_levelUp._objectLevelupGold));
			// The row's gauge reads the level the two materials reach and the exp into it, and the stats after with their gains.
			LevelUpGauge _gauge = LobbyStart.Find<LevelUpGauge>();
			Assert.Equal("9", LobbyStart.Text(_gauge._objectLevel));
			Assert.Equal("55.5%", LobbyStart.Text(_gauge._objectExpRate));
			CharacterGrowStatInfo _stats = _gauge.GetComponentInChildren<CharacterGrowStatInfo>();
			Assert.StartsWith("(▲", LobbyStart.Text(_stats._objectIncreaseValue2));
			int _gold = UserDataManager.UserData.GetGold();
			_levelUp.OnClickLevelup();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(5) == null);

			string _request = _session.Requests("charLevelUp").Single();
			Assert.Contains("\"inven_index\":\"2\"", _request);
			Assert.Contains("{\"inven_index\":\"6\"}", _request);
			Assert.Contains("{\"inven_index\":\"5\"}", _request);
			Assert.Null(CharInvenManager.GetCharInvenByIndex(6));
			// The level-1 and level-30 materials give 100 and 3000 exp: level 5 climbs by the table's rows (500, 600, 700, 800) to 9, 500 exp left.
			Assert.Equal(9, CharInvenManager.GetCharInvenByIndex(2).GetLevel());
			Assert.Equal(500, CharInvenManager.GetCharInvenByIndex(2).GetExpert());
			Assert.True(UserDataManager.UserData.GetGold() < _gold);
			// The effect plays to its end, shows its close and closes by it.
			GrowEffectLevelup _effect = LobbyStart.Find<GrowEffectLevelup>();
			int _highestHealth = 0;
			LobbyStart.RunUntil(() =>
			{
				int _shown;
				if (int.TryParse(LobbyStart.Text(_effect._objectHealthValue), out _shown))
					_highestHealth = System.Math.Max(_highestHealth, _shown);
				return _effect._objectButtonClose.activeSelf;
			}, 30f);
			Assert.Equal("9", LobbyStart.Text(_effect._objectLevel));
			// Its stats and their gains read the character's (its level-0 skill found); its health climbed to it, never above.
			LobbyStart.RunUntil(() => _effect._objectAddHealthStat.activeSelf);
			Assert.Equal(LobbyStart.Text(_effect._objectHealthValue), _highestHealth.ToString());
			Assert.NotEqual("0", LobbyStart.Text(_effect._objectHealthValue));
			Assert.NotEqual("▲0", LobbyStart.Text(_effect._objectAddMainStat));
			Assert.NotEqual("▲0", LobbyStart.Text(_effect._objectAddHealthStat));
			_effect.OnClose();
			Assert.False(_effect.gameObject.activeSelf);
			Assert.False(_levelUp._objectCharGrowEffectWindow.activeSelf);
			// The grow window and the card close by their own close taps.
			_levelUp._objectMainModalWindow.GetComponent<ModalWindow>().OnClose();
			_card.GetComponent<ModalWindow>().OnClose();
			Assert.False(_levelUp._objectMainModalWindow.activeSelf);
			Assert.False(_card.gameObject.activeSelf);
		}
	}

	[Fact]
	public void CharacterLockedByItsCellIsKeptWhenTwoAreSold()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
			CharInventoryWindow _inventory = LobbyStart.Find<CharInventoryWindow>();
			LobbyStart.RunUntil(() => Shows<CharInventoryGridItem>(3) != null);
			// Character 3's cell tapped in the current mode: the state it sends as the request _count.
			void TapCell(int _count, byte _state)
			{
				Cell<CharInventoryGridItem>(3).OnClickCharIcon();
				LobbyStart.RunUntil(() => _session.Requests("updateCharInvenState").Count == _count);
				Assert.Contains("\"inven_index\":\"3\",\"inven_state\":\"" + _state + "\"", _session.Requests("updateCharInvenState")[_count - 1]);
			}
			// A favourite-mode tap marks it a favourite, a second one clears the mark.
			_inventory.OnClickFavoriteMode();
			TapCell(1, INVENTORY_CHARSTATE.ICS_FAVORITE);
			Assert.True(CharInvenManager.GetCharInvenByIndex(3).IsFavorite());
			TapCell(2, 0);
			Assert.False(CharInvenManager.GetCharInvenByIndex(3).IsFavorite());
			Assert.Equal("Tap characters to mark or unmark them as favourites.", LobbyStart.Text(_inventory._objectManagementModeContain.GetComponent<CharInventoryManagementModeContain>()._objectInfoText));
			_inventory.OnClickLockMode();
			Assert.Equal("Tap characters to lock or unlock them.", LobbyStart.Text(_inventory._objectManagementModeContain.GetComponent<CharInventoryManagementModeContain>()._objectInfoText));
			TapCell(3, INVENTORY_CHARSTATE.ICS_LOCK);
			Assert.True(CharInvenManager.GetCharInvenByIndex(3).IsLock());
			Assert.False(CharInvenManager.GetCharInvenByIndex(3).IsFavorite());
			// The locked character marked a favourite keeps both.
			_inventory.OnClickFavoriteMode();
			TapCell(4, INVENTORY_CHARSTATE.ICS_LOCK_FAVORITE);
			Assert.True(CharInvenManager.GetCharInvenByIndex(3).IsLock());
			Assert.True(CharInvenManager.GetCharInvenByIndex(3).IsFavorite());

			// Back in the plain view, the locked character's icon shows its lock, and its stars.
			_inventory.OnModeCancel();
			Assert.False(_inventory._objectManagementModeContain.activeSelf);
			GameObject _icon = Cell<CharInventoryGridItem>(3).GetComponentInChildren<IconState>().gameObject;
			Assert.True(_icon.GetComponent<IconState>()._objectLock.activeSelf);
			Assert.Equal("icon_star_silver" + CharInvenManager.GetCharInvenByIndex(3).GetCharBasic()._star, _icon.GetComponent<IconStar>()._spriteStar.spriteName);
			_inventory.OnSellOpenClick();
			foreach (uint _index in new uint[] { 3, 4, 6 })
			{
				Cell<CharInventoryGridItem>(_index).OnClickCharIcon();
			}
			// The sell footer counts the two taken and totals their prices, which their cells read; the title's count drops by them after the sale.
			Assert.EndsWith("(2/10)", _inventory._objectSellUI.GetComponent<ManagerInvenSellMode>()._objectSellCount.GetComponent<UILabel>().text);
			int Price(uint _index) => int.Parse(Cell<CharInventoryGridItem>(_index)._objectSaleModeItem.GetComponentInChildren<UILabel>().text);
			Assert.Equal((Price(4) + Price(6)).ToString("N0"), LobbyStart.Text(_inventory._objectSellUI.GetComponent<ManagerInvenSellMode>()._objectValueLabel));
			UILabel _count = _inventory._objectTitleInvenCount.GetComponent<UILabel>();
			string[] _before = _count.text.Split('/');
			int _gold = UserDataManager.UserData.GetGold();
			_inventory.OnSellClick();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(4) == null);

			Assert.Equal((int.Parse(_before[0]) - 2) + "/" + _before[1], _count.text);
			string _request = _session.Requests("sellChar").Single();
			Assert.Contains("{\"inven_index\":\"4\"},\"1\":{\"inven_index\":\"6\"},\"list_count\":\"2\"", _request);
			Assert.Null(CharInvenManager.GetCharInvenByIndex(6));
			Assert.NotNull(CharInvenManager.GetCharInvenByIndex(3));
			Assert.True(UserDataManager.UserData.GetGold() > _gold);
			// The same lock-mode tap unlocks it; it stays a favourite.
			_inventory.OnClickLockMode();
			Cell<CharInventoryGridItem>(3).OnClickCharIcon();
			LobbyStart.RunUntil(() => _session.Requests("updateCharInvenState").Count == 5);
			Assert.False(CharInvenManager.GetCharInvenByIndex(3).IsLock());
			Assert.True(CharInvenManager.GetCharInvenByIndex(3).IsFavorite());
			// The inventory closes by its own close tap.
			_inventory.GetComponent<ModalWindow>().OnClose();
			Assert.False(_inventory.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// The inventory's piece combination button opens the combination window on its tab, which lists the piece recipe (hero
	/// 1041 from ten of resource 1); its cell's tap picks it, the cost bar's button asks, and the yes sends charCombination,
	/// which adds the new hero, takes the gold and the pieces, and shows its effect, whose close brings the list back.
	/// </summary>
	[Fact]
	public void APieceCombinationMakesItsHeroFromThePieces()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
			CharInventoryWindow _inventory = LobbyStart.Find<CharInventoryWindow>();
			LobbyStart.RunUntil(() => _inventory._objectPieceCombinationButton.activeInHierarchy);
			_inventory._objectPieceCombinationButton.SendMessage("OnClick");
			CharCombinationContain _combination = LobbyStart.Find<CharCombinationContain>();
			Assert.Equal(1, _combination.GetCurrentSelectCombinationType());
			Assert.Equal("Piece combination", _combination._labelHighTitle.text);
			Assert.Equal("Combining pieces", LobbyStart.TutorialLesson(_combination._objectTutorialButton));
			FieldInfo _recipe = typeof(CharGridItem).GetField("_combinationBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			CharGridItem _cell = null;
			LobbyStart.RunUntil(() => (_cell = _combination._objectInventory.GetComponentsInChildren<CharGridItem>().FirstOrDefault(_c => (_recipe.GetValue(_c) as CombinationBasic)?._index == 1)) != null);
			_cell.OnClickCharIcon();
			int _gold = UserDataManager.UserData.GetGold();
			int _pieces = ItemInvenManager.GetItemInvenByCode(1, 1).GetCount();
			_combination._objectCurrency.GetComponent<CharacterGrowCurrencyBar>().OnClickActionButton();
			Assert.Equal("Do you want to combine?", Yes());
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(201) != null);
			Assert.Contains("\"combination_index\":\"1\",\"list_count\":\"0\"", _session.Requests("charCombination").Single());
			Assert.Equal(1041, CharInvenManager.GetCharInvenByIndex(201).GetCode());
			Assert.Equal(_gold - 10000, UserDataManager.UserData.GetGold());
			Assert.Equal(_pieces - 10, ItemInvenManager.GetItemInvenByCode(1, 1).GetCount());
			CombinationEffect _effect = null;
			LobbyStart.RunUntil(() => (_effect = Object.FindObjectOfType<CombinationEffect>()) != null && _effect._objectButtonClose.activeSelf, 10f);
			_effect.OnClose();
			LobbyStart.RunUntil(() => !_effect.gameObject.activeInHierarchy && _combination._objectTitle1.activeSelf);
			// A second tap on the recipe picks it again (its materials' info shows).
			LobbyStart.RunUntil(() => (_cell = _combination._objectInventory.GetComponentsInChildren<CharGridItem>().FirstOrDefault(_c => (_recipe.GetValue(_c) as CombinationBasic)?._index == 1)) != null);
			_cell.OnClickCharIcon();
			Assert.True(_combination._objectInfoIcon.activeSelf);
			_combination.GetComponent<ModalWindow>().OnClose();
			Assert.False(_combination.gameObject.activeSelf);

			// The combination button opens the character tab, which lists its recipe (hero 1031 from heroes 1011 and 1091); its
			// tap lists the heroes it takes, whose taps (the max-level 5 and 30) fill its slots, and the second combination
			// sends them, adds hero 1031 and takes them and the gold.
			_inventory._objectCharCombinationButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _combination.gameObject.activeInHierarchy);
			Assert.Equal(0, _combination.GetCurrentSelectCombinationType());
			LobbyStart.RunUntil(() => (_cell = _combination._objectInventory.GetComponentsInChildren<CharGridItem>().FirstOrDefault(_c => (_recipe.GetValue(_c) as CombinationBasic)?._index == 2)) != null);
			_cell.OnClickCharIcon();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(5) != null && Shows<CharGridItem>(30) != null);
			Cell<CharGridItem>(5).OnClickCharIcon();
			Cell<CharGridItem>(30).OnClickCharIcon();
			_gold = UserDataManager.UserData.GetGold();
			_combination._objectCurrency.GetComponent<CharacterGrowCurrencyBar>().OnClickActionButton();
			// The five-star 1091 is of the valuable ones the box warns of.
			Assert.Equal("A valuable character is among the materials.\nDo you want to combine?", Yes());
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(202) != null);
			Assert.Contains("\"combination_index\":\"2\",\"0\":{\"inven_index\":\"5\"},\"1\":{\"inven_index\":\"30\"},\"list_count\":\"2\"", _session.Requests("charCombination")[1]);
			Assert.Equal(1031, CharInvenManager.GetCharInvenByIndex(202).GetCode());
			Assert.Null(CharInvenManager.GetCharInvenByIndex(5));
			Assert.Null(CharInvenManager.GetCharInvenByIndex(30));
			Assert.Equal(_gold - 5000, UserDataManager.UserData.GetGold());
		}
	}

	[Fact]
	public void RuneEquippedFromTheEquipmentInventoryAndTakenOff()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _runes = EquipInvenManager.GetCount();
			// A first opening from the lobby's rune button, closed by its close tap; the second opening's tab shows the grid again.
			OpenEquipmentInventory().SendMessage("OnClose");
			// The inventory's detailed view: character 2's empty rune slot opens the equipment inventory for it.
			LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
			LobbyStart.TapWhenOn(LobbyStart.Find<CharInventoryController>()._objectDetailViewButton);
			LobbyStart.RunUntil(() => Shows<CharInventoryDetailGridItem>(2) != null);
			Assert.Equal("Guardian", LobbyStart.Text(Cell<CharInventoryDetailGridItem>(2)._objectCharName));
			// Its soul item slots stand empty for a character not awakened: the notice says why.
			Assert.Equal("Soul items open once the character awakens.", LobbyStart.Text(Cell<CharInventoryDetailGridItem>(2)._objectDisableSoulItemInfoText));
			Assert.True(Cell<CharInventoryDetailGridItem>(2)._objectDisableSoulItemInfoText.activeSelf);
			Cell<CharInventoryDetailGridItem>(2).OnClickRuneEmpty();
			EquipmentWindow _equipment = Window("EquipmentWindow").GetComponent<EquipmentWindow>();
			LobbyStart.RunUntil(() => _equipment.gameObject.activeInHierarchy);
			_equipment.GetComponent<TabWindow>()._objectButtonList[0].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(1) != null);
			// The window's title counts the runes held out of the bag's room; the rune's cell reads its upgrade level.
			Assert.Equal(_runes + "/100", LobbyStart.Text(_equipment._objectTitleInvenCount));
			Assert.Equal("+9", LobbyStart.Text(Cell<EquipGridItem>(1)._objectEquipLevel));
			Cell<EquipGridItem>(1).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickEquipped();
			LobbyStart.Find<EquipSlotSelectWindow>().OnClickSlot1();
			// Into the empty slot, free: the box's button reads its plain OK.
			Assert.Equal("OK", LobbyStart.Text(Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>()._objectButtons[0]._objectNormalLabel));
			Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>().OnOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(2).GetSlot1() != 0);

			Assert.Contains("\"inven_index\":\"2\",\"equip_index\":\"1\",\"slot_type\":\"1\"", _session.Requests("charEquipment").Single());
			Assert.Equal(102345, CharInvenManager.GetCharInvenByIndex(2).GetSlot1());
			// Its next character button shows the runes of the character after him in the list (its count reads the place), its
			// previous button those of the character before.
			Assert.Equal("5/12", _equipment._labelInvenCount.text);
			LobbyStart.TapWhenOn(_equipment._objectInvenSelectNext);
			Assert.Equal("6/12", _equipment._labelInvenCount.text);
			LobbyStart.TapWhenOn(_equipment._objectInvenSelectPrev);
			Assert.Equal("5/12", _equipment._labelInvenCount.text);
			// The equipment window closes by its own close tap; the character's rune slot opens the rune's card, whose menu takes it off.
			_equipment.SendMessage("OnClose");
			Assert.False(_equipment.gameObject.activeSelf);
			LobbyStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<CharInventoryRuneSlotInfo>().Any(_slot => Shown(_slot) == 2 && _slot._objectRuneInfo.activeSelf));
			CharInventoryRuneSlotInfo _slot = UnityEngine.Object.FindObjectsOfType<CharInventoryRuneSlotInfo>().First(_slot => Shown(_slot) == 2 && _slot._objectRuneInfo.activeSelf);
			// The slot reads the rune's grade and its option lines.
			Assert.Equal("Grade 1", _slot._objectRuneMainGradeIcon.GetComponent<EquipMainGradeIcon>()._labelGradeText.text);
			Assert.Equal("20", LobbyStart.Text(_slot._objectRuneOptionInfoArray[0].GetComponent<CharInventoryRuneOptionInfo>()._objectOptionText));
			Assert.Equal(new[] { true, true, false }, _slot._objectRuneOptionInfoArray.Select(_row => _row.activeSelf));
			_slot.OnClickRuneInfo();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickDetachEquip();
			// The take-off box names its cost and the rune.
			Assert.Equal("Unequipping costs 10 gold. Unequip " + EquipmentInfoData.GetEquipmentByCode(102345)._mainBasic._name + "?", Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>()._labelList[0]._labelTitle.text);
			Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>().OnOk();
			// A second tap while the box fades out takes the rune off no second time.
			Assert.True(Window("EquipmentChangeStatMessageBox").activeSelf);
			Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>().OnOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(2).GetSlot1() == 0);
			LobbyStart.UntilAnswered();

			Assert.Contains("\"inven_index\":\"2\",\"slot_type\":\"1\"", _session.Requests("charDetachEquip").Single());
			// The rune is back in the inventory: rune 1 again, at its index and as it went on.
			Assert.Equal(_runes, EquipInvenManager.GetCount());
			Assert.Equal(102345, EquipInvenManager.GetEquipInvenByIndex(1)?.GetCode());
		}
	}

	[Fact]
	public void CostumeBoughtFromTheCardIsPutOnTheCharacter()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenCharacterCard(1u);
			LobbyStart.Find<CharCostumeInfo>().OnClickCostumeListButton();
			CostumeShopViewer _viewer = null;
			LobbyStart.RunUntil(() => (_viewer = UnityEngine.Object.FindObjectOfType<CostumeShopViewer>()) != null);
			// The knight's second costume (10102, 150 jewels) chosen from its cell.
			CostumeShopGridItem _cell = null;
			LobbyStart.RunUntil(() => (_cell = LobbyStart.Find<CostumeShopGridList>().GetComponentsInChildren<CostumeShopGridItem>().Where(_item => _item.gameObject.activeInHierarchy).Skip(1).FirstOrDefault()) != null);
			_cell.OnClickCharCostumeChange();
			int _jewelry = UserDataManager.UserData.GetJewelry();
			_viewer.OnClickCostumeBuyButton();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(1).GetCostumeCode() != 0);

			int _costume = CostumeData.GetCostumeBasicListByCharUniqueCode(101)[1]._costumeCode;
			Assert.Contains("\"costume_code\":\"" + _costume + "\"", _session.Requests("requestCostumeBuy").Single());
			Assert.Contains("\"char_inven_index\":\"1\",\"costume_code\":\"" + _costume + "\"", _session.Requests("requestCostumeUpdate").Single());
			Assert.Equal(_costume, CharInvenManager.GetCharInvenByIndex(1).GetCostumeCode());
			// The bag holds the costume he wears, bought for its own price.
			Assert.True(CostumeInvenManager.IsInvenCostume(_costume));
			Assert.Equal(_jewelry - CostumeData.GetCostumeBasicListByCharUniqueCode(101)[1]._buyCount, UserDataManager.UserData.GetJewelry());
			// The costume shop closes by its own close tap.
			GameObject _shop = LobbyStart.Find<CostumeShopWindow>().gameObject;
			_shop.GetComponent<ModalWindow>().OnClose();
			Assert.False(_shop.activeSelf);
			// His card counts his looks: his base look and the costume bought.
			Assert.Equal("2/2", LobbyStart.Text(LobbyStart.Find<CharCostumeInfo>()._costumeCount));
		}
	}

	[Fact]
	public void SoulItemMountPutsItInTheCharactersSlot()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject _window = OpenSoulItemInventory().gameObject;
			LobbyStart.RunUntil(() => Shows<SoulItemGridItem>(1) != null);
			Cell<SoulItemGridItem>(1).OnClickSoulItemIcon();
			SoulItemViewerSmallMenu _menu = LobbyStart.Find<SoulItemViewerSmallMenu>();
			_menu.OnClickEquipped();
			GameObject _charSelect = Window("SoulItemCharSelectWindow");
			Assert.True(_charSelect.activeInHierarchy);
			// The row of character 1 (the soul item's character), its first slot's button.
			LobbyStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<SoulItemCharSelectGridItem>().Any(_row => _row.gameObject.activeInHierarchy));
			SoulItemCharSelectGridItem _row = UnityEngine.Object.FindObjectsOfType<SoulItemCharSelectGridItem>().Single(_r => _r.gameObject.activeInHierarchy
				&& ((SoulItemCharSelectGridData)typeof(SoulItemCharSelectGridItem).GetField("_soulItemCharSelectGridData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_r))._charInvenBasic.GetIndex() == 1);
			Assert.Equal(new[] { "Equip", "Can't equip", "Can't equip" }, _row._objectSlotButton.Select(LobbyStart.Text));
			Assert.False(_row._objectSlotButton[1].GetComponent<ButtonEnable>()._collider.enabled);
			_row._objectSlotButton[1].SendMessage("OnClick");
			_row._objectSlotButton[0].SendMessage("OnClick");
			Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>().OnOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(1).GetSoulItem1().GetFullCode() != 0);

			Assert.Contains("\"slot_type\":\"1\"", _session.Requests("charSoulItemMount").Single());
			Assert.Equal(1010101, CharInvenManager.GetCharInvenByIndex(1).GetSoulItem1().GetFullCode());
			// Soul item 2's character select: character 1's row shows its worn soul item's level.
			LobbyStart.RunUntil(() => Shows<SoulItemGridItem>(2) != null);
			Cell<SoulItemGridItem>(2).OnClickSoulItemIcon();
			LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickEquipped();
			LobbyStart.RunUntil(() => _row.gameObject.activeInHierarchy);
			Assert.Equal(new[] { "Lv.1" }, _row._objectLevel.Where(_level => _level.activeSelf).Select(LobbyStart.Text));
			// The soul item window closes by its own close tap.
			_window.SendMessage("OnClose");
			Assert.False(_window.activeSelf);
		}
	}

	[Fact]
	public void SoulItemChangedAndTakenOffOnTheCard()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Character 5 evolves first: a card's soul item slots take taps from grow type 1 on.
			CharCardModalWindow _card = OpenCharacterCard(5u);
			_card.OnEvolutionClick();
			LobbyStart.Find<CharEvolutionContain>().OnGrowthUpClick();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(5).GetCode() == 1012);
			LobbyStart.Find<GrowEffectWakeup>().OnClose();
			LobbyStart.Find<GrowthWindow>().GetComponent<ModalWindow>().OnClose();
			// The card's soul item button; soul item 1, then 2, into the first slot.
			_card.OnClickSoulItemButton();
			EquipmentChangeStatMessgaeBox _box = Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>();
			void PutOnSlot1(uint _index)
			{
				LobbyStart.RunUntil(() => Shows<SoulItemGridItem>(_index) != null);
				Cell<SoulItemGridItem>(_index).OnClickSoulItemIcon();
				// Its card reads its level, name, character and exp, and its stats.
				SoulItemViewer _viewer = LobbyStart.Find<SoulItemViewer>();
				SoulItemInfo _info = _viewer._objectSoulItemInfo.GetComponent<SoulItemInfo>();
				Assert.Equal("Lv.1|Soul Sword|Knight|(0%)", _info._labelLevel.text + "|" + _info._labelSoulItemType.text + "|" + _info._labelCharName.text + "|" + _info._labelExp.text);
				Assert.Equal("10", _viewer._objectStat.GetComponent<SoulItemStat>()._labelValue[0].text);
				Assert.Equal("Equip", LobbyStart.Find<SoulItemViewerSmallMenu>()._labelEquipedButton.text);
				LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickEquipped();
				// The slot select window: the soul item's own slot (1) reads Equip and takes the tap; the others are greyed and take none.
				SoulItemSlotSelectWindow _slots = LobbyStart.Find<SoulItemSlotSelectWindow>();
				Assert.Equal("Equip", LobbyStart.Text(_slots._objectSlot1Button));
				Assert.True(_slots._objectSlot1Button.activeInHierarchy && _slots._objectSlot1Button.GetComponent<ButtonEnable>()._collider.enabled);
				foreach (GameObject _other in new[] { _slots._objectSlot2Button, _slots._objectSlot3Button })
				{
					Assert.Equal("Can't equip", LobbyStart.Text(_other));
					Assert.False(_other.GetComponent<ButtonEnable>()._collider.enabled);
					Assert.Equal(Color.gray, _other.GetComponent<UILabel>().gradientTop);
				}
				_slots._objectSlot2Button.SendMessage("OnClick");
				_slots._objectSlot1Button.SendMessage("OnClick");
			}
			PutOnSlot1(1u);
			_box.OnOk();
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(1).GetUsingCharIndex() == 5);
			PutOnSlot1(2u);
			// The worn slot: the box's "Change" takes the first off and puts the second on.
			Assert.Equal("Change", LobbyStart.Text(_box._objectButtons[1]._objectNormalLabel));
			_box.OnChangeOk();
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(2).GetUsingCharIndex() == 5);

			Assert.Contains("\"char_inven_index\":\"5\",\"slot_type\":\"1\",\"soul_item_inven_index\":\"1\"", _session.Requests("charSoulItemDetach").Single());
			Assert.Contains("\"soul_item_inven_index\":\"2\"", _session.Requests("charSoulItemMount").Last());
			Assert.Equal(0u, SoulItemInvenManager.GetTotalSoulItemInvenByIndex(1).GetUsingCharIndex());
			Assert.Equal(2u, SoulItemInvenManager.GetSoulItemInvenByUseing(5, CharInvenManager.GetCharInvenByIndex(5).GetSoulItem1().GetFullCode()).GetIndex());
			// The window's character viewer: the worn soul item's slot opens its tooltip (name, level, character, stats), closed by its close.
			CharacterViewer _charViewer = Window("SoulItemWindow").GetComponentsInChildren<CharacterViewer>(true).Single();
			LobbyStart.RunUntil(() => _charViewer.gameObject.activeInHierarchy);
			LobbyStart.TapIcon(_charViewer, 2u);
			SoulItemTooltip _tooltip = Window("SoulItemTooltip").GetComponent<SoulItemTooltip>();
			Assert.True(_tooltip.gameObject.activeSelf);
			Assert.Equal("Soul Sword", _tooltip._labelSoulItemName.text);
			Assert.Equal("Lv.1", _tooltip._labelSoulItemLevel.text);
			Assert.Equal("Knight", _tooltip._labelSoulItemCharName.text);
			Assert.Equal("10", _tooltip._objectStat.GetComponent<SoulItemStat>()._labelValue[0].text);
			_tooltip.OnClose();
			// The soul item window's close tap; the card's first soul item slot opens the worn one's card, whose unequip empties it.
			Window("SoulItemWindow").SendMessage("OnClose");
			LobbyStart.TapIcon(LobbyStart.Find<CharAbilltySoulItemInfo>(), 1u);
			LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickDetachEquip();
			_box.OnOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(5).GetSoulItem1().GetFullCode() == 0);

			Assert.Contains("\"soul_item_inven_index\":\"2\"", _session.Requests("charSoulItemDetach").Last());
			Assert.Equal(0u, SoulItemInvenManager.GetTotalSoulItemInvenByIndex(2).GetUsingCharIndex());
			Assert.Equal("Unequipped.", Window("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			// The emptied slot's tap opens the soul item window for the character, on the soul items it can wear: 1 goes back on.
			Window("MessageBox").GetComponent<MessageBox>().OnOk();
			LobbyStart.TapIcon(LobbyStart.Find<CharAbilltySoulItemInfo>(), 1u);
			PutOnSlot1(1u);
			_box.OnOk();
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(1).GetUsingCharIndex() == 5);
		}
	}

	[Fact]
	public void SoulItemShopBuyTakesTheGoldAndGivesTheGoods()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyButtonTabLink _link = UnityEngine.Object.FindObjectsOfType<LobbyButtonTabLink>().Single(_l => _l.name == "SoulItemShopButton");
			_link.SendMessage("OnClick");
			GameObject _shop = _link._objectTabWindow;
			LobbyStart.RunUntil(() => _shop.activeInHierarchy);
			int _gold = UserDataManager.UserData.GetGold();
			int _count = ItemInvenManager.GetItemInvenByCode(2).GetCount();
			// Its goods tab 1 (goods 401's), then the goods 401's buy button among the shop's goods icons.
			LobbyStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<SoulItemShopTabButton>().Any(_tab => _tab.gameObject.activeInHierarchy && _tab._goodsTabIndex == 1));
			UnityEngine.Object.FindObjectsOfType<SoulItemShopTabButton>().First(_tab => _tab.gameObject.activeInHierarchy && _tab._goodsTabIndex == 1).OnClickGoodsTab();
			FieldInfo _goods = typeof(RandomBoxIcon).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			LobbyStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<RandomBoxIcon>().Any(_icon => _icon.gameObject.activeInHierarchy && _goods.GetValue(_icon) == ShopGoodsData.GetSoulItemShopGoodsByIndex(401)));
			UnityEngine.Object.FindObjectsOfType<RandomBoxIcon>().First(_icon => _icon.gameObject.activeInHierarchy && _goods.GetValue(_icon) == ShopGoodsData.GetSoulItemShopGoodsByIndex(401)).OnClickBuy();
			GameObject _box = Window("MessageBox");
			LobbyStart.RunUntil(() => _box.activeInHierarchy);
			_box.GetComponent<MessageBox>().OnOk();
			LobbyStart.RunUntil(() => _session.Requests("soulItemShopBuy").Count == 1 && ItemInvenManager.GetItemInvenByCode(2).GetCount() > _count);

			Assert.Contains("\"goods_index\":\"401\"", _session.Requests("soulItemShopBuy")[0]);
			Assert.Equal(_gold - 500, UserDataManager.UserData.GetGold());
		}
	}

	/// <summary>The grade up of the rune _target (its tap in the equipment window, then the window's grade up) with the materials _stuff.</summary>
	static EquipGrowthupContain GradeUp(uint _target, uint[] _stuff)
	{
		EquipmentWindow _equipment = OpenEquipmentInventory();
		LobbyStart.RunUntil(() => Shows<EquipGridItem>(_target) != null);
		Cell<EquipGridItem>(_target).OnClickEquipIcon();
		_equipment.OnClickEquipGrowthup();
		LobbyStart.RunUntil(() => Shows<EquipmentGrowGridItem>(_stuff[0]) != null);
		foreach (uint _index in _stuff)
		{
			Cell<EquipmentGrowGridItem>(_index).OnClickItemIcon();
		}
		return LobbyStart.Find<EquipGrowthupContain>();
	}

	[Fact]
	public void EquipmentGradeUpReplacesTheRuneAndTakesItsMaterials()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			uint[] _stuff = { 2, 4, 5, 6, 7, 8, 9, 10, 11, 12 };
			EquipGrowthupContain _growthup = GradeUp(1, _stuff);
			int _gold = UserDataManager.UserData.GetGold();
			int _runes = EquipInvenManager.GetCount();
			_growthup.OnClickGrowthup();
			// The question warns first of the upgraded runes among the materials, and reads its texts and its buttons' words.
			MessageBox _box = Window("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			Assert.Equal(new[] { "OK", "No" }, new[] { LobbyStart.Text(_box._buttonOK), LobbyStart.Text(_box._buttonX) });
			string _question = Yes();
			Assert.StartsWith("Upgraded equipment is among the materials. ", _question);
			Assert.DoesNotContain("None Code", _question);
			LobbyStart.RunUntil(() => _stuff.All(_index => EquipInvenManager.GetEquipInvenByIndex(_index) == null));

			string _request = _session.Requests("equipGradeUp").Single();
			Assert.Contains("\"inven_index\":\"1\",\"stuff_list\"", _request);
			Assert.Contains("\"list_count\":\"10\"", _request);
			// The rune takes its grade up's result in its place, and the materials are gone.
			Assert.NotEqual(102345, EquipInvenManager.GetEquipInvenByIndex(1).GetCode());
			Assert.Equal(_runes - 10, EquipInvenManager.GetCount());
			Assert.Equal(_gold - 100, UserDataManager.UserData.GetGold());
			// Its effect reads the rune's grade and main option value.
			EquipmentGrowEffectGrowthup _effect = LobbyStart.Find<EquipmentGrowEffectGrowthup>();
			EquipMainValue _mainValue = _effect._objectMainValue.GetComponent<EquipMainValue>();
			LobbyStart.RunUntil(() => _mainValue._labelMainValue[0].text != string.Empty);
			Assert.Equal("Attack", _mainValue._labelMainName[0].text);
			Assert.Equal("20", _mainValue._labelMainValue[0].text);
			Assert.Equal("Grade 1", _effect._objectGradeIcon.GetComponent<EquipMainGradeIcon>()._labelGradeText.text);
			// The grow window closes by its own close tap.
			GameObject _growWindow = Window("EquipmentGrowWindow - Modal");
			_growWindow.GetComponent<GrowthWindow>().OnClose();
			Assert.False(_growWindow.activeSelf);
			// The result's upgrade window previews its next grade's attack above its own.
			Cell<EquipGridItem>(1).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickUpgrade();
			EquipUpgradeMainOption _mainOption = Window("EquipmentUpgradeWindow").GetComponent<EquipUpgradeContain>()._objectMainOption.GetComponent<EquipUpgradeMainOption>();
			Assert.Equal("20 21 (▲1)", _mainOption._labelCurrentValue[0].text + _mainOption._labelNextMaxValue[0].text + " " + _mainOption._labelUpgradeValue[0].text);
		}
		// Another rune's grade up, in a session of its own (the first took most runes as its materials): rune 14 takes its
		// result in its place, and the rune that was neither its target nor its material stays as it was.
		using (Program.Session _session = LobbyStart.Start())
		{
			uint[] _stuff = { 1, 2, 4, 5, 6, 7, 8, 9, 10, 11 };
			int _other = EquipInvenManager.GetEquipInvenByIndex(12).GetCode();
			EquipGrowthupContain _growthup = GradeUp(14, _stuff.Take(9).Append(12u).ToArray());
			// Rune 12's material slot's tap takes it back (its row's OnUnSelectStuff): rune 11 is chosen in its place.
			LobbyStart.TapIcon(LobbyStart.Find<EquipGrowthupTargetGridItem>(), 12);
			Cell<EquipmentGrowGridItem>(11).OnClickItemIcon();
			_growthup.OnClickGrowthup();
			Yes();
			LobbyStart.RunUntil(() => _stuff.All(_index => EquipInvenManager.GetEquipInvenByIndex(_index) == null));

			Assert.Contains("\"inven_index\":\"14\",\"stuff_list\"", _session.Requests("equipGradeUp").Single());
			Assert.NotEqual(101345, EquipInvenManager.GetEquipInvenByIndex(14).GetCode());
			Assert.Equal(_other, EquipInvenManager.GetEquipInvenByIndex(12).GetCode());
		}
	}

	[Fact]
	public void EquipmentSmeltingTakesItsGoldAndMaterial()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject _equipment = OpenEquipmentInventory().gameObject;
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(14) != null);
			Cell<EquipGridItem>(14).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickSmelting();
			GameObject _window = Window("EquipmentSmeltingWindow");
			Assert.True(_window.activeInHierarchy);
			// Its option lines: the rune's one main option; it has no sub option, whose line is hidden.
			EquipSmeltingOption _option = _window.GetComponentInChildren<EquipSmeltingOption>();
			Assert.Equal("Attack 20", _option._labelMainName[0].text + " " + _option._labelMainValue[0].text);
			Assert.Equal(new[] { true, false, false }, new[] { _option._objectMain[0], _option._objectMain[1], _option._objectSub }.Select(_line => _line.activeSelf));
			EquipmentSmeltingContain _contain = LobbyStart.Find<EquipmentSmeltingContain>();
			int _gold = UserDataManager.UserData.GetGold();
			int _material = ItemInvenManager.GetItemInvenByCode(1).GetCount();
			_contain.OnClickActionSmelting();
			LobbyStart.RunUntil(() => _session.Requests("smeltingEquip").Count == 1 && UserDataManager.UserData.GetGold() < _gold);

			Assert.Contains("\"inven_index\":\"14\"", _session.Requests("smeltingEquip").Single());
			Assert.Equal(_gold - 100, UserDataManager.UserData.GetGold());
			Assert.Equal(_material - 1, ItemInvenManager.GetItemInvenByCode(1).GetCount());
			// The rune's options are smelted: its code changes.
			int _smelted = EquipInvenManager.GetEquipInvenByIndex(14).GetCode();
			Assert.NotEqual(101345, _smelted);
			// Its result effect plays, then its OK closes it and brings the window's panel back.
			EquipmentSmeltingResultEffect _result = _contain._objectResultEff.GetComponent<EquipmentSmeltingResultEffect>();
			LobbyStart.RunUntil(() => _result._objectOkButton.activeSelf);
			// Its main option line reads the smelted rune's attack and its gain over the rune's 20.
			SmeltingEffectResultMainValue _mainLine = _result.GetComponentInChildren<SmeltingEffectResultMainValue>();
			Assert.Equal("Attack 21 (▲1)", _mainLine._labelMainName[0].text + " " + _mainLine._labelMainValue[0].text + " " + _mainLine._labelIncrementValue[0].text);
			_result.OnClose();
			Assert.False(_result.gameObject.activeSelf);
			Assert.Equal(Vector3.zero, _contain._transEquipSmelting.localPosition);
			// The window's close; rune 41's smelting changes rune 41 and leaves rune 14 as it was.
			_window.GetComponent<EquipmentSmeltingWindow>().OnClose();
			Cell<EquipGridItem>(41).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickSmelting();
			_contain.OnClickActionSmelting();
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(41).GetCode() != 102345);

			Assert.Contains("\"inven_index\":\"41\"", _session.Requests("smeltingEquip").Last());
			Assert.Equal(_smelted, EquipInvenManager.GetEquipInvenByIndex(14).GetCode());
		}
	}

	/// <summary>The equipment window's small menu for the rune at _index (as a tap on it in the grid opens it).</summary>
	static CharEquipmentSmallMenu EquipmentMenu(uint _index)
	{
		OpenEquipmentInventory();
		LobbyStart.RunUntil(() => Shows<EquipGridItem>(_index) != null);
		Cell<EquipGridItem>(_index).OnClickEquipIcon();
		return LobbyStart.Find<CharEquipmentSmallMenu>();
	}

	[Fact]
	public void EquipmentUpgradeRaisesThePowerGradeAndTakesTheGold()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Character 1's card, its rune button's inventory: rune 40's menu (its equip button for the character) opens the window
			// over the card, on screen.
			OpenCharacterCard(1u).OnClickRuneButton();
			Window("EquipmentWindow").GetComponent<TabWindow>()._objectButtonList[0].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(40) != null);
			Cell<EquipGridItem>(40).OnClickEquipIcon();
			// The rune's card reads its stats: its main option, grade and random option slots (the first open, two locked).
			EquipmentStat _stat = LobbyStart.Find<EquipmentViewer>()._objectStat.GetComponent<EquipmentStat>();
			Assert.Equal("15", _stat._labelValue[0].text);
			Assert.Equal("Attack", _stat._labelMainStatName1.text);
			Assert.Equal("+9", LobbyStart.Text(_stat._objectRandomOption[2].GetComponent<EquipSubGradeSimpleIcon>()._objectLockText));
			Assert.Equal("Grade 1", _stat._objectMainGradeIcon.GetComponent<EquipMainGradeIcon>()._labelGradeText.text);
			CharEquipmentSmallMenu _menu = LobbyStart.Find<CharEquipmentSmallMenu>();
			Assert.Equal("Equip", _menu._labelEquipedButton.text);
			_menu.OnClickUpgrade();
			EquipUpgradeContain _upgrade = Window("EquipmentUpgradeWindow").GetComponent<EquipUpgradeContain>();
			Assert.True(_upgrade.gameObject.activeInHierarchy);
			Assert.Equal(Vector3.zero, _upgrade.transform.localPosition);
			// The window closes by its own close tap; the rune's menu opens it again.
			_upgrade.OnClickUpgradeClose();
			Assert.False(_upgrade.gameObject.activeSelf);
			_menu.OnClickUpgrade();
			// The window reads the rune's grade and its main option now and after the upgrade, with the gain.
			EquipUpgradeMainOption _mainOption = _upgrade._objectMainOption.GetComponent<EquipUpgradeMainOption>();
			Assert.Equal("Grade 1", _upgrade._objectRuneGradeMainIcon.GetComponent<EquipMainGradeIcon>()._labelGradeText.text);
			Assert.Equal("Attack", _mainOption._labelCurrentName[0].text);
			Assert.Equal("15", _mainOption._labelCurrentValue[0].text);
			Assert.Equal(" 20", _mainOption._labelNextMaxValue[0].text);
			Assert.Equal("(▲5)", _mainOption._labelUpgradeValue[0].text);
			// Its random option rows: the third slot locked until +9.
			Assert.Equal("+9", _upgrade._objectRanOptionList[2].GetComponent<EquipSubGradeIcon>()._labelLockText.text);
			string _previewed = _mainOption._labelNextMaxValue[0].text.Trim();
			int _gold = UserDataManager.UserData.GetGold();
			_upgrade.OnClickUpGrade();
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(40).GetCode() != 101100);

			Assert.Contains("\"inven_index\":\"40\",\"promote_index\":\"0\",\"slot_type\":\"0\"", _session.Requests("equipGrowUp").Single());
			Assert.Equal(_gold - 300, UserDataManager.UserData.GetGold());
			// Its result effect plays on the frame clock and then shows its OK, while the window reads the upgraded rune: its main
			// option is what the window previewed. The OK's tap closes the effect; the rune (+1) has a next grade, so the window
			// stays open and previews +2.
			EquipUpgradeResultEffect _result = _upgrade._objectResultEff.GetComponent<EquipUpgradeResultEffect>();
			LobbyStart.RunUntil(() => _result._objectOkButton.activeSelf);
			Assert.Equal(_previewed, _mainOption._labelCurrentValue[0].text);
			// Its retry shows (a next grade) with the gold the next upgrade takes, as the upgrade button reads it.
			string _nextGold = _upgrade._objectSortActionButton.GetComponent<EquipUpgradeActionButton>()._labelGold.text;
			Assert.True(_result._objectRetryButton.activeSelf);
			Assert.Equal(new[] { "100", "100" }, new[] { _nextGold, _result._objectRetryButton.GetComponent<EquipUpgradeActionButton>()._labelGold.text });
			_result.OnClose();
			Assert.False(_result.gameObject.activeSelf);
			Assert.True(_upgrade.gameObject.activeSelf);
			Assert.Equal(" 21", _mainOption._labelNextMaxValue[0].text);
			_upgrade.OnClickUpgradeClose();
			Assert.Equal("+1", LobbyStart.Text(Cell<EquipGridItem>(40)._objectEquipLevel));
			// Rune 3's upgrade (+8, a rune of rune 40's kind, its grade beside its option slots: two open, the third locked until
			// +9) gives rune 3 what its window previewed, and leaves rune 40 as it was; at +9 it has no next grade, so the OK's tap
			// closes the window by its own close.
			int _upgraded = EquipInvenManager.GetEquipInvenByIndex(40).GetCode();
			Cell<EquipGridItem>(3).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickUpgrade();
			Assert.Equal("+8", LobbyStart.Text(_upgrade._equipIconTrans.GetComponentInChildren<EquipIcon>()._objectLevel));
			Assert.Equal(new[] { false, false, true }, _upgrade._objectRanOptionList.Select(_row => _row.GetComponent<EquipSubGradeIcon>()._objectLock.activeSelf));
			_previewed = _mainOption._labelNextMaxValue[0].text.Trim();
			_upgrade.OnClickUpGrade();
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(3).GetCode() != 101348 && _result._objectOkButton.activeSelf);

			Assert.Contains("\"inven_index\":\"3\",\"promote_index\":\"0\",\"slot_type\":\"0\"", _session.Requests("equipGrowUp").Last());
			Assert.Equal(_previewed, _mainOption._labelCurrentValue[0].text);
			Assert.Equal(_upgraded, EquipInvenManager.GetEquipInvenByIndex(40).GetCode());
			// Its effect shows the third slot, which +9 opens: unlocked, under the new option's mark.
			EquipmentUpgradeEffect _effect = _result.GetComponentInChildren<EquipmentUpgradeEffect>();
			Assert.False(_effect._objectRanOptionList[2].GetComponent<EquipSubGradeIcon>()._objectLock.activeSelf);
			Assert.Equal(_effect._objectRanOptionList[2].transform, _effect._objectNewOption.transform.parent);
			_result.OnClose();
			Assert.False(_upgrade.gameObject.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
		// Rune 3 worn: equipped into character 1's second slot from his card, then upgraded from that slot (the request names
		// the character and the slot), it takes the grade its window previewed (+8 -> +9).
		using (Program.Session _session = LobbyStart.Start())
		{
			CharCardModalWindow _card = OpenCharacterCard(1u);
			_card.OnClickRuneButton();
			GameObject _equipment = Window("EquipmentWindow");
			_equipment.GetComponent<TabWindow>()._objectButtonList[0].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(3) != null);
			Cell<EquipGridItem>(3).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickEquipped();
			LobbyStart.Find<EquipSlotSelectWindow>().OnClickSlot2();
			Window("EquipmentChangeStatMessageBox").GetComponent<EquipmentChangeStatMessgaeBox>().OnOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(1).GetSlot2() != 0);
			_equipment.SendMessage("OnClose");
			CharAbilltySlotInfo _slots = _card.GetComponentInChildren<CharAbilltySlotInfo>();
			LobbyStart.RunUntil(() => !_slots._objectEmptySlot[1].activeSelf);
			// The card's slot shows the rune's grade and its two open options' icons (the third locked).
			Assert.Equal(new[] { "Grade 1", "True", "True", "False" }, _slots._objectSubGradeIconSlot2.Select(_icon => _icon.GetComponent<EquipSubGradeSimpleIcon>()._objectIcon.activeSelf.ToString()).Prepend(_slots._objectMainGradeIcon[1].GetComponent<EquipMainGradeIcon>()._labelGradeText.text));
			LobbyStart.TapIcon(_slots, 2);
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickUpgrade();
			EquipUpgradeContain _upgrade = Window("EquipmentUpgradeWindow").GetComponent<EquipUpgradeContain>();
			EquipUpgradeMainOption _mainOption = _upgrade._objectMainOption.GetComponent<EquipUpgradeMainOption>();
			string _previewed = _mainOption._labelNextMaxValue[0].text.Trim();
			_upgrade.OnClickUpGrade();
			EquipUpgradeResultEffect _result = _upgrade._objectResultEff.GetComponent<EquipUpgradeResultEffect>();
			LobbyStart.RunUntil(() => _result._objectOkButton.activeSelf);

			Assert.Contains("\"inven_index\":\"1\",\"promote_index\":\"0\",\"slot_type\":\"2\"", _session.Requests("equipGrowUp").Single());
			Assert.Equal(_previewed, _mainOption._labelCurrentValue[0].text);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	[Fact]
	public void EquipmentOptionSmeltingChangesTheOptionAndTakesItsCost()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			EquipmentMenu(41u).OnClickSmelting();
			Window("EquipmentSmeltingWindow").GetComponentInChildren<BattleLogTabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			EquipmentOptionSmeltingContain _contain = LobbyStart.Find<EquipmentOptionSmeltingContain>();
			int _gold = UserDataManager.UserData.GetGold();
			int _material = ItemInvenManager.GetItemInvenByCode(1).GetCount();
			_contain.OnClickActionSmelting();
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(41).GetCode() != 102345);

			Assert.Contains("\"inven_index\":\"41\",\"slot_type\":\"0\"", _session.Requests("equipOptionSmelt").Single());
			Assert.Equal(_gold - 200, UserDataManager.UserData.GetGold());
			Assert.Equal(_material - 2, ItemInvenManager.GetItemInvenByCode(1).GetCount());
			// The rune's main option is smelted: its code changes.
			int _smelted = EquipInvenManager.GetEquipInvenByIndex(41).GetCode();
			// Its result effect plays, then its OK closes it and brings the window's panel back.
			EquipmentOptionSmeltingResultEffect _result = _contain._objectResultEff.GetComponent<EquipmentOptionSmeltingResultEffect>();
			LobbyStart.RunUntil(() => _result._objectOkButton.activeSelf);
			// Its main option line reads the rune's attack, which the option smelting leaves as it was.
			SmeltingEffectResultMainValue _mainLine = _result.GetComponentInChildren<SmeltingEffectResultMainValue>();
			Assert.Equal("Attack 20", _mainLine._labelMainName[0].text + " " + _mainLine._labelMainValue[0].text);
			_result.OnClose();
			Assert.False(_result.gameObject.activeSelf);
			Assert.Equal(Vector3.zero, _contain._transEquipSmelting.localPosition);
			// The window's close; rune 42's option smelting (a rune of rune 41's kind) changes rune 42 and leaves rune 41 as it was.
			GameObject _window = Window("EquipmentSmeltingWindow");
			_window.GetComponent<EquipmentSmeltingWindow>().OnClose();
			Cell<EquipGridItem>(42).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickSmelting();
			_window.GetComponentInChildren<BattleLogTabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			_contain.OnClickActionSmelting();
			LobbyStart.RunUntil(() => EquipInvenManager.GetEquipInvenByIndex(42).GetCode() != 102345);

			Assert.Contains("\"inven_index\":\"42\",\"slot_type\":\"0\"", _session.Requests("equipOptionSmelt").Last());
			Assert.Equal(_smelted, EquipInvenManager.GetEquipInvenByIndex(41).GetCode());
		}
	}

	/// <summary>The dictionary reward window's one row whose reward can be claimed (its issue icon on).</summary>
	static DictionaryCharRewardGridItem ClaimableDictionaryReward()
	{
		return Rows<DictionaryCharRewardGridItem>().Single(_row => _row._objectIssueIcon.activeSelf);
	}

	[Fact]
	public void DictionaryRewardGivesTheRewardAndRecordsItsState()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyButtonTabLink _link = UnityEngine.Object.FindObjectsOfType<LobbyButtonTabLink>().Single(_l => _l.name == "DictionaryButton");
			_link.SendMessage("OnClick");
			GameObject _dictionary = _link._objectTabWindow;
			LobbyStart.RunUntil(() => _dictionary.activeInHierarchy);
			// Character 101's filter type (1): its sort button; its card is that filter's one card.
			LobbyStart.Find<CharSetContain>()._objectSortButtonList[1].GetComponent<GridItemSortButton>().OnClickButton();
			// Both characters of that filter show a card (101 and the second, 102), named.
			FieldInfo _shown = typeof(DictionaryCharGridItem).GetField("_charBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(new[] { 101, 102 }, UnityEngine.Object.FindObjectsOfType<DictionaryCharGridItem>().Where(_card => _card.gameObject.activeInHierarchy && _shown.GetValue(_card) != null)
				.Select(_card => ((CharBasic)_shown.GetValue(_card)).GetUniqueCode()).OrderBy(_code => _code));
			Assert.Equal(new[] { "Guardian", "Knight" }, UnityEngine.Object.FindObjectsOfType<DictionaryCharGridItem>().Where(_card => _card.gameObject.activeInHierarchy && _shown.GetValue(_card) != null)
				.Select(_card => LobbyStart.Text(_card._objectCharName)).OrderBy(_name => _name));
			// Both are of the new title (1): each card's badge and the filter's sort button's read "New".
			Assert.All(UnityEngine.Object.FindObjectsOfType<DictionaryCharGridItem>().Where(_card => _card.gameObject.activeInHierarchy && _shown.GetValue(_card) != null),
				_card => Assert.Equal("New", LobbyStart.Text(_card._objectNewChar.GetComponent<DictionaryNewIcon>()._NewCharlabel)));
			Assert.Equal("New", LobbyStart.Text(LobbyStart.Find<CharSetContain>()._NewCharIconList[1].GetComponent<DictionaryNewIcon>()._NewCharlabel));
			// Character 101's story button (its sub-stories of the new title) shows the one story badge, which reads "New".
			Assert.Equal(new[] { "New" }, UnityEngine.Object.FindObjectsOfType<DictionaryCharStoryButton>().Where(_button => _button._objectNewCharIcon.activeInHierarchy).Select(_button => LobbyStart.Text(_button._objectNewCharIcon.GetComponent<DictionaryNewIcon>()._NewCharlabel)));
			// Character 102's first reward (its collection state 0) is claimable: its card's progress reads 1 of its 2 rewards,
			// its row's button "Claim", and the button's tap claims it.
			DictionaryCharCollectionButton _collection = UnityEngine.Object.FindObjectsOfType<DictionaryCharCollectionButton>().Single(_button => _button.gameObject.activeInHierarchy
				&& ((CharBasic)_shown.GetValue(_button._objectOwner.GetComponent<DictionaryCharGridItem>())).GetUniqueCode() == 102);
			Assert.Equal("1/2", Regex.Replace(LobbyStart.Text(_collection._objectProgress), @"\[[^\]]*\]", string.Empty));
			LobbyStart.TapWhenOn(_collection.gameObject);
			// Its rows read their conditions: the hero's collection, then its evolution.
			Assert.Equal(new[] { "Collect this hero", "Evolve this hero" }, Rows<DictionaryCharRewardGridItem>().Select(_row => LobbyStart.Text(_row._objectSuccessConditionText)));
			int _resources = ItemInvenManager.GetItemInvenByCode(1).GetCount();
			Assert.Equal("Claim", LobbyStart.Text(ClaimableDictionaryReward()._objectRewardButtonText));
			Assert.True(ClaimableDictionaryReward()._objectRewardButton.GetComponent<BoxCollider>().enabled);
			ClaimableDictionaryReward()._objectRewardButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => CharInvenManager.GetCollectionCharRewardState(102) == 1);

			Assert.Contains("\"char_unique_code\":\"102\",\"collection_state\":\"0\"", _session.Requests("rewardCharCollection").Single());
			Assert.Equal(_resources + 100, ItemInvenManager.GetItemInvenByCode(1).GetCount());
			Assert.True(Window("GetRewardNoticePopup").activeSelf);
			// The claimed row reads "Claimed", and its button takes no second tap.
			DictionaryCharRewardGridItem _claimed = Rows<DictionaryCharRewardGridItem>().Single(_row => _row._objectGetIcon.activeSelf);
			Assert.Equal("Claimed", LobbyStart.Text(_claimed._objectRewardButtonText));
			Assert.False(_claimed._objectRewardButton.GetComponent<BoxCollider>().enabled);
			_claimed._objectRewardButton.SendMessage("OnClick");
			LobbyStart.UntilAnswered();
			Assert.Single(_session.Requests("rewardCharCollection"));
			// The soul item book's tab (1) fills its grid with the character's cell.
			_dictionary.GetComponent<TabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			Assert.Equal("Knight", LobbyStart.Text(UnityEngine.Object.FindObjectOfType<DictionarySoulItemGridItem>()._objectCharName));
			// Its soul item set is of the new title: its badge reads "New".
			Assert.Equal("New", LobbyStart.Text(UnityEngine.Object.FindObjectOfType<DictionarySoulItemGridItem>()._objectNewIcon.GetComponent<DictionaryNewIcon>()._NewCharlabel));
			// The dictionary closes by its own close tap.
			_dictionary.SendMessage("OnClose");
			Assert.False(_dictionary.activeSelf);
		}
	}

	[Fact]
	public void CharacterEvolutionChangesTheCodeAndTakesTheGold()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// The card's evolution panel reads the stars now and next (silver 3, 4); its evolve button's tap opens the evolution.
			CharAbilltyEvolutionInfo _evolutionInfo = OpenCharacterCard(5u).GetComponentInChildren<CharAbilltyEvolutionInfo>();
			Assert.Equal("icon_star_silver3", _evolutionInfo._spriteCurrentStar.spriteName);
			Assert.Equal("icon_star_silver4", _evolutionInfo._spriteNextStar.spriteName);
			_evolutionInfo._objectButton.SendMessage("OnClick");
			CharEvolutionContain _evolution = LobbyStart.Find<CharEvolutionContain>();
			Assert.True(_evolution.gameObject.activeInHierarchy);
			// It shows its target's icon (silver 3) and the evolved character's beside it.
			LobbyStart.RunUntil(() => _evolution._targetIconObject.GetComponentInChildren<IconStar>() != null && _evolution._targetIconNextObject.GetComponentInChildren<IconStar>() != null);
			Assert.Equal("icon_star_silver3", _evolution._targetIconObject.GetComponentInChildren<IconStar>()._spriteStar.spriteName);
			Assert.NotEqual("icon_star_silver3", _evolution._targetIconNextObject.GetComponentInChildren<IconStar>()._spriteStar.spriteName);
			int _gold = UserDataManager.UserData.GetGold();
			_evolution.OnGrowthUpClick();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(5).GetCode() == 1012);

			Assert.Contains("\"inven_index\":\"5\"", _session.Requests("charGrowsUp").Single());
			Assert.Equal(1, CharInvenManager.GetCharInvenByIndex(5).GetLevel());
			Assert.Equal(_gold - 5000, UserDataManager.UserData.GetGold());
			// The effect shows the character before and after.
			Assert.True(LobbyStart.Find<GrowEffectWakeup>().gameObject.activeInHierarchy);
			// Its close and the grow window's close tap bring the card back with the evolved stars, without a reopen; the card's
			// close, the inventory's cell.
			LobbyStart.Find<GrowEffectWakeup>().OnClose();
			LobbyStart.Find<GrowthWindow>().GetComponent<ModalWindow>().OnClose();
			CharCardModalWindow _card = Window("CharCardWindow").GetComponent<CharCardModalWindow>();
			CharBasic _evolved = CharInvenManager.GetCharInvenByIndex(5).GetCharBasic();
			Assert.Equal("icon_star_gold" + _evolved._star, _card.GetComponentInChildren<CharDetailViewer>()._spriteStar.spriteName);
			// The evolved (special) character has no next form: its panel reads evolution complete.
			Assert.Equal("Evolution complete", LobbyStart.Text(_evolutionInfo._objectComplete));
			Assert.False(_evolutionInfo._objectIconContain.activeSelf);
			_card.GetComponent<ModalWindow>().OnClose();
			Assert.Equal("icon_star_gold" + _evolved._star, Cell<CharInventoryGridItem>(5).GetComponentInChildren<IconStar>()._spriteStar.spriteName);
			// The evolution moves character 101's collection state on (1 to 2): the book's reward of its evolution is claimed.
			Assert.Contains("\"inven_index\":\"5\",\"collection_state\":\"2\"", _session.Requests("updateCharCollection").Single());
			LobbyStart.RunUntil(() => CharInvenManager.GetCollectionCharRewardState(101) == 2);
			LobbyButtonTabLink _link = UnityEngine.Object.FindObjectsOfType<LobbyButtonTabLink>().Single(_l => _l.name == "DictionaryButton");
			_link.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _link._objectTabWindow.activeInHierarchy);
			LobbyStart.Find<CharSetContain>()._objectSortButtonList[1].GetComponent<GridItemSortButton>().OnClickButton();
			FieldInfo _shown = typeof(DictionaryCharGridItem).GetField("_charBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			UnityEngine.Object.FindObjectsOfType<DictionaryCharCollectionButton>().Single(_button => _button.gameObject.activeInHierarchy
				&& ((CharBasic)_shown.GetValue(_button._objectOwner.GetComponent<DictionaryCharGridItem>()))?.GetUniqueCode() == 101).OnClickDictionaryReward();
			int _jewels = UserDataManager.UserData.GetJewelry();
			ClaimableDictionaryReward().OnClickGetReward();
			LobbyStart.RunUntil(() => CharInvenManager.GetCollectionCharRewardState(101) == 3);
			Assert.Contains("\"char_unique_code\":\"101\",\"collection_state\":\"2\"", _session.Requests("rewardCharCollection").Single());
			Assert.Equal(_jewels + 50, UserDataManager.UserData.GetJewelry());
			Assert.False(Rows<DictionaryCharRewardGridItem>().Any(_row => _row._objectIssueIcon.activeSelf));
		}
	}

	[Fact]
	public void CharacterAwakeningChangesTheCodeAndTakesTheCosts()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _evolvable = CharInvenManager.GetCharInvenByIndex(5).GetCode();
			// The knight before his gold form (hero 31, 1090): his card's awakening panel compares that form with the awakened one,
			// and its awaken button shows the awakening's message box with its costs (the gold row after the materials).
			CharCardModalWindow _card = OpenCharacterCard(31u);
			CharAilltyAwakenInfo _awakenInfo = _card.GetComponentInChildren<CharAilltyAwakenInfo>();
			Assert.Equal(new[] { "icon_star_gold5", "icon_star_violet5" }, new[] { _awakenInfo._spriteCurrentStar.spriteName, _awakenInfo._spriteNextStar.spriteName });
			Assert.True(_awakenInfo._objectButton.activeInHierarchy && _awakenInfo._spriteCurrentStar.gameObject.activeInHierarchy && _awakenInfo._spriteNextStar.gameObject.activeInHierarchy);
			_awakenInfo._objectButton.SendMessage("OnClick");
			CharNotAwakenMessage _box = Window("AwakenMessageBox").GetComponent<CharNotAwakenMessage>();
			Assert.True(_box.gameObject.activeSelf);
			int _rows = _box._requireResourceList.Count;
			// A material's owned count is the resource's held.
			Assert.Contains(ItemInvenManager.GetItemInvenCountByCode(1, _box._requireResourceList[0]._code).ToString(), _box.ItemOwnCount[0].GetComponent<UILabel>().text);
			Assert.True(_box.ItemName[_rows].activeSelf);
			// The gold row's name, needed and owned counts read their texts.
			Assert.All(new[] { _box.ItemName[_rows], _box.ItemCount[_rows], _box.ItemOwnCount[_rows] }, _label => Assert.DoesNotContain("None Code", _label.GetComponent<UILabel>().text));
			_card.GetComponent<ModalWindow>().OnClose();
			// Hero 30's card's awakening panel shows the awakened form's icon, whose tap opens that form's card (1092's violet stars).
			Cell<CharInventoryGridItem>(30).OnClickCharIcon();
			// Its evolution panel: a limit hero takes no next form (his next code is his awakened form) and is not at his max evolution;
			// no evolve button or stars stay from the card before.
			CharAbilltyEvolutionInfo _evolutionInfo = _card.GetComponentInChildren<CharAbilltyEvolutionInfo>();
			Assert.Equal("No further evolution in this form", LobbyStart.Text(_evolutionInfo._objectComplete));
			Assert.False(_evolutionInfo._objectButton.activeInHierarchy || _evolutionInfo._spriteCurrentStar.gameObject.activeInHierarchy || _evolutionInfo._spriteNextStar.gameObject.activeInHierarchy);
			// Its costume panel counts its own looks: its base look, worn.
			Assert.Equal("1/1", LobbyStart.Text(_card.GetComponentInChildren<CharCostumeInfo>()._costumeCount));
			Assert.True(_awakenInfo._objectIconAwaken.activeInHierarchy);
			_awakenInfo._objectIconAwaken.SendMessage("OnClick");
			GameObject _formCard = Window("CharCardSimpleWindow");
			Assert.True(_formCard.activeSelf);
			Assert.Equal("icon_star_violet5", _formCard.GetComponentInChildren<CharDisplay>()._spriteStar.spriteName);
			_formCard.GetComponent<ModalWindow>().OnClose();
			_card.OnAwakenClick();
			CharEvolutionContain _awaken = LobbyStart.Find<CharEvolutionContain>();
			Assert.Equal(GrowthWindowType.GWT_AWAKEN, _awaken._containType);
			// The cost bar's material (Iron Ore): its press shows its tooltip, its name and help; its release hides it.
			_awaken._objectCurrency.GetComponentsInChildren<GrowthResourceIcon>().First(_icon => _icon.gameObject.activeSelf).OnOpenTooltip();
			CharacterGrowToolTip _tooltip = _awaken._objectCurrency.GetComponent<CharacterGrowToolTip>();
			Assert.Equal("[ffffff]Iron Ore[-]", _tooltip._titleLabel.text);
			Assert.Equal("Refines runes' options.", _tooltip._descriptionLabel.text);
			_awaken._objectCurrency.GetComponentsInChildren<GrowthResourceIcon>().First(_icon => _icon.gameObject.activeSelf).OnCloseTooltip();
			Assert.False(_tooltip._toolTipObject.activeSelf);
			int _gold = UserDataManager.UserData.GetGold();
			int _material = ItemInvenManager.GetItemInvenByCode(1).GetCount();
			_awaken.OnGrowthUpClick();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(30).GetCode() == 1092);

			Assert.Contains("\"inven_index\":\"30\"", _session.Requests("charGrowsUp").Single());
			// Only the awakened character changes: character 5 (the one an evolution grows) keeps his code.
			Assert.Equal(_evolvable, CharInvenManager.GetCharInvenByIndex(5).GetCode());
			Assert.True(CharInvenManager.GetCharInvenByIndex(30).IsNew());
			Assert.Equal(_gold - 20000, UserDataManager.UserData.GetGold());
			Assert.Equal(_material - 20, ItemInvenManager.GetItemInvenByCode(1).GetCount());
			// The effect shows the character before and after, and the awakened skill's buff icon.
			GrowEffectWakeup _effect = LobbyStart.Find<GrowEffectWakeup>();
			Assert.True(_effect._awakenSkillIconParnet.GetChild(0).gameObject.activeInHierarchy);
			// Its close and the grow window's close tap bring the card back: its awakening panel reads the awakening complete, with
			// no forms to compare (no stars) and no awaken button.
			_effect.OnClose();
			LobbyStart.Find<GrowthWindow>().GetComponent<ModalWindow>().OnClose();
			Assert.Equal("Awakening complete", LobbyStart.Text(_awakenInfo._objectComplete));
			Assert.False(_awakenInfo._objectIconContain.activeSelf || _awakenInfo._objectButton.activeInHierarchy);
			Assert.False(_awakenInfo._spriteCurrentStar.gameObject.activeInHierarchy || _awakenInfo._spriteNextStar.gameObject.activeInHierarchy);
		}
	}

	[Fact]
	public void SoulItemLevelUpTakesTheMaterialAndRaisesTheLevel()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject _window = OpenSoulItemInventory().gameObject;
			LobbyStart.RunUntil(() => Shows<SoulItemGridItem>(1) != null);
			Cell<SoulItemGridItem>(1).OnClickSoulItemIcon();
			LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickUpgrade();
			SoulItemLevelupContain _levelUp = LobbyStart.Find<SoulItemLevelupContain>();
			Assert.True(_levelUp.gameObject.activeInHierarchy);
			LobbyStart.RunUntil(() => Shows<SoulItemGrowGridItem>(2) != null);
			Cell<SoulItemGrowGridItem>(2).OnClickSoulItemIcon();
			// The row's gauge reads the level the material's exp reaches and the exp into it.
			LevelUpGauge _gauge = LobbyStart.Find<LevelUpGauge>();
			Assert.Equal("2", LobbyStart.Text(_gauge._objectLevel));
			Assert.Equal("0%", LobbyStart.Text(_gauge._objectExpRate));
			// Its exp: what is left to the top level after the material, and what the material gives.
			SoulItemLevelupTargetGridItem _row = LobbyStart.Find<SoulItemLevelupTargetGridItem>();
			Assert.Equal("Maximum level: 3\nExperience to the maximum level: 150", LobbyStart.Text(_row._objectRemainExp));
			Assert.Equal("Experience gained\n100", LobbyStart.Text(_row._objectGainExp));
			Assert.Equal("100", LobbyStart.Text(_levelUp._objectLevelupGold));
			int _gold = UserDataManager.UserData.GetGold();
			_levelUp.OnClickLevelup();
			Yes();
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(1).GetFullCode() == 1010102);

			string _request = _session.Requests("soulItemLevelUp").Single();
			Assert.Contains("\"inven_index\":\"1\"", _request);
			Assert.Contains("{\"inven_index\":\"2\"}", _request);
			Assert.Null(SoulItemInvenManager.GetTotalSoulItemInvenByIndex(2));
			Assert.Equal(_gold - 100, UserDataManager.UserData.GetGold());
			// The grow window closes by its own close tap.
			GameObject _growWindow = Window("SoulItemGrowWindow - Modal");
			_growWindow.GetComponent<GrowthWindow>().OnClose();
			Assert.False(_growWindow.activeSelf);

			// Another soul item's level up (5, by 6) reaches the level its row previews, and soul item 1 stays as it was.
			int _first = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(1).GetFullCode();
			Cell<SoulItemGridItem>(5).OnClickSoulItemIcon();
			LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickUpgrade();
			LobbyStart.RunUntil(() => Shows<SoulItemGrowGridItem>(6) != null);
			Cell<SoulItemGrowGridItem>(6).OnClickSoulItemIcon();
			string _previewed = LobbyStart.Text(LobbyStart.Find<LevelUpGauge>()._objectLevel);
			_levelUp.OnClickLevelup();
			Yes();
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(6) == null);
			Assert.Contains("\"inven_index\":\"5\"", _session.Requests("soulItemLevelUp")[1]);
			Assert.Equal(_previewed, SoulItemInvenManager.GetTotalSoulItemInvenByIndex(5).GetLevel().ToString());
			Assert.Equal(_first, SoulItemInvenManager.GetTotalSoulItemInvenByIndex(1).GetFullCode());
		}
	}

	[Fact]
	public void CharacterSkillUpTakesTheMaterialAndRaisesTheSkill()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			OpenCharacterCard(1u).OnSkillUpClick();
			SkillLevelUpContain _skillUp = LobbyStart.Find<SkillLevelUpContain>();
			// A material the game accepts: another copy of the same character (8), by its cell.
			LobbyStart.RunUntil(() => Shows<CharGridItem>(8) != null);
			// Each cell reads its state: the copy the skill up takes is usable, the other characters are not.
			Assert.Equal("Usable", LobbyStart.Text(Cell<CharGridItem>(8)._objectStuffState));
			Assert.Contains("Not usable", UnityEngine.Object.FindObjectsOfType<CharGridItem>().Where(_cell => _cell._objectStuffState.activeInHierarchy).Select(_cell => LobbyStart.Text(_cell._objectStuffState)));
			Cell<CharGridItem>(8).OnClickCharIcon();
			// The button reads the gold the skill up costs.
			Assert.Equal("1000", LobbyStart.Text(_skillUp._objectSkillupGold));
			// The target row previews the skill level the material brings (its skill level and one more: +1 to +3).
			SkillUpInformation _preview = Cell<CharSkillUpTargetGridItem>(1)._objectSkillUpInfomation.GetComponent<SkillUpInformation>();
			Assert.Equal("+1", _preview._labelBeforeInfoLevel.text);
			string _previewed = _preview._labelAfterInfoLevel.text;
			// The target row's info opens its card.
			Cell<CharSkillUpTargetGridItem>(1).OnClickTargetCharInfo();
			GameObject _simpleCard = Window("CharCardSimpleWindow");
			Assert.Equal(CharInvenManager.GetCharInvenByIndex(1).GetCharBasic()._name, _simpleCard.GetComponentInChildren<CharDisplay>()._labelName.text);
			_simpleCard.GetComponent<ModalWindow>().OnClose();
			int _gold = UserDataManager.UserData.GetGold();
			_skillUp.OnSkillLevelUpClick();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(8) == null);

			string _request = _session.Requests("charSkillUp").Single();
			Assert.Contains("\"inven_index\":\"1\"", _request);
			Assert.Contains("{\"inven_index\":\"8\"}", _request);
			Assert.Equal(_previewed, "+" + CharInvenManager.GetCharInvenByIndex(1).GetSkillLevel());
			Assert.Equal(_gold - 1000, UserDataManager.UserData.GetGold());

			// Another character's skill up (2, by his copy 9) raises his skill to his row's preview, and not character 1's.
			int _first = CharInvenManager.GetCharInvenByIndex(1).GetSkillLevel();
			LobbyStart.Find<GrowthWindow>().GetComponent<ModalWindow>().OnClose();
			Window("CharCardWindow").GetComponent<ModalWindow>().OnClose();
			Cell<CharInventoryGridItem>(2).OnClickCharIcon();
			Window("CharCardWindow").GetComponent<CharCardModalWindow>().OnSkillUpClick();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(9) != null);
			Cell<CharGridItem>(9).OnClickCharIcon();
			_previewed = Cell<CharSkillUpTargetGridItem>(2)._objectSkillUpInfomation.GetComponent<SkillUpInformation>()._labelAfterInfoLevel.text;
			_skillUp.OnSkillLevelUpClick();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(9) == null);
			Assert.Contains("\"inven_index\":\"2\"", _session.Requests("charSkillUp")[1]);
			Assert.Equal(_previewed, "+" + CharInvenManager.GetCharInvenByIndex(2).GetSkillLevel());
			Assert.Equal(_first, CharInvenManager.GetCharInvenByIndex(1).GetSkillLevel());
		}
	}

	[Fact]
	public void CharacterSynthesisTakesBothMaterialsAndGivesTheReward()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
			LobbyStart.Find<CharInventoryWindow>().OnClickSynthesis();
			CharSynthesisContain _synthesis = LobbyStart.Find<CharSynthesisContain>();
			Assert.True(_synthesis.gameObject.activeInHierarchy);
			// The leader (1) is refused; the two full-skill characters of one group are taken.
			LobbyStart.RunUntil(() => Shows<CharGridItem>(6) != null);
			foreach (uint _index in new uint[] { 1, 5, 6 })
			{
				Cell<CharGridItem>(_index).OnClickCharIcon();
			}
			// The two materials name the box they make, and the button its gold.
			Assert.Equal("[ffffff]Hero Box[-]", LobbyStart.Text(LobbyStart.Find<CharShythesisTargetGridItem>()._objectRandomBoxName));
			Assert.Equal("1000", LobbyStart.Text(_synthesis._objectSynthesisGold));
			int _gold = UserDataManager.UserData.GetGold();
			_synthesis.OnClickSynthesis();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(7) != null);

			Assert.Contains("{\"synthesis_code\":\"101\",\"stuff_index1\":\"5\",\"stuff_index2\":\"6\"}", _session.Requests("charSynthesis").Single());
			Assert.Null(CharInvenManager.GetCharInvenByIndex(5));
			Assert.Null(CharInvenManager.GetCharInvenByIndex(6));
			Assert.NotNull(CharInvenManager.GetCharInvenByIndex(1));
			Assert.Equal(1031, CharInvenManager.GetCharInvenByIndex(7).GetCode());
			Assert.Equal(_gold - 1000, UserDataManager.UserData.GetGold());
		}
	}

	[Fact]
	public void SkillTransmissionMovesASkillLevelAndTakesTheGems()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
			LobbyStart.Find<CharInventoryWindow>().OnClickCharSkillTransmission();
			CharSkillTransmissionContaion _transmission = LobbyStart.Find<CharSkillTransmissionContaion>();
			Assert.True(_transmission.gameObject.activeInHierarchy);
			LobbyStart.RunUntil(() => Shows<CharGridItem>(5) != null);
			Cell<CharGridItem>(5).OnClickCharIcon();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(1) != null);
			Cell<CharGridItem>(1).OnClickCharIcon();
			Assert.Equal("100", LobbyStart.Text(_transmission._objectTransmissionButton));
			// The ticket button's tap, with no skill passing ticket held, says so and asks nothing.
			LobbyStart.TapWhenOn(_transmission._objectTransmissionTicketButton);
			Assert.Equal("You need a skill passing ticket.", Window("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			Window("MessageBox").GetComponent<MessageBox>().OnOk();
			int _jewelry = UserDataManager.UserData.GetJewelry();
			_transmission.OnClickTransmission();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(1).GetSkillLevel() == 2);

			Assert.Contains("\"transfer_char_index\":\"5\",\"receiver_char_index\":\"1\"", _session.Requests("transferSkill").Single());
			Assert.Equal(2, CharInvenManager.GetCharInvenByIndex(5).GetSkillLevel());
			Assert.Equal(_jewelry - 100, UserDataManager.UserData.GetJewelry());
		}
	}

	/// <summary>The active rows (cells) of type T under the scene, in their order of the list.</summary>
	static T[] Rows<T>() where T : Component
	{
		return UnityEngine.Object.FindObjectsOfType<T>().Where(_row => _row.gameObject.activeInHierarchy).OrderByDescending(_row => _row.transform.localPosition.y).ToArray();
	}

	[Fact]
	public void CharacterCardWindowsShowTheCharactersValuesAndItsPosts()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Character 1's skill preview: a row for each level of its skill, its own level (1) marked.
			CharCardModalWindow _card = OpenCharacterCard(1u);
			// The card's view opens on the knight's illustration; its battle image button shows his card image instead (and takes
			// no tap while it shows), its illustration button the illustration again.
			CharDetailViewer _view = _card.GetComponentInChildren<CharDetailViewer>();
			Assert.True(_view._objectCharIllustviewer.activeSelf && !_view._objectCharacter.activeSelf);
			LobbyStart.TapWhenOn(_view._objectBattleImageViewButton);
			Assert.True(_view._objectCharacter.activeSelf && !_view._objectCharIllustviewer.activeSelf);
			Assert.False(_view._objectBattleImageViewButton.GetComponent<Collider>().enabled);
			LobbyStart.TapWhenOn(_view._objectIllustViewButton);
			Assert.True(_view._objectCharIllustviewer.activeSelf && !_view._objectCharacter.activeSelf);
			_card.OnClickSkillPreview();
			LobbyStart.RunUntil(() => Rows<SkillPreviewGridItem>().Length > 0);
			Assert.Equal(new[] { "+0", "+1", "+2", "+3" }, Rows<SkillPreviewGridItem>().Select(_row => _row._labelSkillLevel.text));
			Assert.All(Rows<SkillPreviewGridItem>(), _row => Assert.Equal("Knight Strike", _row._labeSkillName.text));
			Assert.Equal(new[] { false, true, false, false }, Rows<SkillPreviewGridItem>().Select(_row => _row._objectSelectLine.activeSelf));
			// The stat preview opens on its level; a tap on its level button shows the next level's health.
			_card.OnClickStatePreview();
			CharAbilltySimulatorWindow _simulator = LobbyStart.Find<CharAbilltySimulatorWindow>();
			Assert.Equal(CharInvenManager.GetCharInvenByIndex(1).GetLevel().ToString() + "/30", _simulator._labelCurrentLevel.text + _simulator._labelMaxLevel.text);
			int _health = int.Parse(_simulator._labelHealthTotal.text);
			_simulator.OnPressAddLevel();
			_simulator.OnReleaseAddLevel();
			Assert.Equal((CharInvenManager.GetCharInvenByIndex(1).GetLevel() + 1).ToString(), _simulator._labelCurrentLevel.text);
			Assert.True(int.Parse(_simulator._labelHealthTotal.text) > _health);
			// Where to get it: its places, by mode and place.
			_card.OnClickGetInfo();
			Assert.Equal(new[] { "Season 1 Campaign / Lobby", "Missions / Missions" }, Rows<PlaceGridItem>().Select(_row => _row._labelMode.text + " / " + _row._labelPlace.text));
			// The help's skill page.
			_card.OnClickAbilltyHelpBySkill();
			Assert.Equal(new[] { false, true }, LobbyStart.Find<CharAbilltyHelpWindow>()._objectHelpWindow.Select(_page => _page.activeSelf));
			// Its illustration: its name, its illustration and its story.
			Assert.True(_card._objectIllustrationButton.GetComponent<BoxCollider>().enabled);
			_card._objectIllustrationButton.SendMessage("OnClick");
			IllustrationWindow _illustration = LobbyStart.Find<IllustrationWindow>();
			Assert.Equal("Knight", LobbyStart.Text(_illustration._objectCharName));
			Assert.StartsWith("npc101_1", _illustration._objectNpcPrefab.transform.GetChild(0).name);
			// Its voice's actor, and its voice button plays the knight's first line.
			Assert.Equal("Voice: the Knight's actor", LobbyStart.Text(_illustration._objectActorName));
			_illustration._objectPlayVoice.SendMessage("OnClick");
			Assert.Equal("voice101_1", SoundManager.instance.GetCurrentAudioClipName(SoundType.ST_VOICE));
			Assert.Equal("A knight sworn to guard the frontier.", LobbyStart.Text(_illustration.GetComponentInChildren<IllustrationMainStoryContain>()._objectCharText));
			// Its sub-story tab lists the knight's story, with its two heroes' icons.
			_illustration.GetComponent<TabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			IllustrationSubStoryGridItem _story = Rows<IllustrationSubStoryGridItem>().Single();
			Assert.Equal("The Knight's Oath", LobbyStart.Text(_story._objectTitle));
			Assert.Equal(2, _story.GetComponentsInChildren<IconSelectTrigger>().Length);
			Assert.False(_illustration.GetComponentInChildren<IllustrationSubStoryContain>()._objectEmptyMessage.activeSelf);
			// Its show button tells the story: the knight's line.
			_story._objectShowButton.SendMessage("OnClick");
			LargeTalkWindow _talk = null;
			LobbyStart.RunUntil(() => (_talk = Object.FindObjectOfType<LargeTalkWindow>()) != null && _talk._talkLabel.text != "" && _talk._talkLabel.alpha == 1f, 30f);
			Assert.Equal("Knight: I swore to hold this frontier. While I stand, it will not fall.", LobbyStart.Text(_talk._leftNameObject) + ": " + _talk._talkLabel.text);
			_talk.OnClickNextStep();
			LobbyStart.RunUntil(() => !_talk.gameObject.activeInHierarchy);
			_illustration.OnCloseWindow();
			Assert.False(_illustration.gameObject.activeSelf);

			// Its posts: the character's board (main code 0, its unique code), the best post first.
			_card.OnClickPostsButton();
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length == 2);
			ReviewWindow _review = LobbyStart.Find<ReviewWindow>();
			Assert.Contains("\"select_type\":\"0\",\"board_main\":\"0\",\"board_sub\":\"101\"", _session.Requests("selectBoard").Single());
			Assert.Equal("Knight", _review._labelTitle.text);
			ReviewGridItem[] _posts = Rows<ReviewGridItem>();
			Assert.Equal(new[] { "[Rookie] Lv.12 2h", "[Searched] Lv.30 1d" }, _posts.Select(_row => _row._labelWriterId.text + " " + _row._labelWriterLevel.text + " " + _row._writeSecText.text));
			// A writer's name opens his card, which names him as his post does.
			_posts[0].OnIDButtonClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<PlayerUserInfoContain>()?._labelUserName.text == "Rookie");
			LobbyStart.Find<PlayerInfoCardWindow>().GetComponent<ModalWindow>().OnClose();
			Assert.Equal(new[] { true, false }, _posts.Select(_row => _row._objectBestIcon.activeSelf));
			// A like on the second post counts it.
			_posts[1].OnClickButton();
			LobbyStart.RunUntil(() => _posts[1]._labelPostsThanksPoint.text == "1");
			Assert.Contains("\"board_main\":\"0\",\"board_sub\":\"101\",\"board_index\":\"5\"", _session.Requests("likeBoard").Single());
			// The player's own posts' tab, and its post deleted.
			_review._objectTabTypeButton[1].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length == 1);
			Assert.Contains("\"select_type\":\"1\"", _session.Requests("selectBoard")[1]);
			Assert.Equal("My first post.", Rows<ReviewGridItem>()[0]._labelDocument.text);
			Rows<ReviewGridItem>()[0].OnClickButton();
			Assert.Equal("Delete this post?", Yes());
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length == 0);
			Assert.Contains("\"board_index\":\"6\",\"user_index\":\"1\"", _session.Requests("deleteBoard").Single());
			// Back on all posts, a post the player writes shows in the list, below the best post.
			_review._objectTabTypeButton[0].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length == 2);
			_review._inputScript.value = "Guard first, then strike.";
			_review.OnSubmit();
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length == 3);
			Assert.Equal("Guard first, then strike.", Rows<ReviewGridItem>()[1]._labelDocument.text);
			// A second post is a post of its own: the own posts' tab lists both, the newest first.
			_review._inputScript.value = "Then strike again.";
			_review.OnSubmit();
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length == 4);
			_review._objectTabTypeButton[1].SendMessage("OnPress", true);
			LobbyStart.RunUntil(() => Rows<ReviewGridItem>().Length > 0);
			Assert.Equal(new[] { "Then strike again.", "Guard first, then strike." }, Rows<ReviewGridItem>().Select(_row => _row._labelDocument.text));
			_review.GetComponent<ModalWindow>().OnClose();

			// The card's next button shows the next character of the inventory, whom its leader button makes the leader.
			int _sortPosition = CharInvenManager.GetCharItemSortArrayByIndex(1);
			Assert.Equal(_sortPosition > 0, _card._objectInvenSelectPrev.GetComponent<BoxCollider>().enabled);
			_card._objectInvenSelectNext.SendMessage("OnClick");
			Assert.True(_card._objectInvenSelectPrev.GetComponent<BoxCollider>().enabled);
			uint _next = CharInvenManager.GetCharSortInvenBasicByArray(_sortPosition + 1).GetIndex();
			_card.OnClickLeader();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetLeaderChar() == _next);
			Assert.Contains("\"inven_index\":\"" + _next + "\"", _session.Requests("updateLeaderChar").Single());
			Assert.EndsWith("is now your leader.", Window("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			_card.GetComponent<ModalWindow>().OnClose();

			// The character book's story button of character 101 opens the same illustration; character 102's, who has none, is
			// greyed and takes no tap.
			LobbyButtonTabLink _link = UnityEngine.Object.FindObjectsOfType<LobbyButtonTabLink>().Single(_l => _l.name == "DictionaryButton");
			_link.SendMessage("OnClick");
			LobbyStart.RunUntil(() => _link._objectTabWindow.activeInHierarchy);
			LobbyStart.Find<CharSetContain>()._objectSortButtonList[1].GetComponent<GridItemSortButton>().OnClickButton();
			FieldInfo _shown = typeof(DictionaryCharGridItem).GetField("_charBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			System.Func<int, DictionaryCharStoryButton> _storyButton = _code => UnityEngine.Object.FindObjectsOfType<DictionaryCharStoryButton>().Single(_button => _button.gameObject.activeInHierarchy
				&& ((CharBasic)_shown.GetValue(_button._objectOwner.GetComponent<DictionaryCharGridItem>()))?.GetUniqueCode() == _code);
			Assert.False(_storyButton(102).GetComponent<BoxCollider>().enabled);
			Assert.True(_storyButton(102)._objectShadow.activeSelf);
			Assert.True(_storyButton(101).GetComponent<BoxCollider>().enabled);
			_storyButton(102).SendMessage("OnClick");
			Assert.False(_illustration.gameObject.activeSelf);
			_storyButton(101).SendMessage("OnClick");
			Assert.True(_illustration.gameObject.activeSelf);
			Assert.Equal("Knight", LobbyStart.Text(_illustration._objectCharName));
		}
	}

	[Fact]
	public void GrowthSelectWindowListsTargetsAndEvolutionShowsItsCost()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Level up's select window lists the characters below their max level, character 2 (the target) picked; a
			// second picked and confirmed is a second target row.
			CharCardModalWindow _card = OpenCharacterCard(2u);
			_card.OnLevelUpClick();
			LevelUpContain _levelUp = LobbyStart.Find<LevelUpContain>();
			_levelUp.OnClickLevelupCharSelect();
			LobbyStart.RunUntil(() => Rows<CharLevelupGridItem>().Length > 0);
			CharLevelupGridItem[] _cells = Rows<CharLevelupGridItem>().Where(_cell => Shown(_cell) != 0).ToArray();
			Assert.Equal(CharInvenManager.GetAllInvenList().Count(_char => !_char.IsMaxLevel()), _cells.Length);
			Assert.Equal("Mage", LobbyStart.Text(Cell<CharLevelupGridItem>(3)._objectCharName));
			Assert.Equal(new uint[] { 2 }, _cells.Where(_cell => _cell._objectSelect.activeSelf).Select(Shown));
			Cell<CharLevelupGridItem>(3).OnClickCharIcon();
			CharLevelupTargetSelectWindow _select = _levelUp._objectLevelupCharSelectWindow.GetComponent<CharLevelupTargetSelectWindow>();
			Assert.Equal("Selected (2/10)", LobbyStart.Text(_select._objectSelectItemList.GetComponent<CharLevelupSelectItemList>()._objectSelectCount));
			_select.OnClickConfirm();
			LobbyStart.RunUntil(() => Rows<CharLevelupTargetGridItem>().Length == 2);
			Assert.Equal(new uint[] { 2, 3 }, Rows<CharLevelupTargetGridItem>().Select(Shown));
			Assert.False(_select.gameObject.activeSelf);
			// Each target takes the materials picked while its row is the selected one: 6 for the first, 8 after the second's
			// tap (100 exp each); its info tap opens its card. One level up grows both.
			LobbyStart.RunUntil(() => Shows<CharGridItem>(8) != null);
			Cell<CharGridItem>(6).OnClickCharIcon();
			Cell<CharLevelupTargetGridItem>(3).OnSelectItem();
			Cell<CharGridItem>(8).OnClickCharIcon();
			Cell<CharLevelupTargetGridItem>(3).OnClickTargetCharInfo();
			GameObject _simpleCard = Window("CharCardSimpleWindow");
			Assert.True(_simpleCard.activeInHierarchy);
			Assert.Equal("Mage", _simpleCard.GetComponentInChildren<CharDisplay>()._labelName.text);
			_simpleCard.GetComponent<ModalWindow>().OnClose();
			_levelUp.OnClickLevelup();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(8) == null);
			string _request = _session.Requests("charLevelUp").Single();
			Assert.Contains("{\"inven_index\":\"2\",\"max_level\":\"0\",\"0\":{\"inven_index\":\"6\"},\"list_count\":\"1\"}", _request);
			Assert.Contains("{\"inven_index\":\"3\",\"max_level\":\"0\",\"0\":{\"inven_index\":\"8\"},\"list_count\":\"1\"}", _request);
			Assert.Equal(100, CharInvenManager.GetCharInvenByIndex(2).GetExpert());
			Assert.Equal(2, CharInvenManager.GetCharInvenByIndex(3).GetLevel());
			GrowEffectLevelup _effect = LobbyStart.Find<GrowEffectLevelup>();
			LobbyStart.RunUntil(() => _effect._objectButtonClose.activeSelf, 30f);
			// Its result icons show each target's level: 2's stays 5, 3's reaches 2.
			Assert.Equal(new[] { "5", "2" }, _effect._transformCharIconArray.Take(2).Select(_icon => LobbyStart.Text(_icon.GetComponentInChildren<GrowEffectLevelupCharItem>()._objectLevel)));
			_effect.OnClose();
			_levelUp._objectMainModalWindow.GetComponent<ModalWindow>().OnClose();
			_card.GetComponent<ModalWindow>().OnClose();

			// Character 5's evolution: its bar names the action and its gold.
			Cell<CharInventoryGridItem>(5).OnClickCharIcon();
			_card.OnEvolutionClick();
			CharacterGrowCurrencyBar _bar = LobbyStart.Find<CharEvolutionContain>()._objectCurrency.GetComponent<CharacterGrowCurrencyBar>();
			Assert.Equal("evolve", _bar._labelActionButtonTitle.text);
			Assert.Equal("5,000", _bar._labelActionButtonGold.text);
			// Its next view: the evolved character's card, at level 1.
			LobbyStart.Find<CharEvolutionContain>().OnSelectNextCharaterInfoView();
			Assert.True(_simpleCard.activeInHierarchy);
			Assert.Equal(CharInfoData.GetCharBasicByCode(1012)._name, _simpleCard.GetComponentInChildren<CharDisplay>()._labelName.text);
			Assert.Equal("Lv.1", _simpleCard.GetComponentInChildren<CharSimpleAbilltyInfo>()._labelCharCurrentLevel.text);
		}
	}

	[Fact]
	public void EquipmentRepeatSettingAndSmeltingPreviewOpen()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Rune 40's upgrade: its potion toggle names the potion the player lacks; its repeat setting opens on the
			// game's repeat count, the press on its plus button adds one.
			CharEquipmentSmallMenu _menu = EquipmentMenu(40u);
			_menu.OnClickUpgrade();
			EquipUpgradeContain _upgrade = Window("EquipmentUpgradeWindow").GetComponent<EquipUpgradeContain>();
			_upgrade.OnClickPromoteResource();
			Assert.Equal("Rune Potion is not enough.", Window("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			_upgrade.OnClickRepeatSetting();
			EquipUpgradeRepeatSettingWindow _repeat = LobbyStart.Find<EquipUpgradeRepeatSettingWindow>();
			Assert.Equal(GameDefaultData.Data._repeatRuneUpgradeCount.ToString(), _repeat._labelCurrentOptionCount.text);
			_repeat.OnPressPlusRepeat();
			_repeat.OnReleasePlusRepeat();
			Assert.Equal((GameDefaultData.Data._repeatRuneUpgradeCount + 1).ToString(), _repeat._labelCurrentOptionCount.text);
			_repeat.OnClose();
			Assert.False(_repeat.gameObject.activeSelf);
			// Opened again, its target grades: rune 40 (+0) has reached none, so the tapped +6 is the one checked.
			_upgrade.OnClickRepeatSetting();
			ButtonEnableByType[] _options = new[] { _repeat._objectOption1, _repeat._objectOption2, _repeat._objectOption3 }.Select(_option => _option.GetComponent<ButtonEnableByType>()).ToArray();
			_repeat._objectOption2.SendMessage("OnClick");
			Assert.Equal(new[] { false, true, false }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_SELECT].activeSelf));
			_repeat.OnClose();
			_upgrade.OnClickUpgradeClose();
			// Rune 3 (+8)'s repeat setting, opened on the target +9: its +3 and +6 stand locked and take no tap, so +9 stays the
			// target its repeat runs to (its alarm); the rune's one grade up reaches it, so the run ends on its words, and its
			// result's OK (+9, the top) closes the window.
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(3) != null);
			Cell<EquipGridItem>(3).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickUpgrade();
			_upgrade.OnClickRepeatSetting();
			_repeat._objectOption1.SendMessage("OnClick");
			_repeat._objectOption2.SendMessage("OnClick");
			Assert.Equal(new[] { true, true, false }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_LOCK].activeSelf));
			Assert.Equal(new[] { false, false, true }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_SELECT].activeSelf));
			_repeat.OnClickUpGrade();
			EquipUpgradeRepeatAlarm _alarm = _upgrade._objectEquipUpgradeRepeatAlarm.GetComponent<EquipUpgradeRepeatAlarm>();
			LobbyStart.RunUntil(() => _alarm.gameObject.activeSelf);
			Assert.Equal("Target +9: " + (GameDefaultData.Data._repeatRuneUpgradeCount - 1) + " left", _alarm._labelRemainText.text);
			EquipUpgradeResultEffect _result = _upgrade._objectResultEff.GetComponent<EquipUpgradeResultEffect>();
			LobbyStart.RunUntil(() => _result._objectOkButton.activeSelf);
			Assert.Equal("The equipment has already reached the target grade.", Window("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			_result.OnClose();
			Assert.False(_upgrade.gameObject.activeSelf);

			// Rune 41's smelting: its preview names the rune and shows each option grade's value at +3, then +6.
			LobbyStart.RunUntil(() => Shows<EquipGridItem>(41) != null);
			Cell<EquipGridItem>(41).OnClickEquipIcon();
			LobbyStart.Find<CharEquipmentSmallMenu>().OnClickSmelting();
			EquipmentSmeltingContain _contain = LobbyStart.Find<EquipmentSmeltingContain>();
			_contain.OnClickPrevInfo();
			EquipmentSmeltingPreviewWindow _preview = LobbyStart.Find<EquipmentSmeltingPreviewWindow>();
			Assert.Equal(EquipInvenManager.GetEquipInvenByIndex(41).GetBasic()._mainBasic._name + " refining preview", _preview._labelTitle.text);
			Assert.Equal("+3", _preview._labelEquipLevel.text);
			EquipSmeltingReviewOptionGradeItem[] _grades = _preview._objectGradeItemList.Select(_item => _item.GetComponent<EquipSmeltingReviewOptionGradeItem>()).ToArray();
			Assert.Equal(new[] { "Attack 1", "Attack 6" }, new[] { _grades[1], _grades[6] }.Select(_grade => LobbyStart.Text(_grade._objectOptionTextName1) + " " + LobbyStart.Text(_grade._objectOptionTextValue2)));
			_preview.OnClickPlus();
			Assert.Equal("+6", _preview._labelEquipLevel.text);
			Assert.Equal("2", LobbyStart.Text(_grades[1]._objectOptionTextValue2));
			_preview.GetComponent<ModalWindow>().OnClose();
			// Its repeat setting, and its material's tooltip.
			_contain.OnClickOpenRepeatSetting();
			Assert.True(LobbyStart.Find<EquipSmeltingRepeatSettingWindow>()._objectSortActionButton.activeSelf);
			_contain.OnClickResoueceInfo();
			Assert.Equal("Refines runes' options.", Window("ResourceTooltip").GetComponent<ResourceTooltip>()._labelResourceInfo.text);
			// Option smelting's info: the option of each rune of its group.
			Window("EquipmentSmeltingWindow").GetComponentInChildren<BattleLogTabWindow>()._objectButtonList[1].SendMessage("OnPress", true);
			LobbyStart.Find<EquipmentOptionSmeltingContain>().OnClickPrevInfo();
			EquipSubOptionInfoWindow _info = LobbyStart.Find<EquipSubOptionInfoWindow>();
			Assert.Equal(new[] { "Health 10", "Health 20" }, Enumerable.Range(0, 2).Select(i => _info._labelName[i].text + " " + _info._labelValue[i].text));
		}
	}

	[Fact]
	public void SoulItemLockedIsKeptOutOfLevelUpAndUnlocked()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// Soul item 2's menu locks it: the request and its state read back as locked (2), its button's lock image.
			OpenSoulItemInventory();
			LobbyStart.RunUntil(() => Shows<SoulItemGridItem>(2) != null);
			Cell<SoulItemGridItem>(2).OnClickSoulItemIcon();
			SoulItemViewerSmallMenu _menu = LobbyStart.Find<SoulItemViewerSmallMenu>();
			_menu.OnClickLock();
			LobbyStart.RunUntil(() => _session.Requests("soulItemInvenLock").Count == 1);
			Assert.Contains("\"inven_index\":\"2\",\"inven_lock\":\"1\"", _session.Requests("soulItemInvenLock")[0]);
			Assert.True(SoulItemInvenManager.GetSoulItemInvenByIndex(2).IsLock());
			Assert.Equal((int)SoulItemInvenState.SIIS_LOCK, SoulItemInvenManager.GetSoulItemInvenByIndex(2).GetState());
			Assert.Equal("icon_lock", _menu._objectLockButton.GetComponent<UISprite>().spriteName);

			// Soul item 1's level up: the locked one shows its lock and its tap is refused.
			Cell<SoulItemGridItem>(1).OnClickSoulItemIcon();
			LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickUpgrade();
			LobbyStart.RunUntil(() => Shows<SoulItemGrowGridItem>(2) != null);
			Assert.True(Cell<SoulItemGrowGridItem>(2)._objectLock.activeSelf);
			Cell<SoulItemGrowGridItem>(2).OnClickSoulItemIcon();
			Assert.Equal("A locked soul item cannot be used.", Window("MessageBox").GetComponent<MessageBox>()._labelMent.text);
			LobbyStart.Find<SoulItemLevelupContain>().OnClickLevelup();
			Assert.Empty(_session.Requests("soulItemLevelUp"));
			Window("SoulItemGrowWindow - Modal").GetComponent<GrowthWindow>().OnClose();

			// Its menu's second tap unlocks it.
			Cell<SoulItemGridItem>(2).OnClickSoulItemIcon();
			LobbyStart.Find<SoulItemViewerSmallMenu>().OnClickLock();
			LobbyStart.RunUntil(() => _session.Requests("soulItemInvenLock").Count == 2);
			Assert.Contains("\"inven_index\":\"2\",\"inven_lock\":\"0\"", _session.Requests("soulItemInvenLock")[1]);
			Assert.False(SoulItemInvenManager.GetSoulItemInvenByIndex(2).IsLock());
		}
	}

	/// <summary>
	/// The card's parts: character 2's (Guardian's) empty first rune slot, tapped, opens the equipment inventory for it; its
	/// set panel names his set (Vanguard) with its two members, a member's icon opens his simple card and the set's help its
	/// tooltip; the card's section tab (the rune's, 2) slides its panel to that section.
	/// </summary>
	[Fact]
	public void TheCardsRuneSlotSetPanelAndSectionTabsAnswerTheirTaps()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CharCardModalWindow _card = OpenCharacterCard(2);
			CharAbilltySlotInfo _slots = _card.GetComponentInChildren<CharAbilltySlotInfo>();
			LobbyStart.RunUntil(() => _slots._objectEmptySlot[0].activeSelf && _slots._objectEmptySlot[1].activeSelf);
			_slots._objectEmptySlot[0].GetComponent<IconSelectTrigger>().OnClick();
			EquipmentWindow _equipment = Window("EquipmentWindow").GetComponent<EquipmentWindow>();
			LobbyStart.RunUntil(() => _equipment.gameObject.activeInHierarchy);
			_equipment.SendMessage("OnClose");

			CharSetInfoMation _set = _card.GetComponentInChildren<CharSetInfoMation>();
			Assert.Equal("Vanguard", _set._labelSetEffectName.text);
			Assert.Equal(new[] { true, true, false }, _set._objectSetCharIcon.Select(_member => _member.activeSelf));
			_set._objectSetCharIcon[0].GetComponent<CharDisplayIconItem>().OnClickSetCharIcon();
			Assert.True(FindObjectManager.instance.GetObject("CharCardSimpleWindow").activeSelf);
			_set.OnClickSetEffectTooltip();
			DeckSetTooltip _tooltip = LobbyStart.Find<DeckSetTooltip>();
			Assert.Equal("Vanguard", _tooltip._labelName.text);

			_card.GetComponentsInChildren<ScrollTabIndexButton>().Single(_tab => _tab._scrollTabIndex == 2).OnClickButton();
			PanelSlideMove _slide = _card.GetComponent<PanelSlideMove>();
			LobbyStart.RunUntil(() => _slide._uiPanel.clipOffset.y == 600f);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The level-up row's material slots show the materials picked (6, then 5); the first slot's tap takes its material
	/// back, so the level-up takes only the other.
	/// </summary>
	[Fact]
	public void AMaterialIsTakenBackFromItsLevelUpSlot()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CharCardModalWindow _card = OpenCharacterCard(2);
			_card.OnLevelUpClick();
			LevelUpContain _levelUp = LobbyStart.Find<LevelUpContain>();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(6) != null);
			Cell<CharGridItem>(6).OnClickCharIcon();
			Cell<CharGridItem>(5).OnClickCharIcon();
			CharacterGrowStuffIcon _slot = LobbyStart.Find<CharLevelupTargetGridItem>()._objectStuffIconArray[0].GetComponent<CharacterGrowStuffIcon>();
			IconSelectTrigger _icon = _slot.GetComponentInChildren<IconSelectTrigger>();
			LobbyStart.RunUntil(() => _icon.gameObject.activeSelf);
			_icon.OnClick();
			_levelUp.OnClickLevelup();
			Yes();
			LobbyStart.RunUntil(() => CharInvenManager.GetCharInvenByIndex(5) == null);
			string _request = _session.Requests("charLevelUp").Single();
			Assert.Contains("{\"inven_index\":\"5\"}", _request);
			Assert.DoesNotContain("{\"inven_index\":\"6\"}", _request);
			Assert.NotNull(CharInvenManager.GetCharInvenByIndex(6));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The skill transmission's slots show the giver and the receiver picked from the list, each with his character icon (the
	/// icon's unique index: the giver's inventory 5, the receiver's 1).
	/// </summary>
	[Fact]
	public void SkillTransmissionSlotsShowTheGiverAndTheReceiver()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<LobbyButtonLeaderChar>().SendMessage("OnClick");
			LobbyStart.Find<CharInventoryWindow>().OnClickCharSkillTransmission();
			CharSkillTransmissionContaion _transmission = LobbyStart.Find<CharSkillTransmissionContaion>();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(5) != null);
			Cell<CharGridItem>(5).OnClickCharIcon();
			LobbyStart.RunUntil(() => Shows<CharGridItem>(1) != null);
			Cell<CharGridItem>(1).OnClickCharIcon();
			LobbyStart.RunUntil(() => _transmission._objectTransferCharItem.GetComponentInChildren<IconStar>() != null && _transmission._objectReciverCharItem.GetComponentInChildren<IconStar>() != null);
			FieldInfo _unique = typeof(IconSelectTrigger).GetField("_uniqueIndex", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(5u, (uint)_unique.GetValue(_transmission._objectTransferCharItem.GetComponentInChildren<IconSelectTrigger>()));
			Assert.Equal(1u, (uint)_unique.GetValue(_transmission._objectReciverCharItem.GetComponentInChildren<IconSelectTrigger>()));
			Assert.Empty(EngineHost.exceptions);
		}
	}
}
