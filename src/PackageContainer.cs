/*
 * Inspector-set groups of UI objects. PackageTimeContainer pairs an animation clip name with a
 * time text. PackageContainer holds one purchasable package row. SetButton and SetLimitText are
 * called together with the same goods: the first decides from the purchase cap and
 * ShopBuyLimitManager's count whether the row can be bought, and shows either the price or a
 * completed state. The second writes either the remaining-purchases line or the wait until the
 * next purchase. Text and sprite changes are sent by name through SendMessage to components on the
 * referenced objects.
 */
using UnityEngine;

[System.Serializable]
public class PackageTimeContainer
{
    public string _animationClipName;
    public GameObject _objectTimeText;    
}

[System.Serializable]
public class PackageContainer
{
    public GameObject _objectButton;
    public string _enableButtonImagePath = string.Empty;
    public string _disableButtonImagePath = string.Empty;
    public Color _enableButtonColor = Color.white;
    public Color _disableButtonColor = Color.white;
    public GameObject _objectBuyButtonImage;
    public GameObject _objectCompleteText;
    public GameObject _objectNextBuyTimeText;
    public Vector3 _completeTextPos = Vector3.zero;
    public GameObject _objectPriceIcon;
    public GameObject _objectPriceText;
    public GameObject _objectLimitCountText;
    public GameObject _objectApply;
    public GameObject _objectApplyText;
    public GameObject _objectButtonSort;

    /// <summary>
    /// The text is only sent when the marker is shown and the text is non-empty, so hiding the
    /// marker leaves the old text in place.
    /// </summary>
    public void SetApply(bool _isApply, string _applyText)
    {
        if (_objectApply != null)
        {
            _objectApply.SetActive(_isApply);
        }

        if (_isApply && 
            !string.IsNullOrEmpty(_applyText) && 
            _objectApplyText != null)
        {
            _objectApplyText.SendMessage("SetText", _applyText);
        }
    }

    public void SetButton(GoodsDataBasic _goodsDataBasic)
    {
        if (_goodsDataBasic == null)
        {
            GameUtil.Log("_goodsDataBasic is null");
            return;
        }

        int goodsLimitCount = _goodsDataBasic._goodsLimitCount;
        int limitCount = ShopBuyLimitManager.GetLimitCount(_goodsDataBasic._goodsLimitCountField);
        // A cap of 0 keeps the button active. Any other cap keeps it active only while fewer have
        // been bought: with cap 3, 2 bought stays active and 3 bought turns it off.
        bool isActiveButton = goodsLimitCount != 0 ? goodsLimitCount > limitCount : true;
        _objectButton.SendMessage("SetButtonEnable", isActiveButton);
        if (isActiveButton)
        {
            // For BUY_TYPE_EN goods the price text comes from billing data looked up by _buyCode,
            // and the currency icon is hidden. If no billing data is found, the price text keeps
            // its old value.
            if (_goodsDataBasic._buyType == BuyType.BUY_TYPE_EN)
            {
                if (_objectPriceIcon != null)
                {
                    _objectPriceIcon.SetActive(false);
                }

                BillingDataBasic billingDataBasic = BillingManager.Instance.GetBillingDataBasic(_goodsDataBasic._buyCode);
                if (billingDataBasic != null)
                {
                    _objectPriceText.SendMessage("SetText", billingDataBasic.GetText());
                }
            }
            else
            {
                _objectPriceText.SetActive(true);

                // A positive _buyCount is shown with the icon for _buyType and _buyCode. Zero or
                // less shows local text 2725 and leaves the icon untouched.
                if (_goodsDataBasic._buyCount > 0)
                {
                    if (_objectPriceIcon != null)
                    {
                        _objectPriceIcon.SetActive(true);
                        _objectPriceIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_goodsDataBasic._buyType, _goodsDataBasic._buyCode));
                    }

                    _objectPriceText.SendMessage("SetText", _goodsDataBasic._buyCount.ToString());
                }
                else
                {
                    _objectPriceText.SendMessage("SetText", LocalTextData.GetLocalText(2725));
                }
            }

            if (_objectButtonSort != null)
            {
                _objectButtonSort.SendMessage("Sort");
            }

            _objectCompleteText.SetActive(false);

            _objectBuyButtonImage.SendMessage("ChangeSpriteByPath", _enableButtonImagePath);
            _objectBuyButtonImage.SendMessage("SetSpriteColor", _enableButtonColor);
        }
        else
        {
            if (_objectPriceIcon != null)
            {
                _objectPriceIcon.SetActive(false);
            }
            _objectPriceText.SetActive(false);

            _objectCompleteText.SetActive(true);

            _objectBuyButtonImage.SendMessage("ChangeSpriteByPath", _disableButtonImagePath);
            _objectBuyButtonImage.SendMessage("SetSpriteColor", _disableButtonColor);
        }
    }

    public void SetLimitText(GoodsDataBasic _goodsDataBasic)
    {
        if (_goodsDataBasic == null)
        {
            GameUtil.Log("_goodsDataBasic is null");
            return;
        }

        // A row lacking either the completed text or the limit count text gets no limit text at
        // all.
        if (_objectCompleteText == null 
            || _objectLimitCountText == null)
        {
            return;
        }
        
        int goodsLimitCount = _goodsDataBasic._goodsLimitCount;
        int limitCount = ShopBuyLimitManager.GetLimitCount( _goodsDataBasic._goodsLimitCountField );
        int remainCount = goodsLimitCount - limitCount;

        // A cap of 0 is not special-cased here as it is in SetButton. With cap 0 and nothing
        // bought, isLimitGoods is false and the completed branch runs.
        bool isLimitGoods = goodsLimitCount > limitCount;

        System.Text.StringBuilder sb = new System.Text.StringBuilder();

        if (isLimitGoods)
        {
            _objectCompleteText.SetActive(false);

            if (_objectNextBuyTimeText != null)
            {
                _objectNextBuyTimeText.SetActive(false);
            }     	    

            // In local text 5035, @ becomes the limit terms string, # the cap and $ the remaining
            // count. For example, cap 5 with 2 bought gives # = 5 and $ = 3.
            sb.Append(LocalTextData.GetLocalText(5035));
            sb = sb.Replace("@", ShopBuyLimitManager.GetLimitTermsString(_goodsDataBasic._goodsLimitCountField));
            sb = sb.Replace("#", goodsLimitCount.ToString());
            sb = sb.Replace("$", remainCount.ToString());

            _objectLimitCountText.SetActive(true);
            _objectLimitCountText.SendMessage("SetText", sb.ToString());
        }
        else
        {
            _objectLimitCountText.SetActive(false);
            _objectCompleteText.SetActive(true);

            // When CheckTermsOnce holds, only the completed text is shown, moved to
            // _completeTextPos. Otherwise the time from GetLimitDateRemainSeconds is shown.
            if (ShopBuyLimitManager.CheckTermsOnce(_goodsDataBasic._goodsLimitCountField))
            {
                _objectCompleteText.transform.localPosition = _completeTextPos;

                if (_objectNextBuyTimeText != null)
                {
                    _objectNextBuyTimeText.SetActive(false);
                }
            }
            else
            {
                float remainSecond = ShopBuyLimitManager.GetLimitDateRemainSeconds(_goodsDataBasic._goodsLimitCountField);

                // Only the largest non-zero unit is shown: days, else hours, else minutes. The
                // number goes into the @ of local text 5036, followed by unit text 11, 10 or 9.
                // Below that, local text 1418 takes the number's place and no unit is added.
                int remainDay = GameUtil.GetRemainDay((int)remainSecond);
                if (remainDay <= 0)
                {
                    int remainHour = GameUtil.GetRemainHour((int)remainSecond);
                    if (remainHour <= 0)
                    {
                        int remainMin = GameUtil.GetRemainMin((int)remainSecond);
                        if (remainMin <= 0)
                        {
                            sb = sb.Append(LocalTextData.GetLocalText(5036).Replace("@", LocalTextData.GetLocalText(1418)));
                        }
                        else
                        {
                            sb = sb.Append(LocalTextData.GetLocalText(5036).Replace("@", remainMin.ToString()));
                            sb = sb.Append(LocalTextData.GetLocalText(9));
                        }
                    }
                    else
                    {
                        sb = sb.Append(LocalTextData.GetLocalText(5036).Replace("@", remainHour.ToString()));
                        sb = sb.Append(LocalTextData.GetLocalText(10));
                    }
                }
                else
                {
                    sb = sb.Append(LocalTextData.GetLocalText(5036).Replace("@", remainDay.ToString()));
                    sb = sb.Append(LocalTextData.GetLocalText(11));
                }

                if (_objectNextBuyTimeText != null)
                {
                    _objectNextBuyTimeText.SetActive(true);
                    _objectNextBuyTimeText.SendMessage("SetText", sb.ToString());
                }
            }
        }

    }
}
