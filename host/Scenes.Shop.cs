// The lobby's shop, mission, attendance, recovery and festival objects: each window is an
// inactive modal (its ModalWindow answers its close) that the lobby's buttons, its shortcuts (UIMoveController
// slots) and the found-by-name lookups open.
using System.Collections.Generic;
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static partial void BuildLobbyShop()
		{
			GameObject _shop = Found(Slot(UIMoveTargetWindowsType.UTWT_SHOP_NORMAL, Child(s_modals, "ShopWindow - Modal", false)));
			ShopWindow _shopWindow = Add<ShopWindow>(_shop);
			ShopModal(_shop);
			_shopWindow._objectUiMoveController = s_uiMoveController.gameObject;
			_shopWindow._objectGoodsList = GoodsPanel(_shop);
			// Tabs: the window's SelectTabIndex picks a TabButton, whose ShopContain sends SelectGoodsTab (1-based).
			TabWindow _tabs = Add<TabWindow>(_shop);
			_tabs._objectButtonList = new GameObject[3];
			_tabs._objectContainList = new GameObject[3];
			for (int i = 0; i < _tabs._objectButtonList.Length; i++)
			{
				TabButton _tab = AddChild<TabButton>(_shop, "Tab" + i, true);
				_tab._uniqueIndex = i;
				_tabs._objectButtonList[i] = _tab.gameObject;
				ShopContain _contain = AddChild<ShopContain>(_shop, "Contain" + i, false);
				_contain._goodsTab = i + 1;
				_contain._objectShopWindow = _shop;
				_tabs._objectContainList[i] = _contain.gameObject;
			}
			_shopWindow._objectTabButtonList = _tabs._objectButtonList;
			Add<GrowTabWindowSelecter>(_shop)._objectTabWindow = _shop;
			Fill(_shopWindow);
			// The row of the currencies the selected tab uses (its buttons show what the player holds).
			Part<TabUseGoodsList>(_shopWindow._objectTabUseGoodsList).gameObject.SetActive(true);

			// The lobby's shop menu (ShopListWindow), opened by its lobby button, leads to the shop, the
			// scout shop (also the lobby's character-shop shortcut, slot 16) and the costume shop (slot 39).
			GameObject _shopList = Child(s_modals, "ShopListWindow", false);
			ShopListWindow _list = Add<ShopListWindow>(_shopList);
			_list._objectShopWindow = _shop;
			_list._objectScoutShopWindow = Slot(UIMoveTargetWindowsType.UTWT_SHOP_CHAR, BuildScoutShop());
			_list._objectCostumeShop = Slot(UIMoveTargetWindowsType.UTWT_COSTUME_SHOP, BuildCostumeShop());
			// The soul item shop that the characters' part builds.
			_list._objectSoulItemShop = s_modals.transform.Find("SoulItemShopWindow").gameObject;
			Fill(_list);
			LobbyTabLink(s_modals.transform.parent.gameObject, "ShopButton", _shopList);
			// The hot-deal shop's button: the shop window as the hot-deal shop (the hot deal the chat ping announced).
			LobbyButtonTabLink _hotdealShopButton = LobbyTabLink(s_modals.transform.parent.gameObject, "HotdealShopButton", _shop);
			_hotdealShopButton._callFunction = "CreateHotDealShop";
			Fill(Add<LobbyButtonBanState>(_hotdealShopButton.gameObject))._type = LobbyButtonType.LBT_HOTDEAL;
			AddChild<HotDealLobbyChecker>(_hotdealShopButton.gameObject, "HotDealRemainTime", true);
			// The hot-deal package button, which creates its window under the modals once packages are loaded.
			LobbyButtonHotdealPackage _hotdealPackageButton = AddChild<LobbyButtonHotdealPackage>(s_modals.transform.parent.gameObject, "HotdealPackageButton", true);
			_hotdealPackageButton._windowParent = s_modals.transform;
			BuildLobbyRightButtons(_shop, _hotdealShopButton.gameObject, _hotdealPackageButton.gameObject);

			BuildLobbyMission();
			BuildLobbyAttendance();
			BuildLobbyFestival();
			BuildRecoveryRewardWindow();
		}

		/// <summary>
		/// The lobby's right-hand buttons (LobbyRightButtonController, in its sort order): the hot-deal shop's, the buff's,
		/// the first package's, the two event packages' (festival 1, the day-memory package, whose window rechecks it,
		/// and festival 4) and the hot-deal packages'. It shows each package button while its festival is on (the first
		/// package's on entry, all by the lobby's check); each opens its festival's package window,
		/// and the timed ones show their time left in one of two texts (normal, warning). The monthly package's button
		/// stands beside them.
		/// </summary>
		static void BuildLobbyRightButtons(GameObject _shop, GameObject _hotdealShopButton, GameObject _hotdealPackageButton)
		{
			GameObject _uiRoot = s_modals.transform.parent.gameObject;
			GameObject _root = Found(Child(_uiRoot, "LobbyRightButtonController", true));
			LobbyRightButtonController _controller = Add<LobbyRightButtonController>(_root);
			LobbyButtonFirstPackage _first = AddChild<LobbyButtonFirstPackage>(_root, "FirstPackageButton", false);
			_first._objectTimeTextArray = TimeTexts(_first.gameObject);
			LobbyButtonEventPackage _event = AddChild<LobbyButtonEventPackage>(_root, "EventPackageButton", false);
			_event._festivalIndex = 4;
			_event._objectTimeTextArray = TimeTexts(_event.gameObject);
			LobbyButtonDay200Package _day200 = AddChild<LobbyButtonDay200Package>(_root, "Day200PackageButton", false);
			_day200._objectTimeTextArray = TimeTexts(_day200.gameObject);
			GameObject _buffButton = Child(_root, "BuffButton", false);
			BuildLobbyBuff(_root, _buffButton);
			_controller._objectSortButtonList = new List<GameObject> { _hotdealShopButton, _buffButton, _first.gameObject, _day200.gameObject, _event.gameObject, _hotdealPackageButton };
			_controller._objectShopWindow = _shop;
			_controller._firstPackageIndex = 2;
			_controller._eventPackageIndex1 = 1;
			_controller._eventPackageIndex2 = _event._festivalIndex;
			// The festivals' banner, which the controller sets on its enable; its index dots are sorted in a row.
			LobbyEventBanner _banner = AddChild<LobbyEventBanner>(_root, "EventBanner", true);
			Fill(Add<ChildWidgetSort>(_banner._objectBannerSort));
			_banner._objectBannerSort.SetActive(true);
			_controller._objectEventBanner = _banner.gameObject;
			Fill(_controller);
			AddChild<LobbyButtonMonthlyPackage>(_uiRoot, "MonthlyPackageButton", true);
		}

		/// <summary>
		/// A shop window's goods list: a wrap content of pooled ShopGridItems that send OnGoodsBuy to the window,
		/// in its horizontal scroll panel (goods 0, 1, 2 … to the right, as GoodsList's indices count).
		/// </summary>
		static GameObject GoodsPanel(GameObject _shop)
		{
			GameObject _goodsPanel = Child(_shop, "GoodsPanel", true);
			Add<UIPanel>(_goodsPanel);
			Add<UIScrollView>(_goodsPanel).movement = UIScrollView.Movement.Horizontal;
			GameObject _goods = Child(_goodsPanel, "GoodsList", false);
			Add<UIWrapContent>(_goods);
			GoodsList _goodsList = Add<GoodsList>(_goods);
			_goodsList._objectOwner = _shop;
			_goodsList._objectPanel = _goodsPanel;
			return _goods;
		}

		/// <summary>A package button's or window's time texts, by time type (normal, warning), taking their texts (SetText).</summary>
		internal static GameObject[] TimeTexts(GameObject _parent)
		{
			GameObject[] _texts = { Child(_parent, "TimeText", false), Child(_parent, "WarningTimeText", false) };
			foreach (GameObject _text in _texts)
			{
				Add<nguiTextChanger>(_text)._uiLabel = Add<UILabel>(_text);
			}
			return _texts;
		}

		/// <summary>The ModalWindow that answers a window's close (OnClose), in the modal root's stack.</summary>
		static void ShopModal(GameObject _window)
		{
			Add<ModalWindow>(_window)._parent = s_modals.GetComponent<ManagerModals>() ?? Add<ManagerModals>(s_modals);
		}

		/// <summary>
		/// A shop that sets the lobby's top bar (its currencies) as its background type: a BackButtonSetter that tells the
		/// lobby's window manager (made once, as the saved lobby's) of its opening and closing; the last window's closing
		/// puts the lobby's bar back (gold, jewels and stamina).
		/// </summary>
		static void LobbyBarWindow(GameObject _window, BackgroundType _type)
		{
			GameObject _uiRoot = s_modals.transform.parent.gameObject;
			Transform _found = _uiRoot.transform.Find("WindowManager");
			WindowManager _manager = _found != null ? _found.GetComponent<WindowManager>() : Add<WindowManager>(Child(_uiRoot, "WindowManager", true));
			if (_found == null)
			{
				LobbyCreator _creator = s_uiMoveController.transform.parent.GetComponent<LobbyCreator>();
				_manager._objectMainInfo = _creator._objectMainInfo;
				_manager._objectLobbyCreator = _creator.gameObject;
				// Its backgrounds by type (none here: LobbyBackground reads 24 slots).
				_manager._objectBackground = Child(_manager.gameObject, "LobbyBackground", true);
				Add<LobbyBackground>(_manager._objectBackground)._objectBackground = new GameObject[24];
				_manager._objectWindowInActiveList = new GameObject[0];
			}
			BackButtonSetter _setter = Add<BackButtonSetter>(_window);
			_setter._windowValue = new WindowManagerValue { _bgType = _type, _gameObject = _window, _scaleEvent = false };
			_setter._objectWindowManager = _manager.gameObject;
		}

		/// <summary>The recovery reward window, which the settings window's recovery button opens (its _objectRecoveryRewardWindow).</summary>
		static GameObject s_recoveryRewardWindow;

		/// <summary>
		/// The recovery reward window: the recovery panel's list of recovery events (RecoveryRewardGridList),
		/// and the resolve panel's list of the event's characters (ResolveGridList) with the chosen one's viewer.
		/// </summary>
		static void BuildRecoveryRewardWindow()
		{
			s_recoveryRewardWindow = Child(s_modals, "RecoveryRewardWindow", false);
			RecoveryRewardWindow _window = Add<RecoveryRewardWindow>(s_recoveryRewardWindow);
			ShopModal(s_recoveryRewardWindow);
			_window._objectRecoveryPanel = Child(s_recoveryRewardWindow, "RecoveryPanel", false);
			RecoveryRewardGridList _recoveryList = Add<RecoveryRewardGridList>(GridUnderPanel(_window._objectRecoveryPanel, "RecoveryGridList"));
			_recoveryList._objectPanel = _recoveryList.transform.parent.gameObject;
			_recoveryList._objectEmptyText = Child(_window._objectRecoveryPanel, "EmptyText", false);
			_recoveryList._objectRecoveryWindow = s_recoveryRewardWindow;
			_window._objectRecovery = _recoveryList.gameObject;
			_window._objectResolvePanel = Child(s_recoveryRewardWindow, "ResolvePanel", false);
			ResolveGridList _resolveList = Add<ResolveGridList>(GridUnderPanel(_window._objectResolvePanel, "ResolveGridList"));
			_resolveList._objectPanel = _resolveList.transform.parent.gameObject;
			_resolveList._objectWindow = s_recoveryRewardWindow;
			_window._objectResolve = _resolveList.gameObject;
			ResolveDataViewer _resolve = AddChild<ResolveDataViewer>(s_recoveryRewardWindow, "ResolveDataViewer", false);
			_window._objectCharResolve = _resolve.gameObject;
			Labels(_resolve._objectSkillBookCount);
			// Its resolve button, on once a character is chosen (SetButtonEnable): its tap asks to recover his skill books.
			TapButton(_resolve._objectResolveButton, _resolve, "OnClickResolve");
			Fill(_window);
		}

		/// <summary>A wrap content (its rows are all its children) under a scroll panel, both active, in _parent.</summary>
		static GameObject GridUnderPanel(GameObject _parent, string _name)
		{
			GameObject _panel = Child(_parent, _name + "Panel", true);
			Add<UIPanel>(_panel);
			GameObject _grid = Child(_panel, _name, true);
			Add<UIWrapContent>(_grid);
			return _grid;
		}

		/// <summary>
		/// The lobby's FestivalManager: the festival window (its list of festivals opens each one's
		/// package window) and the modal root, whose ManagerModals the package windows loaded from the
		/// bundle join. No preset windows: each festival's window comes from its bundle.
		/// </summary>
		static void BuildLobbyFestival()
		{
			ManagerModals _manager = s_modals.GetComponent<ManagerModals>() ?? Add<ManagerModals>(s_modals);
			GameObject _festival = Child(s_modals, "FestivalWindow", false);
			FestivalWindow _window = Add<FestivalWindow>(_festival);
			Add<ModalWindow>(_festival)._parent = _manager;
			GameObject _grid = Child(_festival, "FestivalItemList", false);
			Add<UIWrapContent>(_grid);
			FestivalItemList _list = Add<FestivalItemList>(_grid);
			_list._objectParent = _festival;
			_list._objectPanel = Child(_festival, "FestivalPanel", true);
			Fill(_list);
			_window._objectGrid = _grid;
			Fill(_window);
			s_festivalManager._objectModalParent = s_modals;
			s_festivalManager._objectFestivalWindow = _festival;
			s_festivalManager._objectDefaultWindow = new GameObject[0];
			// Active with the scene, as FestivalManager.Instance finds it by name: the lobby's right-hand buttons ask it on their enable.
			s_festivalManager.gameObject.SetActive(true);
		}

		/// <summary>The scout shop: goods tabs (ScoutTabButton, a rate-up tab's time left) and the row of drawn goods (ScoutShopGoodsList).</summary>
		static GameObject BuildScoutShop()
		{
			GameObject _scout = Child(s_modals, "ScoutShopWindow", false);
			ScoutShopWindow _window = Add<ScoutShopWindow>(_scout);
			ShopModal(_scout);
			// The lobby's top bar takes the shop's currencies while it is open, and its own again once it closes.
			LobbyBarWindow(_scout, BackgroundType.BG_SHOP);
			// A button for each of the scout table's tabs: 1 to 5, and 6, the rate-up event's (its time left shown on it).
			_window._objectTabButtonList = new GameObject[6];
			for (int i = 0; i < _window._objectTabButtonList.Length; i++)
			{
				ScoutTabButton _tab = AddChild<ScoutTabButton>(_scout, "ScoutTab" + i, true);
				_tab._objectScoutWindow = _scout;
				// Its new and buyable marks (SetGoodsTabIndex, OnClearNew).
				Fill(Add<ScoutShopTabButtonChecknew>(_tab.gameObject));
				RateUpRemainTime(_tab.gameObject, _scout);
				_window._objectTabButtonList[i] = _tab.gameObject;
			}
			ScoutShopGoodsList _goods = Add<ScoutShopGoodsList>(Child(_scout, "GoodsList", false));
			_goods._objectOwner = _scout;
			_window._objectGoodsList = _goods.gameObject;
			// The scout result window: the drawn character's reveal.
			CharScoutEffect _effect = Add<CharScoutEffect>(Child(_scout, "CharScoutEffect", false));
			_effect._objectScoutWindow = _scout;
			// Name colours by star (1 to 7).
			_effect._colorNormalChar = NameColors(NameNormal);
			_effect._colorAwakeChar = NameColors(NameAwake);
			_effect._colorAwakenCompletChar = NameColors(NameAwakenComplete);
			_effect._objectAllReciveResult = BuildScoutResult(_scout);
			_window._objectCharScoutEffect = Fill(_effect).gameObject;
			// The lobby's main info, whose currency bar shows the tab's and the bought goods' currencies.
			_window._objectMainInfo = s_uiMoveController.transform.parent.GetComponent<LobbyCreator>()._objectMainInfo;
			Fill(_window);
			// Its tutorial button, which the tab's choice sends the table's tutorial group.
			Fill(Add<TutorialPopButton>(_window._objectTutorialButton));
			// The window's and the effect's mileage (gained and held), the effect's buy-again button (its buyable check) and price icon.
			MileageInfo(_window._objectMileageInfo);
			MileageInfo(_effect._objectMileageInfo);
			Fill(Add<ScoutShopItemCheckIssue>(_effect._objectMoreBuyButton));
			Sprites(_effect._objectPriceIcon);
			ScoutSpecialTab(_scout, _effect);
			return _scout;
		}

		/// <summary>
		/// The scout shop's special tab (its icon from the scout table, its marks by ScoutShopTabButtonChecknew), which opens
		/// the special window while a scout event runs: the events' banners (ScoutShopSpecialBannerItemList), the chosen
		/// banner's goods (RandomBoxIcon cells made in its Awake, bought as the tabs' are), its big banner and its time left.
		/// </summary>
		static void ScoutSpecialTab(GameObject _scout, CharScoutEffect _effect)
		{
			ScoutShopSpecialWindow _special = Add<ScoutShopSpecialWindow>(Child(_scout, "ScoutShopSpecialWindow", false));
			ScoutSpecialTabButton _tab = Add<ScoutSpecialTabButton>(Child(_scout, "ScoutSpecialTab", true));
			Fill(Add<ScoutShopTabButtonChecknew>(_tab.gameObject));
			_tab._objectScoutShopWindow = _scout;
			_tab._objectScoutSpecialWindow = _special.gameObject;
			Fill(_tab);
			Sprites(_tab._objectIcon, _tab._objectCollabo);
			_tab._objectCollabo.SetActive(false);
			ScoutShopSpecialBannerItemList _banners = PanelList<ScoutShopSpecialBannerItemList>(_special.gameObject, "BannerItemList", "_objectScoutShopSpecialWindow", _special.gameObject);
			_banners._objectParent = _special._objectBannerItemList = _banners.gameObject;
			_special._objectSpecialTabButton = _tab.gameObject;
			_special._objectCharScoutEffect = _effect.gameObject;
			Fill(_special);
			Sprites(_special._objectBigBanner);
			Labels(_special._objectRemainTime);
			_effect._objectScoutSpecialWindow = _special.gameObject;
		}

		/// <summary>
		/// The scout's result list, which the effect's result button opens (its ModalWindow answers its close): ten rows
		/// (ScoutResultItem, a ten-draw's, its name taking its text and its colour by star) whose tap opens the drawn
		/// character's card (built as the battle pause's, with its own close), the mileage gained and held, and its title.
		/// </summary>
		static GameObject BuildScoutResult(GameObject _scout)
		{
			ScoutResultWindow _window = Add<ScoutResultWindow>(Child(_scout, "ScoutResultWindow - Modal", false));
			Add<ModalWindow>(_window.gameObject);
			_window._objectResultItemList = new List<GameObject>();
			for (int i = 0; i < 10; i++)
			{
				ScoutResultItem _row = Add<ScoutResultItem>(Child(_window.gameObject, "ResultItem" + i, true));
				_row._colorNormalChar = NameColors(NameNormal);
				_row._colorAwakeChar = NameColors(NameAwake);
				_row._colorAwakenCompletChar = NameColors(NameAwakenComplete);
				Labels(Fill(_row)._objectCharName);
				_window._objectResultItemList.Add(_row.gameObject);
			}
			Fill(_window);
			PauseCharCard(_window._objectCharSimpleWindow);
			Add<ModalWindow>(_window._objectCharSimpleWindow);
			ScoutShopMileageInfo _mileage = Fill(Add<ScoutShopMileageInfo>(_window._objectMileageInfo));
			Labels(_mileage._objectGetMileageCount, _mileage._objectCurrentMileageCount);
			return _window.gameObject;
		}

		/// <summary>A scout mileage panel (ScoutShopMileageInfo, SetData), shown: the mileage gained and held take their texts.</summary>
		static void MileageInfo(GameObject _object)
		{
			ScoutShopMileageInfo _mileage = Fill(Add<ScoutShopMileageInfo>(_object));
			Activate(_mileage);
			Labels(_mileage._objectGetMileageCount, _mileage._objectCurrentMileageCount);
		}

		/// <summary>The costume shop: its grid list selects a costume into the viewer, whose buy button buys it.</summary>
		static GameObject BuildCostumeShop()
		{
			GameObject _costume = Child(s_modals, "CostumeShopWindow", false);
			CostumeShopWindow _window = Add<CostumeShopWindow>(_costume);
			// It has no close of its own: its modal's close closes it.
			ShopModal(_costume);
			CostumeShopViewer _viewer = AddChild<CostumeShopViewer>(_costume, "CostumeShopViewer", false);
			// Its note and buy counts stand under the parts that the viewer shows and hides (the note, the buy buttons).
			_viewer._objectEtcTitleLabel.transform.SetParent(_viewer._objectEtcTitle.transform, false);
			_viewer._objectSmallBuyCountLabel.transform.SetParent(_viewer._objectSmallBuyButton.transform, false);
			_viewer._objectBigBuyCountLabel.transform.SetParent(_viewer._objectBigBuyButton.transform, false);
			Labels(_viewer._labelCostumeName, _viewer._labelKeep, _viewer._objectEtcTitleLabel, _viewer._objectSmallBuyCountLabel, _viewer._objectBigBuyCountLabel, _viewer._objectTimeLabel);
			Sprites(_viewer._objectBattleImage, _viewer._objectBigButtonCurrencyIcon);
			// Its illustration and battle image buttons switch its view; each takes no tap while its own view shows
			// (SetColliderEnable), the illustration's none for a costume without one (SetButtonEnable).
			TapButton(_viewer._buttonIllust, _viewer, "OnCharIllustration");
			TapButton(_viewer._buttonBattleImage, _viewer, "OnBattleImage");
			// The sales (sort 0) and owned (sort 1) switch: each button's tap sends the window its sort index; the list turns the
			// chosen sort's button off (SetColliderEnable).
			_window._objectButtonList = new List<GameObject>();
			for (int i = 0; i < 2; i++)
			{
				GridItemSortButton _sort = Add<GridItemSortButton>(Child(_costume, "SortButton" + i, false));
				_sort._sortTypeIndex = i;
				_sort._objectEventTrigger = _costume;
				Fill(Add<ChildLabelSort>(Fill(_sort).gameObject));
				TapButton(_sort.gameObject, _sort, "OnClickButton");
				_sort.gameObject.SetActive(false);
				_window._objectButtonList.Add(_sort.gameObject);
			}
			GameObject _grid = Child(_costume, "CostumeGrid", false);
			Add<UIPanel>(_grid);
			Add<UIWrapContent>(_grid);
			CostumeShopGridList _gridList = Add<CostumeShopGridList>(_grid);
			_gridList._objectCostumeWindow = _costume;
			_gridList._objectCostumeViewer = _viewer.gameObject;
			_gridList._objectPanel = Child(_costume, "CostumePanel", false);
			_gridList._objectArraySort = _window._objectButtonList[0];
			_gridList._objectInvenSort = _window._objectButtonList[1];
			Fill(_gridList);
			_window._costumeGrid = _grid;
			_window._objectCostumeShopViewer = _viewer.gameObject;
			// The viewer's buy and wear refresh the list's selection and marks (OnSelectItem).
			_viewer._objectUiGrid = _grid;
			Labels(Fill(_window)._objectWindowTitle);
			return _costume;
		}

		/// <summary>
		/// The attendance windows that checkAttendanceReward opens by name: the normal one (slot 17) with
		/// its week tabs and its slot list of seven day slots, and the returning player's.
		/// </summary>
		static void BuildLobbyAttendance()
		{
			GameObject _attendance = Found(Slot(UIMoveTargetWindowsType.UTWT_ATTENDANCE, Child(s_modals, "AttendanceCheckWindow - Modal", false)));
			AttendanceChekWindow _window = Add<AttendanceChekWindow>(_attendance);
			ShopModal(_attendance);
			// The week tab (the table's one week): its tap sends the window OnClickWeekItem; the window sets its
			// reward's icon and name (ChangeSpriteByPath, SetText) and marks it current and selected.
			AttendanceWeekTab _tab = Add<AttendanceWeekTab>(Child(_attendance, "WeekTab0", true));
			_tab._attendanceCheckWindow = _attendance;
			Sprites(_tab.gameObject);
			Labels(_tab.gameObject);
			_window._objectWeekTab = new[] { Fill(_tab).gameObject };
			GameObject _list = Child(_attendance, "AttendanceItemList", false);
			AttendanceSlotList _slots = Add<AttendanceSlotList>(_list);
			_slots._objectAttendanceWindow = _attendance;
			_slots._objectSlotList = new List<GameObject>();
			for (int i = 0; i < 7; i++)
			{
				// A day slot: its reward's icon under its button, its day, count and check mark.
				AttendanceItem _item = AddChild<AttendanceItem>(_list, "Slot" + i, true);
				Labels(_item._objectItemCount);
				_slots._objectSlotList.Add(_item.gameObject);
			}
			_window._objectAttendanceItemList = _list;
			Fill(_window);
			// The lobby's attendance button opens it in its checked state.
			AddChild<LobbyButtonAttendance>(s_modals.transform.parent.gameObject, "AttendanceButton", true)._objectTabWindow = _attendance;

			GameObject _return = Found(Child(s_modals, "ReturnAttendanceCheckWindow - Modal", false));
			PackageNpc(Fill(Add<ReturnAttendanceCheckWindow>(_return)));
			ShopModal(_return);
		}

		/// <summary>
		/// The mission window (slot 3): its tabs' MissionContains open the daily (term 0), the weekly (term 4) and the
		/// achievements' (term 1) inventories, wrap contents of pooled MissionGridItems.
		/// </summary>
		static void BuildLobbyMission()
		{
			GameObject _mission = Slot(UIMoveTargetWindowsType.UTWT_MISSION, Child(s_modals, "MissionWindow", false));
			MissionWindow _window = Add<MissionWindow>(_mission);
			ShopModal(_mission);
			_window._objectUiMoveController = s_uiMoveController.gameObject;
			_window._objectDailyMissionWindow = Fill(Add<DailyMissionWindow>(Child(_mission, "DailyMissionWindow", true))).gameObject;
			DailyMissionWindow _dailyMission = _window._objectDailyMissionWindow.GetComponent<DailyMissionWindow>();
			Labels(_dailyMission._objectLimitTime, _dailyMission._objectProgressCountText);
			// The lobby's mission button count, which a daily reward's claim refreshes.
			_window._objectMissionButtonCount = s_uiMoveController.transform.parent.GetComponent<LobbyCreator>()._objectMainInfo.GetComponent<MainInfo>()._objectMissionButtonCount;
			Fill(_window);
			// Its tutorial button, which each tab sends its tutorial (daily, weekly, achievements).
			Fill(Add<TutorialPopButton>(_window._objectTutorialButton));
			BuildMissionRewardInfo(_window);
			GameObject _daily = MissionList<MissionInventory>(_mission, "MissionInventory");
			GameObject _week = MissionList<WeekMissionInventory>(_mission, "WeekMissionInventory");
			GameObject _achievement = MissionList<MissionInventory>(_mission, "AchievementInventory");
			TabWindow _tabs = Add<TabWindow>(_mission);
			_tabs._objectButtonList = new GameObject[3];
			_tabs._objectContainList = new GameObject[3];
			GameObject[] _inventories = { _daily, _week, _achievement };
			int[] _terms = { (int)MissionTerm.MISSION_TERM_DAILY, (int)MissionTerm.MISSION_TERM_WEEK, (int)MissionTerm.MISSION_TERM_ACHIEVEVEMNT };
			for (int i = 0; i < _terms.Length; i++)
			{
				// A tab's index is its term (LobbyButtonMission picks the week tab as 4).
				TabButton _tab = AddChild<TabButton>(_mission, "Tab" + i, true);
				_tab._uniqueIndex = _terms[i];
				_tabs._objectButtonList[i] = _tab.gameObject;
				MissionContain _contain = AddChild<MissionContain>(_mission, "Contain" + i, false);
				_contain._inventoryObject = _inventories[i];
				_contain._category = _terms[i];
				_tabs._objectContainList[i] = _contain.gameObject;
			}
			Add<GrowTabWindowSelecter>(_mission)._objectTabWindow = _mission;
			// The lobby's mission button opens it on the tab of the first reward waiting (daily, else weekly).
			LobbyButtonMission _button = AddChild<LobbyButtonMission>(s_modals.transform.parent.gameObject, "MissionButton", true);
			_button._objectTabWindow = _mission;
			_button._issueType = new[] { IssueType.IT_DAY_MISSION_REWARD, IssueType.IT_WEEK_MISSION_REWARD };
		}

		/// <summary>A mission list: a wrap content (under a panel) with the inventory script T.</summary>
		static GameObject MissionList<T>(GameObject _window, string _name) where T : Component
		{
			GameObject _list = Child(_window, _name, false);
			Add<UIPanel>(_list);
			Add<UIWrapContent>(_list);
			T _inventory = Add<T>(_list);
			typeof(T).GetField("_objectMissionWindow").SetValue(_inventory, _window);
			typeof(T).GetField("_objectPanel").SetValue(_inventory, Child(_window, _name + "Panel", false));
			typeof(T).GetField("_objectEmpty").SetValue(_inventory, Child(_window, _name + "Empty", false));
			return _list;
		}
	}
}
