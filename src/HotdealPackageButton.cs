/*
 * Links a package's buy button to PurchaseManager. SetHotdealPackageButton stores the package and
 * builds goods data for it. OnClickBuyGoods submits that data as a hotdeal package request. On
 * completion, the parent gets BuyCompleteUpdate and the goods data is rebuilt.
 */
using UnityEngine;
using UnityEngine.Events;

public class HotdealPackageButton : MonoBehaviour
{
    public GameObject					_objectParent;						//< 핫딜 팩키지 창 호출용
    [SerializeField] HotdealPackageContainer				_container;							//< Container

	HotdealPackageBasic					_basic;
	GoodsDataBasic						_goodsDataBasic;

	void SetHotdealPackageButton(HotdealPackageBasic _hotdealPackageBasic)
    {
        _basic							= _hotdealPackageBasic;

        if (_basic == null)
            return;

        SetButton();
    }

    public void OnClickBuyGoods()
    {
        if( _basic == null )
            return;

        // The request uses the goods data built by SetButton and reports back through
        // OnBuyComplete.
        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_HOTDEAL_PACKAGE, _goodsDataBasic, null, OnBuyComplete, null, null, 0));
    }

    public void OnBuyComplete()
    {
        _objectParent.SendMessage("BuyCompleteUpdate");
        // Rebuilding reads the purchase state from HotDealManager again.
        SetButton();
    }

    void SetButton()
    {
        if (_basic == null)
            return;

        _goodsDataBasic					= new GoodsDataBasic((int)_basic._index, GOODS_ICON.HOTDEALPACKAGE, 0, 0, _basic._buyType, _basic._buyCode, _basic._buyCount, 2);
        // The limit is 1, and the real count is 1 once bought, so the container can show the
        // package as used up.
        _goodsDataBasic._goodsLimitCount	= 1;
        _goodsDataBasic._goodsLimitCountField=10001;
		_goodsDataBasic._goodsRealCount		= HotDealManager.IsBuyHotDealPackageBasic(_basic._index) == true ? 1 : 0;

        _container.SetButton(_goodsDataBasic);
    }
}
