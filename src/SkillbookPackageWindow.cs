/*
 * Single-package popup. Opening or a completed purchase refreshes the one container from goods
 * slot 0, and the buy button purchases that same slot with OnBuyComplete as the callback.
 */
using UnityEngine;

public class SkillbookPackageWindow : PackageWindowBase
{
    [SerializeField]
    public PackageContainer _packageContainer;  // 버튼과 text bar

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
        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, goodsBasic, null, OnBuyComplete, null, null));
    }

    private void SetData()
    {
        // A missing container only skips the display; OnClickBuyPackage still buys.
        if (_packageContainer == null)
        {
            return;
        }

        GoodsDataBasic goods = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        _packageContainer.SetButton(goods);
        _packageContainer.SetLimitText(goods);
    }
}
