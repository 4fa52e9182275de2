/*
 * A levelup package window with a buy button and two reward columns, free on the left and cash on
 * the right. Opening the window or finishing a purchase runs SetData. SetData records in
 * PackageManager whether the goods were bought, refreshes the purchase container, then rebuilds
 * both grids with SetList. Claims arrive from the rows as OnGetReward, go to the web server, and
 * on completion refresh the lists and play the reward sound. A last-reward flag can block the back
 * button until the completion popup is handled.
 */
using UnityEngine;

public class LevelupPackageWindow : PackageWindowBase
{
    [SerializeField]
    private PackageContainer _packageContainer;

    public GameObject _objectLeftGrid;
    public GameObject _objectRightGrid;

    /// <summary>
    /// Selects which levelup package this window serves; it is used both for the grid lists and for
    /// the request number in OnGetReward.
    /// </summary>
    public FestivalPackageType _packageType;

    /// <summary>
    /// Set by SetLastReward and cleared once OnCompleteRewardPopup has shown its message.
    /// </summary>
    private bool _isLastReward = false;

    private void OnEnable()
    {
        // Both grids are reactivated whenever the window is enabled.
        _objectLeftGrid.SetActive(true);
        _objectRightGrid.SetActive(true);
    }

    private void OnDisable()
    {
        // Releases any back-button block left behind by SetLastReward when the window goes away.
        BackButtonManager.BackButtonBlock(false);
    }

    public void OnClickBuyPackage()
    {
        // The package is always the base class's goods index 0.
        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0,
                                                               ShopType.ST_NORMAL,
                                                               _basic,
                                                               null,
                                                               OnBuyComplete,
                                                               null,
                                                               null,
                                                               0));
    }

    public void OnGetReward(LevelupGridItemBasic _basic)
    {
        int reqPackageEventType = 0;

        // LEVELUP1 maps to request type 1 and LEVELUP2 to 2. Any other type only logs, and the
        // request below still goes out with 0.
        if(_packageType == FestivalPackageType.FPT_LEVELUP1)
        {
            reqPackageEventType = 1;
        }
        else if(_packageType == FestivalPackageType.FPT_LEVELUP2)
        {
            reqPackageEventType = 2;
        }
        else
        {
            GameUtil.Log("_packageType Error : " + _packageType);
        }

        // The null check follows the type mapping, so an unknown type is logged even when the row
        // is missing.
        if(_basic == null)
        {
            GameUtil.Log("OnGetReward LevelupGridItemBasic is null");
            return;
        }

        // Sends the package type, the button type as an int and the row index; OnGetRewardComplete
        // runs when the server answers.
        WebServerModule.instance.Request(new PackageLevelupGetRewardRequest(gameObject,
                                                                            reqPackageEventType,
                                                                            (int)_basic._buttonType,
                                                                            _basic._index,
                                                                            OnGetRewardComplete));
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

    public void OnGetRewardComplete()
    {
        // The lists are rebuilt from PackageManager so the claimed row shows its new state.
        SetList();
        GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._rewardGet);
    }

    private void SetLastReward(bool _bFlag)
    {
        _isLastReward = _bFlag;
        if(_bFlag == true)
        {
            // Only a true flag blocks the back button; passing false clears the flag but leaves
            // the block in place.
            BackButtonManager.BackButtonBlock(true);
        }
    }

    private void OnCompleteRewardPopup()
    {
        // Does nothing unless SetLastReward(true) ran earlier.
        if (_isLastReward == true)
        {
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_PACKAGE_COMPLETE_GET),
                                                                            null,
                                                                            MsgBoxType.MSG_SHADOW_OK,
                                                                            0,
                                                                            MsgCommandType.MCT_NONE,
                                                                            string.Empty,
                                                                            string.Empty,
                                                                            "GUI1*textbar_char1"));
            }

            _isLastReward = false;
            // Lifts the block so the back button works again after the final reward.
            BackButtonManager.BackButtonBlock(false);
        }
    }

    private void SetData()
    {
        if (_packageContainer == null)
        {
            return;
        }

        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(0));

        if(_basic == null)
        {
            GameUtil.Log("상품 정보가 없음. GoodsBasic Index " + GetGoodsIndex(0));
            return;
        }

        // Any remaining limit count counts as purchased; for example, a count of 1 gives true and
        // 0 gives false.
        bool _isPurchase = ShopBuyLimitManager.GetLimitCount(_basic._goodsLimitCountField) > 0;

        // The purchase flag is stored before SetList reads the grid lists below.
        PackageManager.SetPurchase(_packageType, _isPurchase);

        _packageContainer.SetButton(_basic);
        _packageContainer.SetLimitText(_basic);

        // Reached only when the container and the goods data both exist.
        SetList();
    }

    private void SetList()
    {
        // Each grid receives its list through SendMessage to its Initialize method, filtered by
        // package type and button type.
        _objectLeftGrid.SendMessage("Initialize", PackageManager.GetGridItemList(_packageType, LevelupPackageRewardButtonType.LPRBT_FREE));
        _objectRightGrid.SendMessage("Initialize", PackageManager.GetGridItemList(_packageType, LevelupPackageRewardButtonType.LPRBT_CASH));
    }
}
