/*
 * A standalone buy button whose goods come from the festival found by _festivalIndex in Awake. It
 * refills its PackageContainer every time it is enabled and starts a normal-shop purchase when
 * clicked. After a purchase it marks a package as bought and redraws the container, so the button
 * state and limit text show the new count.
 */
using UnityEngine;

public class PackageButton : MonoBehaviour
{   
    public int _festivalIndex;
    public PackageIndex _goodsIndex;

    [SerializeField]
    private PackageContainer _container;
    
    private int _buyGoodsIndex;
    private GoodsDataBasic _goodsDataBasic;
    private FestivalDataBasic _festivalDataBasic;

    void Awake()
    {
        _festivalDataBasic = FestivalData.GetFestivalDataBasicByIndex(_festivalIndex);
        if (_festivalDataBasic == null)
        {
            GameUtil.LogWarning("PackageButton Not Found FestivalDataBasic // FestivalIndex : " + _festivalIndex);
            return;
        }

        // -1 means the festival has no goods for this slot, and OnClickBuyGoods then refuses to
        // buy.
        _buyGoodsIndex = _festivalDataBasic.GetGoodsIndex((int)_goodsIndex);
        if (_buyGoodsIndex == -1)
        {
            GameUtil.LogWarning("PackageButton Not Found GoodsIndex // PackageIndex : " + _goodsIndex);
            return;
        }
    }

    void OnEnable()
    {
        SetButton();
    }

    public void OnClickBuyGoods()
    {
        if (_festivalDataBasic == null ||
            _goodsDataBasic == null ||
            _buyGoodsIndex == -1)
        {
            return;
        }

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _goodsDataBasic, null, OnBuyComplete, null, null));
    }

    public void OnBuyComplete()
    {
        PackageManager.IsPurchasePackage = true;
        SetButton();
    }

    private void SetButton()
    {
        // The result is cached in _goodsDataBasic. OnClickBuyGoods does nothing until this lookup
        // has found goods.
        _goodsDataBasic = ShopGoodsData.GetGoodsBasicByIndex(_festivalDataBasic.GetGoodsIndex((int)_goodsIndex));
        if (_goodsDataBasic == null)
        {
            GameUtil.LogWarning("SetButton Not Found GoodsDataBasic // GoodsIndex : " + _festivalDataBasic.GetGoodsIndex((int)_goodsIndex));
            return;
        }

        _container.SetButton(_goodsDataBasic);
        _container.SetLimitText(_goodsDataBasic);
    }   
}
