// The shop's, missions' and festivals' prefabs.
using System.Reflection;
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterShop()
		{
			GameObject _missionItem = Resource("Prefabs/MissionGUI/MissionGridItem");
			MissionGridItem _mission = _missionItem.AddComponent<MissionGridItem>();
			for (int i = 0; i < _mission._objectRewardIconList.Length; i++)
			{
				// Each reward slot makes its reward's item or currency icon (MissionRewardIcon: SetEventTrigger, SetRewardIcon).
				_mission._objectRewardIconList[i] = Kit.Child(_missionItem, "RewardIcon" + i, false).AddComponent<MissionRewardIcon>().gameObject;
			}
			Kit.Fill(_mission);
			// The hot-deal package window the lobby's hot-deal button creates, and its list's rows.
			GameObject _hotdeal = Resource("Prefabs/HotdealPackageWindow/HotdealPackageWindow");
			HotdealPackageWindow _hotdealWindow = _hotdeal.AddComponent<HotdealPackageWindow>();
			_hotdealWindow._objectScrollArrow = new[] { Kit.Child(_hotdeal, "ArrowLeft", false), Kit.Child(_hotdeal, "ArrowRight", false) };
			// Its list of packages (selecting one opens it in the package view) and the package view with its buy button.
			_hotdealWindow._objectGrid = Kit.Child(_hotdeal, "Grid", false);
			_hotdealWindow._objectGrid.AddComponent<UIWrapContent>();
			HotdealItemList _hotdealList = _hotdealWindow._objectGrid.AddComponent<HotdealItemList>();
			_hotdealList._objectParent = _hotdeal;
			_hotdealList._objectPanel = _hotdealWindow._objectItemListPanel = Kit.Child(_hotdeal, "ItemListPanel", true);
			Kit.Fill(_hotdealList);
			HotdealPackage _package = Kit.Child(_hotdeal, "HotdealPackage", false).AddComponent<HotdealPackage>();
			HotdealPackageButton _buy = Kit.Child(_package.gameObject, "BuyButton", true).AddComponent<HotdealPackageButton>();
			_buy._objectParent = _hotdeal;
			typeof(HotdealPackageButton).GetField("_container", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(_buy, new HotdealPackageContainer { _objectButton = Kit.Fill(Kit.TapButton(Kit.Child(_buy.gameObject, "Button", true), _buy, "OnClickBuyGoods")).gameObject,
				_objectBuyButtonImage = Kit.Child(_buy.gameObject, "ButtonImage", true), _objectCompleteText = Kit.Child(_buy.gameObject, "CompleteText", false),
				_objectPriceText = Kit.Child(_buy.gameObject, "PriceText", true), _objectLimitCountText = Kit.Child(_buy.gameObject, "LimitCountText", false) });
			_package._objectBuyButton = Kit.Fill(_buy).gameObject;
			_hotdealWindow._objectHotDealPackage = Kit.Fill(_package).gameObject;
			Kit.QuestNpc(_package._objectNpc);
			// The package's title, its price and buy limit take their texts.
			HotdealPackageContainer _buyTexts = (HotdealPackageContainer)typeof(HotdealPackageButton).GetField("_container", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(_buy);
			Kit.Labels(_package._objectTitle, _buyTexts._objectPriceText, _buyTexts._objectLimitCountText);
			Scenes.HotdealTime(_package._objectRemainTime);
			Kit.Fill(_hotdealWindow);
			Kit.Fill(_hotdeal.AddComponent<ModalWindow>());
			HotdealPackageGridItem _hotdealRow = Kit.Fill(Resource("Prefabs/HotdealPackageWindow/HotdealPackageGridItem").AddComponent<HotdealPackageGridItem>());
			Scenes.HotdealTime(_hotdealRow._objectRemainSec);
			Kit.Labels(_hotdealRow._objectTitle);
			Kit.Fill(Resource("Prefabs/HotdealPackageWindow/HotdealPackageItem").AddComponent<HotdealPackageItem>());
			// The festival list's rows, and the day-memory package window (a festival's window, from its
			// bundle): the free package (its button's tap claims it; its ButtonEnable takes SetButtonEnable: at its limit no tap), no paid
			// ones shown, and the countdown's two looks (default, warning).
			// A festival row's mark of a reward waiting (TotalIssueButton: the row sends it its issue type, SetIssueType, and a check).
			GameObject _festivalRow = Resource("Prefabs/Festival/FestivalListGridItem");
			Kit.Fill(_festivalRow.AddComponent<FestivalListGridItem>());
			TotalIssueButton _festivalIssue = _festivalRow.AddComponent<TotalIssueButton>();
			_festivalIssue._issueType = new[] { IssueType.IT_MAX };
			_festivalIssue._buttonType = LobbyButtonType.MAX;
			Kit.Fill(_festivalIssue);
			GameObject _day200 = Bundle("Day200PackageWindow");
			Day200PackageWindow _day200Window = _day200.AddComponent<Day200PackageWindow>();
			_day200Window._freePackageContainer = new PackageContainer { _objectButton = Kit.Fill(Kit.TapButton(Kit.Child(_day200, "FreeButton", true), _day200Window, "OnClickGetFreePackage")).gameObject, _objectBuyButtonImage = Kit.Child(_day200, "FreeButtonImage", true),
				_objectCompleteText = Kit.Child(_day200, "FreeCompleteText", false), _objectPriceText = Kit.Child(_day200, "FreePriceText", true) };
			// Its countdown's two time texts take their texts (SetText) each second, as the package buttons' do.
			_day200Window._packageTimeContainers = System.Array.ConvertAll(Scenes.TimeTexts(_day200), _text => new FirstPackageTimeContainer { _objectTimeText = _text });
			Kit.Fill(_day200Window);
			Kit.Labels(_day200Window._objectInfoText, _day200Window._freePackageContainer._objectPriceText);
			Kit.Fill(_day200.AddComponent<ModalWindow>());
			// The lobby package buttons' windows (festivals 2-4, from their bundles); the first package's and the event
			// package's count down in one of two time texts (normal, warning), as the day-memory's, and show the goods their
			// festival row names (its first slot) on a buy button, as the level-up package's, whose tap buys that slot.
			GameObject _first = Bundle("FirstPackageWindow");
			_first.AddComponent<FirstPackageWindow>()._packageTimeContainers = System.Array.ConvertAll(Scenes.TimeTexts(_first), _text => new FirstPackageTimeContainer { _objectTimeText = _text });
			_first.GetComponent<FirstPackageWindow>()._packageContainers = new[] { BuyButton(_first, _first.GetComponent<FirstPackageWindow>(), "OnClickBuyLeftPackage") };
			Kit.Fill(_first.GetComponent<FirstPackageWindow>()).gameObject.AddComponent<ModalWindow>();
			Kit.Labels(_first.GetComponent<FirstPackageWindow>()._objectInfoText);
			GameObject _monthly = Bundle("MonthlyPackageWindow");
			Kit.Fill(_monthly.AddComponent<MonthlyPackageWindow>()).gameObject.AddComponent<ModalWindow>();
			GameObject _event = Bundle("EventPackageWindow");
			_event.AddComponent<EventPackageWindow>()._packageTimeContainers = System.Array.ConvertAll(Scenes.TimeTexts(_event), _text => new PackageTimeContainer { _objectTimeText = _text });
			_event.GetComponent<EventPackageWindow>()._packageContainers = new[] { BuyButton(_event, _event.GetComponent<EventPackageWindow>(), "OnClickBuyPackage1") };
			Kit.Fill(_event.GetComponent<EventPackageWindow>()).gameObject.AddComponent<ModalWindow>();
			Kit.Labels(_event.GetComponent<EventPackageWindow>()._objectInfoText);
			// Each shows its NPC.
			foreach (GameObject _packageWindow in new[] { _day200, _first, _monthly, _event })
			{
				Kit.PackageNpc(_packageWindow.GetComponent<PackageWindowBase>());
			}
			// The week's mission popup that the festival popups' chain ends with (on a lobby entry after the first).
			WeekMissionPopup _weekPopup = Kit.Fill(Bundle("WeekMissionPopup").AddComponent<WeekMissionPopup>());
			Kit.Labels(_weekPopup._objectMission, _weekPopup._objectTitle);
			// The recovery reward window's rows (recovery events; characters to resolve, each with its icon).
			// A row's button opens its character's resolve, and takes no tap once recovered (SetButtonEnable false).
			RecoveryRewardGridItem _recoveryRow = Kit.Fill(Resource("Prefabs/RecoverReward/RecoveryRewardGridItem").AddComponent<RecoveryRewardGridItem>());
			Kit.TapLabelButton(_recoveryRow._objectButton, _recoveryRow, "OnClickSkillBookResolveButton");
			Resource("Prefabs/RecoverReward/ResolveGirdItem").AddComponent<ResolveGridItem>();
			// The scout shop's salesman where its table names none.
			Bundle("npc_none");
			// The scout shop's drawn goods and the costume shop's grid rows.
			RandomBoxIcon _boxIcon = Kit.Fill(Resource("Prefabs/ScoutShopWindow/RandomBoxIcon").AddComponent<RandomBoxIcon>());
			// Its box's images (the opened box, its title, the box, an event's title) and its price's icon.
			Kit.Sprites(_boxIcon._objectIcon, _boxIcon._objectIconUnder, _boxIcon._objectLine, _boxIcon._objectIconUpper, _boxIcon._objectPriceIcon);
			// The scout special window's banner rows: the banner's image, its new, popular and last-day marks.
			ScoutShopSpecialBannerItem _banner = Kit.Fill(Resource("Prefabs/ScoutShopWindow/ScoutShopSpecialBannerItem").AddComponent<ScoutShopSpecialBannerItem>());
			Kit.Sprites(_banner._objectBanner);
			Kit.Fill(Resource("Prefabs/CostumeInven/CostumeShopGridItem_x4").AddComponent<GridItemListOut>());
			// The attendance slot list's focus mark: it fades in (SetColor) and its sprite flickers.
			GameObject _focus = Resource("Prefabs/Effect/AttendanceFocus");
			_focus.AddComponent<ActiveFadeProcess>();
			_focus.AddComponent<FadeEffectRecursive>();
			nguiSpriteFlicker _flicker = Part<nguiSpriteFlicker>(_focus, "FocusSprite");
			_flicker._fadeInSec = 0.5f;
			_flicker._fadeOutSec = 0.5f;
			_focus.AddComponent<AttendanceFocusEffect>()._objectFocusSprite = _flicker.gameObject;
			ShopGridItem _shopItem = Kit.Fill(Resource("Prefabs/ShopGUI/ShopGridItem").AddComponent<ShopGridItem>());
			Scenes.RepeatBonus(_shopItem._objectRepeatBounsItem);
			Kit.Sprites(_shopItem._objectPriceIcon);
			// The trade shop's slot lock: its info, and the next slot's open button with its price and currency's icon.
			Kit.Labels(_shopItem._objectTerritoryLockInfo, _shopItem._objectTerritoryLockReleaseCount);
			Kit.Sprites(_shopItem._objectTerritoryLockReleaseGoodsIcon);
			Kit.Fill(_shopItem._objectTerritoryLockReleaseButton.AddComponent<ChildWidgetSort>());
			_shopItem._objectTerritoryLockInfo.SetActive(false);
			// The goods viewers a shop grid item shows its goods in (by element type).
			foreach (string _viewer in new[] { "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer", "CostumeViewer" })
			{
				Resource("Prefabs/ViewerGUI/" + _viewer);
			}
			// The settings' notification rows: the content's name and its two switches, with a blank in place of one it has not.
			GameSettingPushInGameAlarmGridItem _alarm = Resource("Prefabs/GameSettingGUI/GameSettingPushInGameAlarmGridItem").AddComponent<GameSettingPushInGameAlarmGridItem>();
			_alarm._objectPushSettingButton = Scenes.AlarmSwitch(_alarm.gameObject, "PushSettingButton");
			_alarm._objectInGameAlarmSettingButton = Scenes.AlarmSwitch(_alarm.gameObject, "InGameAlarmSettingButton");
			Kit.Labels(Kit.Fill(_alarm)._objectContentsName);
			// The buff window's rows: a boost's title, info and time left, its image (a star's, the result's 2 and 3 stars).
			TotalBuffGridItem _buff = Kit.Fill(Resource("Prefabs/TotalBuffWindowGUI/TotalBuffGridItem").AddComponent<TotalBuffGridItem>());
			Kit.Sprites(_buff._objectSpriteIcon);
			_buff._stringStarIconPath = new[] { string.Empty, "GUI1*star2", "GUI1*star3" };
			RegisterFestival();
		}
	}
}
