/*
 * Hosts the growth windows as child contains, indexed by window type. An open request hides every
 * contain, shows and selects the one for its type, optionally passes a target index, and rebuilds
 * the currency bar from a pool of reused buttons laid out in a row. Screen-in messages are
 * forwarded to active contains, and the character and soul item viewers are opened on request. On
 * close, the object recorded by SetEventTrigger is re-activated before CloseObject is sent.
 */
using UnityEngine;
using System.Collections.Generic;

public class GrowthWindow : MonoBehaviour
{
    public GameObject _objectCharSimpleWindow;
    /// <summary>
    /// OnOpenWindow indexes this list by the type value that is also cast to GrowthWindowType, so
    /// entry order must follow that enum; entries may be null and are skipped.
    /// </summary>
    public List<GameObject> _objectContainList;
    public Transform _currencyParent;
    public Vector3 _currencyGap;
    /// <summary>
    /// Object handed in through SetEventTrigger and re-activated in OnClose.
    /// </summary>
    private GameObject _objectTrigger;
    /// <summary>
    /// Pool of currency buttons that are deactivated rather than destroyed and handed out again by
    /// GetCurrencyIcon.
    /// </summary>
    private List<GameObject> _currencyButtonList = new List<GameObject>();

    public void OnClose()
    {
        if (_objectTrigger != null)
        {
            _objectTrigger.SetActive(true);
        }
        // CloseObject goes to every component on this same object, so the closing itself is left
        // to whichever of them handles it.
        gameObject.SendMessage("CloseObject");
    }

    /// <summary>
    /// Returns the first inactive pooled button, or else loads a new one under _currencyParent and
    /// adds it to the pool. The caller must activate it, or the next call hands back the same
    /// object.
    /// </summary>
    GameObject GetCurrencyIcon()
    {
        for (int i = 0, max = _currencyButtonList.Count; i < max; i++)
        {
            if (_currencyButtonList[i].activeSelf == false)
            {
                return _currencyButtonList[i];
            }
        }

        GameObject objectPrefab = Instantiate(Resources.Load<GameObject>("Prefabs/GlobalGUI/Button - Currency"), Vector3.zero, Quaternion.identity);
        objectPrefab.transform.parent = _currencyParent;
        objectPrefab.transform.localScale = Vector3.one;
        objectPrefab.transform.localPosition = Vector3.zero;
        _currencyButtonList.Add(objectPrefab);
        return objectPrefab;
    }

    private void SetCurrencyButtonPosition()
    {
        // Active buttons are laid out in pool order, each one _currencyGap past the previous.
        // Three active buttons land at zero, one gap and two gaps; inactive ones are skipped and
        // leave no hole.
        Vector3 vecPosition = Vector3.zero;
        for (int i = 0, max = _currencyButtonList.Count; i < max; i++)
        {
            if (_currencyButtonList[i].activeSelf)
            {
                _currencyButtonList[i].transform.localPosition = vecPosition;
                vecPosition += _currencyGap;
            }
        }
    }

    private void InActiveCurrencyButtonList()
    {
        for (int i = 0, counti = _currencyButtonList.Count; i < counti; i++)
        {
            _currencyButtonList[i].SetActive(false);
        }
    }

    private void ShowUnOtherCurrency(int _opneWindowType)
    {
        // Everything is hidden first, so GetCurrencyIcon reuses the pool from its start, and types
        // not listed below show no currency.
        InActiveCurrencyButtonList();
        switch ((GrowthWindowType)_opneWindowType)
        {
            case GrowthWindowType.GWT_STATE:
            case GrowthWindowType.GWT_SKILL:
            case GrowthWindowType.GWT_MATERIAL:
            case GrowthWindowType.GWT_EQUIP:
            case GrowthWindowType.GWT_ABILITY:
            case GrowthWindowType.GWT_ASSIST_SKILL:
                {
                    GameObject gold = GetCurrencyIcon();
                    if (gold)
                    {
                        gold.SetActive(true);
                        gold.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(RESOURCE_TYPE.RES_GOLD));
                    }
                }
                break;
            // Ability tickets show the AP icon first, then one item icon per ability ticket
            // resource. With two ticket resources this needs three buttons, and any beyond the
            // pool's size are created.
            case GrowthWindowType.GWT_ABILITY_TICKET:
                {
                    GameObject gold = GetCurrencyIcon();
                    if (gold)
                    {
                        gold.SetActive(true);
                        gold.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(RESOURCE_TYPE.RES_AP));
                    }

                    List<ResourcesBasic> listResourcesBasic = ResourcesData.GetResourceBasicListByResourcesType(ResourceCategoryType.RCT_ABILITY_TICKET);

                    for (int i = 0, count = listResourcesBasic.Count; i < count; i++)
                    {
                        GameObject objectIcon = GetCurrencyIcon();
                        if (objectIcon)
                        {
                            objectIcon.SetActive(true);
                            objectIcon.SendMessage("SetCurrencyElementCode", listResourcesBasic[i]._code);
                            objectIcon.SendMessage("SetCurrencyElementType", GameUtil.ParseInt(RESOURCE_TYPE.RES_ITEM));
                        }
                    }
                }
                break;
        }

        // Layout runs only after every icon for the type is active, since positioning skips
        // inactive buttons.
        SetCurrencyButtonPosition();
    }

    void OnMoveScreenOut()
    {

    }

    void OnMoveScreenIn()
    {
        // Only contains that exist and are active in the hierarchy receive OnMoveScreenIn.
        for (int i = 0; i < _objectContainList.Count; i++)
        {
            if (_objectContainList[i] == null)
            {
                continue;
            }

            if (_objectContainList[i].activeInHierarchy == false)
            {
                continue;
            }

            _objectContainList[i].SendMessage("OnMoveScreenIn");
        }
    }

    /// <summary>
    /// Looks up an owned character by inventory index and shows it in the simple character window
    /// as main crew; an unknown index leaves the window untouched.
    /// </summary>
    void ShowCharViewer(uint _index)
    {
        CharInvenBasic basic = CharInvenManager.GetCharInvenByIndex(_index);

        if (basic != null)
        {
            BattleCharData data = new BattleCharData(GameUtil.ConvertSimpleByCharInven(basic, (uint)CrewType.CT_MAIN));

            _objectCharSimpleWindow.SetActive(true);
            _objectCharSimpleWindow.SendMessage("SetCharacterSimpleData", data);
        }
    }

    /// <summary>
    /// Same viewer, built from a character code instead of an owned character; an unknown code does
    /// nothing.
    /// </summary>
    void ShowCharViewerByCode(int _code)
    {
        CharBasic basic = CharInfoData.GetCharBasicByCode(_code);

        if (basic != null)
        {
            BattleCharData data = new BattleCharData(GameUtil.ConvertSimpleByCharCode(basic._code, 1, 0));

            _objectCharSimpleWindow.SetActive(true);
            _objectCharSimpleWindow.SendMessage("SetCharacterSimpleData", data);
        }
    }

    void ShowCharViewerByBattleCharData(BattleCharData _charData)
    {
        _objectCharSimpleWindow.SetActive(true);
        _objectCharSimpleWindow.SendMessage("SetCharacterSimpleData", _charData);
    }

    /// <summary>
    /// The soul item grow window's materials show their item in the shared viewer, by inventory index.
    /// </summary>
    void ShowSoulItemViewer(uint _index)
    {
        if (FindObjectManager.instance != null)
            FindObjectManager.instance.SetViewer(new ViewerCardInfo((int)ElementType.ET_SOUL_ITEM, 0, 0, 0, _index));
    }

    void DisableContains()
    {
        for (int i = 0, counti = _objectContainList.Count; i < counti; i++)
        {
            if (_objectContainList[i] == null)
            {
                continue;
            }

            _objectContainList[i].SetActive(false);
        }
    }

    void OnOpenWindow(GrowthWindowOpenData _data)
    {
        // All contains are hidden first, so only the requested one stays active.
        DisableContains();

        if (_objectContainList[_data._type] != null)
        {
            _objectContainList[_data._type].SetActive(true);
            _objectContainList[_data._type].SendMessage("SelectWindow");

            // An index of zero means there is no target to preselect; any other value is passed to
            // the contain.
            if (_data._index != 0)
            {
                _objectContainList[_data._type].SendMessage("ReserveSelectTargetIndex", _data._index);
            }
        }

        // The currency bar is rebuilt for this type even when its contain entry is null.
        ShowUnOtherCurrency(_data._type);
    }

    /// <summary>
    /// The equipment and soul item grow windows open the same way, on their contain and item.
    /// </summary>
    void OnOpenWindow(EquipmentGrowthWindowOpenData _data)
    {
        OnOpenWindow(new GrowthWindowOpenData(_data._type, _data._index));
    }

    void OnOpenWindow(SoulItemGrowthWindowOpenData _data)
    {
        OnOpenWindow(new GrowthWindowOpenData(_data._type, _data._index));
    }

    /// <summary>
    /// Sent by the equipment growth list when every target has reached its top grade.
    /// </summary>
    void OnClickClose()
    {
        OnClose();
    }

    void SetEventTrigger(GameObject _objectEventTrigger)
    {
        _objectTrigger = _objectEventTrigger;
    }
}
