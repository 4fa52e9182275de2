/*
 * Shows two paid packages with no time gate. Each container is filled from the goods slot at its
 * array position, and it is refilled after opening and after each completed purchase.
 */
using UnityEngine;
using UnityEngine.Events;

public class ElinVermontPackageWindow : PackageWindowBase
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

    /// <summary>
    /// Buys goods slot 0; OnBuyComplete runs as the purchase callback, which redraws the
    /// containers.
    /// </summary>
    public void OnClickBuyPackage()
    {
        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _basic, null, OnBuyComplete, null, null));
    }

    /// <summary>
    /// Same as OnClickBuyPackage, but for goods slot 1.
    /// </summary>
    public void OnClickBuyPackage2()
    {
        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(1));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _basic, null, OnBuyComplete, null, null));
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }
        // Container i shows goods slot i, so the array order must match the goods slot order.
        for (int i = 0, iMax = _packageContainers.Length; i < iMax; ++i)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(_goodsBasic);
            _packageContainers[i].SetLimitText(_goodsBasic);
        }
    }
}
