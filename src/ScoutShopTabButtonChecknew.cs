/*
 * Drives a scout tab button's two badges. SetGoodsTabIndex collects the tab's purchasable scout
 * goods, skipping some display types, exception errors and sold-out limits; tab 0 stands for every
 * tab that has a banner. A coroutine then polls each second and shows "new" while any resource
 * goods has a new, rolling-type inventory item. It shows "issue" while the user holds enough of
 * the price element for at least one goods. OnClearNew resets those inventory states, and the
 * polling stops on disable or destroy.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ScoutShopTabButtonChecknew : MonoBehaviour
{
    public GameObject _objectIssue;
    public GameObject _objectNew;

    /// <summary>
    /// Loaded once on first use and used only for the tab-0 check.
    /// </summary>
    private List<ScoutGoodsBannerBasic> _scoutGoodsBannerBasicList;
    /// <summary>
    /// Filled by SetGoodsTabIndex and read by the once-per-second badge checks.
    /// </summary>
    private List<GoodsDataBasic> _goodsList = new List<GoodsDataBasic>();

    void OnDestroy()
    {
        StopAllCoroutines();
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    void SetGoodsTabIndex(int _tab)
    {
        if (_scoutGoodsBannerBasicList == null)
        {
            _scoutGoodsBannerBasicList = ShopGoodsData.GetScoutGoodsBannerBasicList();
        }

        List<GoodsDataBasic> list = ShopGoodsData.GetScoutShopGoodsList();

        if (list == null)
            return;

        for (int i = 0; i < list.Count; ++i)
        {
            if (!CheckGoodsTab(list[i]._goodsTab, _tab))
                continue;

            if (list[i]._displayType == (int)ShopDisplay.DisplayState.ST_COOKIE ||
               list[i]._displayType == (int)ShopDisplay.DisplayState.ST_MILEAGE ||
               list[i]._displayType == (int)ShopDisplay.DisplayState.ST_PETITION)
            {
                continue;
            }

            // Goods flagged by IsExceptionError are left out of both badges.
            if(ShopBuyLimitManager.IsExceptionError(list[i]))
            {
                continue;
            }

            // The real count is refreshed before the sold-out test, so a goods counts as sold out
            // once its limit manager count reaches _goodsLimitCount within the ST_CARD_BUY to
            // ET_DIA_BUY range.
            list[i]._goodsRealCount = ShopBuyLimitManager.GetLimitCount(list[i]._goodsLimitCountField);
            if (list[i]._goodsLimitCountField >= (int)ShopLimitType.ST_CARD_BUY && list[i]._goodsLimitCountField <= (int)ShopLimitType.ET_DIA_BUY &&
                list[i]._goodsRealCount >= list[i]._goodsLimitCount)
            {
                continue;
            }

            _goodsList.Add(list[i]);
        }


        StopCoroutine("StartCheckAbleBuyItem");
        StartCoroutine("StartCheckAbleBuyItem");
    }

    /// <summary>
    /// Tab 0 accepts any goods tab that appears in the banner list (banner tabs 6 and 7 accept
    /// goods tab 7, reject 3), and a missing banner list rejects everything; any other tab needs an
    /// exact match.
    /// </summary>
    bool CheckGoodsTab(int _goodsTab, int _tab)
    {
        if(_tab == 0)
        {
            if(_scoutGoodsBannerBasicList != null)
            {
                for (int i = 0, max = _scoutGoodsBannerBasicList.Count; i < max; ++i)
                {
                    if (_scoutGoodsBannerBasicList[i]._goodsTab == _goodsTab)
                    {
                        return true;
                    }
                }
            }
            return false;            
        }
        else
        {
            return (_goodsTab == _tab);
        }
    }

    /// <summary>
    /// Evaluates each badge once per second and toggles it only when its state differs from the
    /// check.
    /// </summary>
    IEnumerator StartCheckAbleBuyItem()
    {
        while (true)
        {
            if(_objectNew.activeSelf)
            {
                if(!IsAbleNew())
                {
                    _objectNew.SetActive(false);
                }
            }
            else
            {
                if (IsAbleNew())
                {
                    _objectNew.SetActive(true);
                }
            }

            if (_objectIssue.activeSelf)
            {
                if (!IsAbleBuy())
                {
                    _objectIssue.SetActive(false);
                }
            }
            else
            {
                if(IsAbleBuy())
                {
                    _objectIssue.SetActive(true);
                }
            }
            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Uses the same conditions as IsAbleNew and sets matching items to ST_NONE, so the next poll
    /// hides the new badge.
    /// </summary>
    void OnClearNew()
    {
        for (int i = 0; i < _goodsList.Count; ++i)
        {
            switch((ElementType)_goodsList[i]._buyType)
            {
                case ElementType.ET_RESOURCES:
                    {
                        ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode(_goodsList[i]._buyCode, (int)ItemInvenBasic.InvenBasicType.ST_RESOURCES);
                        if (_itemInvenBasic == null)
                            continue;

                        if (_itemInvenBasic.GetState() != (int)ItemInvenBasic.ItemInvenState.ST_NEW)
                            continue;

                        ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_goodsList[i]._buyCode);

                        if (_resourceBasic == null)
                            continue;

                        if (_resourceBasic._resourceType == (int)ResourcesBasic.ResourceType.ST_ROLLING)
                        {
                            ItemInvenManager.SetInvenState(_itemInvenBasic.GetIndex(), (int)ItemInvenBasic.ItemInvenState.ST_NONE);
                        }
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// True when any resource-priced goods has an inventory entry in the new state whose resource
    /// type is rolling; other price types are ignored.
    /// </summary>
    bool IsAbleNew()
    {
        bool result = false;
        for (int i = 0; i < _goodsList.Count; ++i)
        {
            switch ((ElementType)_goodsList[i]._buyType)
            {
                case ElementType.ET_RESOURCES:
                    {
                        ItemInvenBasic _itemInvenBasic = ItemInvenManager.GetItemInvenByCode(_goodsList[i]._buyCode, (int)ItemInvenBasic.InvenBasicType.ST_RESOURCES);
                        if (_itemInvenBasic == null)
                            continue;

                        if (_itemInvenBasic.GetState() != (int)ItemInvenBasic.ItemInvenState.ST_NEW)
                            continue;

                        ResourcesBasic _resourceBasic = ResourcesData.GetResourcesBasicByCode(_goodsList[i]._buyCode);

                        if (_resourceBasic == null)
                            continue;

                        if (_resourceBasic._resourceType == (int)ResourcesBasic.ResourceType.ST_ROLLING)
                        {
                            result = true;
                        }
                    }
                    break;
            }
        }

        return result;
    }

    /// <summary>
    /// Stops at the first affordable goods: a cost of 100 with 100 held counts. Cash-priced goods
    /// never count.
    /// </summary>
    bool IsAbleBuy()
    {
        bool result = false;

        for (int i = 0, max = _goodsList.Count; i < max; ++i)
        {
            switch ((ElementType)_goodsList[i]._buyType)
            {
                case ElementType.ET_RESOURCES:
                    {
                        if (_goodsList[i]._buyCount <= ItemInvenManager.GetItemInvenCountByCode((int)ItemInvenBasic.InvenBasicType.ST_RESOURCES, _goodsList[i]._buyCode))
                        {
                            result = true;
                        }
                    }
                    break;
                case ElementType.ET_GOLD:
                case ElementType.ET_JEWELRY:
                case ElementType.ET_ESCORTSTONE:
                case ElementType.ET_MEDAL:
                case ElementType.ET_HONORPOINT:
                    {
                        if (_goodsList[i]._buyCount <= UserDataManager.UserData.GetCurrencyCountByElementType(_goodsList[i]._buyType))
                        {
                            result = true;
                        }
                    }
                    break;
                case ElementType.ET_CASH:
                    {
                    }
                    break;
            }

            if (result)
                break;
        }

        return result;
    }
}
