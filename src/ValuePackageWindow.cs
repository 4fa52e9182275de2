/*
 * Two-package popup. Opening or a completed purchase refreshes every container. The left and right
 * buttons buy goods slots 0 and 1 with OnBuyComplete as the callback, which refreshes again.
 */
using UnityEngine;

public class ValuePackageWindow : PackageWindowBase
{   
    [SerializeField]
    private PackageContainer[] _packageContainers;

    #region [ GUI Override ]
    public override void Init()
    {
        base.Init();    
    }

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

    public void OnClickLeftPackage()
    {
        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, goodsBasic, null, OnBuyComplete, null, null));
    }

    public void OnClickRightPackage()
    {
        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(1));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, goodsBasic, null, OnBuyComplete, null, null));
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

        // Container i shows goods slot i, so the inspector order must put the left package's
        // container at 0 and the right one's at 1 to match the buy buttons.
        for (int i = 0; i < _packageContainers.Length; i++)
        {
            GoodsDataBasic goods = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(goods);
            _packageContainers[i].SetLimitText(goods);
        }
    }
}
