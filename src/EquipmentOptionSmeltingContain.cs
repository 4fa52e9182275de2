/*
 * Drives the equipment option smelting panel. It resolves the shown equipment from either an
 * equipment inventory entry or a character inventory slot, looks up its smelting cost group, and
 * shows the required resource, the held count and the gold cost. A smelting click checks resource
 * and gold, then sends a web request. On completion it compares main option rates to judge
 * success, moves the panel off screen and hands an EquipSmeltingResultData to the result effect
 * object. The effect chain later messages back CheckOnCompleteEffect, which shows the new
 * equipment and offers a retry, and OnCloseSmeltingResultEffect, which restores the panel and
 * refreshes the character inventory.
 */
using UnityEngine;
using System;

public class EquipmentOptionSmeltingContain : MonoBehaviour 
{
	public GameObject _objectParent;
    public Transform _transEquipSmelting;
    public GameObject _objectResultEff;
    public GameObject _objectEquipmentOptionSmeltingPreviewWindow;
    public GameObject _objectSortActionButton;
    public GameObject _objectSub;

    public GameObject _objectResourceIcon;
    public UILabel _labelResourceName;
    public UILabel _labelResourceInvenCountLabel;
    public Color _enoughColorTop;
    public Color _enoughColorBot;
    public Color _notEnoughColorTop;
    public Color _notEnoughColorBot;

    /// <summary>
    /// Selects the source inventory. A nonzero other-inventory index wins; otherwise the character
    /// inventory index is used, and its count of 1 or 2 picks the slot.
    /// </summary>
    ViewerCardInfo _viewerCardInfo;

    /// <summary>
    /// Cost group for the current equipment. While it is null, no gold cost is shown and
    /// IsAbleSmelting returns false.
    /// </summary>
    RuneParsingCodeGroupBasic _parsingBasic;

    ResourcesBasic _stuffResourceBasic;

    /// <summary>
    /// _startBasic is the equipment at the smelting click, _equipmentBasic is the one currently
    /// shown and smelted, and _resultBasic is the one read back after the request. They go into the
    /// result data in that order.
    /// </summary>
    EquipmentBasic _startBasic;
    EquipmentBasic _equipmentBasic;
    EquipmentBasic _resultBasic;
    EquipmentBasic _beforeResultBasic;

    GameObject _objectCharInventoryWindow;

    void OnMoveScreenIn()
    {
        UpdateGoldState();
    }

    void OnMoveScreenOut()
    {

    }

    void SetEquipmentSmeltingWindow(ViewerCardInfo _viewerInfoData)
    {
        _transEquipSmelting.localPosition = Vector3.zero;

        _viewerCardInfo                 = _viewerInfoData;

        _startBasic                     = null;
        _resultBasic                    = null;

        // Example: other index 0, char index 5 and count 2 read slot 2 of character inventory 5;
        // any count other than 1 picks slot 2.
        if(_viewerCardInfo.GetOtherInvenIndex() != 0)
        {
            EquipInvenBasic otherOne    = EquipInvenManager.GetEquipInvenByIndex(_viewerCardInfo.GetOtherInvenIndex());
            SetSmeltingInfoByEquipmentBasic(otherOne.GetBasic());
        }
        else if(_viewerCardInfo.GetCharInvenIndex() != 0)
        {
            int equipSlotCode           = 0;
            CharInvenBasic charInven    = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());
            if(_viewerCardInfo.GetCount() == 1)
            {
                equipSlotCode           = charInven.GetSlot1();
            }
            else
            {
                equipSlotCode           = charInven.GetSlot2();
            }

            EquipmentBasic equipBasic   = EquipmentInfoData.GetEquipmentByCode(equipSlotCode);
            if(equipBasic != null)
            {
                SetSmeltingInfoByEquipmentBasic(equipBasic);
            }
            else
            {
                GameUtil.Log("SetEquipmentSmeltingWindow Error _charInvenBasic Slot : " + _viewerCardInfo.GetCount() + " GetSlotCode : " + equipSlotCode);
            }
        }
    }

    void SetSmeltingInfoByEquipmentBasic(EquipmentBasic _basic)
    {
        // Hidden first so that equipment without a cost group leaves the action button off;
        // UpdateGoldState turns it back on.
        _objectSortActionButton.SetActive(false);
        if(_basic == null)
        {
            return;
        }

        _equipmentBasic                 = _basic;

        _objectParent.SendMessage("SetEquipmentIconInfo");

        // Only one sub option line is shown, from the highest-numbered nonzero type, so sub3 takes
        // precedence over sub2 and sub1. A type of 0 means the slot is empty.
        if(_equipmentBasic._sub3Type != 0)
        {
            SetSubOption(_equipmentBasic._sub3Type, _equipmentBasic._sub3Value);
        }
        else if(_equipmentBasic._sub2Type != 0)
        {
            SetSubOption(_equipmentBasic._sub2Type, _equipmentBasic._sub2Value);
        }
        else if(_equipmentBasic._sub1Type != 0)
        {
            SetSubOption(_equipmentBasic._sub1Type, _equipmentBasic._sub1Value);
        }
        else
        {
            _objectSub.SetActive(false);
        }

        // When the code has no group, this returns before the resource and gold are updated and
        // leaves _parsingBasic null, so IsAbleSmelting returns false.
        _parsingBasic                   = EquipmentInfoData.GetRuneParsingBasic(_equipmentBasic._mainBasic._optionSmeltingCode);

        if(_parsingBasic == null)
        {
            return;
        }

        UpdateResource();
        UpdateGoldState();
        ResourceInvenCountCheck();
    }

    void SetSubOption(int _type, float _value)
    {
        _objectSub.SetActive(true);
        // The text joins local text 2372, the option's local name and its value text, separated by
        // spaces.
        _objectSub.SendMessage("SetText", string.Format("{0} {1} {2}", LocalTextData.GetLocalText(2372), EquipmentInfoData.GetEquipOptinLocalText(_type), 
                                                                        EquipmentInfoData.GetEquipOptinValueText(_type, _value, true)));
    }

    void UpdateResource()
    {
        if(_parsingBasic == null)
        {
            GameUtil.Log("UpdateRuneDust SmeltingBasic null");
            return;
        }
        // Only type 6 is resolved as a resource; any other type is logged and no icon is set.
        if(_parsingBasic._type == 6)
        {
            _stuffResourceBasic = ResourcesData.GetResourcesBasicByCode(_parsingBasic._code);
            if(_stuffResourceBasic != null)
            {
                _objectResourceIcon.SetActive(true);
                _objectResourceIcon.SendMessage("ChangeSpriteByPath", _stuffResourceBasic._imageBigIcon);
                _objectResourceIcon.SendMessage("SetText", _parsingBasic._count.ToString());
                _labelResourceName.text = _stuffResourceBasic._nameNoneBB;
            }
            else
            {
                GameUtil.Log("UpdateRuneDust NotFound ResourceBasic " + _parsingBasic._code);
                _objectResourceIcon.SetActive(false);
            }
        }
        else
        {
            GameUtil.Log("UnNkown Type : " + _parsingBasic._type.ToString());
        }
    }

    void ResourceInvenCountCheck()
    {
        if(_parsingBasic == null)
        {
            return;
        }
        Color topColor                  = _notEnoughColorTop;
        Color botColor                  = _notEnoughColorBot;
        if(_stuffResourceBasic != null)
        {
            int invenCount              = ItemInvenManager.GetItemInvenCountByCode(1, _stuffResourceBasic._code);
            // Example: a cost of 5 with 5 held uses the enough colours; with 4 held it keeps the
            // not-enough colours.
            if(_parsingBasic._count <= invenCount)
            {
                topColor                = _enoughColorTop;
                botColor                = _enoughColorBot;
            }
            _labelResourceInvenCountLabel.gradientTop       = topColor;
            _labelResourceInvenCountLabel.gradientBottom    = botColor;
            _labelResourceInvenCountLabel.text              = LocalTextData.GetLocalText(222) + invenCount.ToString();
        }
    }

    void UpdateGoldState()
    {
        if(_parsingBasic == null)
        {
            GameUtil.Log("UpdateGoldState RuneParsingCodeGroupBasic null");
            return;
        }

        _objectSortActionButton.SetActive(true);
        _objectSortActionButton.SendMessage("UpdateGoldState", _parsingBasic._optionSmeltingGold);
        _objectSortActionButton.SendMessage("Sort");

        if(_objectResultEff == null)
        {
            return;
        }
        if(_objectResultEff.activeInHierarchy)
        {
            _objectResultEff.SendMessage("UpdateGoldState", _parsingBasic._optionSmeltingGold);
        }
    }

    public void OnClickResoueceInfo()
    {
        if(_stuffResourceBasic == null)
        {
            return;
        }
        if(FindObjectManager.instance != null)
        {
            FindObjectManager.instance.SetResourceTooltip(_stuffResourceBasic);
        }
    }

    public void OnClickPrevInfo()
    {
        if(_objectEquipmentOptionSmeltingPreviewWindow == null)
        {
            return;
        }
        GameUtil.Log(_equipmentBasic._code);
        _objectEquipmentOptionSmeltingPreviewWindow.SetActive(true);
        _objectEquipmentOptionSmeltingPreviewWindow.SendMessage("SetSubOptionInfoWinidow", _parsingBasic);
    }

    /// <summary>
    /// Checks, in order, the cost group, the resource, the held count against _count, and then gold
    /// against _optionSmeltingGold; the first failure returns false. With _msg true, an item
    /// shortage opens a message box and a gold shortage opens a gold-shop prompt; with _msg false
    /// it only returns the answer.
    /// </summary>
    bool IsAbleSmelting(bool _msg)
    {
        if(_parsingBasic == null)
        {
            return false;
        }

        if(_stuffResourceBasic == null)
        {
            return false;
        }

        if(ItemInvenManager.GetItemInvenCountByCode(1, _stuffResourceBasic._code)
            < _parsingBasic._count)
        {
            if(_msg && FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6780), null,
                    MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, "", "", "GUI1*textbar_char1"));
            }
            return false;
        }

        if(UserDataManager.UserData.GetGold() < _parsingBasic._optionSmeltingGold)
        {
            if(_msg && FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, null, string.Empty));
            }
            return false;
        }

        return true;
    }

    public void OnClickActionSmelting()
    {
        if(IsAbleSmelting(true) == false)
        {
            return;
        }
        // Starts a fresh run: the current equipment becomes the start, and earlier results are
        // cleared.
        _startBasic             = _equipmentBasic;
        _resultBasic            = null;
        _beforeResultBasic      = null;
        SmeltingEquipment();
    }

    public void OnClickActionSmeltingByResult()
    {
        if(IsAbleSmelting(true) == false)
        {
            return;
        }
        // Retry from the result window. _equipmentBasic already holds the last result, set by
        // CheckOnCompleteEffect, so the next attempt smelts that equipment.
        _startBasic             = _equipmentBasic;
        SmeltingEquipment();
    }

    void SmeltingEquipment()
    {
        uint index              = 0;
        int  slotCount          = 0;

        if(_viewerCardInfo.GetOtherInvenIndex() != 0)
        {
            index               = _viewerCardInfo.GetOtherInvenIndex();
        }
        else
        {
            index               = _viewerCardInfo.GetCharInvenIndex();
            slotCount           = _viewerCardInfo.GetCount();
        }

        if(_parsingBasic == null)
        {
            GameUtil.Log("SmeltingEquipment fail _parsingBasic is null");
            return;
        }

        // OnCompleteSmeltingRequest is passed as the callback, and this GameObject is passed along
        // with the index, the cost group and the slot count.
        WebServerModule.instance.Request(new EquipmentOptionSmelting(index, this.gameObject, _parsingBasic, slotCount, OnCompleteSmeltingRequest));
    }

    void SmeltingError()
    {
        SetSmeltingInfoByEquipmentBasic(_equipmentBasic);
        SetRepeatResultButton(false);
    }

    /// <summary>
    /// Reads the equipment again from the same source after the request and compares its main
    /// option rate with the rate of the equipment before smelting.
    /// </summary>
    void OnCompleteSmeltingRequest()
    {
        bool isSuccess          = true;
        if(_viewerCardInfo.GetOtherInvenIndex() != 0)
        {
            EquipInvenBasic renew       = EquipInvenManager.GetEquipInvenByIndex(_viewerCardInfo.GetOtherInvenIndex());
            _resultBasic                = renew.GetBasic();

            // Equal rates count as a failure; a lower rate is logged but still counts as a
            // success. Example: 0.3 to 0.3 fails, and 0.3 to 0.5 succeeds.
            if(_equipmentBasic._subBasic._mainOptionRate == _resultBasic._subBasic._mainOptionRate)
            {
                isSuccess               = false;
            }
            else if(_equipmentBasic._subBasic._mainOptionRate > _resultBasic._subBasic._mainOptionRate)
            {
                GameUtil.Log("!!!!SmeltingResult Error!!!!!!! [ DownGrade?? ]");
            }
        }
        else
        {
            CharInvenBasic charInven = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());
            // A count other than 1 or 2 leaves _resultBasic at its previous value.
            if(_viewerCardInfo.GetCount() == 1)
            {
                _resultBasic            = EquipmentInfoData.GetEquipmentByCode(charInven.GetSlot1());
            }
            else if(_viewerCardInfo.GetCount() == 2)
            {
                _resultBasic            = EquipmentInfoData.GetEquipmentByCode(charInven.GetSlot2());
            }

            if(_equipmentBasic._subBasic._mainOptionRate == _resultBasic._subBasic._mainOptionRate)
            {
                isSuccess               = false;
            }
            else if(_equipmentBasic._subBasic._mainOptionRate > _resultBasic._subBasic._mainOptionRate)
            {
                GameUtil.Log("!!!!SmeltingResult Error!!!!!!! [ DownGrade?? ]");
            }
        }

        // Without a result effect object, the panel stays in place and no result is shown.
        if(_objectResultEff == null)
        {
            return;
        }
        _objectResultEff.SetActive(true);
        _objectResultEff.SendMessage("SetEventTrigger", this.gameObject);
        // The start, current and new equipment go in as start, before and after. The null fail
        // result makes the struct reuse the new equipment, and a null _beforeResultBasic falls
        // back to _equipmentBasic.
        _objectResultEff.SendMessage("SetEffectEquipSmeltingResult", new EquipSmeltingResultData(_startBasic, _equipmentBasic, _resultBasic, null, _beforeResultBasic, isSuccess));
        if(_objectParent.activeInHierarchy)
        {
            _objectParent.SendMessage("UpdateEquipmentInfo");
        }
        // Moves the panel 10000 units left while the effect plays; OnCloseSmeltingResultEffect and
        // SetEquipmentSmeltingWindow move it back to zero.
        _transEquipSmelting.localPosition = new Vector3(-10000, 0, 0);
    }

    /// <summary>
    /// Reached through the CheckOnCompleteEffect message when the effect finishes. The new
    /// equipment becomes the shown and next-smelted equipment, and a retry is offered.
    /// </summary>
    void CheckOnCompleteEffect()
    {
        SetSmeltingInfoByEquipmentBasic(_resultBasic);
        SetRepeatResultButton(true);
    }

    void SetRepeatResultButton(bool _isNextAble)
    {
        if(_objectResultEff == null)
        {
            return;
        }
        if(_objectResultEff.activeInHierarchy == false)
        {
            return;
        }
        // Retry also shows the gold cost, which is sent after SetSmeltingInfoByEquipmentBasic has
        // loaded the new equipment's cost group.
        _objectResultEff.SendMessage("SetButtonByNextAble", _isNextAble);
        if(_isNextAble)
        {
            _objectResultEff.SendMessage("UpdateGoldState", _parsingBasic._optionSmeltingGold);
        }
    }

    void OnCloseSmeltingResultEffect()
    {
        _transEquipSmelting.localPosition   = Vector3.zero;
        UpdateCharInventory();
    }

    /// <summary>
    /// Looks up the modal window by name once and caches it; the window is refreshed only while it
    /// is active.
    /// </summary>
    void UpdateCharInventory()
    {
        if(_objectCharInventoryWindow == null)
        {
            _objectCharInventoryWindow      = FindObjectManager.instance.GetObject("CharInventoryWindow - Modal");
        }
        if(_objectCharInventoryWindow != null && _objectCharInventoryWindow.activeInHierarchy)
        {
            _objectCharInventoryWindow.SendMessage("ChangeEquipment");
        }
    }
}
