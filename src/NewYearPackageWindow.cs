/*
 * Keeps a row of package buttons on a time-limited New Year popup in step with purchases. Opening
 * the window, modal or not, and each completed purchase first run the base timer refresh, then
 * SetData, which gives every container the goods for its slot. Each buy handler turns its
 * PackageIndex into a goods index from the festival data and passes it to PurchaseManager with
 * OnBuyComplete as the callback. OnBuyComplete also asks the lobby's right button controller to
 * recheck its buttons.
 */
using UnityEngine;

public class NewYearPackageWindow : TimeLimitPackageWindow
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

        if (FindObjectManager.instance)
        {
            GameObject rightButton = FindObjectManager.instance.GetObject("LobbyRightButtonController");
            if (rightButton)
            {
                rightButton.SendMessage("CheckActiveButton", 3);
            }
        }
    }

    public void OnClickBuyPackage1()
    {
        BuyPackage(PackageIndex.PI_FIRST);
    }

    public void OnClickBuyPackage2()
    {
        BuyPackage(PackageIndex.PI_SECOND);
    }

    public void OnClickBuyPackage3()
    {
        BuyPackage(PackageIndex.PI_THIRD);
    }

    private void BuyPackage( PackageIndex _eIndex ) 
    {
        // A purchase is only started while the New Year package type still has time left.
        // Otherwise the message box with local text 2526 is shown, but only if FindObjectManager
        // exists.
        if ( PackageManager.GetPackageRemainTimeByPackageType( FestivalPackageType.FPT_NEW_YEAR ) > 0 ) {
            GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex((int)_eIndex));
            PurchaseManager.Instance.OnProcess( new ShopRequestData( 0, ShopType.ST_NORMAL, goodsBasic, null, OnBuyComplete, null, null ) );
        } else if ( FindObjectManager.instance ) {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2526), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
        }
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

        for (int i = 0; i < _packageContainers.Length; i++)
        {
            // Container i shows goods slot i, the same slot that the (int)PackageIndex cast picks
            // for its buy button.
            GoodsDataBasic goods = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(goods);
            _packageContainers[i].SetLimitText(goods);
        }
    }
}
