/*
 * Three-package popup. Each button passes a PackageIndex whose integer value picks the goods slot
 * bought through PurchaseManager. Opening or a completed purchase refreshes one container per
 * goods slot.
 */
using UnityEngine;

public class WakeupPackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer[] _packageContainers;   // 버튼과 text bar

    #region [ GUI Override ]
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
    #endregion

    public void OnClickBuyLeftPackage()
    {
        BuyPackage( PackageIndex.PI_FIRST );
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
        // Unlike the New Year window, no remaining-time check comes before the purchase.
        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex((int)_pIndex));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, goodsBasic, null, OnBuyComplete, null, null));
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

        for (int i = 0; i < _packageContainers.Length; i++)
        {
            // Container i pairs with goods slot i, the same slot the (int)PackageIndex cast picks
            // for its button.
            GoodsDataBasic goods = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(goods);
            _packageContainers[i].SetLimitText(goods);
        }
    }
}
