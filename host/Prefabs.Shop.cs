// The shop's, missions' and festivals' prefabs (issue 19).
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
				_mission._objectRewardIconList[i] = Kit.Child(_missionItem, "RewardIcon" + i, false);
			}
			Kit.Fill(_mission);
			// The hot-deal package window the lobby's hot-deal button creates, and its list's rows.
			GameObject _hotdeal = Resource("Prefabs/HotdealPackageWindow/HotdealPackageWindow");
			HotdealPackageWindow _hotdealWindow = _hotdeal.AddComponent<HotdealPackageWindow>();
			_hotdealWindow._objectScrollArrow = new[] { Kit.Child(_hotdeal, "ArrowLeft", false), Kit.Child(_hotdeal, "ArrowRight", false) };
			Kit.Fill(_hotdealWindow);
			Kit.Fill(Resource("Prefabs/HotdealPackageWindow/HotdealPackageGridItem").AddComponent<HotdealPackageGridItem>());
			Kit.Fill(Resource("Prefabs/HotdealPackageWindow/HotdealPackageItem").AddComponent<HotdealPackageItem>());
			// The scout shop's salesman where its table names none.
			Bundle("npc_none");
			// The scout shop's drawn goods and the costume shop's grid rows.
			Kit.Fill(Resource("Prefabs/ScoutShopWindow/RandomBoxIcon").AddComponent<RandomBoxIcon>());
			Kit.Fill(Resource("Prefabs/CostumeInven/CostumeShopGridItem_x4").AddComponent<GridItemListOut>());
			// The attendance slot list's focus mark.
			Resource("Prefabs/Effect/AttendanceFocus");
			// The daily mission window's mileage icon.
			Kit.Fill(Resource("Prefabs/Icon/ItemIcon").AddComponent<ItemIcon>());
			Kit.Fill(Resource("Prefabs/ShopGUI/ShopGridItem").AddComponent<ShopGridItem>());
			// The goods viewers a shop grid item shows its goods in (by element type).
			foreach (string _viewer in new[] { "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer", "CostumeViewer" })
			{
				Resource("Prefabs/ViewerGUI/" + _viewer);
			}
		}
	}
}
