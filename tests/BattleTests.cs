using System;
using System.IO;
using System.IO.Compression;
using System.Runtime.Serialization.Formatters.Binary;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Host;
using AssetBundles;
using UnityEngine;
using Xunit;

/// <summary>
/// Battle rules on live characters. Each test builds the tables a character needs as the game
/// reads them: an "xml" bundle (balance, costumes, character value, deck sets, formations) and a
/// "bytes" bundle of BinaryFormatter tables (growth, designs, characters, skills, skill texts).
/// Character 101 has skill 500 (no cool time); character 102 has skill 600, a two-turn cool time.
/// </summary>
public class BattleTests : IDisposable
{
	string _oldURL;

	public BattleTests()
	{
		TestEngine.Reset();
		string _bundleFolder = Path.Combine(Application.persistentDataPath, "bundles");
		Directory.CreateDirectory(_bundleFolder);
		WriteBundle(Path.Combine(_bundleFolder, "xml"), new Dictionary<string, byte[]>
		{
			{ "CharBalanceList.xml", System.Text.Encoding.UTF8.GetBytes("<CharBalanceBasicList><_reduceEfficiency>0.4</_reduceEfficiency><_specialGrowLevelFrequency>10</_specialGrowLevelFrequency></CharBalanceBasicList>") },
			{ "CostumeBasicList.xml", System.Text.Encoding.UTF8.GetBytes("<CostumeBasicList />") },
			{ "CharValueBasic.xml", System.Text.Encoding.UTF8.GetBytes("<CharValueBasic />") },
			{ "CharDeckSetBasicList.xml", System.Text.Encoding.UTF8.GetBytes("<CharDeckSetBasicList />") },
			{ "FormationBasicList.xml", System.Text.Encoding.UTF8.GetBytes("<FormationBasicList />") },
		});
		WriteBundle(Path.Combine(_bundleFolder, "bytes"), new Dictionary<string, byte[]>
		{
			{ "CharGrowthBasicList.bytes", Bin(new CharGrowthBasicList { _itemList = new List<CharGrowthBasic>() }) },
			{ "CharDesignBasicList.bytes", Bin(new CharDesignBasicList { _itemList = new List<CharDesignBasic>() }) },
			{ "CharBasicList.bytes", Bin(new CharBasicList { _itemList = new List<CharBasic>
				{
					new CharBasic { _code = 101, _type = 1, _health = 1000f, _skill = 500 },
					new CharBasic { _code = 102, _type = 1, _health = 1000f, _skill = 600 },
				} }) },
			{ "SkillBasicList.bytes", Bin(new SkillBasicList { _itemList = new List<SkillBasic>
				{
					new SkillBasic { _code = 500 },
					new SkillBasic { _code = 600, _coolTimeCount = 2 },
				} }) },
			{ "SkillBasicListText" + AppLocaleData.Data.LocalePath() + ".bytes", Bin(new LocalTextBasicList { _itemList = new List<LocalTextBasic>() }) },
		});
		_oldURL = AssetBundleManager.BaseDownloadingURL;
		ResetTables();
		AssetBundleManager.BaseDownloadingURL = _bundleFolder + "/";
	}

	public void Dispose()
	{
		ResetTables();
		AssetBundleManager.BaseDownloadingURL = _oldURL;
	}

	static void ResetTables()
	{
		AssetBundleManager.ReGameInit();
		ResourceManager.ReGameInit();
		CharInfoData.ReGameInit();
		SkillInfoData.ReGameInit();
		CharBalanceData.ReGameInit();
		CostumeData.ReGameInit();
		CharValueData.ReGameInit();
		CharDeckSetData.ReGameInit();
		DeckFormationData.ReGameInit();
		BattlePlayManager.Initialize();
	}

	static byte[] Bin(object _table)
	{
		using (MemoryStream _stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(_stream, _table);
			return _stream.ToArray();
		}
	}

	static void WriteBundle(string _path, Dictionary<string, byte[]> _files)
	{
		using (ZipArchive _zip = ZipFile.Open(_path, ZipArchiveMode.Create))
		{
			foreach (KeyValuePair<string, byte[]> _file in _files)
			{
				using (Stream _entry = _zip.CreateEntry(_file.Key).Open())
					_entry.Write(_file.Value, 0, _file.Value.Length);
			}
		}
	}

	static BattleCharData LiveChar(int _code, TeamType _team)
	{
		BattleCharData _char = new BattleCharData(new SimpleBattleData(_code, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, false));
		_char.SetTeam(_team);
		return _char;
	}

	/// <summary>
	/// A buff (type 1) keeps its whole duration when the target dodges; a dodged debuff (type 2)
	/// keeps only the balance table's share (5 turns at 0.4: 2 turns). The count runs only on the
	/// buff's own turn type (1: the owner's attack, as GameManager ticks the acting character;
	/// 0 is the round tick of every character), and the buff leaves the owner when it runs out.
	/// </summary>
	[Theory]
	[InlineData(BuffType.BT_BUFF, 3, true, 3)]
	[InlineData(BuffType.BT_DEBFF, 5, true, 2)]
	[InlineData(BuffType.BT_DEBFF, 5, false, 5)]
	public void ABuffRunsOutAfterItsTurnsOnItsOwnTurnType(int _type, int _turn, bool _dodge, int _turnsLeft)
	{
		BattleCharData _owner = LiveChar(101, TeamType.TEAM_BLUE);
		BattleCharData _creator = LiveChar(101, TeamType.TEAM_RED);
		BuffBasic _basic = new BuffBasic { _code = 9001, _classType = "BuffParent", _type = _type, _turn = _turn, _turnType = (int)BuffTurnType.BTT_ATTACK1, _targetType = 2 };

		BuffParent _buff = BuffManager.CreateBuff(_basic, _owner, _creator, 0f, _dodge, false);
		_buff.Start();

		Assert.Equal(_turnsLeft, _buff.GetRemainTurnCount());
		for (int i = 0; i < _turnsLeft; ++i)
		{
			Assert.Contains(_buff, _owner.GetBuffList());
			_owner.UpdateBuff(0);
			_owner.UpdateBuff((int)BuffTurnType.BTT_ATTACK1);
		}
		Assert.Empty(_owner.GetBuffList());
	}

	/// <summary>
	/// A dodge cushion (DodgeReduceDamage) that acts now (0 turns) only marks the cast and adds no
	/// lasting stat; a lasting one adds its value to the owner's dodge damage cut and takes it back
	/// when it runs out.
	/// </summary>
	[Theory]
	[InlineData(0, 0f)]
	[InlineData(1, 0.3f)]
	public void ADodgeCushionAddsItsCutOnlyWhileItLasts(int _turn, float _added)
	{
		BattleCharData _owner = LiveChar(101, TeamType.TEAM_BLUE);
		float _base = _owner.GetDodgeReduceDamageRate();
		BuffBasic _basic = new BuffBasic { _code = 9002, _classType = "DodgeReduceDamage", _type = BuffType.BT_BUFF, _turn = _turn, _turnType = (int)BuffTurnType.BTT_ATTACK1, _magicValue1 = 0.3f };

		BuffManager.CreateBuff(_basic, _owner, _owner, 0f, false, false).Start();

		Assert.Equal(_base + _added, _owner.GetDodgeReduceDamageRate(), 3);
		_owner.UpdateBuff((int)BuffTurnType.BTT_ATTACK1);
		Assert.Equal(_base, _owner.GetDodgeReduceDamageRate(), 3);
		Assert.Empty(_owner.GetBuffList());
	}

	/// <summary>
	/// The world turn order: red opens unless the mode lets blue attack first (duel, world boss);
	/// a pick passes the turn across only when its skill is ready (character 102's two-turn cool
	/// time keeps the turn on its side), world boss keeps it on one side, and a side that runs out
	/// leaves the rest to the other.
	/// </summary>
	[Theory]
	[InlineData(BattleModeType.BATTLE_MODE_SIMULATION, new byte[] { 2, 4, 5 }, new byte[] { 1, 3 })]
	[InlineData(BattleModeType.BATTLE_MODE_DUEL_PLAY, new byte[] { 1, 3, 4 }, new byte[] { 2, 5 })]
	[InlineData(BattleModeType.BATTLE_MODE_WORLD_BOSS, new byte[] { 1, 2, 3 }, new byte[] { 4, 5 })]
	public void TurnsAlternateFromTheModesFirstSideWhileSkillsAreReady(BattleModeType _mode, byte[] _blueOrder, byte[] _redOrder)
	{
		BattlePlayManager.SetBattleModeType(_mode);
		BattlePlayManager.SetPlayDataBySimulation(TeamType.TEAM_BLUE, new List<SimulationBasic>
		{
			new SimulationBasic { _charCode = 101, _charLevel = 1, _sequence = 1 },
			new SimulationBasic { _charCode = 102, _charLevel = 1, _sequence = 2 },
			new SimulationBasic { _charCode = 101, _charLevel = 1, _sequence = 3 },
		});
		BattlePlayManager.SetPlayDataBySimulation(TeamType.TEAM_RED, new List<SimulationBasic>
		{
			new SimulationBasic { _charCode = 101, _charLevel = 1, _sequence = 1 },
			new SimulationBasic { _charCode = 101, _charLevel = 1, _sequence = 2 },
		});

		BattlePlayManager.CreateWorldSequence();

		Assert.Equal(_blueOrder, BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_BLUE).ConvertAll(_char => _char.GetWorldSequence()));
		Assert.Equal(_redOrder, BattlePlayManager.GetTeamBattleCharList(TeamType.TEAM_RED).ConvertAll(_char => _char.GetWorldSequence()));
	}

	/// <summary>
	/// Stat buffs are none of the states the battle tests by sub type number: a damage buff does
	/// not pass the owner's turn (12) and a critical buff does not silence it (14), so its next
	/// buff still lands.
	/// </summary>
	[Fact]
	public void StatBuffsNeitherPassTheTurnNorSilence()
	{
		BattleCharData _owner = LiveChar(101, TeamType.TEAM_BLUE);
		foreach (BuffSubType _subType in new[] { BuffSubType.BST_STAT_DAMAGE_VALUE_MULTIPLY, BuffSubType.BST_STAT_CIRTICAL_RATE_PLUS })
			BuffManager.CreateBuff(new BuffBasic { _code = 9003, _classType = "StatBuff", _type = BuffType.BT_BUFF, _subType = (int)_subType, _turn = 2, _turnType = (int)BuffTurnType.BTT_ATTACK1, _magicValue1 = 0.1f }, _owner, _owner, 0f, false, false).Start();
		BuffBasic _next = new BuffBasic { _code = 9004, _classType = "BuffParent", _type = BuffType.BT_BUFF, _turn = 2, _turnType = (int)BuffTurnType.BTT_ATTACK1, _targetType = 1 };

		BattlePlayLibrary.CreateBuffProcess(_owner, _owner, _next, null, 0f, false, false);

		Assert.False(BattlePlayLibrary.IsTurnPass(_owner));
		Assert.Contains(_owner.GetBuffList(), _buff => _buff.GetBuffBasic() == _next);
	}

	/// <summary>
	/// A copy-only-buff copy takes the owner's buffs (cancel type REMOVE_BUFF, any group) and
	/// puts them on its creator; the owner's debuffs stay.
	/// </summary>
	[Fact]
	public void ACopyOnlyBuffMovesTheOwnersBuffsToItsCreator()
	{
		BattleCharData _owner = LiveChar(101, TeamType.TEAM_RED);
		BattleCharData _creator = LiveChar(101, TeamType.TEAM_BLUE);
		BuffBasic _buff = new BuffBasic { _code = 9005, _classType = "BuffParent", _type = BuffType.BT_BUFF, _groupCode = 5, _turn = 3, _turnType = (int)BuffTurnType.BTT_ATTACK1, _targetType = 2 };
		BuffBasic _debuff = new BuffBasic { _code = 9006, _classType = "BuffParent", _type = BuffType.BT_DEBFF, _groupCode = 6, _turn = 3, _turnType = (int)BuffTurnType.BTT_ATTACK1, _targetType = 2 };
		BuffManager.CreateBuff(_buff, _owner, _owner, 0f, false, false).Start();
		BuffManager.CreateBuff(_debuff, _owner, _owner, 0f, false, false).Start();

		BuffManager.CreateBuff(new BuffBasic { _code = 9007, _classType = "BuffCopy", _type = BuffType.BT_DEBFF, _subType = (int)BuffSubType.BST_COPY_ONLY_BUFF, _turn = 0, _targetType = 2 }, _owner, _creator, 0f, false, false).Start();

		Assert.DoesNotContain(_owner.GetBuffList(), _parent => _parent.GetBuffBasic() == _buff);
		Assert.Contains(_owner.GetBuffList(), _parent => _parent.GetBuffBasic() == _debuff);
		Assert.Contains(_creator.GetBuffList(), _parent => _parent.GetBuffBasic() == _buff);
	}
}

/// <summary>
/// The battle scene's ready screen and battle through the player's taps, from the lobby's campaign stage: the set bonus,
/// friend, sort and deck save windows, a hero's tooltip; a repeat with a helper; the repeat count typed on the keypad, the
/// speed button and a touched hero's tooltip in battle; the background battle's result; a locked campaign level's caution.
/// </summary>
public class BattleReadyScreenTests
{
	/// <summary>The lobby's campaign button, the chapter's tile, its stage's battle button; the ready screen with its auto deck.</summary>
	static BattleReadyExtendWindow ReadyScreen()
	{
		LobbyStart.Find<CampaignModeSeasonButtonLink>().OnClickModeButton();
		CampaignModeTile _tile = null;
		LobbyStart.RunUntil(() => (_tile = UnityEngine.Object.FindObjectOfType<CampaignModeTile>()) != null);
		EngineHost.RunFrames(10);
		_tile.OnClickChapter();
		CampaignContain _contain = null;
		LobbyStart.RunUntil(() => (_contain = UnityEngine.Object.FindObjectOfType<CampaignContain>()) != null && _contain._objectBattleButton.activeSelf);
		_contain.OnStageBattleClick();
		return LobbyStart.AutoDeckOnReadyScreen();
	}

	/// <summary>The friend list's rows that show a friend or helper.</summary>
	static BattleReadyExtendFriendGridItem[] FriendRows(BattleReadyExtendFriendInven _list)
	{
		return _list.GetComponentsInChildren<BattleReadyExtendFriendGridItem>().Where(_row => _row._objectFriendID.activeSelf).ToArray();
	}

	/// <summary>The levels of the heroes of the list's active character icons (each icon's unique index its inventory index), in the list's order.</summary>
	static short[] ListedLevels(Component _list)
	{
		FieldInfo _unique = typeof(IconSelectTrigger).GetField("_uniqueIndex", BindingFlags.Instance | BindingFlags.NonPublic);
		return _list.GetComponentsInChildren<IconSelectTrigger>().Select(_icon => CharInvenManager.GetCharInvenByIndex((uint)_unique.GetValue(_icon)).GetLevel()).ToArray();
	}

	/// <summary>
	/// The set bonus button lists the set the owned heroes form (its count on the button; its help names what it gives),
	/// the state tip saying what to do; the friend button's list offers the helper and the friend (his hero's wait shown),
	/// its sort window filters them by type, and the helper's tap and a free cell's touch put the helper's hero in the
	/// deck; a placed hero's touch shows its tooltip, naming its stats and skill; the character list's sort button opens
	/// the sort window, whose level button sorts the list by level, highest first, and again lowest first; the save
	/// button's window saves the deck (each hero as its index, cell and turn) into the chosen slot.
	/// </summary>
	[Fact]
	public void TheReadyScreensButtonsListSetsSwapInAHelperSortTheListSaveTheDeckAndNameAHero()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			BattleReadyExtendWindow _ready = ReadyScreen();
			_ready.OnMainButtonsBySetEffectClick();
			BattleReadyExtendSetEffectItem _set = null;
			LobbyStart.RunUntil(() => (_set = UnityEngine.Object.FindObjectOfType<BattleReadyExtendSetEffectItem>()) != null);
			Assert.Equal("Vanguard", _set._labelName.text);
			_set.OnClickHelpTooltip();
			DeckSetTooltip _setTip = LobbyStart.Find<DeckSetTooltip>();
			Assert.Equal("Vanguard Damage up when both fight together.", _setTip._labelName.text + " " + _setTip._labelValue.text);
			_setTip.OnClickClose();
			Assert.Equal("[ffd718]Available[-][ffffff]1", LobbyStart.Find<BattleReadyExtendSetEffectButton>()._labelCount.text);
			Assert.Equal("Tap a set to list the heroes that complete it.", LobbyStart.Find<BattleReadyExtendStateTip>()._labelHelp.text);

			_ready.OnMainButtonsByFriendClick();
			BattleReadyExtendFriendInven _friends = null;
			LobbyStart.RunUntil(() => (_friends = UnityEngine.Object.FindObjectOfType<BattleReadyExtendFriendInven>()) != null && FriendRows(_friends).Length == 2);
			// The helper first; the friend whose hero was used a moment ago shows the hour (less the seconds since) left until it
			// can be used again.
			BattleReadyExtendFriendGridItem _friend = FriendRows(_friends)[1];
			string _friendName = LobbyStart.Text(_friend._objectFriendID);
			Assert.Equal("Helper", LobbyStart.Text(FriendRows(_friends)[0]._objectFriendID));
			Assert.True(_friend._objectCoolTime.activeSelf);
			Assert.Matches("^(1h 0m|59m)$", _friend._labelCoolTime.text);
			// The sort window's attack type leaves the friend's attacker, its all type both.
			_ready._objectFriendChangeFriendSortButton.GetComponent<BattleReadyExtendInvenSortButton>().OnPressButton();
			BattleReadyExtendInvenSortItem[] _sorts = UnityEngine.Object.FindObjectsOfType<BattleReadyExtendInvenSortItem>();
			Assert.Equal(5, _sorts.Length);
			_sorts.Single(_item => _item._sortType == CharSortType.CIST_ATTACK).OnPressButton();
			Assert.Equal(_friendName, LobbyStart.Text(Assert.Single(FriendRows(_friends))._objectFriendID));
			_sorts.Single(_item => _item._sortType == CharSortType.CIST_STAR).OnPressButton();
			BattleReadyExtendFriendGridItem _helper = FriendRows(_friends)[0];
			LobbyStart.TapIcon(_helper, 0);
			int _free = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_c => _c.GetChar() == null);
			LobbyStart.TouchCell(_free, false);
			LobbyStart.TouchCell(_free, true);
			BattleCharData _swapped = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[_free];
			Assert.True(_swapped.IsBattleCharByFriend());
			Assert.Equal(1041, _swapped.GetChar()._code);
			_ready.OnMainButtonsByFriendClick();

			int _placed = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_c => _c.GetChar() != null && !_c.IsBattleCharByFriend());
			BattleCharData _hero = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[_placed];
			LobbyStart.TouchCell(_placed, false);
			BattleReadySlotToolTip _tip = LobbyStart.Find<BattleReadySlotToolTip>();
			Assert.Equal(_hero.GetChar()._name, LobbyStart.Text(_tip._objectCharName));
			Assert.Equal("card_icon_attack", _tip._objectStatIcons[0].GetComponent<UISprite>().spriteName);
			Assert.Equal(((int)_hero.GetDamageValueByNotUnion()).ToString(), LobbyStart.Text(_tip._objectStatValues[0]));
			Assert.Equal(((int)_hero.GetCurrentHealth()).ToString(), LobbyStart.Text(_tip._objectStatValues[1]));
			Assert.Equal("4 turns Front", _tip._labelSkillCoolTimeCount.text + " " + _tip._labelSkillTarget.text);
			LobbyStart.TouchCell(_placed, true);

			BattleReadyExtendCharInven _list = LobbyStart.CharList(_ready);
			_ready._objectCharChangeCharSortButton.GetComponent<BattleReadyExtendInvenSortButton>().OnPressButton();
			BattleReadyExtendInvenSortItem _level = UnityEngine.Object.FindObjectsOfType<BattleReadyExtendInvenSortItem>().Single(_item => _item._sortType == CharSortType.CIST_BATTLE_LEVEL);
			_level.OnPressButton();
			EngineHost.RunFrames(2);
			short[] _levels = ListedLevels(_list);
			Assert.True(_levels.Length > 2 && _levels.First() > _levels.Last());
			Assert.Equal(_levels.OrderByDescending(_l => _l), _levels);
			Assert.Equal("Level ▲", _level._labelTitle.text);
			_level.OnPressButton();
			EngineHost.RunFrames(2);
			Assert.Equal(_levels.OrderBy(_l => _l), ListedLevels(_list));
			Assert.Equal("Level ▼", _level._labelTitle.text);

			_ready.OnMainButtonsBySaveDeckClick();
			CustomDeckSaveWindow _save = LobbyStart.Find<CustomDeckSaveWindow>();
			_save.GetComponentsInChildren<CustomDeckSaveButton>()[1].OnSelectClick();
			_save.OnSaveClick();
			LobbyStart.RunUntil(() => _session.Requests("saveUserDeckList").Count == 1);
			Assert.Contains("\"no\":\"2\"", _session.Requests("saveUserDeckList")[0]);
			Assert.Equal(BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(false), CharDeckManager.GetCustomDeckBasicByKey(1).GetDeckListByString().Count(_c => _c == '*') / 3);
		}
	}

	/// <summary>
	/// The campaign ready screen's widget buttons: the posts button lists the stage's review posts; the skill ban button
	/// lists the buff that the campaign bans (the knight's), whose tap shows its tooltip; the hide button moves the widgets
	/// out, and the restore button that shows meanwhile brings them back.
	/// </summary>
	[Fact]
	public void TheReadyScreensPostsBanListAndHideButtonsOpenAndRestore()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			ReadyScreen();
			LobbyStart.Find<GameWidgetReviewPostButton>().OnClickReviewPosts();
			LobbyStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<ReviewGridItem>().Length == 2);
			Assert.Contains("\"board_main\":\"15\",\"board_sub\":\"2\"", _session.Requests("selectBoard").Single());
			Assert.Equal(new[] { "Level its skill first.", "Strong from the start." }, UnityEngine.Object.FindObjectsOfType<ReviewGridItem>().Select(_row => _row._labelDocument.text).OrderBy(_text => _text));
			LobbyStart.Find<ReviewWindow>().GetComponent<ModalWindow>().OnClose();

			LobbyStart.Find<SkillBanListWindowButton>().OnSkillBanListClick();
			LobbyStart.TapIcon(LobbyStart.Find<SkillBanSimpleGrid>(), 0);
			SkillBuffTooltip _tooltip = LobbyStart.Find<SkillBuffTooltip>();
			Assert.Equal("Knight's Resolve: Self, Until the battle ends. Steels the knight for the rest of the battle.",
				_tooltip._labelBuffName.text + ": " + _tooltip._labelTargetInfo.text + ", " + _tooltip._labelTurn.text + ". " + _tooltip._labelBuffInfo.text);
			Assert.Equal("1 effects", _tooltip._labelBuffSubTitle.text);
			_tooltip.GetComponent<ModalWindow>().OnClose();

			GameWidgetMain _main = LobbyStart.Find<GameWidgetMain>();
			float _x = _main.transform.parent.localPosition.x;
			_main.OnClickDisableButton();
			Assert.Equal(50000f, _main.transform.parent.localPosition.x);
			LobbyStart.Find<UIDisableButton>().OnClickDisableButton();
			Assert.Equal(_x, _main.transform.parent.localPosition.x);
			Assert.Null(UnityEngine.Object.FindObjectOfType<UIDisableButton>());
		}
	}

	/// <summary>
	/// The helper's hero placed on a free cell beside the auto deck, then the repeat started: the first battle starts with the
	/// helper; the second, from the saved deck, with the player's own five heroes (the helper's index is none of theirs)
	/// and no helper, and plays to its clear.
	/// </summary>
	[Fact]
	public void ARepeatWithAHelperPlaysItsSecondBattle()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			BattleReadyExtendWindow _ready = ReadyScreen();
			_ready.OnMainButtonsByFriendClick();
			BattleReadyExtendFriendInven _friends = null;
			LobbyStart.RunUntil(() => (_friends = UnityEngine.Object.FindObjectOfType<BattleReadyExtendFriendInven>()) != null && FriendRows(_friends).Length == 2);
			LobbyStart.TapIcon(FriendRows(_friends)[0], 0);
			int _free = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_c => _c.GetChar() == null);
			LobbyStart.TouchCell(_free, false);
			LobbyStart.TouchCell(_free, true);
			_ready.OnMainButtonsByFriendClick();
			_ready.GetComponent<BattleReadyExtendBattleRepeat>().OnClickRepeatSettingButton();
			LobbyStart.Find<BattleRepeatSettingWindow>().OnClickBattleStart();
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageStart").Count == 2, 60f);
			JSONObject[] _starts = _session.Requests("userCampaignStageStart").Select(_request => new JSONObject(_request)).ToArray();
			Assert.Equal(new[] { "8001", "0" }, _starts.Select(_start => _start.GetField("dummy_code").str));
			Assert.Equal(new[] { "6", "5" }, _starts.Select(_start => _start.GetField("deck_list").GetField("list_count").str));
			Assert.Equal(5, BattlePlayManager.GetOwnerPlayData().GetDeckCharDataCount(true));
			Assert.DoesNotContain(BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList(), _char => _char.IsBattleCharByFriend());
			// A hit shows the running damage total over the battle: the damage dealt, a whole number above 0.
			BattleHudText _hud = LobbyStart.Find<BattleHudText>();
			LobbyStart.RunUntil(() => _hud._objectTotalDamage.activeSelf && LobbyStart.Text(_hud._objectTotalDamageLabel) != "", 30f);
			Assert.True(int.Parse(LobbyStart.Text(_hud._objectTotalDamageLabel)) > 0);
			LobbyStart.RunUntil(() => _session.Requests("userCampaignStageClear").Count == 2, 60f);
		}
	}

	/// <summary>
	/// The repeat settings show which max-level option is on (the one-max type's tap moves the check, the stop's tap locks
	/// both types); a repeat count typed on the keypad and confirmed is the count the repeat starts with. In the battle, the
	/// speed button's tap sets the next speed (fast) and the battle's clock; at that speed, the lock button's tap covers the
	/// battle with the lock screen and hides the button, and a hold on the lock screen past the unlock time fades the screen
	/// out (its unlock clip played by real time) and shows the button again. A touched hero's tooltip names it and its
	/// health, with its buff list beside it.
	/// </summary>
	[Fact]
	public void ARepeatCountTypedOnTheKeypadStartsTheRepeat_WhoseBattleTakesTheSpeedButtonAndShowsATouchedHero()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			BattleReadyExtendWindow _ready = ReadyScreen();
			_ready.GetComponent<BattleReadyExtendBattleRepeat>().OnClickRepeatSettingButton();
			BattleRepeatSettingWindow _setting = LobbyStart.Find<BattleRepeatSettingWindow>();
			ButtonEnableByType[] _options = { _setting._objectBattleCharMaxLevelStopCheck.GetComponent<ButtonEnableByType>(),
				_setting._objectBattleCharMaxLevelStopType[0].GetComponent<ButtonEnableByType>(), _setting._objectBattleCharMaxLevelStopType[1].GetComponent<ButtonEnableByType>() };
			Assert.Equal(new[] { true, true, false }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_SELECT].activeSelf));
			_setting._objectBattleCharMaxLevelStopType[1].SendMessage("OnClick");
			Assert.Equal(new[] { true, false, true }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_SELECT].activeSelf));
			_setting._objectBattleCharMaxLevelStopCheck.SendMessage("OnClick");
			Assert.Equal(new[] { false, true, true }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_LOCK].activeSelf));
			Assert.False(_options[1]._collider.enabled);
			// A locked type takes no tap: the stop checked again keeps the one-max type.
			_setting._objectBattleCharMaxLevelStopType[0].SendMessage("OnClick");
			_setting._objectBattleCharMaxLevelStopCheck.SendMessage("OnClick");
			Assert.Equal(new[] { true, false, true }, _options.Select(_option => _option._objectIcons[(int)ButtonEnableStateType.BEST_SELECT].activeSelf));
			_setting._objectBattleCharMaxLevelStopCheck.SendMessage("OnClick");

			_setting.OnClickKeyPadShow();
			NumberKeyPadWindow _keyPad = LobbyStart.Find<NumberKeyPadWindow>();
			_keyPad.GetComponentsInChildren<NumberKeyPadButton>().Single(_key => _key.name == "NumberKey3").OnClickNumberKey();
			Assert.Equal("3", _setting._labelCurrentOptionCount.text);
			_keyPad.OnClickConfim();
			Assert.False(_keyPad.gameObject.activeSelf);
			Assert.Equal("3", _setting._labelCurrentOptionCount.text);
			_setting._objectBattleButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => BattlePlayManager.GetBattlePlayStateType() == BattlePlayStateType.BPST_BATTLE_PLAY, 30f);
			Assert.Equal(3, BattleRepeatManager.GetRepeatOptionCount());

			GameSpeedButton _speed = null;
			LobbyStart.RunUntil(() => (_speed = UnityEngine.Object.FindObjectOfType<GameSpeedButton>()) != null);
			_speed.SendMessage("OnClick");
			Assert.Equal((int)GameSpeedValue.GSV_FAST, UserDataManager.UserBattleSetting.GetBattleSpeed());
			Assert.Equal(2.2f, Time.timeScale);
			Assert.Equal("btn_speed_fast", _speed._itemIcon.GetComponent<UISprite>().spriteName);

			ScreenLockManager _lock = LobbyStart.Find<ScreenLockManager>();
			Assert.True(_lock._objectLockButton.activeSelf);
			_lock.OnClickLock();
			LobbyStart.RunUntil(() => !_lock._objectLockButton.activeSelf);
			Assert.True(_lock._objectLockScreen.activeSelf);
			_lock.OnPressUnLock();
			LobbyStart.RunUntil(() => !_lock._objectLockScreen.activeSelf);
			Assert.False(BattleRepeatManager.IsScreenLock());
			Assert.True(_lock._objectLockButton.activeSelf);
			EngineHost.RunFrames(10);
			Assert.Empty(EngineHost.exceptions);

			int _placed = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList().FindIndex(_c => _c.GetChar() != null);
			BattleCharData _hero = BattlePlayManager.GetOwnerPlayData().GetBattleCharDataList()[_placed];
			BattleReadySlotToolTip _tip = null;
			LobbyStart.RunUntil(() =>
			{
				LobbyStart.TouchCell(_placed, false);
				return (_tip = UnityEngine.Object.FindObjectOfType<BattleReadySlotToolTip>()) != null;
			}, 30f);
			Assert.Equal(_hero.GetChar()._name, LobbyStart.Text(_tip._objectCharName));
			Assert.Equal(((int)_hero.GetCurrentHealth()).ToString(), LobbyStart.Text(_tip._objectStatValues[1]));
			// Its icon reads its level.
			Assert.Equal("Lv." + _hero.GetLevel(), LobbyStart.Text(_tip.GetComponentInChildren<IconLevel>()._objectLevel));
			Assert.NotNull(LobbyStart.Find<GameWidgetCharBuffList>());
		}
	}

	/// <summary>
	/// The rune stage's background battle: one battle typed on the keypad, started, which closes the window and the open ones
	/// behind it; once it has run, the special mode menu's
	/// rune badge opens the window's result, which lists the battle's rewards (its exp and gold, and the stamina its end
	/// refunded), each named with its count.
	/// </summary>
	[Fact]
	public void ABackgroundBattlesResultListsItsRewards()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject.Find("SpecialModeButton").SendMessage("OnClick");
			SpecialModeMenuButtonLink _link = null;
			LobbyStart.RunUntil(() => (_link = UnityEngine.Object.FindObjectsOfType<SpecialModeMenuButtonLink>().FirstOrDefault(_l => _l.name == "SpecialModeLink" + SpecialModeType.SMT_RUNE)) != null);
			_link.OnClick();
			SpecialModeListItem _item = null;
			LobbyStart.RunUntil(() => (_item = UnityEngine.Object.FindObjectsOfType<SpecialModeListItem>().FirstOrDefault(_i => _i._objectBattleButton.activeSelf)) != null);
			_item.OnClickBattleRepeatSetting();
			BackgroundBattleWindow _window = null;
			LobbyStart.RunUntil(() => (_window = UnityEngine.Object.FindObjectOfType<BackgroundBattleWindow>()) != null);
			_window.OnClickKeyPadShow();
			NumberKeyPadWindow _keyPad = LobbyStart.Find<NumberKeyPadWindow>();
			_keyPad.GetComponentsInChildren<NumberKeyPadButton>().Single(_key => _key.name == "NumberKey1").OnClickNumberKey();
			_keyPad.OnClickConfim();
			Assert.Equal("1", _window._labelControllerCount.text);
			_window.RequestBackgroundBattleStart();
			LobbyStart.RunUntil(() => UnityEngine.Object.FindObjectsOfType<MessageBox>().Any(_box => _box.name == "MessageBox"));
			UnityEngine.Object.FindObjectsOfType<MessageBox>().First(_box => _box.name == "MessageBox").OnOk();
			// The start's reply closes the window (and the open ones behind it).
			LobbyStart.RunUntil(() => _session.Requests("backgroundBattleStart").Count > 0 && !_window.gameObject.activeInHierarchy);
			Assert.Null(UnityEngine.Object.FindObjectOfType<SpecialModeWindow>());
			// Once its end's refund (the cancel's reply) is counted with the battle's rewards.
			LobbyStart.RunUntil(() => _session.Requests("backgroundBattleCancel").Count > 0
				&& BackgroundBattleManager.Instance.GetBackgroundBattleRepeatDataByMode((int)BattleModeType.BATTLE_MODE_RUNE_DUNGEON).GetRepeatResultList().Count == 3, 20f);
			// The special mode menu again: the rune link's badge of the finished run opens its result.
			GameObject.Find("SpecialModeButton").SendMessage("OnClick");
			BackgroundBattleStateInfo _badge = null;
			LobbyStart.RunUntil(() => (_badge = UnityEngine.Object.FindObjectOfType<BackgroundBattleStateInfo>()) != null);
			_badge.OnClickStateInfo();
			BattleRepeatGridItem[] _rows = null;
			LobbyStart.RunUntil(() => (_rows = _window._objectResultGrid.GetComponentsInChildren<BattleRepeatGridItem>()).Length > 0);

			Assert.Contains("\"repeat_battle_count\":\"1\"", _session.Requests("backgroundBattleStart")[0]);
			Assert.Single(_session.Requests("backgroundBattleTermResult"));
			Assert.Equal(new[] { "EXP ×10", "Gold ×100", "Stamina ×0" }, _rows.Select(_row => _row._labelItemName.text + " " + _row._labelItemCount.text));
		}
	}

	/// <summary>
	/// The campaign stage window lists its chapter's two stages (its list's other rows hidden); its hard tab, its first stage
	/// not yet reached: the caution says why, and no battle button shows.
	/// </summary>
	[Fact]
	public void ALockedCampaignLevelSaysWhy()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<CampaignModeSeasonButtonLink>().OnClickModeButton();
			CampaignModeTile _tile = null;
			LobbyStart.RunUntil(() => (_tile = UnityEngine.Object.FindObjectOfType<CampaignModeTile>()) != null);
			EngineHost.RunFrames(10);
			_tile.OnClickChapter();
			CampaignTabWindow _tabs = null;
			LobbyStart.RunUntil(() => (_tabs = UnityEngine.Object.FindObjectOfType<CampaignTabWindow>()) != null);
			Assert.Equal(new[] { "1-1", "1-2" }, LobbyStart.Find<CampaignContain>().GetComponentsInChildren<CampaignStageGridItem>().Select(_row => LobbyStart.Text(_row._objectStageTitle.GetComponent<CampaignStageTitle>()._objectTitle)));
			_tabs._objectButtonList[(int)StageLevelValue.SLV_LEVEL2].SendMessage("OnPress", true);
			CampaignContain _contain = LobbyStart.Find<CampaignContain>();

			Assert.False(_contain._objectBattleButton.activeSelf);
			Assert.True(_contain._objectCoutionText.activeSelf);
			Assert.Equal("Clear the previous stage first.", LobbyStart.Text(_contain._objectCoutionText));
		}
	}
}
