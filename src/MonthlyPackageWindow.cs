/*
 * Manages two monthly packages, one per container, each with a buy button and a label showing how
 * long its bought item stays active. Opening or finishing a purchase runs SetData and then starts
 * the CheckRemainPackageTime coroutine. SetData loads the player's use-item list and refreshes
 * each container's button and limit text. Every second the coroutine finds, for each container,
 * the use item dropped by that goods' random box, and shows its remaining time or clears it once
 * expired.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class MonthlyPackageWindow : PackageWindowBase {

    [SerializeField]
    private PackageContainer[] _packageContainers;

    /// <summary>
    /// Use items of the ERT_FIRE_ITEM resource type, set by SetData. GetUseItemInvenBasic needs
    /// this list, so SetData must run before the coroutine starts.
    /// </summary>
    private List<UseItemInvenBasic> _useItemList = null;

    public override void Init()
    {
        base.Init();
    }

    public override void OpenWindow(FestivalDataBasic _basic)
    {
        base.OpenWindow(_basic);

        SetData();
        StartCoroutine("CheckRemainPackageTime");
    }

    public override void OpenWindowModal(FestivalDataBasic _basic)
    {
        base.OpenWindowModal(_basic);

        SetData();
        StartCoroutine("CheckRemainPackageTime");
    }

    public override void OnBuyComplete()
    {
        base.OnBuyComplete();

        // Stops the running loop first, because starting again without stopping would leave two
        // loops updating the same labels.
        StopAllCoroutines();
        SetData();
        StartCoroutine("CheckRemainPackageTime");
    }

    public void OnClickLeftPackage()
    {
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

    public void OnClickRightPackage()
    {
        GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(1));

        PurchaseManager.Instance.OnProcess(new ShopRequestData(0,
                                                               ShopType.ST_NORMAL,
                                                               _basic,
                                                               null,
                                                               OnBuyComplete,
                                                               null,
                                                               null,
                                                               0));
    }

    private void OnDisable()
    {
        StopAllCoroutines();
        // Cleared together with stopping the loop, so reopening always reloads it in SetData.
        _useItemList = null;
    }


    private void SetData()
    {
        if (_packageContainers == null)
        {
            return;
        }

        _useItemList = UseItemInvenManager.GetUseItemInvenBasicListByResourcesType((int)ElementResourcesType.ERT_FIRE_ITEM);

        for (int i = 0; i < _packageContainers.Length; ++i)
        {
            GoodsDataBasic _basic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(i));

            _packageContainers[i].SetButton(_basic);
            _packageContainers[i].SetLimitText(_basic);
        }
    }

    /// <summary>
    /// Follows goods index to goods data to random box, then returns the first use item whose
    /// resource code equals the box's drop resource code, or null at any missing step.
    /// </summary>
    private UseItemInvenBasic GetUseItemInvenBasic(int _packageIndex)
    {
        GoodsDataBasic goodsBasic = ShopGoodsData.GetGoodsBasicByIndex(GetGoodsIndex(_packageIndex));

        if(goodsBasic == null)
        {
            GameUtil.Log("GetUseItemInvenBasic UseItemInvenBasic is null");
            return null;
        }

        RandomBoxBasic _box = RandomBoxData.GetRandomBoxBasic(goodsBasic._itemCode);
        if(_box == null)
        {
            GameUtil.Log("GetUseItemInvenBasic RandomBoxBasic is null");
            return null;
        }

        for (int i = 0; i < _useItemList.Count; ++i)
        {
            if (_useItemList[i].GetResourceBasic()._code == _box._dropResourceCode)
            {
                return _useItemList[i];
            }
        }

        return null;
    }

    private IEnumerator CheckRemainPackageTime()
    {
        StringBuilder _sb = new StringBuilder();

        while(true)
        {
            for(int i = 0; i < _packageContainers.Length; ++i)
            {
                UseItemInvenBasic useItemInvenData = GetUseItemInvenBasic(i);
                if(useItemInvenData != null)
                {
                    int _remainSec = useItemInvenData.GetUseItemRemainSec();

                    if(_remainSec > 0)
                    {
                        _sb.Length = 0;

                        // The localised text is searched for this marker only in the under-a-day
                        // branches; if the text lacks it, Replace changes nothing.
                        string replaceText = "D-@";

                        _sb.Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_FESTIVAL_EXTEND));
                        // For example, 2 * SEC_DAY + 100 seconds gives 2, and the text's "@"
                        // becomes "2".
                        int _day = _remainSec / GameDefine.SEC_DAY;

                        if(_day > 0)
                        {
                            _sb = _sb.Replace("@", _day.ToString());
                        }
                        else
                        {
                            // Under a day, this picks the hour part and the minute part, for
                            // example 3 * SEC_HOUR + 10 * SEC_MIN gives 3 and 10.
                            int _hour = (_remainSec % GameDefine.SEC_DAY) / GameDefine.SEC_HOUR;
                            int _min = (_remainSec % GameDefine.SEC_HOUR) / GameDefine.SEC_MIN;

                            // Hours win over minutes. At zero hours the minutes are shown, and
                            // with both at zero the "soon" text is used.
                            if (_hour == 0)
                            {
                                if(_min == 0)
                                {
                                    _sb = _sb.Replace(replaceText, LocalTextData.GetLocalText((int)FixLocalIndex.FLD_ABOUT_SOON));
                                }
                                else
                                {
                                    _sb = _sb.Replace(replaceText, string.Format("{0}{1}", _min, LocalTextData.GetLocalText((int)FixLocalIndex.FLD_MIN)));
                                    _sb.Append(" ")
                                       .Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_UNTIL_THE_END));
                                }
                            }
                            else
                            {
                                _sb = _sb.Replace(replaceText, string.Format("{0}{1}", _hour, LocalTextData.GetLocalText((int)FixLocalIndex.FLD_HOUR)));
                                _sb.Append(" ")
                                   .Append(LocalTextData.GetLocalText((int)FixLocalIndex.FLD_UNTIL_THE_END));
                            }
                        }

                        _packageContainers[i].SetApply(true, _sb.ToString());
                    }
                    else
                    {
                        _packageContainers[i].SetApply(false, string.Empty);
                        // An expired item is hidden on the container and removed from the use-item
                        // manager.
                        UseItemInvenManager.RemoveUseItemInvenBasic(useItemInvenData);
                    }
                }
                else
                {
                    // The container is also cleared when there is no matching use item or a lookup
                    // fails.
                    _packageContainers[i].SetApply(false, string.Empty);
                }
            }
            
            yield return new WaitForSeconds(1f);
        }
    }
}
