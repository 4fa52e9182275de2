/*
 * Renders one shop slot for a goods record and routes its buy and slot-unlock clicks. Awake loads
 * one viewer prefab for each element type that has a name in the table. SetGoodsDataBasic then
 * hides all viewers, sets the purchase-limit labels and the price button, and activates the viewer
 * matching the goods' item type. It finishes with the repeat-bonus and territory-lock state.
 * SetTerritoryLock runs last, so for territory goods its price-button choice replaces the one made
 * by the limit branch. OnClickBuy passes the stored goods to the window set by SetOwnerWindow, or
 * opens a festival window when SetPriceButton recorded a festival index.
 */
using UnityEngine;

public class ShopGridItem : MonoBehaviour {

    public Transform				_transformItemParent;

    public GameObject				_objectEmpty;
    
    public GameObject				_objectPriceIcon;
    public GameObject				_objectPriceButton;
    
    public UILabel					_labelBuyLimitText;
    public GameObject				_objectBuyLimit;
    
    public GameObject				_objectBlack;
    
    public UILabel					_labelLimitText;
    public UILabel					_labelLimitCount;
    public GameObject				_objectGoodsRealCount;
    
    public GameObject				_objectExtendIcon;
    public GameObject				_objectEfficiency;

    public GameObject               _objectRepeatBounsItem;

    public UILabel					_labelPriceValue;

    public GameObject				_objectTerritoryLock;
    public GameObject				_objectTerritoryLockInfo;
    public GameObject				_objectTerritoryLockReleaseButton;

    public GameObject				_objectTerritoryLockReleaseCount;
    public GameObject				_objectTerritoryLockReleaseGoodsIcon;

    /// <summary>
    /// One viewer instance per ElementType value, indexed by the type's integer value; slots with
    /// no prefab name stay null.
    /// </summary>
    GameObject[]					_objectElementItemViewer = new GameObject[(int)ElementType.ET_MAX];

    /// <summary>
    /// Prefab names under Prefabs/ViewerGUI, positioned by ElementType value; an empty entry means
    /// no viewer is loaded for that type.
    /// </summary>
    string[]						_stringItemViewerName =
    {
        string.Empty, "CharacterViewer", "EquipmentViewer", string.Empty, //0~3
        string.Empty, "RandomBoxViewer", "ResourcesViewer", "CurrencyViewer", //4~7
        string.Empty, string.Empty, string.Empty, string.Empty, //8~11
        string.Empty, string.Empty, string.Empty, string.Empty, //12~15
        "CostumeViewer", string.Empty, string.Empty, "SoulItemViewer", //16~19
        string.Empty //20
    };

    GameObject						_ownerWindow;

    GoodsDataBasic					_goodsDataBasic;

    /// <summary>
    /// Festival index chosen by SetPriceButton; -1 means none, and OnClickBuy opens a festival
    /// window only when the index is above zero.
    /// </summary>
    int                             _festivalIndex = -1;

	void Awake()
    {
		LoadInvenItemViewer();
	}

    /// <summary>
    /// Instantiates each named viewer under _transformItemParent, 10 units up. Slots already filled
    /// are skipped, so a repeat call only loads what is missing. If the interface prefabs are not
    /// available, nothing is loaded.
    /// </summary>
    void LoadInvenItemViewer()
    {
        if (null == GameUtil.InterfacePrefabs())
        {
            return;
        }

        for (int i = 0; i < (int)ElementType.ET_MAX; ++i)
        {
            if (null != _objectElementItemViewer[i])
            {
                continue;
            }

            if (_stringItemViewerName[i] == string.Empty)
            {
                continue;
            }

            _objectElementItemViewer[i] = GameUtil.GetPrefabs("Prefabs/ViewerGUI/" + _stringItemViewerName[i], _transformItemParent);
            _objectElementItemViewer[i].transform.localPosition = new Vector3(0, 10, 0);
        }
    }

    /// <summary>
    /// Deactivates every loaded viewer except the one at _itemType and never activates anything.
    /// Passing ET_MAX matches no index, so all viewers are hidden.
    /// </summary>
    void SetElementTypeByActiveViewer(int _itemType)
    {
        for (int i = 0; i < _objectElementItemViewer.Length; ++i)
        {
            if (null == _objectElementItemViewer[i])
            {
                continue;
            }

            if (i == (int)_itemType)
            {
                continue;
            }

            _objectElementItemViewer[i].SetActive(false);
        }
    }

    void SetOwnerWindow(GameObject _object)
    {
        _ownerWindow = _object;
    }

    /// <summary>
    /// Fills the slot from a goods record. A _goodsLimitCount of 0 means no purchase limit. A real
    /// count at or above the limit greys the slot and shows the time until reset; otherwise the
    /// limit text and the (bought/limit) counter are shown.
    /// </summary>
    void SetGoodsDataBasic(GoodsDataBasic _basic)
    {
        _goodsDataBasic = _basic;

        _objectEmpty.SetActive(false);

        _objectExtendIcon.SetActive(false);

        _objectEfficiency.SetActive(false);

        if (_goodsDataBasic._goodsLimitCount == 0)
        {
            _objectBlack.SetActive(false);
            _objectBuyLimit.SetActive(false);
            _objectGoodsRealCount.SetActive(false);
            SetPriceButton(true);
        }
        else if (_goodsDataBasic._goodsRealCount >= _goodsDataBasic._goodsLimitCount)
        {
            SetPriceButton(false);
            _objectBlack.SetActive(true);
            _objectBuyLimit.SetActive(true);
            _objectGoodsRealCount.SetActive(false);

            // Limit fields -1 and -2 use a fixed text instead of a countdown.
            if (_goodsDataBasic._goodsLimitCountField == -1 || _goodsDataBasic._goodsLimitCountField == -2)
            {
                _labelBuyLimitText.text = LocalTextData.GetLocalText(1558);
            }
            else
            {
                // Remaining time is shown in its largest whole unit. Example: 93600 seconds gives
                // 1560 minutes, 26 hours and 1.08 days, so text 428 with 1. By contrast, 5400
                // seconds gives 0 days and 1 hour, so text 429 with 1.
                float fDateSeconds = ShopBuyLimitManager.GetLimitDateRemainSeconds(_goodsDataBasic._goodsLimitCountField);
                float fMin = fDateSeconds / 60.0f;
                float fHour = fMin / 60.0f;
                float fDate = fHour / 24.0f;

                int nDate = (int)fDate;
                int nHour = (int)fHour;
                int nMin = (int)fMin;

                if (nDate > 0)
                {
                    _labelBuyLimitText.text = LocalTextData.GetLocalText(428).Replace("@", nDate.ToString());
                }
                else if (nHour > 0)
                {
                    _labelBuyLimitText.text = LocalTextData.GetLocalText(429).Replace("@", nHour.ToString());
                }
                else
                {
                    _labelBuyLimitText.text = LocalTextData.GetLocalText(431).Replace("@", nMin.ToString());
                }
            }
        }
        else
        {
            _objectBlack.SetActive(false);
            _objectBuyLimit.SetActive(false);
            SetPriceButton(true);

            if (_goodsDataBasic._goodsLimitCountField == -1 || _goodsDataBasic._goodsLimitCountField == -2)
            {
                _objectGoodsRealCount.SetActive(false);
                // Each limit text has its '@' replaced by the limit count.
                _labelLimitText.text = LocalTextData.GetLocalText(1557).Replace("@", _goodsDataBasic._goodsLimitCount.ToString());
            }
            else
            {
                _objectGoodsRealCount.SetActive(true);

                // Four ranges of the limit field each pick their own text; a field outside all of
                // them leaves _labelLimitText unchanged.
                if (_goodsDataBasic._goodsLimitCountField >= 1 && _goodsDataBasic._goodsLimitCountField <= 40)
                {
                    _labelLimitText.text = LocalTextData.GetLocalText(424).Replace("@", _goodsDataBasic._goodsLimitCount.ToString());
                }
                else if (_goodsDataBasic._goodsLimitCountField >= 101 && _goodsDataBasic._goodsLimitCountField <= 140)
                {
                    _labelLimitText.text = LocalTextData.GetLocalText(425).Replace("@", _goodsDataBasic._goodsLimitCount.ToString());
                }
                else if (_goodsDataBasic._goodsLimitCountField >= 1001 && _goodsDataBasic._goodsLimitCountField <= 1040)
                {
                    _labelLimitText.text = LocalTextData.GetLocalText(426).Replace("@", _goodsDataBasic._goodsLimitCount.ToString());
                }
                else if (_goodsDataBasic._goodsLimitCountField >= 10001 && _goodsDataBasic._goodsLimitCountField <= 10040)
                {
                    _labelLimitText.text = LocalTextData.GetLocalText(427).Replace("@", _goodsDataBasic._goodsLimitCount.ToString());
                }
                
                // Example: 2 bought of a limit of 5 gives "(2/5)".
                _labelLimitCount.text = "(" + _goodsDataBasic._goodsRealCount.ToString() + "/" + _goodsDataBasic._goodsLimitCount.ToString() + ")";

                _objectGoodsRealCount.SendMessage("Sort");
            }
        }

        // Hide every viewer before choosing the one for this goods.
        SetElementTypeByActiveViewer((int)ElementType.ET_MAX);

        // The item type is narrowed to a byte before the enum cast, so only its low 8 bits pick
        // the case; types without a case show no viewer.
        switch ((ElementType)(byte)_goodsDataBasic._itemType)
        {
        case ElementType.ET_RESOURCES:
            ResourcesBasic resourcesBasic = ResourcesData.GetResourcesBasicByCode(_goodsDataBasic._itemCode);
            if (null != resourcesBasic)
            {
                _objectElementItemViewer[(int)ElementType.ET_RESOURCES].SetActive(true);
                _objectElementItemViewer[(int)ElementType.ET_RESOURCES].SendMessage("SetResourcesBasic", resourcesBasic);
                _objectElementItemViewer[(int)ElementType.ET_RESOURCES].SendMessage("SetItemCount", _goodsDataBasic._itemCount);
            }
            break;
        case ElementType.ET_RANDOM_BOX:
            RandomBoxBasic randomBoxBasic = RandomBoxData.GetRandomBoxBasic(_goodsDataBasic._itemCode);
            if (null != randomBoxBasic)
            {
                _objectElementItemViewer[(int)ElementType.ET_RANDOM_BOX].SetActive(true);
                _objectElementItemViewer[(int)ElementType.ET_RANDOM_BOX].SendMessage("SetRandomBoxBasic", randomBoxBasic);
                
                // Only boxes whose _useExtendHelp is 1 get the item count for extended help.
                if (randomBoxBasic._useExtendHelp == 1)
                {
                    _objectElementItemViewer[(int)ElementType.ET_RANDOM_BOX].SendMessage("SetExtendRandomBoxHelp", _goodsDataBasic._itemCount);
                }
            }
            break;

        case ElementType.ET_CHAR:
            CharBasic charBasic = CharInfoData.GetCharBasicByCode(_goodsDataBasic._itemCode);
            // This return, and the ones for equipment, costume and soul item, leave the method
            // before the extend icon, efficiency label, repeat bonus and territory lock are set.
            // Those objects keep the state given by the earlier lines or by a previous call.
            if (null == charBasic)
            {
                return;
            }
            _objectElementItemViewer[(int)ElementType.ET_CHAR].SetActive(true);
            _objectElementItemViewer[(int)ElementType.ET_CHAR].SendMessage("SetViewerType", GameUtil.ParseInt(CharViewerSizeType.CHAR_VIEWER_SIZE_SHOP));
            _objectElementItemViewer[(int)ElementType.ET_CHAR].SendMessage("SetOtherCharBasic", charBasic);
            break;
        case ElementType.ET_EQUIP:
            EquipmentBasic equipmentBasic = EquipmentInfoData.GetEquipmentByCode(_goodsDataBasic._itemCode);
            if (null == equipmentBasic)
            {
                return;
            }
            _objectElementItemViewer[(int)ElementType.ET_EQUIP].SetActive(true);
            _objectElementItemViewer[(int)ElementType.ET_EQUIP].SendMessage("SetEquipmentBasic", equipmentBasic);
            break;

        case ElementType.ET_COSTUME:
            CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_goodsDataBasic._itemCode);
            if (null == costumeBasic)
            {
                GameUtil.Log("_costumeBasic null : " + _goodsDataBasic._itemCode);
                return;
            }

            _objectElementItemViewer[(int)ElementType.ET_COSTUME].SetActive(true);
            _objectElementItemViewer[(int)ElementType.ET_COSTUME].SendMessage("SetCharaterImage", costumeBasic);
            break;

        case ElementType.ET_SOUL_ITEM:
            // The soul item key packs code and count together: code 37 with count 5 gives 3705.
            SoulItemExtendsData soulitemBasic = new SoulItemExtendsData(_goodsDataBasic._itemCode * 100 + _goodsDataBasic._itemCount);
            if (null == soulitemBasic.GetBasic())
            {
                GameUtil.Log("_soulItemBasic null : " + _goodsDataBasic._itemCode);
                return;
            }
            _objectElementItemViewer[(int)ElementType.ET_SOUL_ITEM].SetActive(true);
            _objectElementItemViewer[(int)ElementType.ET_SOUL_ITEM].SendMessage("SetSoulItemExtendData", soulitemBasic);
            break;

        // All these currency-like types share the currency viewer, fed with the raw item type and
        // count.
        case ElementType.ET_MONSTER_HORN:
        case ElementType.ET_NEWSTAR_DUELSWORD:
        case ElementType.ET_ARENASWORD:
        case ElementType.ET_HONORPOINT:
        case ElementType.ET_MEDAL:
        case ElementType.ET_MOVEMENT:
        case ElementType.ET_ENERGY:
        case ElementType.ET_ESCORTSTONE:
        case ElementType.ET_GOLD:
        case ElementType.ET_JEWELRY:
        case ElementType.ET_DUELSWORD:
            _objectElementItemViewer[(int)ElementType.ET_CURRENCY].SetActive(true);
            _objectElementItemViewer[(int)ElementType.ET_CURRENCY].SendMessage("SetCurrencyData", new CurrencyIconData(_goodsDataBasic._itemType, _goodsDataBasic._itemCount));
            break;
        }
        
        // The string "none" marks that no extra icon or efficiency text is set.
        if (_goodsDataBasic._extendGoodsIcon != "none")
        {
            _objectExtendIcon.SetActive(true);
            _objectExtendIcon.SendMessage("ChangeSpriteByPath", _goodsDataBasic._extendGoodsIcon);
        }

        if (_goodsDataBasic._efficiencyShow != "none")
        {
            _objectEfficiency.SetActive(true);
            _objectEfficiency.SendMessage("SetText", _goodsDataBasic._efficiencyShow);
        }

        SetRepeatBonusItem();

        SetTerritoryLock();
    }

    /// <summary>
    /// Shows the repeat-purchase bonus only when _repeatBuyCount is non-zero. The bonus combines
    /// the package manager's value for this goods index with the repeat count and the bonus-item
    /// count.
    /// </summary>
    private void SetRepeatBonusItem()
    {
        _objectRepeatBounsItem.SetActive(false);

        if (_goodsDataBasic._repeatBuyCount == 0)
        {
            return;
        }

        _objectRepeatBounsItem.SetActive(true);
        _objectRepeatBounsItem.SendMessage("SetData", new RepeatBonusInfo(PackageManager.GetCurrencyPurchaseBonus(_goodsDataBasic._index), _goodsDataBasic._repeatBuyCount, _goodsDataBasic._repeatBounsItemCount));
    }

    /// <summary>
    /// Applies territory-shop slot locking, where slot 0 means the goods is not a territory slot.
    /// The last open slot is the opened count plus the list's default. Example: ShopOpenSlot 2 and
    /// _defaultOpen 3 give 5. Slot 5 is buyable, slot 6 shows the release button priced from
    /// _slotOpenList[2], and slot 7 and above show the lock.
    /// </summary>
    private void SetTerritoryLock()
    {
        int goodsSlotNumber = _goodsDataBasic._goodsSlotNumber;
        if (goodsSlotNumber == 0)
        {
            _objectTerritoryLock.SetActive(false);
            _objectTerritoryLockInfo.SetActive(false);
            _objectTerritoryLockReleaseButton.SetActive(false);
            return;
        }

        GoodsDataBasicList territoryTradeList = ShopGoodsData.GetTerritoryTradeGoodsBasicList();
        int openSlot = TerritorialManager.ShopOpenSlot;
        int openMaxSlot = openSlot + territoryTradeList._defaultOpen;

        if (goodsSlotNumber <= openMaxSlot)
        {
            _objectTerritoryLock.SetActive(false);
            _objectTerritoryLockInfo.SetActive(false);
            _objectTerritoryLockReleaseButton.SetActive(false);

            // Limit field -2 asks TerritorialManager whether this index was already bought; any
            // other field compares the manager's bought count with the limit.
            bool canBuy = _goodsDataBasic._goodsLimitCountField == -2
                ? !TerritorialManager.IsBuyShopItem(_goodsDataBasic._index)
                : (ShopBuyLimitManager.GetLimitCount(_goodsDataBasic._goodsLimitCountField) < _goodsDataBasic._goodsLimitCount);

            SetPriceButton(canBuy);
        }
        else if (goodsSlotNumber > openMaxSlot)
        {
            _objectGoodsRealCount.SetActive(false);
            _objectTerritoryLockInfo.SetActive(true);
            _objectTerritoryLockInfo.SendMessage("SetText", LocalTextData.GetLocalText(2654));

            // Only the first locked slot can be released. Its cost comes from the _slotOpenList
            // entry at the current open count, if the list reaches that far.
            if (goodsSlotNumber == openMaxSlot + 1)
            {
                _objectTerritoryLock.SetActive(false);
                _objectTerritoryLockReleaseButton.SetActive(true);

                if (territoryTradeList._slotOpenList.Count > openSlot)
                {
                    int type = territoryTradeList._slotOpenList[openSlot]._type;
                    int code = territoryTradeList._slotOpenList[openSlot]._code;
                    int count = territoryTradeList._slotOpenList[openSlot]._count;

                    _objectTerritoryLockReleaseGoodsIcon.SendMessage("ChangeSpriteByPath", ElementResourceData.GetElementResourceIconPath(type, code));
                    _objectTerritoryLockReleaseCount.SendMessage("SetText", count.ToString());

                    _objectTerritoryLockReleaseButton.SendMessage("Sort");
                }
            }
            else
            {
                _objectTerritoryLock.SetActive(true);
                _objectTerritoryLockReleaseButton.SetActive(false);
            }
            // Locked slots never allow buying.
            SetPriceButton(false);
        }
    }

    /// <summary>
    /// Shows or hides the price button and fills its label. It resets _festivalIndex first, so a
    /// hidden button or non-festival goods always leaves it at -1. Display types 0 to 999 link the
    /// goods to a festival: the price icon is hidden and text 2418 is shown instead of a price.
    /// </summary>
    void SetPriceButton(bool _enable)
    {
        _festivalIndex = -1;
        _objectPriceButton.SetActive(_enable);

        if (!_objectPriceButton.activeSelf)
        {
            return;
        }

        FestivalDataBasic festivalDataBasic;

        if (_goodsDataBasic._displayType > -1 && _goodsDataBasic._displayType < 1000)
        {
            festivalDataBasic = FestivalData.GetFestivalDataBasicByPackageType(_goodsDataBasic._displayType);

            if (festivalDataBasic != null)
            {
                _festivalIndex = festivalDataBasic._index;
            }

            _objectPriceIcon.SetActive(false);

            _labelPriceValue.text = LocalTextData.GetLocalText(2418);

            gameObject.SendMessage("Sort");
            return;
        }

        // Uses the same byte narrowing as the item type switch. Listed currencies show their icon
        // and then fall through to the formatted count below. Cash prices show billing text and
        // return early. Other types show the count without changing the icon.
        switch ((ElementType)(byte)_goodsDataBasic._buyType)
        {
            case ElementType.ET_MONSTER_HORN:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_GOLD:
            case ElementType.ET_RESOURCES:
                string iconPath = ElementResourceData.GetElementResourceIconPath(_goodsDataBasic._buyType, _goodsDataBasic._buyCode);
                _objectPriceIcon.SetActive(true);
                _objectPriceIcon.SendMessage("ChangeSpriteByPath", iconPath);
                break;

            case ElementType.ET_CASH:
                {
                    _objectPriceIcon.SetActive(false);

                    BillingDataBasic billingDataBasic = BillingManager.Instance.GetBillingDataBasic(_goodsDataBasic._buyCode);

                    if (null == billingDataBasic)
                    {
                        // An unknown billing code is shown in the label rather than hidden.
                        _labelPriceValue.text = "Error : " + _goodsDataBasic._buyCode.ToString();
                    }
                    else
                    {
                        _labelPriceValue.text = billingDataBasic.GetText();
                    }

                    gameObject.SendMessage("Sort");
                }
                return;

        }

        // "{0:n0}" adds group separators and no decimals, so 12500 becomes 12,500 under an English
        // culture.
        _labelPriceValue.text = string.Format("{0:n0}", _goodsDataBasic._buyCount);

        gameObject.SendMessage("Sort");
    }

    /// <summary>
    /// Shows the slot as empty: all overlays and viewers are hidden, and the price button is turned
    /// off, which also clears _festivalIndex.
    /// </summary>
    void SetGoodsNull()
    {
        _objectBlack.SetActive(false);
        _objectBuyLimit.SetActive(false);
        _objectEmpty.SetActive(true);
        _objectGoodsRealCount.SetActive(false);

        _objectExtendIcon.SetActive(false);
        _objectEfficiency.SetActive(false);

        _objectTerritoryLock.SetActive(false);
        _objectTerritoryLockInfo.SetActive(false);
        _objectTerritoryLockReleaseButton.SetActive(false);

        SetElementTypeByActiveViewer((int)ElementType.ET_MAX);
        SetPriceButton(false);
    }

    /// <summary>
    /// Does nothing until a goods record has been set.
    /// </summary>
    public void OnClickBuy()
    {
        if (null == _goodsDataBasic)
        {
            return;
        }

        if (_festivalIndex > 0)
        {
            FestivalManager.Instance.OpenWindowModal(_festivalIndex, false);
        }
        else
        {
            _ownerWindow.SendMessage("OnGoodsBuy", _goodsDataBasic);
        }
    }

    /// <summary>
    /// Unlocks the next territory slot. The cost is read for the current ShopOpenSlot and compared
    /// with the player's currency of that type. Too little shows a shortage box. Enough opens a
    /// yes/no box showing the cost in text 2669, with this gameObject passed to the box.
    /// </summary>
    public void OnClickSlotOpen()
    {
        if (false == FindObjectManager.instance)
        {
            return;
        }

        SlotOpenGoods slotOpenGoods = ShopGoodsData.GetTerritoryTradeGoodsBasicList().GetSlotOpenGoods(TerritorialManager.ShopOpenSlot);
        if (slotOpenGoods == null)
        {
            return;
        }
        
        int myCount = UserDataManager.UserData.GetCurrencyCountByElementType( slotOpenGoods._type );
        int needCount = slotOpenGoods._count;

        if (needCount > myCount)
        {
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(
                LocalTextData.GetCurrencyMentLack( slotOpenGoods._type ),
                null,
                MsgBoxType.MSG_SHADOW_OK,
                0.0f,
                MsgCommandType.MCT_NONE,
                string.Empty,
                string.Empty,
                "GUI1*textbar_char1"));
            return;
        }

        FindObjectManager.instance.SetMessageBox(new MessageBoxData(
                LocalTextData.GetLocalText(2669).Replace("@", needCount.ToString()),
                gameObject,
                MsgBoxType.MSG_YESNO));
    }

    /// <summary>
    /// Sends the slot-open request; its completion callback makes the owner window reload the shop.
    /// </summary>
    void OnMsgOk()
    {
        WebServerModule.instance.Request(new TerritoryShopSlotOpenRequest(OnCompleteSlotOpen));
    }

    void OnMsgX()
    {
    }

    void OnCompleteSlotOpen()
    {
        _ownerWindow.SendMessage("ReLoadShop");
    }
}
