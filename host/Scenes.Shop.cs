// The lobby's shop, mission, attendance, recovery and festival objects (issue 19): each window is an
// inactive modal the lobby's shortcuts (UIMoveController slots) and the found-by-name lookups open.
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
		}
	}
}
