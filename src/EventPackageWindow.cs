/*
 * A time-limited event shop window with three paid packages that builds on TimeLimitPackageWindow.
 * Buying is allowed only while the remaining time for FPT_EVENT_1 is above zero; otherwise a
 * message box is shown. The containers are refilled on open and after each completed purchase, and
 * the info text is set on open.
 */
using UnityEngine;
using UnityEngine.Events;

public class EventPackageWindow : TimeLimitPackageWindow
{
	[SerializeField]
    public PackageContainer[] _packageContainers;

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

    private void SetInfoText()
    {
        if (_objectInfoText == null)
        {
            return;
        }
        // The info text comes from local text 2712, the same entry the day-200 window uses.
        _objectInfoText.SendMessage("SetText", LocalTextData.GetLocalText(2712));
    }

    public void OnClickBuyPackage1()
    {
        OnBuyPackage(0);
    }

    public void OnClickBuyPackage2()
    {
        OnBuyPackage(1);
    }

    public void OnClickBuyPackage3()
    {
        OnBuyPackage(2);
    }

    /// <summary>
    /// The int argument is the goods slot, 0 to 2 for the three buttons.
    /// </summary>
    private void OnBuyPackage(int _packageIndex)
    {
        if (PackageManager.GetPackageRemainTimeByPackageType(FestivalPackageType.FPT_EVENT_1) > 0)
        {
            GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(_packageIndex));

            PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _basic, null, OnBuyComplete, null, null));
        }
        else if (FindObjectManager.instance)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2526)));
        }
    }

    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

        // Container i shows goods slot i, so the inspector order must match the goods slot order.
        for (int i = 0, iMax = _packageContainers.Length; i < iMax; ++i)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(_goodsBasic);
            _packageContainers[i].SetLimitText(_goodsBasic);
        }
    }
}
