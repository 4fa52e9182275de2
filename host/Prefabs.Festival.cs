// The festivals' windows, from their bundles: the newbie attendance board (festival type 1) with its days, and
// the package windows: the newbie package (type 2), the level-up package (type 3) and the character event (type 10).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static void RegisterFestival()
		{
			// The newbie attendance board: a place for each of the table's seven days (a day row made under each in its
			// Init), the player's marker (made there too) and its balloon; closed by its ModalWindow.
			GameObject _newbie = Bundle("NewbieAttendanceWindow");
			NewbieAttendanceWindow _board = _newbie.AddComponent<NewbieAttendanceWindow>();
			GameObject _days = Kit.Child(_newbie, "Days", true);
			_board._transformGridItem = new Transform[7];
			for (int i = 0; i < _board._transformGridItem.Length; i++)
			{
				_board._transformGridItem[i] = Kit.Child(_days, "Day" + (i + 1), true).transform;
			}
			_board._objectBalloonText = Kit.Child(Kit.Child(_newbie, "Balloon", true), "BalloonText", false);
			Kit.Labels(_board._objectBalloonText);
			_board._objectBalloonText.SetActive(false);
			Kit.Fill(_board);
			Kit.QuestNpc(_board._objectNpc);
			Kit.Fill(_newbie.AddComponent<ModalWindow>());
			Resource("Prefabs/PackageGUI/PackageChar");
			// A day: its number, its two rewards' texts and images, its next-day flag and its claimed mark (filled as it is got).
			GameObject _dayRow = Resource("Prefabs/Festival/NewbieAttendanceGridItem");
			NewbieAttendanceGridItem _day = _dayRow.AddComponent<NewbieAttendanceGridItem>();
			_day._objectRewardText = new[] { Kit.Child(_dayRow, "RewardText1", true), Kit.Child(_dayRow, "RewardText2", true) };
			_day._objectRewardIcon = new[] { Kit.Child(_dayRow, "RewardIcon1", true), Kit.Child(_dayRow, "RewardIcon2", true) };
			Kit.Fill(_day);
			Kit.Labels(_day._objectDayText);
			Kit.Labels(_day._objectRewardText);
			Kit.Sprites(_day._objectRewardIcon);

			// The newbie package: a view for each of its modes and a button for each of its states (EscapeNewbiePackage…State:
			// reserve, reserved, buy, the reservation before the stage's clear and after it), its buy button as the day-memory
			// package's; closed by its ModalWindow.
			GameObject _escape = Bundle("EscapeNewbiePackageWindow");
			EscapeNewbiePackageWindow _escapeWindow = _escape.AddComponent<EscapeNewbiePackageWindow>();
			_escapeWindow._objectModeArray = new GameObject[5];
			_escapeWindow._objectButtonArray = new GameObject[5];
			for (int i = 0; i < 5; i++)
			{
				_escapeWindow._objectModeArray[i] = Kit.Child(_escape, ((EscapeNewbiePackageModeState)i).ToString(), false);
				_escapeWindow._objectButtonArray[i] = Kit.Child(_escape, ((EscapeNewbiePackageButtonState)i).ToString(), false);
			}
			typeof(EscapeNewbiePackageWindow).GetField("_packageContainer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(_escapeWindow, BuyButton(_escape, _escapeWindow));
			Kit.Fill(_escapeWindow);
			Kit.PackageNpc(_escapeWindow);
			Kit.Fill(_escape.AddComponent<ModalWindow>());
			LevelupPackage();
			CharEventMission();
		}

		/// <summary>
		/// The character event (FPT_CHAR_EVENT_MISSION): a place for each of its missions' rows (made in its Init), the event
		/// hero's icon and pieces' icon, its pieces' gauge, its texts and backgrounds; closed by its ModalWindow. A row: the
		/// mission's name, progress and state, its claim and shortcut buttons, its reward's icons and their claimed marks.
		/// </summary>
		static void CharEventMission()
		{
			GameObject _event = Bundle("CharEventMissionWindow");
			CharEventMissionWindow _window = _event.AddComponent<CharEventMissionWindow>();
			_window._transformGridItem = new Transform[4];
			for (int i = 0; i < _window._transformGridItem.Length; i++)
			{
				_window._transformGridItem[i] = Kit.Child(_event, "Mission" + (i + 1), true).transform;
			}
			_window._transformPieceIcon = Kit.Child(_event, "PieceIcon", true).transform;
			Kit.PackageNpc(Kit.Fill(_window));
			Kit.Fill(_window._objectCharIcon.AddComponent<IconStar>()).gameObject.SetActive(true);
			// Its picture and type (SetCharPath, SetCharType).
			Kit.Sprites(Kit.Fill(_window._objectCharIcon.AddComponent<IconChar>())._objectChar);
			Kit.Labels(_window._objectTitleText, _window._objectTotalDayText, _window._objectRemainTimeText, _window._objectDayProgressText, _window._objectGetCharInfoText, _window._objectProgressCountText);
			Kit.Sprites(_window._objectBackground, _window._objectBackgroundUpper);
			Kit.Fill(_event.AddComponent<ModalWindow>());
			GameObject _rowObject = Resource("Prefabs/Festival/CharEventMissionGridItem");
			CharEventMissionGridItem _row = _rowObject.AddComponent<CharEventMissionGridItem>();
			_row._objectRewardIconList = new GameObject[2];
			_row._objectRewardGetIconList = new GameObject[2];
			for (int i = 0; i < 2; i++)
			{
				_row._objectRewardIconList[i] = Kit.Child(_rowObject, "RewardIcon" + i, false).AddComponent<MissionRewardIcon>().gameObject;
				_row._objectRewardGetIconList[i] = Kit.Child(_rowObject, "RewardGetIcon" + i, false);
			}
			Kit.Fill(_row);
			Kit.Labels(_row._objectSubjectText, _row._objectProgress, _row._objectMissionStateText);
		}

		/// <summary>
		/// The level-up package (FPT_LEVELUP1): its free and its paid rewards, each a list of reward rows (made in the list's
		/// Awake; a row's button claims its reward through the window), and its buy button; closed by its ModalWindow.
		/// </summary>
		static void LevelupPackage()
		{
			GameObject _levelup = Bundle("LevelupPackageWindow");
			LevelupPackageWindow _window = _levelup.AddComponent<LevelupPackageWindow>();
			_window._packageType = FestivalPackageType.FPT_LEVELUP1;
			_window._objectLeftGrid = LevelupRewardList(_levelup, "FreeRewards");
			_window._objectRightGrid = LevelupRewardList(_levelup, "CashRewards");
			typeof(LevelupPackageWindow).GetField("_packageContainer", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).SetValue(_window, BuyButton(_levelup, _window));
			Kit.PackageNpc(Kit.Fill(_window));
			Kit.Fill(_levelup.AddComponent<ModalWindow>());
			// A reward row: the reward's name, image and count, the level it waits for, its claim button and claimed marks.
			LevelupPackageListGridItem _row = Script<LevelupPackageListGridItem>("Prefabs/Festival/LevelupPackageListGridItem");
			Kit.Labels(_row._objectRewardName, _row._objectRewardCount, _row._objectRequireLevel);
			Kit.Sprites(_row._objectRewardIcon);
		}

		static GameObject LevelupRewardList(GameObject _window, string _name)
		{
			return Scenes.PanelList<LevelupPackageItemList>(_window, _name, "_objectParent", _window, false).gameObject;
		}

		/// <summary>
		/// A package window's buy button (PackageContainer): its tap buys (_buy's _handler, OnClickBuyPackage unless named), its
		/// ButtonEnable (at the goods' limit no tap), image, price's icon (a currency's) and texts, limit text, complete text.
		/// </summary>
		static PackageContainer BuyButton(GameObject _window, MonoBehaviour _buy, string _handler = "OnClickBuyPackage")
		{
			PackageContainer _container = new PackageContainer { _objectButton = Kit.Fill(Kit.TapButton(Kit.Child(_window, "BuyButton", true), _buy, _handler)).gameObject, _objectBuyButtonImage = Kit.Child(_window, "BuyButtonImage", true),
				_objectCompleteText = Kit.Child(_window, "CompleteText", false), _objectPriceIcon = Kit.Child(_window, "PriceIcon", false), _objectPriceText = Kit.Child(_window, "PriceText", true), _objectLimitCountText = Kit.Child(_window, "LimitCountText", true) };
			Kit.Labels(_container._objectPriceText, _container._objectLimitCountText);
			Kit.Sprites(_container._objectPriceIcon);
			return _container;
		}
	}
}
