/*
 * Shows a time-limited costume package. Opening the window, normally or as a modal, fills the
 * package container from the first goods slot and sets the info text. A finished purchase
 * refreshes the container again. The buy button re-checks the package's remaining time before
 * handing the goods to PurchaseManager with OnBuyComplete as the callback. Once the time has run
 * out it shows a message box instead.
 */
using UnityEngine;

public class AlecCostumePackageWindow : TimeLimitPackageWindow
{
    [SerializeField]
    public PackageContainer _packageContainer;

    public GameObject _objectInfoText;

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);
        SetData();
        SetInfoText();
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);
        SetData();
        SetInfoText();
    }

    public override void OnBuyComplete()
    {        
        base.OnBuyComplete();
        SetData();
    }

    void SetInfoText()
    {
        // The info text object may be left unassigned; the window still fills its container
        // without it.
        if ( _objectInfoText == null )
        {
            return;
        }

        _objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(2712));
    }

    public void OnClickBuyPackage1()
    {
        // 기간이 끝났는지 다시 진입했을 때 1회 체크
        if (PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_COSTUME) > 0)
        {
            // Remaining time above zero means the period is still open, so the goods in slot 0 are
            // bought.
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
        else
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2526)
                    , null
                    , MsgBoxType.MSG_SHADOW_OK
                    , 0f
                    , MsgCommandType.MCT_NONE
                    , string.Empty
                    , string.Empty
                    , "GUI1*textbar_char1"
                    ));
            }
        }
    }

    void SetData()
    {
        if (_packageContainer == null)
        {
            return;
        }

        // Slot 0 is the only goods shown, so the button state and the purchase limit text both
        // come from it.
        GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        _packageContainer.SetButton(_goodsBasic);
        _packageContainer.SetLimitText(_goodsBasic);
    }
}
