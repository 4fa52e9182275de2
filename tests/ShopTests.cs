using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The shop, missions, attendance, festivals and recovery rewards, from the lobby the host reaches.</summary>
public class ShopTests
{
	/// <summary>Taps the lobby's shop button: the shop menu (ShopListWindow) opens.</summary>
	static ShopListWindow ShopMenu()
	{
		GameObject.Find("UI Root/ShopButton").GetComponent<LobbyButtonTabLink>().SendMessage("OnClick");
		LobbyStart.RunUntil(() => Object.FindObjectOfType<ShopListWindow>() != null);
		return LobbyStart.Find<ShopListWindow>();
	}

	/// <summary>From the shop menu, the shop; its first goods tab is tapped.</summary>
	static void OpenShop()
	{
		ShopMenu().OnClickShopWindow();
		LobbyStart.RunUntil(() => Object.FindObjectOfType<ShopWindow>() != null);
		LobbyStart.Find<ShopWindow>()._objectTabButtonList[0].SendMessage("OnPress", true);
	}

	/// <summary>Taps the window's close (its ModalWindow's OnClose) and waits until it is gone.</summary>
	static void Close(GameObject _window)
	{
		_window.GetComponent<ModalWindow>().OnClose();
		LobbyStart.RunUntil(() => !_window.activeSelf);
	}

	/// <summary>Presses OK on the lobby's yes/no box once it asks its question.</summary>
	static void PressOk()
	{
		GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
		LobbyStart.RunUntil(() => _box.activeInHierarchy && _box.GetComponent<MessageBox>()._labelMent.text.EndsWith("?"));
		_box.GetComponent<MessageBox>().OnOk();
	}

	/// <summary>Taps the buy button of the shown goods with that index; returns its row.</summary>
	static ShopGridItem TapBuy(int _goodsIndex)
	{
		FieldInfo _goods = typeof(ShopGridItem).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
		ShopGridItem _item = null;
		LobbyStart.RunUntil(() => (_item = Object.FindObjectsOfType<ShopGridItem>().FirstOrDefault(_grid => _grid.gameObject.activeInHierarchy && (_goods.GetValue(_grid) as GoodsDataBasic)?._index == _goodsIndex)) != null);
		_item.OnClickBuy();
		return _item;
	}

	[Fact]
	public void AGoodsBuyWithGoldTakesThePriceAndAddsTheGoods()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			int _count = ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, 2);
			OpenShop();
			// The first tab's goods 1-5, one row each, from the first row on.
			FieldInfo _goods = typeof(ShopGridItem).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			LobbyStart.RunUntil(() => Object.FindObjectsOfType<ShopGridItem>().Length == 5);
			EngineHost.RunFrames(2);
			Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Object.FindObjectsOfType<ShopGridItem>().Select(_item => (_goods.GetValue(_item) as GoodsDataBasic)._index).OrderBy(_index => _index));
			// Each row shows its goods' image: movement, duel swords, the item 2, new-star swords, jewels.
			ShopGridItem[] _rows = Object.FindObjectsOfType<ShopGridItem>().OrderBy(_item => (_goods.GetValue(_item) as GoodsDataBasic)._index).ToArray();
			Assert.Equal(new[] { "icon_hoof", "icon_arena", "res_2", "icon_sword_newstar", "icon_magicstone" }, _rows.Select(_row =>
				(_row.GetComponentInChildren<CurrencyIcon>()?._objectIcon ?? _row.GetComponentInChildren<ItemIcon>()._objectIcon).GetComponent<UISprite>().spriteName));
			// The tab's currencies read what the player holds: gold, then jewels.
			MyInfoCurrency[] _held = LobbyStart.Find<TabUseGoodsList>().GetComponentsInChildren<MyInfoCurrency>();
			// The jewels' row shows its repeat-buy bonus: none of three bought yet, and the bonus.
			RepeatBonusItem _repeat = _rows[4].GetComponentInChildren<RepeatBonusItem>();
			Assert.Equal(new[] { "[ffd200]0[-][ffffff]/3[-]", "Buy 3 times for a bonus", "+10" },
				new[] { _repeat._objectBuyCount, _repeat._objectRequireBuyCount, _repeat._objectBonusCount }.Select(LobbyStart.Text));
			Assert.Equal(new[] { _gold.ToString("n0"), UserDataManager.UserData.GetJewelry().ToString() }, _held.Select(_currency => _currency._labelCurrency.text));
			TapBuy(3);
			PressOk();
			LobbyStart.RunUntil(() => _session.Requests("shopBuy").Count == 1);
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold - 1000);
			LobbyStart.RunUntil(() => _held[0]._labelCurrency.text == (_gold - 1000).ToString("n0"));
			Assert.Contains("\"goods_index\":\"3\"", _session.Requests("shopBuy")[0]);
			Assert.Equal(_count + 1, ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, 2));
			Close(LobbyStart.Find<ShopWindow>().gameObject);
		}
	}

	/// <summary>
	/// A cash goods, its price reading that the store names none, goes through the store check to the publisher SDK, which
	/// answers unpaid: nothing is granted.
	/// </summary>
	[Fact]
	public void ACashPurchaseEndsUnpaidAndGrantsNothing()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			OpenShop();
			Assert.Equal("Price unavailable", TapBuy(5)._labelPriceValue.text);
			LobbyStart.RunUntil(() => _session.Requests("checkPayable").Count == 1);
			PressOk();
			GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
			LobbyStart.RunUntil(() => _box.activeInHierarchy && _box.GetComponent<MessageBox>()._labelMent.text == "The purchase was cancelled.");
			EngineHost.RunFrames(30);
			Assert.Empty(_session.Requests("checkBilling"));
			Assert.Equal(_jewelry, UserDataManager.UserData.GetJewelry());
		}
	}

	/// <summary>The shown mission row with that code.</summary>
	internal static MissionGridItem MissionRow(int _code)
	{
		FieldInfo _inven = typeof(MissionGridItem).GetField("_missionInven", BindingFlags.Instance | BindingFlags.NonPublic);
		MissionGridItem _item = null;
		LobbyStart.RunUntil(() => (_item = Object.FindObjectsOfType<MissionGridItem>().FirstOrDefault(_grid => (_inven.GetValue(_grid) as MissionInvenBasic)?.GetMissionInvenCode() == _code)) != null);
		return _item;
	}

	/// <summary>The lobby's mission button is tapped: the mission window opens, on the tab of the term given selected.</summary>
	internal static MissionWindow OpenMissionsOn(MissionTerm _term)
	{
		LobbyStart.Find<LobbyButtonMission>().SendMessage("OnClick");
		MissionWindow _window = LobbyStart.Find<MissionWindow>();
		Assert.Equal((int)_term, _window.GetComponentsInChildren<TabButton>().Single(_tab => _tab._selectTab)._uniqueIndex);
		return _window;
	}

	/// <summary>
	/// The missions the start asked for are listed; the lobby's mission button opens the daily tab (its reward
	/// waiting), whose row shows its reward (the gold's icon and count) and whose reward is claimed (its notice reads
	/// it), and the daily mileage reward as the daily tab finds the mileage full; reopened, the button opens the weekly
	/// tab (its reward now the one waiting), whose reward is claimed. The day's attendance is already checked (a new
	/// day's check clears the daily missions).
	/// </summary>
	[Fact]
	public void TheMissionWindowListsTheMissionsAndClaimsDailyWeeklyAndMileageRewards()
	{
		using (Program.Session _session = LobbyStart.Start("attendanceChecked"))
		{
			Assert.Single(_session.Requests("selectMissionInven"));
			int _gold = UserDataManager.UserData.GetGold();
			MissionWindow _window = OpenMissionsOn(MissionTerm.MISSION_TERM_DAILY);
			// Each tab's tutorial button opens its own lesson.
			Assert.Equal("Daily missions", LobbyStart.TutorialLesson(_window._objectTutorialButton));
			// The row shows its reward: the gold's icon, its image and its count.
			CurrencyIcon _reward = MissionRow(1001)._objectRewardIconList[0].GetComponentInChildren<CurrencyIcon>();
			Assert.Equal("icon_gold", _reward._objectIcon.GetComponent<UISprite>().spriteName);
			Assert.Equal("500", LobbyStart.Text(_reward._objectCount));
			MissionRow(1001).OnBtnReward();
			LobbyStart.RunUntil(() => _session.Requests("missionReward").Count == 1 && _session.Requests("missionMileageReward").Count == 1);
			GameObject _notice = FindObjectManager.instance.GetObject("GetRewardNoticePopup");
			LobbyStart.RunUntil(() => LobbyStart.Text(_notice.GetComponent<GetRewardNoticePopup>()._objectRewardText) == "You got Gold x500.");
			// The day's main mission (1/1 on the lobby's mission button) is claimed: the button's count goes.
			Assert.Equal(string.Empty, LobbyStart.Find<MainInfo>()._objectMissionButtonCount.GetComponent<MissionMainButtonCount>()._labelmissionCount.text);
			Close(_window.gameObject);
			OpenMissionsOn(MissionTerm.MISSION_TERM_WEEK);
			Assert.Equal("Weekly missions", LobbyStart.TutorialLesson(_window._objectTutorialButton));
			int _jewelry = UserDataManager.UserData.GetJewelry();
			MissionRow(4001).OnBtnReward();
			LobbyStart.RunUntil(() => _session.Requests("missionReward").Count == 2);
			Assert.Contains("\"inven_index\":\"1\"", _session.Requests("missionReward")[0]);
			Assert.Contains("\"inven_index\":\"2\"", _session.Requests("missionReward")[1]);
			// The weekly mission pays its own reward, its row's 50 jewels.
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetJewelry() == _jewelry + 50);
			LobbyStart.RunUntil(() => LobbyStart.Text(_notice.GetComponent<GetRewardNoticePopup>()._objectRewardText) == "You got Jewels x50.");
			Assert.Equal(_gold + 500 + 1000, UserDataManager.UserData.GetGold());
			Assert.Equal(MissionInvenState.MIS_GOTREWARD, MissionManager.GetMissionBasicByIndex(2).GetMissionInvenState());
			Assert.Equal(1, UserDataManager.UserData.DailyMissionRewardOrder);
			// The achievements' tab lists the achievement done (2001), whose reward is claimed: its row's 100 jewels.
			_window.GetComponentsInChildren<TabButton>().Single(_tab => _tab._uniqueIndex == (int)MissionTerm.MISSION_TERM_ACHIEVEVEMNT).SendMessage("OnPress", true);
			Assert.Equal("Achievements", LobbyStart.TutorialLesson(_window._objectTutorialButton));
			MissionRow(2001).OnBtnReward();
			LobbyStart.RunUntil(() => _session.Requests("missionReward").Count == 3 && UserDataManager.UserData.GetJewelry() == _jewelry + 150);
			Assert.Contains("\"inven_index\":\"3\"", _session.Requests("missionReward")[2]);
			Assert.Equal(MissionInvenState.MIS_GOTREWARD, MissionManager.GetMissionBasicByIndex(3).GetMissionInvenState());
			Close(_window.gameObject);
		}
	}

	/// <summary>
	/// The daily tab's mileage reward list opens its info popup (the day's first reward, the gold pouch for 300 mileage); the
	/// week tab shows today's boost (none before a battle's clear names the week: the rest day), its days' list (today's
	/// marked) and their info popup.
	/// </summary>
	[Fact]
	public void TheMissionsRewardInfoPopupsShowTheDailyRewardsAndTheWeekDays()
	{
		using (Program.Session _session = LobbyStart.Start("attendanceChecked"))
		{
			MissionWindow _window = OpenMissionsOn(MissionTerm.MISSION_TERM_DAILY);
			DailyMissionWindow _daily = _window._objectDailyMissionWindow.GetComponent<DailyMissionWindow>();
			LobbyStart.RunUntil(() => _daily._objectEventRewardList.activeSelf);
			Assert.False(_daily._objectRotationRewardList.activeSelf);
			_daily._objectEventRewardList.GetComponent<DailyMissionRewardInfoList>().OnClickInfoPopup();
			DailyMissionRewardInfoPopup _dailyInfo = LobbyStart.Find<DailyMissionRewardInfoPopup>();
			Assert.Equal("Complete the daily missions to receive rewards.", LobbyStart.Text(_dailyInfo._objectInfoText));
			DailyMissionRewardInfoPopupItem _reward = _dailyInfo.GetComponentInChildren<DailyMissionRewardInfoPopupItem>();
			Assert.Equal(new[] { "Reward 1", "Gold pouch", "300" }, new[] { _reward._objectOrder, _reward._objectRewardName, _reward._objectMileageCount }.Select(LobbyStart.Text));
			_dailyInfo.OnClickClose();
			Assert.False(_dailyInfo.gameObject.activeSelf);

			_window.GetComponentsInChildren<TabButton>().Single(_tab => _tab._uniqueIndex == (int)MissionTerm.MISSION_TERM_WEEK).SendMessage("OnPress", true);
			WeekMissionWindow _week = _window._objectWeekMissionWindow.GetComponent<WeekMissionWindow>();
			LobbyStart.RunUntil(() => _week._objectGridItem.activeSelf);
			Assert.Equal("Rest Day", LobbyStart.Text(_week._objectTitle));
			Assert.Equal("No boost today: the week's missions count as on any day.", LobbyStart.Text(_week._objectGridItem));
			// The days in the table's order (0-3), today's (the attendance's week day 1) marked.
			WeekMissionInfoItem[] _days = _week._objectEventRewardList.GetComponentsInChildren<WeekMissionInfoItem>();
			Assert.Equal(new[] { false, true, false, false }, _days.Select(_day => _day._objectFocus.activeSelf));
			_week._objectEventRewardList.GetComponent<WeekMissionRewardInfoList>().OnClickInfoPopup();
			WeekMissionInfoPopup _weekInfo = LobbyStart.Find<WeekMissionInfoPopup>();
			Assert.Equal(new[] { "Rest Day", "Territory Day", "Duel Day", "Rune Day" }, _weekInfo.GetComponentsInChildren<WeekMissionInfoPopupItem>().Select(_day => LobbyStart.Text(_day._objectTitle)));
			_weekInfo.OnClickClose();
			Assert.False(_weekInfo.gameObject.activeSelf);
		}
	}

	/// <summary>
	/// The lobby's entry checks attendance: the day's reward is added and the attendance window shows it; after the
	/// reward card, the week's seven days show (the first checked), its week tab is pressed and a day's icon shows its
	/// reward card; its close closes it, and the lobby's attendance button shows it again, checked.
	/// </summary>
	[Fact]
	public void AttendanceShowsAndRewardsOnEntry()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			GameObject _window = FindObjectManager.instance.GetObject("AttendanceCheckWindow - Modal");
			LobbyStart.RunUntil(() => _window.activeInHierarchy);
			Assert.Single(_session.Requests("checkAttendanceReward"));
			Assert.Equal(AttendanceFlag.AF_NORMAL, UserDataManager._attendanceSetData.GetAttendanceFlag());
			Assert.Equal(1, UserDataManager._attendanceSetData.GetAttendanceCount());
			Assert.Equal(2, UserDataManager.DailyData.GetPartyRaidPlayCount());
			// loginUser's gold 1000000 and the day's 100.
			Assert.Equal(1000100, UserDataManager.UserData.GetGold());
			// The day's reward card closes, the day's mark fills; then the window's close.
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ViewerCardWindow>() != null);
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			EngineHost.RunFrames(3);
			AttendanceItem[] _days = _window.GetComponentsInChildren<AttendanceItem>();
			LobbyStart.RunUntil(() => _days[0]._objectCheckIcon.activeSelf);
			AttendanceWeekTab _tab = _window.GetComponentInChildren<AttendanceWeekTab>();
			Assert.True(_tab._objectCurrent.activeSelf);
			_tab.OnClickTab();
			Assert.True(_tab._objectSelectLine.activeSelf);
			Assert.Equal(Enumerable.Range(1, 7).Select(_day => "Day " + _day), _days.Select(_day => _day._labelDayCount.text));
			Assert.Equal(new[] { true, false, false, false, false, false, false }, _days.Select(_day => _day._objectCheckIcon.activeSelf));
			// A day's icon tapped opens that day's reward card: day 3's 300 gold.
			_days[2].GetComponentInChildren<IconSelectTrigger>().OnClick();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ViewerCardWindow>() != null);
			Assert.Equal("300", LobbyStart.Find<CurrencyViewer>()._labelCount.text);
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			AttendanceChekWindow _check = _window.GetComponent<AttendanceChekWindow>();
			_check.OnClickCloseWindow();
			LobbyStart.RunUntil(() => !_window.activeSelf);
			LobbyStart.Find<LobbyButtonAttendance>().SendMessage("OnClick");
			Assert.True(_window.activeSelf);
			_check.OnClickCloseWindow();
			LobbyStart.RunUntil(() => !_window.activeSelf);
			Assert.Single(_session.Requests("checkAttendanceReward"));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// A newbie's second day (overlay newbieAttendance): closing the day's attendance opens the newbie attendance board,
	/// which shows the day's reward (200 gold) and, as its card closes, marks the day claimed; the first day is claimed,
	/// the third is next, and the player's balloon names the day.
	/// </summary>
	[Fact]
	public void TheNewbieAttendanceBoardClaimsTheDay()
	{
		using (Program.Session _session = LobbyStart.Start("newbieAttendance"))
		{
			GameObject _window = FindObjectManager.instance.GetObject("AttendanceCheckWindow - Modal");
			LobbyStart.RunUntil(() => _window.activeInHierarchy && Object.FindObjectOfType<ViewerCardWindow>() != null);
			// 1000000 gold, the day's 100 and the newbie day's 200.
			Assert.Equal(1000300, UserDataManager.UserData.GetGold());
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			LobbyStart.RunUntil(() => _window.GetComponentsInChildren<AttendanceItem>()[0]._objectCheckIcon.activeSelf);
			_window.GetComponent<AttendanceChekWindow>().OnClickCloseWindow();

			NewbieAttendanceWindow _board = null;
			LobbyStart.RunUntil(() => (_board = Object.FindObjectOfType<NewbieAttendanceWindow>()) != null && Object.FindObjectOfType<ViewerCardWindow>() != null);
			Assert.False(_window.activeSelf);
			Assert.Equal("200", LobbyStart.Find<CurrencyViewer>()._labelCount.text);
			NewbieAttendanceGridItem[] _days = _board._transformGridItem.Select(_place => _place.GetComponentInChildren<NewbieAttendanceGridItem>()).ToArray();
			Assert.Equal(Enumerable.Range(1, 7).Select(_day => "Day " + _day), _days.Select(_day => LobbyStart.Text(_day._objectDayText)));
			// Each day names its reward: the second's, 200 gold.
			Assert.Equal(new[] { "Gold", "×200" }, _days[1]._objectRewardText.Select(_text => LobbyStart.Text(_text)));
			Assert.Equal(new[] { true, false, false }, _days.Take(3).Select(_day => _day._objectGetComplete.activeSelf));
			Assert.True(_days[2]._objectFlag.activeSelf);
			Assert.Equal("Welcome back! Attendance day 2", LobbyStart.Text(_board._objectBalloonText));
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			LobbyStart.RunUntil(() => _days[1]._objectGetComplete.activeSelf && _days[1]._spriteGetIcon.fillAmount == 1f);
			_board.OnClickClose();
			LobbyStart.RunUntil(() => !_board.gameObject.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// From the lobby's shop menu, a scout: a tab's goods (two random boxes) are drawn, their cards reading their boxes'
	/// names, help and prices, and both bought; each one's jewels go (100, then 300) and a character comes for each; the
	/// first's result list names it, and its row opens its card; every other tab lists its goods, and the weapons tab's box
	/// brings its soul item; the lobby's top bar shows the jewels the shop's goods cost, and its own currencies again once the
	/// scout shop closes.
	/// </summary>
	[Fact]
	public void AScoutBuysACharacterWithJewels()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			int _chars = CharInvenManager.GetCount();
			// The lobby's top bar; in the shop, on opening and on the goods' tab, the jewels its goods cost.
			System.Func<string[]> _bar = () => LobbyStart.Find<MainInfo>().GetComponentsInChildren<MyInfoCurrency>().Where(_c => _c.gameObject.activeSelf).Select(_c => _c._labelCurrency.text).ToArray();
			string _movement = _bar()[2];
			ShopMenu().OnClickScoutShop();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ScoutTabButton>() != null && GameObject.Find("ScoutShopWindow") != null);
			EngineHost.RunFrames(20);
			Assert.Equal(new[] { _jewelry.ToString() }, _bar());
			LobbyStart.Find<ScoutTabButton>().OnClickGoodsTab();
			Assert.Equal(new[] { _jewelry.ToString() }, _bar());
			Assert.Equal("Scouting heroes", LobbyStart.TutorialLesson(LobbyStart.Find<ScoutShopWindow>()._objectTutorialButton));
			FieldInfo _goods = typeof(RandomBoxIcon).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			RandomBoxIcon _icon = null;
			LobbyStart.RunUntil(() => (_icon = Object.FindObjectsOfType<RandomBoxIcon>().FirstOrDefault(_item => (_goods.GetValue(_item) as GoodsDataBasic)?._index == 101)) != null);
			RandomBoxIcon _second = null;
			LobbyStart.RunUntil(() => (_second = Object.FindObjectsOfType<RandomBoxIcon>().FirstOrDefault(_item => (_goods.GetValue(_item) as GoodsDataBasic)?._index == 102)) != null);
			Assert.Equal(new[] { "Hero Box", "Holds one random hero.", "100", "Hero Box II", "Holds one random hero of three stars or more.", "300" },
				new[] { _icon, _second }.SelectMany(_card => new[] { _card._labelName.text, _card._labelHelp.text, _card._labelPriceValue.text }));
			_icon.OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 1);
			Assert.Contains("\"goods_index\":\"101\"", _session.Requests("scoutShopBuy")[0]);
			ScoutShopWindow _window = LobbyStart.Find<ScoutShopWindow>();
			Assert.True(_window._objectCharScoutEffect.activeSelf);
			// The scout effect shows the drawn character's card.
			CharScoutEffect _effect = LobbyStart.Find<CharScoutEffect>();
			Assert.Equal("card_103", _effect._spriteChar.spriteName);
			Assert.Equal(_jewelry - 100, UserDataManager.UserData.GetJewelry());
			// Its result button lists the drawn character by name; the row's tap opens the card that names it.
			LobbyStart.RunUntil(() => _effect._objectResultButton.activeSelf);
			_effect.OnClickResult();
			ScoutResultWindow _result = LobbyStart.Find<ScoutResultWindow>();
			Assert.Equal("Scout Results", _result._labelTitle.text);
			ScoutResultItem _row = _result._objectResultItemList[0].GetComponent<ScoutResultItem>();
			Assert.Equal("Mage", LobbyStart.Text(_row._objectCharName));
			_row.OnClickResultCharGridItem();
			Assert.Equal("Mage", _result._objectCharSimpleWindow.GetComponentInChildren<CharDisplay>()._labelName.text);
			Close(_result._objectCharSimpleWindow);
			Close(_result.gameObject);
			// The drawn character's reveal closes; the second box is bought.
			_effect.OnClose();
			Object.FindObjectsOfType<RandomBoxIcon>().First(_item => (_goods.GetValue(_item) as GoodsDataBasic)?._index == 102).OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 2);
			Assert.Contains("\"goods_index\":\"102\"", _session.Requests("scoutShopBuy")[1]);
			Assert.Equal(_jewelry - 100 - 300, UserDataManager.UserData.GetJewelry());
			LobbyStart.Find<CharScoutEffect>().OnClose();
			// Every other tab shown lists its goods, its bar the jewels they cost (the last tapped, tab 2's, the weapons); tab 2's box is bought: its soul item comes.
			RandomBoxIcon _tabGoods = null;
			foreach (ScoutTabButton _tab in Object.FindObjectsOfType<ScoutTabButton>().Where(_tab => _tab.gameObject.activeSelf && _tab._goodsTabIndex != 1).OrderByDescending(_tab => _tab._goodsTabIndex))
			{
				_tab.OnClickGoodsTab();
				LobbyStart.RunUntil(() => (_tabGoods = Object.FindObjectsOfType<RandomBoxIcon>().FirstOrDefault(_item => _item.gameObject.activeInHierarchy && (_goods.GetValue(_item) as GoodsDataBasic)?._goodsTab == _tab._goodsTabIndex)) != null);
				Assert.Equal(new[] { UserDataManager.UserData.GetJewelry().ToString() }, _bar());
			}
			Assert.Equal("Soul Item Box", _tabGoods._labelName.text);
			_tabGoods.OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(909) != null);
			Assert.Contains("\"goods_index\":\"104\"", _session.Requests("scoutShopBuy")[2]);
			Assert.Equal(_jewelry - 100 - 300 - 100, UserDataManager.UserData.GetJewelry());
			// The lobby's top bar shows the bought box's currency alone: the jewels left.
			Assert.Equal(new[] { UserDataManager.UserData.GetJewelry().ToString() }, _bar());
			Assert.Empty(EngineHost.exceptions);
			Close(_window.gameObject);
			// The lobby's bar is back once the scout shop closes, and stays so in the shop opened next.
			string[] _lobbyBar = { UserDataManager.UserData.GetJewelry().ToString(), UserDataManager.UserData.GetGold().ToString("n0"), _movement };
			LobbyStart.RunUntil(() => _bar().Length == 3);
			Assert.Equal(_lobbyBar, _bar());
			OpenShop();
			EngineHost.RunFrames(20);
			Assert.Equal(_lobbyBar, _bar());
		}
	}

	/// <summary>
	/// The scout shop's special tab opens the running scout event's banner and its goods; the second goods is bought there
	/// with its 300 jewels, and the drawn character comes.
	/// </summary>
	[Fact]
	public void ASpecialScoutIsBoughtFromTheSpecialTab()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			int _chars = CharInvenManager.GetCount();
			ShopMenu().OnClickScoutShop();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ScoutSpecialTabButton>() != null);
			EngineHost.RunFrames(20);
			LobbyStart.Find<ScoutSpecialTabButton>().OnClickSpecialTab();
			ScoutShopSpecialWindow _special = LobbyStart.Find<ScoutShopSpecialWindow>();
			FieldInfo _goods = typeof(RandomBoxIcon).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			RandomBoxIcon _icon = null;
			LobbyStart.RunUntil(() => (_icon = _special.GetComponentsInChildren<RandomBoxIcon>().FirstOrDefault(_item => (_goods.GetValue(_item) as GoodsDataBasic)?._index == 102)) != null);
			Assert.Equal(2, _special.GetComponentsInChildren<RandomBoxIcon>().Length);
			Assert.Single(_special.GetComponentsInChildren<ScoutShopSpecialBannerItem>());
			_icon.OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 1);
			Assert.Contains("\"goods_index\":\"102\"", _session.Requests("scoutShopBuy").Single());
			Assert.Equal(_jewelry - 300, UserDataManager.UserData.GetJewelry());
			// The first commit's own order: the tab's SetData sends the banner list OnSelectItem (SetPage) before SetList,
			// so the list's fill reads its list while it is still unset, once.
			System.Exception _unsetList = Assert.Single(EngineHost.exceptions);
			Assert.IsType<System.NullReferenceException>(_unsetList);
			Assert.Contains("ScoutShopSpecialBannerItemList.OnInitializeItem", _unsetList.StackTrace);
		}
	}

	/// <summary>
	/// The scout shop's rate-up tab (tab 6, its scout event ending within two hours) shows its time left and its last
	/// day's mark; its tap lists the rate-up box, whose scout is asked for under the event and brings its hero.
	/// </summary>
	[Fact]
	public void TheRateUpTabShowsItsTimeLeftAndScoutsUnderItsEvent()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			int _chars = CharInvenManager.GetCount();
			ShopMenu().OnClickScoutShop();
			ScoutTabButton _tab = null;
			LobbyStart.RunUntil(() => (_tab = Object.FindObjectsOfType<ScoutTabButton>().FirstOrDefault(_button => _button._goodsTabIndex == 6)) != null);
			ScoutShopTabRateUpRemainTimeCheck _time = _tab.GetComponent<ScoutShopTabRateUpRemainTimeCheck>();
			LobbyStart.RunUntil(() => !string.IsNullOrEmpty(_time._labelRemainTime.text));
			Assert.Equal("Rate Up", _tab._labelTitle.text);
			Assert.Matches(@"^Open: 1h \d{1,2}m$", _time._labelRemainTime.text);
			Assert.True(_time._objectEnd.activeSelf);
			_tab.OnClickGoodsTab();
			FieldInfo _goods = typeof(RandomBoxIcon).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			RandomBoxIcon _icon = null;
			LobbyStart.RunUntil(() => (_icon = Object.FindObjectsOfType<RandomBoxIcon>().FirstOrDefault(_item => _item.gameObject.activeInHierarchy && _goods.GetValue(_item) != null)) != null);
			Assert.Equal("Rate-Up Hero Box", _icon._labelName.text);
			_icon.OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 1);
			// Asked for under the rate-up event (its index 6).
			Assert.Contains("\"create_index\":\"6\"", _session.Requests("scoutShopBuy").Single());
			Assert.Equal(_jewelry - 300, UserDataManager.UserData.GetJewelry());
			Assert.Equal("card_102", LobbyStart.Find<CharScoutEffect>()._spriteChar.spriteName);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>The shop menu's costume shop shows the costume on sale (the knight's base look is in no shop), named in its viewer with its price; its buy button asks for it by name and buys it with jewels; the viewer then reads it owned.</summary>
	[Fact]
	public void ACostumeBuyAddsTheCostume()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			ShopMenu().OnClickCostumeShop();
			CostumeShopViewer _viewer = null;
			LobbyStart.RunUntil(() => (_viewer = Object.FindObjectOfType<CostumeShopViewer>()) != null);
			Assert.Equal("Festival Robe\nKnight", LobbyStart.Text(_viewer._labelCostumeName));
			// The second counter is the costume ticket's (resource 8109), with its icon.
			MyInfoCurrency[] _counters = LobbyStart.Find<CostumeShopWindow>()._transformCurrencyParent.GetComponentsInChildren<MyInfoCurrency>();
			LobbyStart.RunUntil(() => !string.IsNullOrEmpty(_counters[0]._objectIcon.GetComponent<UISprite>().spriteName));
			Assert.Equal("res_8109", _counters[1]._objectIcon.GetComponent<UISprite>().spriteName);
			Assert.Equal("150", LobbyStart.Text(_viewer._objectBigBuyCountLabel));
			Assert.True(_viewer._objectBigBuyCountLabel.activeInHierarchy);
			_viewer.OnClickCostumeBuyButton();
			GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
			LobbyStart.RunUntil(() => _box.activeInHierarchy);
			Assert.Contains("Festival Robe Knight", _box.GetComponent<MessageBox>()._labelMent.text);
			PressOk();
			LobbyStart.RunUntil(() => CostumeInvenManager.IsInvenCostume(10102) && LobbyStart.Text(_viewer._objectEtcTitleLabel) == "Already owned");
			Assert.Contains("\"costume_code\":\"10102\"", _session.Requests("requestCostumeBuy")[0]);
			Assert.Equal(_jewelry - 150, UserDataManager.UserData.GetJewelry());
			// Its buy count goes with its buy button.
			Assert.False(_viewer._objectBigBuyCountLabel.activeInHierarchy);
			// The owned switch (sort 1) lists the costume bought, and nothing else.
			LobbyStart.TapWhenOn(LobbyStart.Find<CostumeShopWindow>()._objectButtonList[1]);
			FieldInfo _list = typeof(CostumeShopGridList).GetField("_costumeBaiscList", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(new[] { 10102 }, ((System.Collections.Generic.List<CostumeBasic>)_list.GetValue(LobbyStart.Find<CostumeShopGridList>())).Select(_costume => _costume._costumeCode));
		}
	}

	/// <summary>
	/// The shop menu's soul item shop: its soul item goods (402) bought with gold names the soul item and its character on
	/// the buy effect and adds it; the effect's buy-again buys it once more; a legend goods' select window buys the soul
	/// item it offers; the shop's close closes it. The lobby's top bar shows the shop's title and currency while it is open,
	/// and its own currencies again once it closes.
	/// </summary>
	[Fact]
	public void ASoulItemBoughtFromTheShopMenuIsNamedAndBoughtAgain()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			// The lobby's top bar: jewels, gold and the movement; in the shop, the gold its goods cost.
			System.Func<string[]> _bar = () => LobbyStart.Find<MainInfo>().GetComponentsInChildren<MyInfoCurrency>().Where(_c => _c.gameObject.activeSelf).Select(_c => _c._labelCurrency.text).ToArray();
			string _movement = _bar()[2];
			Assert.Equal(new[] { UserDataManager.UserData.GetJewelry().ToString(), UserDataManager.UserData.GetGold().ToString("n0"), _movement }, _bar());
			ShopMenu().OnClickSoulItemShop();
			SoulItemShopWindow _shop = null;
			LobbyStart.RunUntil(() => (_shop = Object.FindObjectOfType<SoulItemShopWindow>()) != null);
			int _gold = UserDataManager.UserData.GetGold();
			SoulItemShopTabButton _tab = null;
			LobbyStart.RunUntil(() => (_tab = Object.FindObjectsOfType<SoulItemShopTabButton>().FirstOrDefault(_t => _t.gameObject.activeInHierarchy && _t._goodsTabIndex == 1)) != null);
			_tab.OnClickGoodsTab();
			Assert.Equal(new[] { _gold.ToString("n0") }, _bar());
			Assert.Equal("Soul Item Shop", LobbyStart.Text(LobbyStart.Find<MainInfo>()._objectWindowTitle));
			FieldInfo _goods = typeof(RandomBoxIcon).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			RandomBoxIcon _icon = null;
			LobbyStart.RunUntil(() => (_icon = Object.FindObjectsOfType<RandomBoxIcon>().FirstOrDefault(_i => _i.gameObject.activeInHierarchy && (_goods.GetValue(_i) as GoodsDataBasic)?._index == 402)) != null);
			_icon.OnClickBuy();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			_box.OnOk();
			SoulItemBuyEffect _effect = null;
			LobbyStart.RunUntil(() => (_effect = Object.FindObjectOfType<SoulItemBuyEffect>()) != null && _effect._objectMoreBuyButton.activeSelf);
			Assert.Equal("Soul Sword", _effect._labelName[0].text);
			Assert.Equal("Knight", _effect._labelCharName[0].text);
			Assert.Equal(_gold - 1000, UserDataManager.UserData.GetGold());
			Assert.Equal(1010101, SoulItemInvenManager.GetTotalSoulItemInvenByIndex(3).GetFullCode());
			// Its result list's row opens the soul item's card.
			Assert.True(_effect._objectResultButton.activeSelf);
			_effect.OnClickResult();
			Object.FindObjectsOfType<SoulItemBuyResultItem>().First(_row => _row.gameObject.activeInHierarchy && _row._objectItemName.activeSelf).OnClickResultSoulItemGridItem();
			SoulItemInfo _info = null;
			LobbyStart.RunUntil(() => (_info = Object.FindObjectOfType<SoulItemInfo>()) != null);
			Assert.Equal("Soul Sword", _info._labelSoulItemType.text);
			Assert.Equal("Knight", _info._labelCharName.text);
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			Close(_effect._objectAllReciveResult);
			_effect.OnMoreBuyClick();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("soulItemShopBuy").Count == 2);
			Assert.All(_session.Requests("soulItemShopBuy"), _request => Assert.Contains("\"goods_index\":\"402\"", _request));
			// The legend goods (403, Dominus Octo's) opens its select window, whose button buys the soul item on offer (goods 405).
			LobbyStart.RunUntil(() => _effect._objectOkButton.activeSelf);
			_effect.OnClose();
			Object.FindObjectsOfType<RandomBoxIcon>().First(_i => _i.gameObject.activeInHierarchy && (_goods.GetValue(_i) as GoodsDataBasic)?._index == 403).OnClickBuy();
			LegendSoulItemSelectButton _legend = null;
			LobbyStart.RunUntil(() => (_legend = Object.FindObjectOfType<LegendSoulItemSelectButton>()) != null);
			Assert.Equal("2000", LobbyStart.Text(_legend._objectBuyCount));
			_legend.OnClickBuy();
			LobbyStart.RunUntil(() => _box.gameObject.activeInHierarchy);
			_box.OnOk();
			LobbyStart.RunUntil(() => _session.Requests("soulItemShopBuy").Count == 3 && Object.FindObjectOfType<LegendSoulItemSelectWindow>() == null);
			Assert.Contains("\"goods_index\":\"405\"", _session.Requests("soulItemShopBuy")[2]);
			LobbyStart.RunUntil(() => SoulItemInvenManager.GetTotalSoulItemInvenByIndex(4) != null && _effect.gameObject.activeInHierarchy);
			Close(_shop.gameObject);
			// The lobby's bar is back.
			LobbyStart.RunUntil(() => _bar().Length == 3);
			Assert.Equal(new[] { UserDataManager.UserData.GetJewelry().ToString(), UserDataManager.UserData.GetGold().ToString("n0"), _movement }, _bar());
		}
	}

	/// <summary>
	/// The shop menu's package shop opens the festival window, whose list opens the day-memory package
	/// window from its bundle; its free package is claimed: the gold comes and the once-a-account limit is used, so
	/// its button takes no more taps, also when the lobby's day-memory button opens the window again: no second claim is sent.
	/// </summary>
	[Fact]
	public void AFestivalFreeItemIsClaimedFromThePackageShop()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			ShopMenu().OnClickPackageShop();
			Day200PackageWindow _window = null;
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<Day200PackageWindow>()) != null);
			_window._freePackageContainer._objectButton.SendMessage("OnClick");
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold + 500);
			Assert.Contains("\"festival_index\":\"1\"", _session.Requests("festivalFreeItem")[0]);
			Assert.Equal(1, ShopBuyLimitManager.GetLimitCount(10001));
			Assert.True(PackageManager.IsPurchasePackage);
			Assert.False(_window._freePackageContainer._objectButton.GetComponent<ButtonEnable>()._collider.enabled);
			Close(_window.gameObject);
			LobbyStart.Find<LobbyButtonDay200Package>().OnClickButton();
			LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<Day200PackageWindow>()) != null);
			// The free button is tapped again: its collider, off, lets no tap through to the window.
			_window._freePackageContainer._objectButton.SendMessage("OnClick");
			EngineHost.RunFrames(30);
			Assert.Single(_session.Requests("festivalFreeItem"));
		}
	}

	/// <summary>The package shop's festival list row of that festival, tapped; the window it opens.</summary>
	static T OpenFestivalRow<T>(int _festivalIndex) where T : Component
	{
		ShopMenu().OnClickPackageShop();
		FieldInfo _basic = typeof(FestivalListGridItem).GetField("_basic", BindingFlags.Instance | BindingFlags.NonPublic);
		FestivalListGridItem _row = null;
		LobbyStart.RunUntil(() => (_row = Object.FindObjectsOfType<FestivalListGridItem>().FirstOrDefault(_item => (_basic.GetValue(_item) as FestivalDataBasic)?._index == _festivalIndex)) != null);
		_row.OnClickButton();
		LobbyStart.RunUntil(() => Object.FindObjectOfType<T>() != null);
		return LobbyStart.Find<T>();
	}

	/// <summary>
	/// The newbie package's festival row opens its window before its stage is cleared: it offers the reservation, which
	/// is answered (buyReservation) and shown as made.
	/// </summary>
	[Fact]
	public void TheNewbiePackageIsReservedFromItsFestivalRow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			EscapeNewbiePackageWindow _window = OpenFestivalRow<EscapeNewbiePackageWindow>(6);
			Assert.True(_window._objectModeArray[(int)EscapeNewbiePackageModeState.ENPMS_RESERVE].activeSelf);
			Assert.Equal(new[] { false, false, false, true, false }, _window._objectButtonArray.Select(_button => _button.activeSelf));
			_window.OnClickReservePackage();
			MessageBox _box = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>();
			LobbyStart.RunUntil(() => _box.gameObject.activeSelf && _box._labelMent.text == "Your reservation is complete.");
			Assert.Contains("\"festival_index\":\"6\"", _session.Requests("buyReservation").Single());
			Assert.True(PackageManager.GetPackageReserve(6));
			Assert.True(_window._objectButtonArray[(int)EscapeNewbiePackageButtonState.ENPBS_COMPLETED_PREREQUISITE].activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The level-up package's festival row opens its window: its free rewards (level 1's, claimable, and level 99's, which
	/// waits for its level) and its paid ones; level 1's free reward is claimed (rewardLevelUpPackage), its 100 gold
	/// come and the row reads claimed. Its buy button goes to the store.
	/// </summary>
	[Fact]
	public void ALevelupPackageRewardIsClaimedFromItsFestivalRow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			LevelupPackageWindow _window = OpenFestivalRow<LevelupPackageWindow>(7);
			LevelupPackageListGridItem[] _free = null;
			LobbyStart.RunUntil(() => (_free = _window._objectLeftGrid.GetComponentsInChildren<LevelupPackageListGridItem>()).Length == 2);
			Assert.Single(_window._objectRightGrid.GetComponentsInChildren<LevelupPackageListGridItem>());
			LevelupPackageListGridItem _first = _free.Single(_row => _row._objectButton.activeSelf);
			LevelupPackageListGridItem _waiting = _free.Single(_row => _row._objectRequireLevel.activeSelf);
			Assert.Equal("Lv.99 required", LobbyStart.Text(_waiting._objectRequireLevel));
			Assert.Equal("x100", LobbyStart.Text(_first._objectRewardCount));

			_first.OnClickGetReward();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold + 100);
			Assert.Contains("\"reward_index\":\"1\"", _session.Requests("rewardLevelUpPackage").Single());
			LobbyStart.RunUntil(() => _free.Count(_row => _row._objectComplete.activeSelf) == 1 && !_free.Any(_row => _row._objectButton.activeSelf));
			// Its buy button reads its cash goods' (5) price as the store names it (here none), and its tap takes it to the store's check.
			Assert.Equal("Price unavailable", LobbyStart.Text(_window.transform.Find("PriceText").gameObject));
			_window.transform.Find("BuyButton").SendMessage("OnClick");
			LobbyStart.RunUntil(() => _session.Requests("checkPayable").Count == 1);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The character event's festival row opens its window (its event "Hero Event", the hero 1041 whose combination takes ten
	/// of resource 1, the player's 500 enough): the hero is claimed at once (eventMissonReward of event 4) and its pieces
	/// spent; the event's cleared mission is claimed (missionReward): its ten pieces come and make the hero's claim again.
	/// </summary>
	[Fact]
	public void TheCharacterEventsHeroAndMissionAreClaimedFromItsFestivalRow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _pieces = ItemInvenManager.GetItemInvenCountByCode(1, 1);
			int _heroes = CharInvenManager.GetAllInvenList().Count(_char => _char.GetCode() == 1041);
			CharEventMissionWindow _window = OpenFestivalRow<CharEventMissionWindow>(9);
			LobbyStart.RunUntil(() => ItemInvenManager.GetItemInvenCountByCode(1, 1) == _pieces - 10);
			Assert.Contains("\"event_code\":\"4\"", _session.Requests("eventMissonReward").Single());
			Assert.Equal(_heroes + 1, CharInvenManager.GetAllInvenList().Count(_char => _char.GetCode() == 1041));
			Assert.Equal("Hero Event", LobbyStart.Text(_window._objectTitleText));
			Assert.Equal((_pieces - 10) + "/10", LobbyStart.Text(_window._objectProgressCountText));

			CharEventMissionGridItem _row = _window.GetComponentsInChildren<CharEventMissionGridItem>().Single(_item => _item.gameObject.activeSelf);
			Assert.Equal("Hero event mission", LobbyStart.Text(_row._objectSubjectText));
			Assert.True(_row._objectRewardButton.activeSelf);
			_row.OnClickGetReward();
			LobbyStart.RunUntil(() => _session.Requests("eventMissonReward").Count == 2);
			Assert.Contains("\"inven_index\":\"30\"", _session.Requests("missionReward").Single());
			LobbyStart.RunUntil(() => ItemInvenManager.GetItemInvenCountByCode(1, 1) == _pieces - 10);
			Assert.Equal(MissionInvenState.MIS_GOTREWARD, MissionManager.GetMissionBasicByIndex(30).GetMissionInvenState());
			Assert.False(_row._objectRewardButton.activeSelf);
			Assert.Equal("Complete", LobbyStart.Text(_row._objectMissionStateText));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The chat ping on entry announces hot deal 1: the lobby's hot-deal button opens the shop window
	/// as the hot-deal shop, whose deal is bought with jewels; the goods come and the deal is marked bought.
	/// </summary>
	[Fact]
	public void AHotDealBuyFromTheChatAnnouncedShop()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.RunUntil(() => HotDealManager.GetHotDealItemBasicList().Count == 1);
			int _jewelry = UserDataManager.UserData.GetJewelry();
			int _count = ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, 3);
			// The lobby's right-hand buttons show the hot-deal shop's button while the deal is open.
			LobbyStart.RunUntil(() => GameObject.Find("UI Root/HotdealShopButton") != null);
			// Its time left: the deal's day, less the seconds passed (under the day once a whole second has passed).
			HotDealLobbyChecker _remain = GameObject.Find("UI Root/HotdealShopButton").GetComponentInChildren<HotDealLobbyChecker>();
			LobbyStart.RunUntil(() => !string.IsNullOrEmpty(_remain._labelRemainTime.text) && !_remain._labelRemainTime.text.StartsWith("1d"));
			Assert.StartsWith("23 : 59", _remain._labelRemainTime.text);
			GameObject.Find("UI Root/HotdealShopButton").GetComponent<LobbyButtonTabLink>().SendMessage("OnClick");
			TapBuy(201);
			PressOk();
			LobbyStart.RunUntil(() => HotDealManager.IsBuyHotDealItem(201));
			Assert.Contains("\"hotdeal_index\":\"1\"", _session.Requests("selectHotdeal")[0]);
			Assert.Contains("\"goods_index\":\"201\"", _session.Requests("buyHotdeal")[0]);
			Assert.Equal(_jewelry - 50, UserDataManager.UserData.GetJewelry());
			Assert.Equal(_count + 5, ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, 3));
		}
	}

	/// <summary>The chat ping announces hot-deal packages: the lobby's package button opens their window, whose first package is bought; it closes.</summary>
	[Fact]
	public void AHotDealPackageBuyAddsItsItems()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.RunUntil(() => HotDealManager.IsOpenAbleHotDealPackage());
			int _gold = UserDataManager.UserData.GetGold();
			int _jewelry = UserDataManager.UserData.GetJewelry();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<LobbyButtonHotdealPackage>() != null);
			LobbyStart.Find<LobbyButtonHotdealPackage>().OnClickHotDealPackage();
			HotdealPackageButton _button = null;
			LobbyStart.RunUntil(() => (_button = Object.FindObjectOfType<HotdealPackageButton>()) != null);
			// The package shows its time left: its day, less the seconds passed (under the day once a whole second has passed).
			GameObject _remain = LobbyStart.Find<HotdealPackage>()._objectRemainTime.GetComponent<HotdealPackageTimeIssue>()._objectRemainTime;
			LobbyStart.RunUntil(() => !string.IsNullOrEmpty(LobbyStart.Text(_remain)) && !LobbyStart.Text(_remain).StartsWith("1d"));
			Assert.StartsWith("23h59m", LobbyStart.Text(_remain));
			HotdealPackageContainer _texts = (HotdealPackageContainer)typeof(HotdealPackageButton).GetField("_container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_button);
			_texts._objectButton.SendMessage("OnClick");
			PressOk();
			LobbyStart.RunUntil(() => HotDealManager.IsBuyHotDealPackageBasic(1u));
			Assert.Single(_session.Requests("selectHotdealPackage"));
			Assert.Contains("\"goods_index\":\"1\"", _session.Requests("buyHotdealPackage")[0]);
			Assert.Equal(_gold + 5000, UserDataManager.UserData.GetGold());
			Assert.Equal(_jewelry - 100, UserDataManager.UserData.GetJewelry());
			HotdealPackageWindow _window = LobbyStart.Find<HotdealPackageWindow>();
			// The package showed its title and its price, the jewels it took.
			Assert.Equal(new[] { "Package", "100" }, new[] { LobbyStart.Text(LobbyStart.Find<HotdealPackage>()._objectTitle), LobbyStart.Text(_texts._objectPriceText) });
			_window.OnClickClose();
			LobbyStart.RunUntil(() => !_window.gameObject.activeSelf);
		}
	}

	/// <summary>Waits for the package window of type T that a lobby button opened, taps on it, and taps its close.</summary>
	static void OpensAndCloses<T>(System.Action<T> _taps = null) where T : PackageWindowBase
	{
		T _window = null;
		LobbyStart.RunUntil(() => (_window = Object.FindObjectOfType<T>()) != null);
		_taps?.Invoke(_window);
		_window.OnClickClose();
		LobbyStart.RunUntil(() => !_window.gameObject.activeSelf);
	}

	/// <summary>The window's shown time text reads its time left, and a second later another: it counts down.</summary>
	static void CountsDown(Component _window)
	{
		UILabel _time = null;
		LobbyStart.RunUntil(() => (_time = _window.GetComponentsInChildren<UILabel>().FirstOrDefault(_label => _label.name.EndsWith("TimeText") && _label.gameObject.activeInHierarchy && !string.IsNullOrEmpty(_label.text))) != null);
		string _shown = _time.text;
		LobbyStart.RunUntil(() => _time.text != _shown);
	}

	/// <summary>
	/// The lobby's package buttons, shown on entry while their festivals are on, each open their festival's package
	/// window, which closes by its close: the first package's (timed by selectFirstPackage, counting down; its buy button's
	/// cash goods 5, after the store check, is asked for by its name and count), the monthly package's, the day-memory
	/// package's (counting down) and the event package's (counting down; its buy button's gold goods 3 is bought, once a day).
	/// </summary>
	[Fact]
	public void TheLobbyPackageButtonsOpenTheirWindows()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.RunUntil(() => Object.FindObjectOfType<LobbyButtonFirstPackage>() != null && Object.FindObjectOfType<LobbyButtonDay200Package>() != null && Object.FindObjectOfType<LobbyButtonEventPackage>() != null);
			LobbyStart.Find<LobbyButtonFirstPackage>().OnClickButton();
			OpensAndCloses<FirstPackageWindow>(_window =>
			{
				CountsDown(_window);
				// It shows its NPC.
				Assert.StartsWith("npc1_6", _window._objectNpc.transform.GetChild(0).name);
				// Its buy button shows its goods' price (the store names none) and limit; its tap buys.
				PackageContainer _goods = _window._packageContainers[0];
				Assert.Equal(new[] { "Price unavailable", "Buy limit (Monthly): 5/5" }, new[] { _goods._objectPriceText, _goods._objectLimitCountText }.Select(LobbyStart.Text));
				_goods._objectButton.SendMessage("OnClick");
				GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
				LobbyStart.RunUntil(() => _box.activeInHierarchy && _box.GetComponent<MessageBox>()._labelMent.text.EndsWith("?"));
				Assert.Single(_session.Requests("checkPayable"));
				Assert.EndsWith("Jewels100 pcs?", _box.GetComponent<MessageBox>()._labelMent.text);
				_box.GetComponent<MessageBox>().OnX();
			});
			LobbyStart.Find<LobbyButtonMonthlyPackage>().OnClickButton();
			OpensAndCloses<MonthlyPackageWindow>();
			LobbyStart.Find<LobbyButtonDay200Package>().OnClickButton();
			OpensAndCloses<Day200PackageWindow>(CountsDown);
			LobbyStart.Find<LobbyButtonEventPackage>().OnClickButton();
			OpensAndCloses<EventPackageWindow>(_window =>
			{
				CountsDown(_window);
				int _gold = UserDataManager.UserData.GetGold();
				PackageContainer _goods = _window._packageContainers[0];
				Assert.Equal(new[] { "1000", "Buy limit (Daily): 1/1" }, new[] { _goods._objectPriceText, _goods._objectLimitCountText }.Select(LobbyStart.Text));
				_goods._objectButton.SendMessage("OnClick");
				PressOk();
				LobbyStart.RunUntil(() => _session.Requests("shopBuy").Count == 1);
				// Its gold is paid and the day's one buy used: the button reads complete and takes no more taps (no new question).
				UILabel _ment = FindObjectManager.instance.GetObject("MessageBox").GetComponent<MessageBox>()._labelMent;
				LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold - 1000 && _goods._objectCompleteText.activeSelf && _ment.text.StartsWith("Purchase complete."));
				Assert.False(_goods._objectButton.GetComponent<ButtonEnable>()._collider.enabled);
				_goods._objectButton.SendMessage("OnClick");
				EngineHost.RunFrames(30);
				Assert.StartsWith("Purchase complete.", _ment.text);
			});
			Assert.Contains("\"goods_index\":\"3\"", Assert.Single(_session.Requests("shopBuy")));
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The recovery event (a game event of the recovery data type) is listed; its character is chosen
	/// and its skill books recovered: the server gets the event and the character, the event is marked
	/// claimed and the character's skill level is 0; the mail then asked for (the hero box mail, the last held, taken first) brings its skill books. The settings window's recovery button opens it; its close closes it.
	/// </summary>
	[Fact]
	public void ARecoveryRewardIsClaimed()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			Assert.Single(_session.Requests("selectRecoveryLimitList"));
			// The hero box mail (105, the last held) taken first.
			GameObject.Find("MailButton").SendMessage("OnClick");
			CommunityTests.TapMailReceive(105);
			LobbyStart.RunUntil(() => MailManager.GetMailList().Count == 4);
			Close(LobbyStart.Find<MailContain>().GetComponentInParent<ModalWindow>().gameObject);
			GameObject.Find("OptionButton").SendMessage("OnClick");
			GameSettingContain _setting = null;
			LobbyStart.RunUntil(() => (_setting = Object.FindObjectOfType<GameSettingContain>()) != null);
			LobbyStart.TapWhenOn(_setting._objectRecoveryButton);
			RecoveryRewardGridItem _event = null;
			LobbyStart.RunUntil(() => (_event = Object.FindObjectOfType<RecoveryRewardGridItem>()) != null);
			LobbyStart.TapWhenOn(_event._objectButton);
			ResolveGridItem _char = null;
			LobbyStart.RunUntil(() => (_char = Object.FindObjectOfType<ResolveGridItem>()) != null);
			// The resolve button takes no tap until a character is chosen.
			GameObject _resolve = LobbyStart.Find<ResolveDataViewer>()._objectResolveButton;
			Assert.False(_resolve.GetComponent<Collider>().enabled);
			// The character icon's tap sends its inventory index to its grid cell.
			LobbyStart.TapIcon(_char.transform.parent, 3u);
			// The view shows the skill book the recovery gives back: the event's, the Mage's.
			Assert.Equal("icon_103", LobbyStart.Find<ResolveDataViewer>()._transformRightChar.GetComponentInChildren<IconChar>()._objectChar.GetComponent<UISprite>().spriteName);
			LobbyStart.TapWhenOn(_resolve);
			PressOk();
			LobbyStart.RunUntil(() => RecoveryRewardManager.IsRecoveryEventData(2));
			Assert.Contains("\"create_index\":\"2\"", _session.Requests("recoveryReward")[0]);
			Assert.Contains("\"inven_index\":\"3\"", _session.Requests("recoveryReward")[0]);
			Assert.Equal(0, CharInvenManager.GetCharInvenByIndex(3).GetSkillLevel());
			// The recovered row, listed again, takes no tap: the resolve stays closed.
			GameObject _row = null;
			LobbyStart.RunUntil(() => (_row = Object.FindObjectOfType<RecoveryRewardGridItem>()?._objectButton) != null && !_row.GetComponent<Collider>().enabled);
			_row.SendMessage("OnClick");
			Assert.False(LobbyStart.Find<RecoveryRewardWindow>()._objectResolvePanel.activeSelf);
			Close(LobbyStart.Find<RecoveryRewardWindow>().gameObject);
			// The mail asked for after the recovery brings its two skill books, a mail each: the mailbox lists two Mages (a character mail's count is its level, 1);
			// receiving them adds the two books.
			LobbyStart.RunUntil(() => MailManager.GetMailList().Count == 6);
			GameObject.Find("MailButton").SendMessage("OnClick");
			MailGridItem _book = Object.FindObjectsOfType<MailGridItem>().First(_mail => _mail._labelTitle.gameObject.activeInHierarchy && _mail._labelTitle.text == "Mage");
			Assert.Equal("Lv.1", LobbyStart.Text(_book.GetComponentInChildren<IconLevel>()._objectLevel));
			int _chars = CharInvenManager.GetCount();
			CommunityTests.TapMailReceive(106);
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 1);
			CommunityTests.TapMailReceive(107);
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 2);
			Assert.Equal(2, _session.Requests("mailInvenRecv").Count(_body => _body.Contains("\"inven_index\":\"106\"") || _body.Contains("\"inven_index\":\"107\"")));
		}
	}

	/// <summary>
	/// An achievement with a score (2001's 10) shows the score on its row's icon; its reward's claim adds the score to the
	/// player's.
	/// </summary>
	[Fact]
	public void AnAchievementsScoreShowsAndIsAddedWithItsReward()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			LobbyStart.Find<LobbyButtonMission>().SendMessage("OnClick");
			LobbyStart.Find<MissionWindow>().GetComponentsInChildren<TabButton>().Single(_tab => _tab._uniqueIndex == (int)MissionTerm.MISSION_TERM_ACHIEVEVEMNT).SendMessage("OnPress", true);
			MissionGridItem _row = MissionRow(2001);
			AchieveScoreIcon _score = _row._objectAchiveScoreIcon.GetComponent<AchieveScoreIcon>();
			Assert.True(_score.gameObject.activeSelf);
			Assert.Equal("10", _score._labelScore.text);
			Assert.Equal("currency_achievescore", _score._objectIcon.GetComponent<UISprite>().spriteName);
			int _points = UserDataManager.UserData.GetAchievementScore();
			// The window's badge shows the player's score.
			Assert.Equal(_points + " points", LobbyStart.Text(LobbyStart.Find<MissionWindow>()._objectAchievement));
			_row.OnBtnReward();
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetAchievementScore() == _points + 10);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The costume shop's rows, opened from the knight's card, hold a cell for each of his looks (his base look and his
	/// costume on sale); the second's cell tapped shows it in the viewer, and its cell takes the selection.
	/// </summary>
	[Fact]
	public void ASecondCostumeIsChosenFromTheShopsCells()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			CharacterTests.OpenCharacterCard(1u);
			LobbyStart.Find<CharCostumeInfo>().OnClickCostumeListButton();
			CostumeShopViewer _viewer = null;
			LobbyStart.RunUntil(() => (_viewer = Object.FindObjectOfType<CostumeShopViewer>()) != null);
			Assert.Equal("Parade Armor\nKnight", LobbyStart.Text(_viewer._labelCostumeName));
			// His base look is in no shop: it reads worn, with no price.
			Assert.Equal("Now wearing", LobbyStart.Text(_viewer._objectEtcTitleLabel));
			CostumeShopGridItem[] _cells = null;
			LobbyStart.RunUntil(() => (_cells = LobbyStart.Find<CostumeShopGridList>().GetComponentsInChildren<CostumeShopGridItem>().Where(_cell => _cell.gameObject.activeInHierarchy).ToArray()).Length == 2);
			Assert.Equal(new[] { "Parade Armor\nKnight", "Festival Robe\nKnight" }, _cells.Select(_cell => LobbyStart.Text(_cell._costumeName)));
			Assert.True(_cells[0]._objectSelectLine.activeSelf);
			_cells[1].OnClickCharCostumeChange();
			LobbyStart.RunUntil(() => LobbyStart.Text(_viewer._labelCostumeName) == "Festival Robe\nKnight");
			Assert.True(_cells[1]._objectSelectLine.activeSelf);
			Assert.False(_cells[0]._objectSelectLine.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// A returning player's entry (attendance type 2) opens the returning player's attendance: the day's reward (its first
	/// day's 100 gold) is added and its card shows; after the card, the first day's slot is checked, the second's not; its
	/// close closes it.
	/// </summary>
	[Fact]
	public void ReturnAttendanceShowsAndRewardsOnEntry()
	{
		using (Program.Session _session = LobbyStart.Start("returnAttendance"))
		{
			GameObject _window = FindObjectManager.instance.GetObject("ReturnAttendanceCheckWindow - Modal");
			LobbyStart.RunUntil(() => _window.activeInHierarchy);
			Assert.Equal(AttendanceFlag.AF_RETURN, UserDataManager._attendanceSetData.GetAttendanceFlag());
			Assert.Equal(1000100, UserDataManager.UserData.GetGold());
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ViewerCardWindow>() != null);
			Assert.Equal("100", LobbyStart.Find<CurrencyViewer>()._labelCount.text);
			LobbyStart.Find<ViewerCardWindow>().OnClose();
			ReturnAttendanceItem[] _days = _window.GetComponentsInChildren<ReturnAttendanceItem>();
			LobbyStart.RunUntil(() => _days[0]._objectGetIcon.activeSelf);
			Assert.Equal(new[] { "Gold pouch", "Gold pouch" }, _days.Take(2).Select(_day => _day._labelRewardTitle.text));
			Assert.False(_days[1]._objectGetIcon.activeSelf);
			_window.GetComponent<ReturnAttendanceCheckWindow>().OnClickCloseWindow();
			LobbyStart.RunUntil(() => !_window.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}

	/// <summary>
	/// The package shop's festival list holds the update notice (festival 5, type 24): its row opens the notice (its title,
	/// contents and its list's notice), whose shortcut opens the campaign and closes the notice.
	/// </summary>
	[Fact]
	public void AnUpdateNoticesShortcutOpensItsWindow()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			ShopMenu().OnClickPackageShop();
			FieldInfo _basic = typeof(FestivalListGridItem).GetField("_basic", BindingFlags.Instance | BindingFlags.NonPublic);
			FestivalListGridItem _row = null;
			LobbyStart.RunUntil(() => (_row = Object.FindObjectsOfType<FestivalListGridItem>().FirstOrDefault(_item => _item.gameObject.activeInHierarchy && (_basic.GetValue(_item) as FestivalDataBasic)?._index == 8)) != null);
			_row.OnClickButton();
			UpdateEventNoticeWindow _notice = null;
			LobbyStart.RunUntil(() => (_notice = Object.FindObjectOfType<UpdateEventNoticeWindow>()) != null);
			Assert.Equal("What's new", LobbyStart.Text(_notice._objectTitle));
			Assert.Equal("The campaign has new stages to play.", LobbyStart.Text(_notice._objectContents));
			UpdateEventNoticeGridItem _item = null;
			LobbyStart.RunUntil(() => (_item = _notice.GetComponentsInChildren<UpdateEventNoticeGridItem>().FirstOrDefault(_cell => _cell.gameObject.activeInHierarchy && LobbyStart.Text(_cell._objectTitle) == "New stages")) != null);
			Assert.True(_item._objectShortCutButton.activeSelf);
			_item.OnClickShortCut();
			GameObject _campaign = LobbyStart.Find<UIMoveController>()._targetWindowList[(int)UIMoveTargetWindowsType.UTWT_CAMPAIGN_SEASON1_LOBBY];
			LobbyStart.RunUntil(() => _campaign.activeInHierarchy && !_notice.gameObject.activeSelf);
			Assert.Empty(EngineHost.exceptions);
		}
	}
}
