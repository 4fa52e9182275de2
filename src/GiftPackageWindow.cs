/*
 * Shows a single paid package at goods slot 0. It refreshes the container's button and limit text
 * on open and after each completed purchase, and skips the refresh when no container is assigned.
 */
using UnityEngine;
using UnityEngine.Events;

public class GiftPackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer _packageContainer;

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

    public void OnClickBuyPackage()
    {
        // OnBuyComplete is the purchase callback, so the container redraws after the purchase
        // finishes.
        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex( GetGoodsIndex(0) );

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _goodsBasic, null, OnBuyComplete, null, null));
    }

    private void SetData()
    {
        if (_packageContainer == null)
        {
            return;
        }

        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        _packageContainer.SetButton(_goodsBasic);
        _packageContainer.SetLimitText(_goodsBasic);
    }
}
