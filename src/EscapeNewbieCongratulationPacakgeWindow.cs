/*
 * Shows one paid package at goods slot 0. The container is refreshed on open and after each
 * completed purchase, so its button and limit text track the remaining buy count.
 */
using UnityEngine;
using UnityEngine.Events;

public class EscapeNewbieCongratulationPacakgeWindow : PackageWindowBase
{
    [SerializeField]
    private PackageContainer _packageContainer;

    public void OnClickBuyPackage()
    {
        // The slot is fixed at 0 and matches the slot SetData displays.
        int _buyCountIndex = 0;

        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(_buyCountIndex));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _basic, null, OnBuyComplete, null, null));
    }

    /// <summary>
    /// Adds nothing beyond the base Init.
    /// </summary>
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

    private void SetData()
    {
        // Unlike most sibling windows, there is no null check here, so the container must be
        // assigned in the inspector.
        int _buyCountIndex = 0;

        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(_buyCountIndex));
        _packageContainer.SetButton(_goodsBasic);
        _packageContainer.SetLimitText(_goodsBasic);
    }
}
