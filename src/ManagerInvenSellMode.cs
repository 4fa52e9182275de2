/*
 * Drives the inventory's sell/disassemble bar: the count label, the gold value icon and label, and
 * the action button text. SetInvenItemType has to come before SetSaleType and SetCount, because
 * both pick label texts from the stored item type. SetSaleType sets up the mode. SetCount and
 * SetValue update it as items are picked, and the IMT_NONE mode hides the whole bar.
 */
using UnityEngine;

public class ManagerInvenSellMode : MonoBehaviour
{
    public GameObject _objectSellCount;
    public GameObject _objectSort;

    public GameObject _objectValueSprite;
    public GameObject _objectValueLabel;

    public GameObject _objectSellButtonLabel;

    InvenItemType   _invenType;
    InvenManagementType _managementType;

    /// <summary>
    /// The gold icon path, looked up in Awake. SetSaleType passes it to the value sprite in sell
    /// mode.
    /// </summary>
    public string   _strGold = string.Empty;

    /// <summary>
    /// Upper limit shown in the count label, as in "(3/10)".
    /// </summary>
    readonly int _maxCount = 10;

    void Awake()
    {
        _strGold = ElementResourceData.GetElementResourceIconPath((int)ElementType.ET_CURRENCY, 0);
    }

    void SetInvenItemType( InvenItemType _type )
    {
        _invenType = _type;
    }

    void SetSaleType( int _type )
    {
        // The int is cast straight to InvenManagementType. A value with no matching case leaves
        // both strings empty, and the button text is set to empty.
        _managementType = (InvenManagementType)_type;

        string strButton = string.Empty;
        string strType = string.Empty;

        switch (_managementType)
        {
            case InvenManagementType.IMT_NONE:
            {
                // Returns before the button label is set, because the bar is hidden anyway.
                gameObject.SetActive(false);
                return;
            }
            case InvenManagementType.IMT_SELL:
            {
                {
                    int _sellValue = 0;
                    strButton = LocalTextData.GetLocalText(10127);          // 판매

                    if (InvenItemType.IIT_NORMAL == _invenType)
                    {
                        // Sell and disassemble use different text ids for the same item type, such
                        // as 1280 here and 1279 in disassemble.
                        strType = LocalTextData.GetLocalText(1280);         // 유물
                    }
                    else if (InvenItemType.IIT_EQUIPMENT == _invenType)
                    {
                        strType = LocalTextData.GetLocalText(1311);         // 장비
                    }
                    else if (InvenItemType.IIT_SOUL_ITEM == _invenType)
                    {
                        strType = LocalTextData.GetLocalText(676);          // 소울스톤
                    }

                    // Sell mode starts at 0 of 10 selected, with a gold value of 0.
                    _objectSellCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", strType, 0, _maxCount));

                    _objectValueSprite.SetActive(true);
                    _objectValueLabel.SetActive(true);
                    _objectValueSprite.SendMessage("ChangeSpriteByPath", _strGold);
                    _objectValueLabel.SendMessage("SetText", _sellValue.ToString());
                    // Re-sorts the bar after its contents change so its layout fits them.
                    _objectSort.SendMessage("Sort");
                }
                break;
            }
            case InvenManagementType.IMT_DISASSEMBLE:
            {
                {
                    strButton = LocalTextData.GetLocalText(2047);           // 해체

                    if (InvenItemType.IIT_NORMAL == _invenType)
                    {
                        strType = LocalTextData.GetLocalText(1279);         // 유물
                    }
                    else if (InvenItemType.IIT_EQUIPMENT == _invenType)
                    {
                        strType = LocalTextData.GetLocalText(1310);         // 장비
                    }

                    _objectSellCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", strType, 0, _maxCount));
                    // Disassemble mode shows no gold value, so the icon and label are hidden.
                    _objectValueSprite.SetActive(false);
                    _objectValueLabel.SetActive(false);
                }
                break;
            }
        }

        _objectSellButtonLabel.SendMessage("SetText", strButton);
    }

    void SetCount( int _count )
    {
        string strType = string.Empty;

        // Uses the same type-to-text rules as SetSaleType. In disassemble mode soul items have no
        // case, so the label reads " (n/10)" with an empty type.
        switch (_managementType)
        {
            case InvenManagementType.IMT_NONE: 
            {
                gameObject.SetActive(false);
                return;
            }
            case InvenManagementType.IMT_SELL:
            {
                if (InvenItemType.IIT_NORMAL == _invenType)
                {
                    strType = LocalTextData.GetLocalText(1280);
                }
                else if (InvenItemType.IIT_EQUIPMENT == _invenType)
                {
                    strType = LocalTextData.GetLocalText(1311);
                }
                else if (InvenItemType.IIT_SOUL_ITEM == _invenType)
                {
                    strType = LocalTextData.GetLocalText(676);
                }
                break;
            }
            case InvenManagementType.IMT_DISASSEMBLE:
            {
                if (InvenItemType.IIT_NORMAL == _invenType)
                {
                    strType = LocalTextData.GetLocalText(1279);
                }
                else if (InvenItemType.IIT_EQUIPMENT == _invenType)
                {
                    strType = LocalTextData.GetLocalText(1310);
                }
                
                break;
            }
        }

        // For example, selling 3 equipment items gives "<equipment text> (3/10)".
        _objectSellCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", strType, _count, _maxCount));
    }

    void SetValue( int _value )
    {
        // Only sell mode has a value. In other modes the call does nothing.
        if (InvenManagementType.IMT_SELL == _managementType)
        {
            // "N0" adds digit grouping and no decimals, so 12500 shows as "12,500" in cultures
            // that group with commas.
            _objectValueLabel.SendMessage("SetText", _value.ToString("N0"));
            _objectSort.SendMessage("Sort");
        }
    }
}
