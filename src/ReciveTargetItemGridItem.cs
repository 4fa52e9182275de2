/*
 * Displays one choosable reward in the grid and handles its selection. SetReciveTargetItem,
 * reached by message, looks the entry up by type and code, fills the name label and a per-type
 * icon, and shows the count only when it is above one. Icons are created lazily from prefabs and
 * cached by slot, several types share a slot, and only the current icon is left active. Tapping
 * info forwards the entry to the event target at once. Tapping receive first opens a yes/no box
 * built from a localized template, and a confirmation then forwards the same entry as the choice.
 */
using UnityEngine;
using System.Text;

public class ReciveTargetItemGridItem : MonoBehaviour
{
    public UILabel _labelItemName;
    public UILabel _labelItemCount;

    /// <summary>
    /// Local position and scale given to whichever icon is shown, so every icon type lands in the
    /// same spot under this item.
    /// </summary>
    public Vector3 _iconPos;
    public Vector3 _iconScale;

    /// <summary>
    /// These are slot indexes into _objectIcon and _stringIconName, separate from ElementType
    /// values; several element types map to one slot.
    /// </summary>
    const int ICON_SLOT_CHAR = 1;
    const int ICON_SLOT_EQUIP = 2;
    const int ICON_SLOT_ITEM = 6;
    const int ICON_SLOT_CURRENCY = 7;
    const int ICON_SLOT_SOUL_ITEM = 19;
    /// <summary>
    /// Length of both slot arrays; every slot constant above must stay below it.
    /// </summary>
    const int ICON_SLOT_MAX = 21;

    GameObject _objectItemIcon;
    GameObject _objectEventTrigger;
    GameObject[] _objectIcon = new GameObject[ICON_SLOT_MAX];
    /// <summary>
    /// Prefab names under Prefabs/Icon, indexed by slot constant; only the slots that GetItemIcon
    /// uses carry a name.
    /// </summary>
    string[] _stringIconName = new string[ICON_SLOT_MAX]
    {
        string.Empty,
        "CharSimpleIcon",
        "EquipIcon",
        string.Empty,
        string.Empty,
        string.Empty,
        "ItemIcon",
        "CurrencyIcon",
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        string.Empty,
        "SoulItemIcon",
        string.Empty
    };

    /// <summary>
    /// Reused for every confirmation message, so it is emptied at the start of each OnClickRecive.
    /// </summary>
    StringBuilder _sb = new StringBuilder();
    /// <summary>
    /// The entry last shown in this item. Both click handlers and OnMsgOk act on it, and it stays
    /// null until the first SetReciveTargetItem.
    /// </summary>
    SelectItemBoxDataBasic _selectItemBoxDataBasic;

    /// <summary>
    /// Received by message from the grid in its Awake; this is the object that handles info and
    /// choice requests.
    /// </summary>
    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    /// <summary>
    /// Hides every cached icon, then returns the one for _type, creating and caching it on first
    /// use and parenting it under this item at _iconPos and _iconScale. A type the switch does not
    /// handle returns null with all icons hidden.
    /// </summary>
    GameObject GetItemIcon(int _type)
    {
        // 다 끈다
        for (int i = 0, j = _objectIcon.Length; i < j; ++i)
        {
            if (_objectIcon[i] == null)
            {
                continue;
            }
            _objectIcon[i].SetActive(false);
        }

        // 현재 필요한 것을 가져온다
        GameObject item = null;
        // The switch works on ElementType, so _type is an element type value, not a slot index.
        // The slot constant in each case picks both the cache entry and the prefab name.
        switch ((ElementType)_type)
        {
            case ElementType.ET_CHAR:
                {
                    // Each slot is instantiated once and kept, and later calls for the same slot
                    // reuse that object.
                    if (_objectIcon[ICON_SLOT_CHAR] == null)
                    {
                        _objectIcon[ICON_SLOT_CHAR] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_CHAR]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_CHAR];
                }
                break;

            case ElementType.ET_EQUIP:
                {
                    if (_objectIcon[ICON_SLOT_EQUIP] == null)
                    {
                        _objectIcon[ICON_SLOT_EQUIP] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_EQUIP]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_EQUIP];
                }
                break;

            case ElementType.ET_RANDOM_BOX:
                {
                    if (_objectIcon[ICON_SLOT_ITEM] == null)
                    {
                        _objectIcon[ICON_SLOT_ITEM] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_ITEM]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_ITEM];
                }
                break;

            // Resources share the item slot with random boxes; each type is configured by its own
            // message in SetReciveTargetItem.
            case ElementType.ET_RESOURCES:
                {
                    if (_objectIcon[ICON_SLOT_ITEM] == null)
                    {
                        _objectIcon[ICON_SLOT_ITEM] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_ITEM]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_ITEM];
                }
                break;

            // Costumes share the character icon slot, so SetReciveTargetItem turns off the star,
            // type icon and level parts that a character entry would set.
            case ElementType.ET_COSTUME:
                {
                    if (_objectIcon[ICON_SLOT_CHAR] == null)
                    {
                        _objectIcon[ICON_SLOT_CHAR] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_CHAR]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_CHAR];
                }
                break;

            case ElementType.ET_SOUL_ITEM:
                {
                    if (_objectIcon[ICON_SLOT_SOUL_ITEM] == null)
                    {
                        _objectIcon[ICON_SLOT_SOUL_ITEM] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_SOUL_ITEM]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_SOUL_ITEM];
                }
                break;

            // All these currency types share one currency icon; the specific kind and amount come
            // later through CurrencyIconData.
            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                {
                    if (_objectIcon[ICON_SLOT_CURRENCY] == null)
                    {
                        _objectIcon[ICON_SLOT_CURRENCY] = Instantiate(Resources.Load("Prefabs/Icon/" + _stringIconName[ICON_SLOT_CURRENCY]) as GameObject, Vector3.zero, Quaternion.identity);
                    }
                    item = _objectIcon[ICON_SLOT_CURRENCY];
                }
                break;
        }

        // Reparenting moves a newly created icon under this item; for a cached icon it simply
        // re-applies the position and scale.
        if (item != null)
        {
            Transform itemTransform = item.transform;
            itemTransform.parent = gameObject.transform;
            itemTransform.localPosition = _iconPos;
            itemTransform.localScale = _iconScale;
            item.SetActive(true);
        }
        return item;
    }

    private void SetReciveTargetItem(SelectItemBoxDataBasic _basic)
    {
        _selectItemBoxDataBasic = _basic;

        // Must run before the type switch, because it both hides the previous icon and yields the
        // one the switch then configures.
        GameObject objecIcon = GetItemIcon(_selectItemBoxDataBasic._type);
        if (objecIcon == null)
        {
            GameUtil.Log("GetFailItemIcon : " + ((ElementType)_selectItemBoxDataBasic._type).ToString());
            return;
        }

        // Repeats GetItemIcon's type split to configure the icon it returned. Each case looks the
        // entry up by _code and touches the label and icon only when the lookup succeeds.
        switch ((ElementType)_selectItemBoxDataBasic._type)
        {
            case ElementType.ET_CHAR:
                {
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode(_selectItemBoxDataBasic._code);
                    // On a failed lookup the icon stays active but unconfigured and the label
                    // keeps its earlier text; the other cases behave the same way.
                    if (charBasic != null)
                    {
                        _labelItemName.text = charBasic._name;
                        objecIcon.SendMessage("SetStar", charBasic);
                        objecIcon.SendMessage("SetCharPath", charBasic.GetCharDesignBasic(0)._uiIconImageName);
                        objecIcon.SendMessage("SetCharType", charBasic._type);
                        objecIcon.SendMessage("SetInActiveRune");
                        objecIcon.SendMessage("OnColliderEnabled", false);
                        objecIcon.SendMessage("DisableLevel");
                    }
                }
                break;
            case ElementType.ET_EQUIP:
                {
                    EquipmentBasic eqBasic = EquipmentInfoData.GetEquipmentByCode(_selectItemBoxDataBasic._code);
                    if (eqBasic != null)
                    {
                        _labelItemName.text = eqBasic._mainBasic._name;
                        objecIcon.SendMessage("SetEquipmentBasic", eqBasic);
                        objecIcon.SendMessage("SetEquipmentGrade");
                        objecIcon.SendMessage("DisableTouchEffect");
                    }
                }
                break;

            case ElementType.ET_RANDOM_BOX:
                {
                    RandomBoxBasic randomBoxBasicBasic = RandomBoxData.GetRandomBoxBasic(_selectItemBoxDataBasic._code);
                    if (randomBoxBasicBasic != null)
                    {
                        _labelItemName.text = randomBoxBasicBasic._nameNoneBB;
                        objecIcon.SendMessage("SetRandomBoxBasic", randomBoxBasicBasic);
                        objecIcon.SendMessage("DisableTouchEffect");
                    }
                }
                break;

            case ElementType.ET_RESOURCES:
                {
                    ResourcesBasic uResourcesBasic = ResourcesData.GetResourcesBasicByCode(_selectItemBoxDataBasic._code);
                    if (uResourcesBasic != null)
                    {
                        _labelItemName.text = uResourcesBasic._nameNoneBB;
                        objecIcon.SendMessage("SetResourcesInvenBasic", uResourcesBasic);
                        objecIcon.SendMessage("DisableTouchEffect");
                    }
                }
                break;

            case ElementType.ET_COSTUME:
                {
                    CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_selectItemBoxDataBasic._code);
                    if (costumeBasic != null)
                    {
                        _labelItemName.text = costumeBasic.GetCostumeName();
                        objecIcon.SendMessage("SetCharPath", costumeBasic.GetCharDesignBasic()._uiIconImageName);
                        objecIcon.SendMessage("DisableStar");
                        objecIcon.SendMessage("DisableCharTypeIcon");
                        objecIcon.SendMessage("DisableLevel");
                    }
                }
                break;

            case ElementType.ET_SOUL_ITEM:
                {
                    // Soul items are wrapped in a new SoulItemExtendsData built from the code
                    // rather than fetched, and a null GetBasic marks an unknown code.
                    SoulItemExtendsData soulItemExtendsData = new SoulItemExtendsData(_selectItemBoxDataBasic._code);
                    if (soulItemExtendsData.GetBasic() != null)
                    {
                        _labelItemName.text = soulItemExtendsData.GetBasic()._fullName;
                        objecIcon.SendMessage("SetSoulItemExtendsData", soulItemExtendsData);

                    }
                }
                break;

            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                {
                    // Currency names come from the element type alone; the code is not used for
                    // currencies here.
                    _labelItemName.text = LocalTextData.GetCurrencyNameNoneBB(_selectItemBoxDataBasic._type);
                    // Only currencies pass the count into the icon itself; other types show it
                    // only through _labelItemCount.
                    objecIcon.SendMessage("SetCurrencyIcon", new CurrencyIconData(_selectItemBoxDataBasic._type, _selectItemBoxDataBasic._count));
                    objecIcon.SendMessage("DisableTouchEffect");
                }
                break;
        }

        // count
        if (_selectItemBoxDataBasic._count > 1)
        {
            // Shown only when the count exceeds one: a count of 3 shows "3", while a count of 1
            // takes the else branch and hides the label.
            _labelItemCount.transform.gameObject.SetActive(true);
            _labelItemCount.text = _selectItemBoxDataBasic._count.ToString();
        }
        else
        {
            _labelItemCount.transform.gameObject.SetActive(false);
        }
    }

    public void OnClickInfo()
    {
        // Forwarded only while the event target is active in the hierarchy; otherwise the tap is
        // dropped.
        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnSelectItemInfo", _selectItemBoxDataBasic);
        }
    }

    public void OnClickRecive()
    {
        // Nothing has been shown in this item yet, so there is nothing to confirm.
        if (_selectItemBoxDataBasic == null)
        {
            return;
        }

        // Clears the text left from the previous confirmation.
        _sb.Length = 0;
        switch ((ElementType)_selectItemBoxDataBasic._type)
        {
            case ElementType.ET_CHAR:
                {
                    CharBasic charBasic = CharInfoData.GetCharBasicByCode(_selectItemBoxDataBasic._code);
                    if (charBasic != null)
                    {
                        // Star rating and name: a 5-star character gives "★5", a space and the
                        // name, and this text replaces each "@" in localized template 2528.
                        string text = string.Format("★{0} {1}", charBasic._star.ToString(), charBasic._name);
                        _sb.Append(LocalTextData.GetLocalText(2528));
                        _sb.Replace("@", text);
                    }
                }
                break;
            case ElementType.ET_EQUIP:
                {
                    EquipmentBasic eqBasic = EquipmentInfoData.GetEquipmentByCode(_selectItemBoxDataBasic._code);
                    if (eqBasic != null)
                    {
                        string text = string.Format("★{0} {1}", eqBasic._mainBasic._star.ToString(), eqBasic._mainBasic._name);
                        _sb.Append(LocalTextData.GetLocalText(2528));
                        _sb.Replace("@", text);
                    }
                }
                break;
            case ElementType.ET_RANDOM_BOX:
                {
                    RandomBoxBasic randomBoxBasicBasic = RandomBoxData.GetRandomBoxBasic(_selectItemBoxDataBasic._code);
                    if (randomBoxBasicBasic != null)
                    {
                        // The name, a space, then the count with localized text 349 appended
                        // directly: a count of 10 gives the name, " 10", then that text.
                        string text = string.Format("{0} {1}{2}", randomBoxBasicBasic._nameNoneBB, _selectItemBoxDataBasic._count, LocalTextData.GetLocalText(349));
                        _sb.Append(LocalTextData.GetLocalText(2528));
                        _sb.Replace("@", text);
                    }
                }
                break;

            case ElementType.ET_RESOURCES:
                {
                    ResourcesBasic uResourcesBasic = ResourcesData.GetResourcesBasicByCode(_selectItemBoxDataBasic._code);
                    if (uResourcesBasic != null)
                    {
                        string text = string.Format("{0} {1}{2}", uResourcesBasic._nameNoneBB, _selectItemBoxDataBasic._count, LocalTextData.GetLocalText(349));
                        _sb.Append(LocalTextData.GetLocalText(2528));
                        _sb.Replace("@", text);
                    }
                }
                break;

            case ElementType.ET_COSTUME:
                {
                    CostumeBasic costumeBasic = CostumeData.GetCostumeBasicByCostumeCode(_selectItemBoxDataBasic._code);
                    if (costumeBasic != null)
                    {
                        _sb.Append(LocalTextData.GetLocalText(2528));
                        _sb.Replace("@", costumeBasic.GetCostumeName());
                        // Removes every line break from the whole message, template included, not
                        // only from the substituted name.
                        _sb.Replace("\n", string.Empty);
                    }
                }
                break;

            case ElementType.ET_SOUL_ITEM:
                {
                    SoulItemExtendsData soulItemExtendsData = new SoulItemExtendsData(_selectItemBoxDataBasic._code);
                    if (soulItemExtendsData.GetBasic() != null)
                    {
                        _sb.Append(LocalTextData.GetLocalText(2528));
                        _sb.Replace("@", soulItemExtendsData.GetBasic()._fullName);
                        _sb.Replace("\n", string.Empty);

                    }
                }
                break;

            case ElementType.ET_DUELSWORD:
            case ElementType.ET_GOLD:
            case ElementType.ET_JEWELRY:
            case ElementType.ET_ESCORTSTONE:
            case ElementType.ET_ENERGY:
            case ElementType.ET_MOVEMENT:
            case ElementType.ET_MEDAL:
            case ElementType.ET_HONORPOINT:
            case ElementType.ET_ARENASWORD:
            case ElementType.ET_NEWSTAR_DUELSWORD:
            case ElementType.ET_MONSTER_HORN:
                {
                    string text = string.Format("{0} {1}{2}", LocalTextData.GetCurrencyNameNoneBB(_selectItemBoxDataBasic._type), _selectItemBoxDataBasic._count, LocalTextData.GetLocalText(349));
                    _sb.Append(LocalTextData.GetLocalText(2528));
                    _sb.Replace("@", text);
                }
                break;
        }

        // Passes the finished text and this object to the message box as a yes/no prompt.
        FindObjectManager.instance.SetMessageBox(new MessageBoxData(_sb.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0.0f, 2176, 1693));
    }

    /// <summary>
    /// Uses the same guards as OnClickInfo; this is the only place the chosen entry leaves this
    /// item as a selection.
    /// </summary>
    void OnMsgOk()
    {
        if (_selectItemBoxDataBasic == null)
        {
            return;
        }

        if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
        {
            _objectEventTrigger.SendMessage("OnReviceSelctTarget", _selectItemBoxDataBasic);
        }
    }

    void OnMsgX()
    {

    }
}
