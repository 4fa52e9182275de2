/*
 * Asks the shop window to select this object's goods tab when sent SelectWindow.
 */
using UnityEngine;

public class ShopContain : MonoBehaviour
{
	public int				_goodsTab;
	public GameObject		_objectShopWindow	= null;

	void SelectWindow()
	{
		_objectShopWindow.SendMessage("SelectGoodsTab", _goodsTab);
	}

	void UnSelectWindow()
	{
	}
}
