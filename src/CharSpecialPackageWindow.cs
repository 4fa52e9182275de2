/*
 * Shows a single special character package. Opening the window fills its container from goods slot
 * 0, and a finished purchase refreshes it through OnBuyComplete.
 */
using UnityEngine;

public class CharSpecialPackageWindow : PackageWindowBase
{
    [SerializeField]
    PackageContainer _packageContainer;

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

    // 구입 이벤트
    public void OnClickBuyPackage()
    {
        // No period check runs before this purchase; passing OnBuyComplete as the callback makes
        // the container redraw after buying.
        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));
        PurchaseManager.Instance.OnProcess(new ShopRequestData(
            0, 
            ShopType.ST_NORMAL, 
            _goodsBasic, 
            null, 
            OnBuyComplete, 
            null, 
            null
            ));
    }
    
    // 데이터 세팅
    void SetData()
    {
        // Without a container there is nothing to fill, so the window stays as the base class left
        // it.
        if (_packageContainer == null)
        {
            return;
        }
        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));
        _packageContainer.SetButton(_goodsBasic);
        _packageContainer.SetLimitText(_goodsBasic);
    }    
}
