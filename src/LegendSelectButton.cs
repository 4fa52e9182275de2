/*
 * Manages one scout-shop entry: a name, an info line, a buy button with price and currency icon, a
 * disabled overlay and a character info button. Its setters are private, so callers outside this
 * class reach them through Unity's SendMessage by name. Clicks are forwarded by message to an
 * event-trigger object that SetEventTrigger registers.
 */
using UnityEngine;

public class LegendSelectButton : MonoBehaviour
{
    public GameObject _objectName;
    public GameObject _objectInfo;
    public GameObject _objectCurrenyIcon;
    public GameObject _objectBuyCount;
    public GameObject _objectDisable;
    public GameObject _objectBuyButton;
    public GameObject _objectInfoButton;

    /// <summary>
    /// Receives OnBuyItem and ShowCharInfo messages; clicks do nothing while it is unset or
    /// inactive in the hierarchy.
    /// </summary>
    private GameObject _objectEventTrigger;

    private GoodsDataBasic _goodsDataBasic;
    /// <summary>
    /// Zero means no character, which hides the info button.
    /// </summary>
    private int _charBasicCode;

    private void Awake()
    {
        // Everything starts hidden, and the setters then turn on only the parts that receive data.
        _objectDisable.SetActive(false);
        _objectBuyButton.SetActive(false);
        _objectInfoButton.SetActive(false);
        _objectName.SetActive(false);
        _objectInfo.SetActive(false);
    }

    public void OnClickBuy()
    {
        if (_goodsDataBasic == null)
        {
            return;
        }

        // The message is sent only when the trigger is active in the hierarchy, so a hidden parent
        // window does not receive buy requests.
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnBuyItem", _goodsDataBasic);
        }
    }

    public void OnClickCharInfo()
    {
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            // The character is looked up at click time from the stored code, and nothing is sent
            // if the lookup finds none.
            CharBasic _charBasic = CharInfoData.GetCharBasicByCode(_charBasicCode);

            if (_charBasic == null)
            {
                return;
            }

            _objectEventTrigger.SendMessage("ShowCharInfo", _charBasic);
        }
    }

    private void SetEventTrigger(GameObject _objectTrigger)
    {
        _objectEventTrigger = _objectTrigger;
    }

    private void SetName(int _localTextCode)
    {
        // A code of 0 leaves the name hidden; SetInfo has no such check and always shows its text.
        if (_localTextCode == 0)
        {
            return;
        }

        _objectName.SetActive(true);
        _objectName.SendMessage("SetText", LocalTextData.GetLocalText(_localTextCode));
    }

    private void SetInfo(int _localTextCode)
    {
        _objectInfo.SetActive(true);
        _objectInfo.SendMessage("SetText", LocalTextData.GetLocalText(_localTextCode));
    }

    private void SetInfoButton(int _infoButtonCharCode)
    {
        _charBasicCode = _infoButtonCharCode;
    }

    private void SetButton(int _goodsIndex)
    {
        // When the goods are missing, the disabled overlay is shown with local text 2662 and the
        // buy button stays hidden.
        _goodsDataBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_goodsIndex);

        if (_goodsDataBasic == null)
        {
            _objectDisable.SetActive(true);
            _objectDisable.SendMessage("SetText", LocalTextData.GetLocalText(2662));
        }

        SetBuyButtonActive();
    }

    private void SetDominusOctoButton(int _goodsIndex)
    {
        // Same as SetButton, but the disabled overlay uses local text 6716.
        _goodsDataBasic = ShopGoodsData.GetScoutShopGoodsByIndex(_goodsIndex);

        if (_goodsDataBasic == null)
        {
            _objectDisable.SetActive(true);
            _objectDisable.SendMessage("SetText", LocalTextData.GetLocalText(6716));
        }

        SetBuyButtonActive();
    }

    private void SetBuyButtonActive()
    {
        // The info button is based on _charBasicCode at this moment, so SetInfoButton must run
        // before SetButton or SetDominusOctoButton for it to show.
        if (_charBasicCode == 0)
        {
            _objectInfoButton.SetActive(false);
        }
        else
        {
            _objectInfoButton.SetActive(true);
        }

        if (_goodsDataBasic == null)
        {
            return;
        }

        _objectBuyButton.SetActive(true);
        _objectBuyCount.SendMessage("SetText", _goodsDataBasic._buyCount.ToString());
        // The currency icon path is built from the goods' buy type and buy code.
        _objectCurrenyIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(_goodsDataBasic._buyType, _goodsDataBasic._buyCode));

        // Sent last, after the count and icon have been updated.
        _objectBuyButton.SendMessage("Sort");
    }
}
