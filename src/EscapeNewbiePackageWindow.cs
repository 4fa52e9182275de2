/*
 * Runs a two-stage package offer: the player first reserves the package, then may buy it once
 * their stage number passes a threshold given by the festival data. SetData works out a mode state
 * and a button state from the reserve flag and stage progress. SetUI then turns on the matching
 * mode and button objects and fills the container when buying is possible. Reserving, opening and
 * purchasing all end in SetData.
 */
using UnityEngine;
using UnityEngine.Events;

public class EscapeNewbiePackageWindow : PackageWindowBase
{
    [SerializeField]
    private PackageContainer _packageContainer;

    /// <summary>
    /// Both arrays are indexed by enum value: mode objects by EscapeNewbiePackageModeState and
    /// button objects by EscapeNewbiePackageButtonState.
    /// </summary>
    public GameObject[] _objectModeArray;
    public GameObject[] _objectButtonArray;

    private EscapeNewbiePackageModeState _modeState;
    private EscapeNewbiePackageButtonState _buttonState;

    public void OnClickReservePackage()
    {
        // OnReserveComplete is the callback, so the window redraws only after the server records
        // the reservation.
        WebServerModule.instance.Request(new PackageEscapeNewbieReserveRequest(_festivalBasic._index, gameObject, OnReserveComplete));
    }

    public void OnClickBuyPackage()
    {
        // A player who has reserved buys goods slot 0; one who has not buys goods slot 1.
        int _buyCountIndex = (PackageManager.GetPackageReserve(_festivalBasic._index)) ? 0 : 1;

        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(_buyCountIndex));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0, ShopType.ST_NORMAL, _basic, null, OnBuyComplete, null, null));
    }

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

    private void OnReserveComplete()
    {
        SetData();
    }

    private void SetData()
    {
        bool _hasReserve = PackageManager.GetPackageReserve(_festivalBasic._index);

        // The threshold comes from the festival's _magicValue1. The check is strict: with a
        // threshold of 10, stage 11 allows purchase and stage 10 does not.
        int _serverClearStageState = _festivalBasic._magicValue1;
        int _userClearStageState = UserCampaignManager.GetStageNumber(0, 0);

        if (_userClearStageState > _serverClearStageState)
        {
            _buttonState = EscapeNewbiePackageButtonState.ENPBS_POSSIBLE_PURCHASE;

            // When purchase is possible, the reserve flag picks between the two time-limit
            // layouts.
            _modeState = (_hasReserve == false) ? EscapeNewbiePackageModeState.ENPMS_TIME_LIMIT_1 : 
                                                  EscapeNewbiePackageModeState.ENPMS_TIME_LIMIT_2;
        }
        else
        {
            // Before the threshold, the reserve mode is shown, and the button shows whether the
            // reservation is still needed or already done.
            _buttonState = ((_hasReserve == false) ? EscapeNewbiePackageButtonState.ENPBS_PREREQUISITE : 
                                                     EscapeNewbiePackageButtonState.ENPBS_COMPLETED_PREREQUISITE);

            _modeState = EscapeNewbiePackageModeState.ENPMS_RESERVE;
        }

        SetUI();
    }

    private void SetUI()
    {
        SetActiveObject();

        // The container is filled only in the purchasable state, from goods slot 0.
        if(_buttonState == EscapeNewbiePackageButtonState.ENPBS_POSSIBLE_PURCHASE)
        {
            GoodsDataBasic _goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));
            _packageContainer.SetButton(_goodsBasic);
            _packageContainer.SetLimitText(_goodsBasic);
        }
    }

    private void SetActiveObject()
    {
        // At most one object per array is active, the one whose index equals the state value; a
        // state beyond the array length leaves them all hidden.
        for(int i =0; i < _objectModeArray.Length; i++)
        {
            _objectModeArray[i].SetActive(i == (int)_modeState);
        }

        for (int i = 0; i < _objectButtonArray.Length; i++)
        {
            _objectButtonArray[i].SetActive(i == (int)_buttonState);
        }
    }
}
