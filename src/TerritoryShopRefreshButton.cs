/*
 * Sets up the territory trade refresh button. The icon comes from the refresh element type and
 * code, the count label shows the refresh cost, and a Sort message is then sent to this object's
 * components.
 */
using UnityEngine;

public class TerritoryShopRefreshButton : MonoBehaviour
{
    public GameObject _objectGoodsIcon;
    public GameObject _objectRefreshCount;

    private void SetButton()
    {
        _objectGoodsIcon.SendMessage(
            "ChangeSpriteByPath",
            ElementResourceData.GetElementResourceIconPath(
                ShopGoodsData.GetTerritoryTradeGoodsBasicList()._refreshType,
                ShopGoodsData.GetTerritoryTradeGoodsBasicList()._refreshCode));
        _objectRefreshCount.SendMessage(
            "SetText",
            ShopGoodsData.GetTerritoryTradeGoodsBasicList()._refreshCount.ToString());
        gameObject.SendMessage("Sort");
    }
}
