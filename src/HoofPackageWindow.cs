/*
 * Shows three paid packages, left, center and right, with no time gate. Each button's PackageIndex
 * value is used as the goods slot, and the containers are refilled on open and after each
 * completed purchase.
 */
using UnityEngine;
using UnityEngine.Events;

public class HoofPackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer[] _packageContainers;

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);

        SetData();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);

        SetData();
    }

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();

        SetData();
    }

    public void OnClickBuyLeftPackage()
    {
        BuyPackage(PackageIndex.PI_FIRST);
    }

    public void OnClickBuyCenterPackage()
    {
        BuyPackage(PackageIndex.PI_SECOND);
    }

    public void OnClickBuyRightPackage()
    {
        BuyPackage(PackageIndex.PI_THIRD);
    }

    private void BuyPackage(PackageIndex _pIndex)
    {
        // The PackageIndex cast to int is the goods slot, so the buttons map to slots 0, 1 and 2.
        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex((int)_pIndex));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _goodsBasic, null, OnBuyComplete, null, null));
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }
        // Container i shows goods slot i, so the container order must match the button order.
        for (int i = 0; i < _packageContainers.Length; ++i)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(_goodsBasic);
            _packageContainers[i].SetLimitText(_goodsBasic);
        }
    }
}
