using System.Linq;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

/// <summary>The shop, missions, attendance, festivals and recovery rewards, from the lobby the host reaches.</summary>
public class ShopTests
{
	/// <summary>Opens a lobby shortcut as a lobby button does.</summary>
	static void Shortcut(UIMoveTargetWindowsType _type, int _subIndex)
	{
		LobbyStart.Find<UIMoveController>().SendMessage("SelectTarget", new UIMoveControllerBasic((int)_type, _subIndex));
	}

	/// <summary>Presses OK on the lobby's yes/no box once it asks its question.</summary>
	static void PressOk()
	{
		GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
		LobbyStart.RunUntil(() => _box.activeInHierarchy && _box.GetComponent<MessageBox>()._labelMent.text.EndsWith("?"));
		_box.GetComponent<MessageBox>().OnOk();
	}

	/// <summary>Taps the buy button of the shown goods with that index.</summary>
	static void TapBuy(int _goodsIndex)
	{
		FieldInfo _goods = typeof(ShopGridItem).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
		ShopGridItem _item = null;
		LobbyStart.RunUntil(() => (_item = Object.FindObjectsOfType<ShopGridItem>().FirstOrDefault(_grid => _grid.gameObject.activeInHierarchy && (_goods.GetValue(_grid) as GoodsDataBasic)?._index == _goodsIndex)) != null);
		_item.OnClickBuy();
	}

	[Fact]
	public void AGoodsBuyWithGoldTakesThePriceAndAddsTheGoods()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _gold = UserDataManager.UserData.GetGold();
			int _count = ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, 2);
			Shortcut(UIMoveTargetWindowsType.UTWT_SHOP_NORMAL, (int)ShopTabType.STT_AP);
			TapBuy(3);
			PressOk();
			LobbyStart.RunUntil(() => _session.Requests("shopBuy").Count == 1);
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold - 1000);
			Assert.Contains("\"goods_index\":\"3\"", _session.Requests("shopBuy")[0]);
			Assert.Equal(_count + 1, ItemInvenManager.GetItemInvenCountByCode((int)ItemType.IT_RESOURCES_ETC, 2));
		}
	}

	/// <summary>A cash goods goes through the store check to the publisher SDK, which answers unpaid: nothing is granted.</summary>
	[Fact]
	public void ACashPurchaseEndsUnpaidAndGrantsNothing()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			Shortcut(UIMoveTargetWindowsType.UTWT_SHOP_NORMAL, (int)ShopTabType.STT_AP);
			TapBuy(5);
			LobbyStart.RunUntil(() => _session.Requests("checkPayable").Count == 1);
			PressOk();
			GameObject _box = FindObjectManager.instance.GetObject("MessageBox");
			LobbyStart.RunUntil(() => _box.activeInHierarchy && _box.GetComponent<MessageBox>()._labelMent.text == LocalTextData.GetLocalText(5032));
			EngineHost.RunFrames(30);
			Assert.Empty(_session.Requests("checkBilling"));
			Assert.Equal(_jewelry, UserDataManager.UserData.GetJewelry());
		}
	}

	/// <summary>Taps the reward button of the shown mission row with that code.</summary>
	static void TapMissionReward(int _code)
	{
		FieldInfo _inven = typeof(MissionGridItem).GetField("_missionInven", BindingFlags.Instance | BindingFlags.NonPublic);
		MissionGridItem _item = null;
		LobbyStart.RunUntil(() => (_item = Object.FindObjectsOfType<MissionGridItem>().FirstOrDefault(_grid => (_inven.GetValue(_grid) as MissionInvenBasic)?.GetMissionInvenCode() == _code)) != null);
		_item.OnBtnReward();
	}

	/// <summary>
	/// The missions the start asked for are listed; a daily and a weekly reward are claimed, and the
	/// daily mileage reward is claimed as the daily tab finds the mileage full. The day's attendance is
	/// already checked (a new day's check clears the daily missions).
	/// </summary>
	[Fact]
	public void TheMissionWindowListsTheMissionsAndClaimsDailyWeeklyAndMileageRewards()
	{
		using (Program.Session _session = LobbyStart.Start("attendanceChecked"))
		{
			Assert.Single(_session.Requests("selectMissionInven"));
			int _gold = UserDataManager.UserData.GetGold();
			Shortcut(UIMoveTargetWindowsType.UTWT_MISSION, 0);
			TapMissionReward(1001);
			LobbyStart.RunUntil(() => _session.Requests("missionReward").Count == 1 && _session.Requests("missionMileageReward").Count == 1);
			Shortcut(UIMoveTargetWindowsType.UTWT_MISSION, 1);
			TapMissionReward(4001);
			LobbyStart.RunUntil(() => _session.Requests("missionReward").Count == 2);
			Assert.Contains("\"inven_index\":\"1\"", _session.Requests("missionReward")[0]);
			Assert.Contains("\"inven_index\":\"2\"", _session.Requests("missionReward")[1]);
			LobbyStart.RunUntil(() => UserDataManager.UserData.GetGold() == _gold + 500 + 1000 + 500);
			Assert.Equal(MissionInvenState.MIS_GOTREWARD, MissionManager.GetMissionBasicByIndex(2).GetMissionInvenState());
			Assert.Equal(1, UserDataManager.UserData.DailyMissionRewardOrder);
		}
	}

	/// <summary>The lobby's entry checks attendance: the day's reward is added and the attendance window shows it.</summary>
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
		}
	}

	/// <summary>From the lobby's shop menu, a scout: a tab's goods are drawn and bought; the jewels go and the character comes.</summary>
	[Fact]
	public void AScoutBuysACharacterWithJewels()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			int _chars = CharInvenManager.GetCount();
			GameObject.Find("UI Root/ShopButton").GetComponent<LobbyButtonTabLink>().SendMessage("OnClick");
			LobbyStart.RunUntil(() => LobbyStart.Find<ShopListWindow>() != null);
			LobbyStart.Find<ShopListWindow>().OnClickScoutShop();
			LobbyStart.RunUntil(() => Object.FindObjectOfType<ScoutTabButton>() != null && GameObject.Find("ScoutShopWindow") != null);
			EngineHost.RunFrames(20);
			LobbyStart.Find<ScoutTabButton>().OnClickGoodsTab();
			FieldInfo _goods = typeof(RandomBoxIcon).GetField("_goodsDataBasic", BindingFlags.Instance | BindingFlags.NonPublic);
			RandomBoxIcon _icon = null;
			LobbyStart.RunUntil(() => (_icon = Object.FindObjectsOfType<RandomBoxIcon>().FirstOrDefault(_item => (_goods.GetValue(_item) as GoodsDataBasic)?._index == 101)) != null);
			_icon.OnClickBuy();
			PressOk();
			LobbyStart.RunUntil(() => CharInvenManager.GetCount() == _chars + 1);
			Assert.Contains("\"goods_index\":\"101\"", _session.Requests("scoutShopBuy")[0]);
			Assert.True(LobbyStart.Find<ScoutShopWindow>()._objectCharScoutEffect.activeSelf);
			Assert.Equal(_jewelry - 100, UserDataManager.UserData.GetJewelry());
		}
	}

	/// <summary>The costume shop shortcut shows the first costume on sale; its buy button buys it with jewels.</summary>
	[Fact]
	public void ACostumeBuyAddsTheCostume()
	{
		using (Program.Session _session = LobbyStart.Start())
		{
			int _jewelry = UserDataManager.UserData.GetJewelry();
			Shortcut(UIMoveTargetWindowsType.UTWT_COSTUME_SHOP, 0);
			CostumeShopViewer _viewer = null;
			LobbyStart.RunUntil(() => (_viewer = Object.FindObjectOfType<CostumeShopViewer>()) != null);
			_viewer.OnClickCostumeBuyButton();
			PressOk();
			LobbyStart.RunUntil(() => CostumeInvenManager.IsInvenCostume(10101));
			Assert.Contains("\"costume_code\":\"10101\"", _session.Requests("requestCostumeBuy")[0]);
			Assert.Equal(_jewelry - 100, UserDataManager.UserData.GetJewelry());
		}
	}
}
