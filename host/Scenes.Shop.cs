// The lobby's shop, mission, attendance, recovery and festival objects (issue 19): each window is an
// inactive modal the lobby's shortcuts (UIMoveController slots) and the found-by-name lookups open.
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
			_shopWindow._objectUiMoveController = s_uiMoveController.gameObject;
			// The goods list: a wrap content of pooled ShopGridItems that send OnGoodsBuy to the window.
			GameObject _goods = Child(_shop, "GoodsList", false);
			Add<UIPanel>(_goods);
			Add<UIWrapContent>(_goods);
			GoodsList _goodsList = Add<GoodsList>(_goods);
			_goodsList._objectOwner = _shop;
			_goodsList._objectPanel = Child(_shop, "GoodsPanel", false);
			_shopWindow._objectGoodsList = _goods;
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

			BuildLobbyMission();
			BuildLobbyAttendance();
		}

		/// <summary>
		/// The attendance windows that checkAttendanceReward opens by name: the normal one (slot 17) with
		/// its week tabs and its slot list of seven day slots, and the returning player's.
		/// </summary>
		static void BuildLobbyAttendance()
		{
			GameObject _attendance = Found(Slot(UIMoveTargetWindowsType.UTWT_ATTENDANCE, Child(s_modals, "AttendanceCheckWindow - Modal", false)));
			AttendanceChekWindow _window = Add<AttendanceChekWindow>(_attendance);
			_window._objectWeekTab = new[] { Child(_attendance, "WeekTab0", true) };
			GameObject _list = Child(_attendance, "AttendanceItemList", false);
			AttendanceSlotList _slots = Add<AttendanceSlotList>(_list);
			_slots._objectAttendanceWindow = _attendance;
			_slots._objectSlotList = new List<GameObject>();
			for (int i = 0; i < 7; i++)
			{
				_slots._objectSlotList.Add(Child(_list, "Slot" + i, true));
			}
			_window._objectAttendanceItemList = _list;
			Fill(_window);

			GameObject _return = Found(Child(s_modals, "ReturnAttendanceCheckWindow - Modal", false));
			Fill(Add<ReturnAttendanceCheckWindow>(_return));
		}

		/// <summary>
		/// The mission window (slot 3): its tabs' MissionContains open the daily (term 0) and the weekly
		/// (term 4) inventories, wrap contents of pooled MissionGridItems.
		/// </summary>
		static void BuildLobbyMission()
		{
			GameObject _mission = Slot(UIMoveTargetWindowsType.UTWT_MISSION, Child(s_modals, "MissionWindow", false));
			MissionWindow _window = Add<MissionWindow>(_mission);
			_window._objectUiMoveController = s_uiMoveController.gameObject;
			_window._objectDailyMissionWindow = Fill(Add<DailyMissionWindow>(Child(_mission, "DailyMissionWindow", true))).gameObject;
			Fill(_window);
			GameObject _daily = MissionList<MissionInventory>(_mission, "MissionInventory");
			GameObject _week = MissionList<WeekMissionInventory>(_mission, "WeekMissionInventory");
			TabWindow _tabs = Add<TabWindow>(_mission);
			_tabs._objectButtonList = new GameObject[2];
			_tabs._objectContainList = new GameObject[2];
			GameObject[] _inventories = { _daily, _week };
			int[] _terms = { (int)MissionTerm.MISSION_TERM_DAILY, (int)MissionTerm.MISSION_TERM_WEEK };
			for (int i = 0; i < 2; i++)
			{
				TabButton _tab = AddChild<TabButton>(_mission, "Tab" + i, true);
				_tab._uniqueIndex = i;
				_tabs._objectButtonList[i] = _tab.gameObject;
				MissionContain _contain = AddChild<MissionContain>(_mission, "Contain" + i, false);
				_contain._inventoryObject = _inventories[i];
				_contain._category = _terms[i];
				_tabs._objectContainList[i] = _contain.gameObject;
			}
			Add<GrowTabWindowSelecter>(_mission)._objectTabWindow = _mission;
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
