/*
 * Drives an equipment inventory screen that works either for the whole inventory or for one
 * character's equipment. It mostly talks to other UI objects through Unity's SendMessage. Awake
 * builds the character viewer, equipment viewer and slot-focus effect under one parent. Opening
 * the window starts a one-frame-delayed init that sets normal mode, sorting and the first viewer.
 * In normal mode, clicking an item shows it and enables growth-up. In sell or disassemble mode,
 * clicks toggle items into a capped list with a running value, confirmed through a yes/no box
 * before a server request. The current ViewerCardInfo (null between close and reopen) and the
 * selection list are shared by almost every method.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class EquipmentWindow : MonoBehaviour
{
    public GameObject _objectTitleInvenCount = null;
    public GameObject _objectInvenGrid = null;
    public GameObject _objectAddSlotButton = null;
    public GameObject _objectGrowthupButton = null;

    public Transform _viewerParent = null;

    private GameObject _objectCharViewer = null;
    private GameObject _objectEquipViewer = null;
    private GameObject _objectEquipGrowWindow = null;
    
    private Transform _transCharViewer = null;
    private GameObject _objectSlotEffect = null;
    /// <summary>
    /// Two local positions for the focus effect: entry 0 for the first equipment slot and entry 1
    /// for the second, chosen in UpdateCharacterViewer.
    /// </summary>
    public Vector3[] _posFocusEff = new Vector3[2];
    private Transform _transSlotEffect = null;

    public GameObject _objectSellButton = null;
    public GameObject _objectDisassembleButton = null;
    public GameObject _objectSellUI = null;
    public GameObject _objectCharChangeButton = null;
    public GameObject _objectInvenSelectPrev = null;
    public GameObject _objectInvenSelectNext = null;
    public UILabel _labelInvenCount = null;
    public GameObject _objectMessageBox = null;
    public GameObject[] _objectSortButtonList = null;


    /// <summary>
    /// Seconds for the character viewer fade-in, measured in real time so time scale does not
    /// stretch it.
    /// </summary>
    public float _eventSecFade = 0.2f;
    public float _eventSecMove = 0.2f;
    /// <summary>
    /// Horizontal offset the character viewer slides in from after Prev or Next; negative for Prev,
    /// positive for Next.
    /// </summary>
    public float _eventMoveDistance = 10;
    /// <summary>
    /// Upper bound on items that can be toggled into the list in sell or disassemble mode; the next
    /// add attempt shows a message instead.
    /// </summary>
    private readonly int _maxSelectCount = 10;

    private InvenManagementType _managementType = InvenManagementType.IMT_NONE;
    /// <summary>
    /// Holds at most one index in normal mode (the shown item) and up to _maxSelectCount indices in
    /// sell or disassemble mode.
    /// </summary>
    private List<uint> _selectIndexList = new List<uint>();

    private ViewerCardInfo _viewerCardInfo = null;
    /// <summary>
    /// Running sum of the selected items' sale gold in sell mode or disassemble resource in
    /// disassemble mode, kept in step with _selectIndexList.
    /// </summary>
    private int _saleValue = 0;
    /// <summary>
    /// Object that receives refreshed character card data when this window closes or the shown item
    /// disappears; set by SetEventTrigger and cleared in OnClose.
    /// </summary>
    private GameObject _objectEventTrigger = null;

    #region System Function
    /// <summary>
    /// Each instantiated prefab is reparented and then has its local position and scale reset,
    /// because assigning Transform.parent keeps the world transform. All three start hidden until a
    /// viewer is chosen.
    /// </summary>
    private void Awake()
    {
        _objectCharViewer = Instantiate(Resources.Load("Prefabs/ViewerGUI/CharacterViewer", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

        _objectCharViewer.AddComponent<FadeEffectRecursive>();
        _transCharViewer = _objectCharViewer.transform;
        _transCharViewer.parent = _viewerParent;
        _transCharViewer.localPosition = Vector3.zero;
        _transCharViewer.localScale = Vector3.one;

        _objectCharViewer.SetActive(false);

        _objectEquipViewer = Instantiate(Resources.Load("Prefabs/ViewerGUI/EquipmentViewer", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
        _objectEquipViewer.transform.parent = _viewerParent;
        _objectEquipViewer.transform.localPosition = Vector3.zero;
        _objectEquipViewer.transform.localScale = Vector3.one;

        _objectEquipViewer.SetActive(false);

        _objectSlotEffect = Instantiate(Resources.Load("Prefabs/Effect/EquipFocus_eff", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

        _transSlotEffect = _objectSlotEffect.transform;
        _transSlotEffect.parent = _viewerParent;
        _transSlotEffect.localPosition = Vector3.zero;
        _transSlotEffect.localScale = Vector3.one;
        _objectSlotEffect.SetActive(false);
    }

    /// <summary>
    /// Hides any leftover slot effect, restores the viewer's scale and refreshes the count title
    /// each time the window is shown.
    /// </summary>
    private void OnEnable()
    {
        if (_objectSlotEffect)
        {
            _objectSlotEffect.SetActive(false);
        }

        if (_transCharViewer)
            _transCharViewer.localScale = Vector3.one;

        SetTitle();
    }

    /// <summary>
    /// Clearing _viewerCardInfo here means the next open builds a default info unless
    /// SetCharEquipmentWindow supplies one before the delayed init runs.
    /// </summary>
    private void OnDisable()
    {
        _viewerCardInfo = null;

        if (_objectSlotEffect)
        {
            _objectSlotEffect.SetActive(false);
        }

        if (_objectCharViewer != null)
            _objectCharViewer.SetActive(false);

        if (_objectEquipViewer != null)
            _objectEquipViewer.SetActive(false);

        _objectInvenGrid.SetActive(false);
    }

    /// <summary>
    /// Private, so it can only be reached by name, for example through SendMessage; init is
    /// deferred by one frame via the coroutine below.
    /// </summary>
    private void SelectWindow()
    {
        StartCoroutine("WaitInitEquipmentWindow");
    }

    /// <summary>
    /// The one-frame wait lets a SetCharEquipmentWindow message sent in the same frame store its
    /// info before the null check decides whether to create a default.
    /// </summary>
    private IEnumerator WaitInitEquipmentWindow()
    {
        yield return null;

        if (_viewerCardInfo == null)
        {
            _viewerCardInfo = new ViewerCardInfo(2, 0, 0, 0, 0, null, null, "OnCompleteClose");
        }

        InitEquipmentWindow();
    }


    private void UnSelectWindow()
    {
    }

    /// <summary>
    /// Pushes fresh character data to the trigger object, then drops both references so the next
    /// open starts clean.
    /// </summary>
    private void OnClose()
    {
        if (_objectEventTrigger != null)
            SetCharCardViewer();

        _objectEventTrigger = null;
        _viewerCardInfo = null;
    }

    private void SetEventTrigger(GameObject _object)
    {
        _objectEventTrigger = _object;
    }

    /// <summary>
    /// Rebuilds battle data from the current character inventory entry, reusing the existing
    /// BattleCharData when present, and sends it to the trigger object. It returns quietly if there
    /// is no info or the character index no longer resolves.
    /// </summary>
    private void SetCharCardViewer()
    {
        if (_viewerCardInfo == null)
            return;

        CharInvenBasic basic = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());

        if (null == basic)
            return;

        BattleCharData _charData = _viewerCardInfo.GetBattleCharData();

        if (null == _charData)
            _charData = new BattleCharData(GameUtil.ConvertSimpleByCharInven(basic));
        else
            _charData.SetBattleChar(GameUtil.ConvertSimpleByCharInven(basic));

        _charData.SetBattleInvenIndex(basic.GetIndex());

        if (_objectEventTrigger != null)
        {
            _objectEventTrigger.SetActive(true);
            _objectEventTrigger.SendMessage("SetCharAbilltyGridInfo", new CharCardModalViewerInfo(3, _charData));
        }
    }

    /// <summary>
    /// Every mode switch clears the selection and the running value, hides all action buttons, then
    /// shows only those for the new mode. Normal mode dereferences _viewerCardInfo, so it must
    /// already be set. Growth-up is offered only when the info carries character index zero.
    /// </summary>
    private void SetSaleType(InvenManagementType _type)
    {
        _managementType = _type;

        _selectIndexList.Clear();
        _saleValue = 0;

        _objectSellUI.SetActive(false);
        _objectSellButton.SetActive(false);
        _objectDisassembleButton.SetActive(false);
        _objectCharChangeButton.SetActive(false);
        _objectAddSlotButton.SetActive(false);
        _objectGrowthupButton.SetActive(false);

        if (_managementType == InvenManagementType.IMT_NONE)
        {
            ChangeButtonEnable();
            _objectInvenGrid.SendMessage("SetEquipInventory", _viewerCardInfo);
            _objectInvenGrid.SendMessage("SetSaleType", _managementType);
            _objectSellButton.SetActive(true);
            _objectAddSlotButton.SetActive(true);
            if (_viewerCardInfo.GetCharInvenIndex() == 0)
            {
                _objectGrowthupButton.SetActive(true);
            }
            _objectDisassembleButton.SetActive(true);
        }
        else
        {
            _objectSellUI.SetActive(true);
            _objectSellUI.SendMessage("SetInvenItemType", InvenItemType.IIT_EQUIPMENT);
            _objectSellUI.SendMessage("SetSaleType", (int)_managementType);
            _objectInvenGrid.SendMessage("SetSaleType", _managementType);
            // The equipment viewer is hidden on entering sell or disassemble mode until an item is
            // toggled.
            _objectEquipViewer.SetActive(false);
        }
    }

    /// <summary>
    /// With a non-zero character index it shows that character. Otherwise it shows and selects the
    /// first equipment in sort order, or hides both viewers when the inventory is empty.
    /// </summary>
    private void InitEquipmentWindow()
    {
        _objectInvenGrid.SetActive(true);

        SetSaleType(InvenManagementType.IMT_NONE);

        SetSortButtonList();

        // Grid items are refreshed after the mode and sort info are sent, so the redraw uses both.
        _objectInvenGrid.SendMessage("UpdateGridItem");

        if (_viewerCardInfo != null && _viewerCardInfo.GetCharInvenIndex() != 0)
        {
            SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
        }
        else
        {
            EquipInvenBasic equipBasic = EquipInvenManager.GetBasicBySortArray(0);

            if (equipBasic == null)
            {
                _objectCharViewer.SetActive(false);
                _objectEquipViewer.SetActive(false);
            }
            else
            {
                SetViewer(ElementType.ET_EQUIP, equipBasic.GetIndex());
                _selectIndexList.Add(equipBasic.GetIndex());
                _objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);
            }
        }
    }

    private void SetCharEquipmentWindow(ViewerCardInfo _viewerInfoData)
    {
        _viewerCardInfo = _viewerInfoData;
    }

    /// <summary>
    /// Handles a grid click. In normal mode it replaces the single selection or forwards the item
    /// to the shared viewer in character mode. In sell or disassemble mode it toggles the item. An
    /// index that no longer resolves either refreshes the trigger's character card or hides the
    /// viewer and logs.
    /// </summary>
    private void SelectEquipInvenItem(uint _index)
    {
        EquipInvenBasic _equipBasic = EquipInvenManager.GetEquipInvenByIndex(_index);

        if (_equipBasic == null)
        {
            if (_objectEventTrigger != null)
            {
                SetCharCardViewer();
                _objectEventTrigger = null;
            }
            else
            {
                _objectEquipViewer.SetActive(false);
                GameUtil.Log("EquipmentWindow SelectEquipInvenItem Fail equipIndex : " + _index);
            }
            return;
        }

        EquipmentBasic _basic = _equipBasic.GetBasic();

        if (_basic == null)
        {
            GameUtil.Log("EquipmentWindow GetEquipmentBasic Fail equipIndex : " + _index);
            return;
        }

        if (_managementType == InvenManagementType.IMT_NONE)
        {
            _selectIndexList.Clear();

            // In character mode the click is routed to FindObjectManager's viewer with count zero,
            // the item's code and its inventory index; the local selection stays empty.
            if (_viewerCardInfo != null && _viewerCardInfo.GetCharInvenIndex() != 0)
            {
                _viewerCardInfo.SetCount(0);
                _viewerCardInfo.SetCode(_equipBasic.GetCode());
                _viewerCardInfo.SetOtherInvenIndex(_equipBasic.GetIndex());

                if (FindObjectManager.instance != null)
                    FindObjectManager.instance.SetViewer(_viewerCardInfo);
            }
            else
            {
                SetViewer(ElementType.ET_EQUIP, _equipBasic.GetIndex());
                _selectIndexList.Add(_equipBasic.GetIndex());
                _objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);
            }
        }
        else
        {
            // Items without growth data cannot be toggled, since their sale or disassemble value
            // would be unknown.
            EquipGrowthBasic _growthBasic = _basic.GetEquipGrowthBasic();

            if (_growthBasic == null)
                return;

            // Toggle: for example, selecting items worth 100 and 250 gold gives 350; clicking the
            // 100 item again removes it and leaves 250.
            if (_selectIndexList.Contains(_equipBasic.GetIndex()))
            {
                _selectIndexList.Remove(_equipBasic.GetIndex());

                if (_managementType == InvenManagementType.IMT_SELL)
                {
                    _saleValue -= _growthBasic._saleGoldValue;
                }
                else if (_managementType == InvenManagementType.IMT_DISASSEMBLE)
                {
                    _saleValue -= _growthBasic._disassembleResourceValue;
                }

            }
            else
            {
                // The cap check only applies to additions, so deselecting still works when the
                // list is full.
                if (_selectIndexList.Count >= _maxSelectCount)
                {
                    _objectMessageBox.SetActive(true);
                    _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1285), null, MsgBoxType.MSG_BASE));
                    return;
                }

                _selectIndexList.Add(_equipBasic.GetIndex());

                if (_managementType == InvenManagementType.IMT_SELL)
                {
                    _saleValue += _growthBasic._saleGoldValue;
                }
                else if (_managementType == InvenManagementType.IMT_DISASSEMBLE)
                {
                    _saleValue += _growthBasic._disassembleResourceValue;
                }
            }

            _objectSellUI.SendMessage("SetCount", _selectIndexList.Count);
            _objectSellUI.SendMessage("SetValue", _saleValue);
            _objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);

            // The viewer shows the item just clicked, whether it was added or removed, as long as
            // something remains selected. When the list empties it falls back to the character or
            // hides the viewer.
            if (_selectIndexList.Count > 0)
            {
                SetViewer(ElementType.ET_EQUIP, _equipBasic.GetIndex());
            }
            else
            {
                if (_viewerCardInfo != null && _viewerCardInfo.GetCharInvenIndex() != 0)
                {
                    SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
                }
                else
                {
                    _objectEquipViewer.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// ET_EQUIP writes into _viewerCardInfo, so it needs a non-null info. The other index is reset
    /// to zero first and set again only in normal mode; sell and disassemble modes pass the raw
    /// index instead.
    /// </summary>
    private void SetViewer(ElementType _type, uint _index)
    {
        switch (_type)
        {
            case ElementType.ET_CHAR:
                _objectSlotEffect.SetActive(false);
                _objectEquipViewer.SetActive(false);
                _objectCharViewer.SetActive(true);

                _objectCharViewer.SendMessage("SetColor", 1.0f);
                _transCharViewer.localPosition = Vector3.zero;
                _objectCharViewer.SendMessage("SetInvenIndex", _index);
                _objectCharViewer.SendMessage("SetViewerType", GameUtil.ParseInt(3));
                break;

            case ElementType.ET_EQUIP:
                _viewerCardInfo.SetOtherInvenIndex(0);
                _objectCharViewer.SetActive(false);
                _objectEquipViewer.SetActive(true);

                if (_managementType == InvenManagementType.IMT_NONE)
                {
                    _viewerCardInfo.SetOtherInvenIndex(_index);
                    _objectEquipViewer.SendMessage("SetEquipmentBasicBySmallMenu", _viewerCardInfo);
                }
                else
                {
                    _objectEquipViewer.SendMessage("SetEquipInvenIndex", _index);
                }
                break;
        }
    }

    /// <summary>
    /// Runs when the yes/no box built in OnClickSellOrDisassemble is confirmed, since that box
    /// names this object as its target. Sell and disassemble both finish in
    /// OnCompleteEquipmentReward.
    /// </summary>
    private void OnMsgOk()
    {
        if (_managementType == InvenManagementType.IMT_SELL)
        {
            WebServerModule.instance.Request(new EquipmentSaleReward(_selectIndexList, OnCompleteEquipmentReward));
        }
        else if (_managementType == InvenManagementType.IMT_DISASSEMBLE)
        {
            WebServerModule.instance.Request(new DisassembleEquipRequest(_selectIndexList, OnCompleteEquipmentReward));
        }
    }

    /// <summary>
    /// Callback named in OnClickAddSLot; refreshes the count title and the grid's slot range after
    /// slots are added.
    /// </summary>
    private void OnCompleteInventoryOpen()
    {
        SetTitle();
        _objectInvenGrid.SendMessage("UpdateMinMaxSlot");
    }

    private void OnMsgX()
    {
    }
    #endregion

    #region Event Function
    /// <summary>
    /// SetCharCardViewer runs here and may run again inside OnClose, which this message reaches on
    /// the same GameObject.
    /// </summary>
    public void CloseEquipmentInventory()
    {
        if (_objectEventTrigger != null)
        {
            SetCharCardViewer();
        }

        gameObject.SendMessage("OnClose");
    }

    public void OnClickSellModeOpen()
    {
        SetSaleType(InvenManagementType.IMT_SELL);
        _objectInvenGrid.SendMessage("UpdateGridItem");
    }

    public void OnClickDisassembleModeOpen()
    {
        SetSaleType(InvenManagementType.IMT_DISASSEMBLE);
        _objectInvenGrid.SendMessage("UpdateGridItem");
    }

    /// <summary>
    /// Returning to normal mode reselects: the character if one is set, otherwise the first
    /// equipment by array position. SetSaleType dereferences _viewerCardInfo, so this must only run
    /// while info exists.
    /// </summary>
    public void OnClickModeCancle()
    {
        SetSaleType(InvenManagementType.IMT_NONE);
        _objectInvenGrid.SendMessage("UpdateGridItem");

        if (_viewerCardInfo.GetCharInvenIndex() != 0)
        {
            SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
        }
        else
        {
            EquipInvenBasic equipBasic = EquipInvenManager.GetEquipInvenByArray(0);

            if (equipBasic == null)
            {
                _objectCharViewer.SetActive(false);
                _objectEquipViewer.SetActive(false);
            }
            else
            {
                SetViewer(ElementType.ET_EQUIP, equipBasic.GetIndex());
                _selectIndexList.Add(equipBasic.GetIndex());
                _objectInvenGrid.SendMessage("SetSelectIndexList", _selectIndexList);
            }
        }
    }

    /// <summary>
    /// Builds the confirmation text and opens a yes/no box whose Yes leads to OnMsgOk. An empty
    /// selection shows message 1286 instead. Any selected index that no longer resolves aborts
    /// without a box.
    /// </summary>
    public void OnClickSellOrDisassemble()
    {
        if (_managementType == InvenManagementType.IMT_NONE)
        {
            return;
        }

        if (_selectIndexList.Count == 0)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1286), null, MsgBoxType.MSG_BASE));
            return;
        }

        bool bWaringSale = false;
        string _iconPath = GameDefaultData._msgBoxIconChar1path;
        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < _selectIndexList.Count; i++)
        {
            EquipInvenBasic equipBasic = EquipInvenManager.GetEquipInvenByIndex(_selectIndexList[i]);

            if (equipBasic == null)
            {
                GameUtil.Log("ManagerContain EquipInvenBasic is null InvenIdex : " + _selectIndexList[i]);
                return;
            }

            EquipmentBasic basic = equipBasic.GetBasic();

            if (basic == null)
            {
                GameUtil.Log("ManagerContain EquipmentBasic is null equipCode : " + equipBasic.GetCode());
                return;
            }

            // The warning prefix and the alternate icon are added at most once, on the first
            // selected item found in the warning list.
            if (!bWaringSale && equipBasic.IsIncludeWarningList())
            {
                bWaringSale = true;
                builder.Append(LocalTextData.GetLocalText(2264)).Append(LocalTextData.GetLocalText(2293)); ;
                _iconPath = GameDefaultData._msgBoxIconChar2path;
            }
        }

        // The text names only the first selected item as "[" + text 57 + star + " " + name + "]";
        // the rest are counted.
        EquipInvenBasic firstEquipInven = EquipInvenManager.GetEquipInvenByIndex(_selectIndexList[0]);
        EquipmentBasic firstEquipBasic = firstEquipInven.GetBasic();
        builder.Append("[").Append(LocalTextData.GetLocalText(57)).Append(firstEquipBasic._mainBasic._star).Append(" ").Append(firstEquipBasic._mainBasic._name).Append("]");

        if (_managementType == InvenManagementType.IMT_SELL)
        {
            // With 3 items selected the suffix is text 1281, " 2", text 1284, a newline and the
            // mode's closing text; with one item only texts 54 and the closing text follow.
            if (_selectIndexList.Count > 1)
            {
                builder.Append(LocalTextData.GetLocalText(1281)).Append(" ").Append(_selectIndexList.Count - 1).Append(LocalTextData.GetLocalText(1284)).Append("\n").Append(LocalTextData.GetLocalText(1283));
            }
            else
            {
                builder.Append(LocalTextData.GetLocalText(54)).Append(LocalTextData.GetLocalText(1283));
            }
        }
        else if (_managementType == InvenManagementType.IMT_DISASSEMBLE)
        {
            if (_selectIndexList.Count > 1)
            {
                builder.Append(LocalTextData.GetLocalText(1281)).Append(" ").Append(_selectIndexList.Count - 1).Append(LocalTextData.GetLocalText(1284)).Append("\n").Append(LocalTextData.GetLocalText(2497));
            }
            else
            {
                builder.Append(LocalTextData.GetLocalText(54)).Append(LocalTextData.GetLocalText(2497));
            }
        }

        if (builder.Length > 0)
        {
            _objectMessageBox.SetActive(true);
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(builder.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0.0f, MsgCommandType.MCT_NONE, LocalTextData.GetLocalText(2167), LocalTextData.GetLocalText(1693), _iconPath));
        }
    }

    public void OnClickAddSLot()
    {
        if (InventoryMaxCheckManager.instance)
        {
            InventoryMaxCheckManager.instance.OnAddSlotByType(ElementType.ET_EQUIP, gameObject, "OnCompleteInventoryOpen");
        }
    }

    /// <summary>
    /// Only works in normal mode with one selected item. Items without a growth-up code get message
    /// 6782 below the parsing star threshold and 6784 otherwise. Items for which IsNextEquipGrade
    /// is true get 6783. Only the remaining items open the modal.
    /// </summary>
    public void OnClickEquipGrowthup()
    {
        if (_managementType != InvenManagementType.IMT_NONE)
        {
            return;
        }

        if (_selectIndexList.Count == 0)
        {
            if(FindObjectManager.instance)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6788), null, MsgBoxType.MSG_BASE));
            return;
        }

        EquipInvenBasic _equipBasic = EquipInvenManager.GetEquipInvenByIndex(_selectIndexList[0]);
        
        if (_equipBasic == null)
            return;

        EquipmentBasic basic = _equipBasic.GetBasic();
        
        if (basic == null)
            return;

        if (basic._mainBasic._runeGrowthupCode == 0)
        {
            if(_equipBasic.GetStar() < EquipmentInfoData.GetRuneParsingAbleStar())
            {
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6782), null, MsgBoxType.MSG_BASE));
            }
            else
            {
                if (FindObjectManager.instance)
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6784), null, MsgBoxType.MSG_BASE));
            }
            return;
        }
        else if( EquipmentInfoData.IsNextEquipGrade(basic._subBasic._powerGrade) )
        {
            if (FindObjectManager.instance)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6783), null, MsgBoxType.MSG_BASE));
            return;
        }

        // The modal is looked up by name once and cached; if the lookup fails nothing opens and it
        // is retried on the next click.
        if (_objectEquipGrowWindow == null)
        {
            _objectEquipGrowWindow = FindObjectManager.instance.GetObject("EquipmentGrowWindow - Modal");
        }

        if (_objectEquipGrowWindow != null)
        {
            _objectEquipGrowWindow.SetActive(true);
            _objectEquipGrowWindow.SendMessage("OnOpenWindow", new EquipmentGrowthWindowOpenData(0, _selectIndexList[0]));
        }
    }
    #endregion



    /// <summary>
    /// Removes the processed items locally before the selection is cleared, because removal reads
    /// the same list. The window stays in its current mode with a zero total, and the sell UI is
    /// reset by resending the mode.
    /// </summary>
    private void OnCompleteEquipmentReward()
    {
        EquipInvenManager.RemoveInvenByClient(_selectIndexList);
        _objectInvenGrid.SendMessage("UpdateEquipInvenList");

        _saleValue = 0;
        _selectIndexList.Clear();
        _objectSellUI.SendMessage("SetSaleType", (int)_managementType);

        if (_viewerCardInfo.GetCharInvenIndex() != 0)
        {
            SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());
        }
        else
        {
            _objectCharViewer.SetActive(false);
            _objectEquipViewer.SetActive(false);
        }

        NextSellOk();
        SetTitle();
    }

    /// <summary>
    /// Shows a confirmation that closes itself after 1.5 seconds; the text depends on which mode
    /// completed.
    /// </summary>
    private void NextSellOk()
    {
        _objectMessageBox.SetActive(true);

        if (_managementType == InvenManagementType.IMT_SELL)
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(56), null, MsgBoxType.MSG_TIMECLOSE, 1.5f));
        else if (_managementType == InvenManagementType.IMT_DISASSEMBLE)
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2498), null, MsgBoxType.MSG_TIMECLOSE, 1.5f));
        else
            _objectMessageBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2052), null, MsgBoxType.MSG_TIMECLOSE, 1.5f));
    }

    /// <summary>
    /// Return path from the upgrade window. A non-zero other index reselects that equipment.
    /// Otherwise the character's battle data is refreshed from the inventory when both exist, and
    /// the whole window reinitialises with the returned info.
    /// </summary>
    private void UpgradeWindowCloseWindowData(ViewerCardInfo _viewerInfoData)
    {
        if (_viewerInfoData.GetOtherInvenIndex() != 0)
        {
            SelectEquipInvenItem(_viewerInfoData.GetOtherInvenIndex());
        }
        else
        {
            if (_viewerInfoData.GetCharInvenIndex() != 0 && _viewerInfoData.GetBattleCharData() != null)
            {
                CharInvenBasic _basic = CharInvenManager.GetCharInvenByIndex(_viewerInfoData.GetCharInvenIndex());

                if (null != _basic)
                {
                    _viewerInfoData.GetBattleCharData().SetBattleChar(GameUtil.ConvertSimpleByCharInven(_basic));
                }
            }

            _viewerCardInfo = _viewerInfoData;
            InitEquipmentWindow();
        }
    }

    private void UpdateInven()
    {
        _objectInvenGrid.SendMessage("UpdateEquipInvenList");
        SetTitle();
    }
    
    /// <summary>
    /// The slot value is cast to EquipSlotState. The focus effect appears only when that slot holds
    /// equipment (non-zero), at the matching entry of _posFocusEff. It relies on the current
    /// character index resolving to an inventory entry.
    /// </summary>
    private void UpdateCharacterViewer(int _slotState)
    {
        SetCharCardViewer();
        // 슬롯 업데이트
        SetViewer(ElementType.ET_CHAR, _viewerCardInfo.GetCharInvenIndex());

        CharInvenBasic _basic = CharInvenManager.GetCharInvenByIndex(_viewerCardInfo.GetCharInvenIndex());

        _objectSlotEffect.SetActive(false);
        _objectCharViewer.SendMessage("SetEffectTransform", _objectSlotEffect);

        switch ((EquipSlotState)_slotState)
        {
            case EquipSlotState.ESS_SLOT1:
                if (_basic.GetSlot1() != 0)
                {
                    _objectSlotEffect.SetActive(true);
                    _transSlotEffect.localPosition = _posFocusEff[0];
                }
                break;
            case EquipSlotState.ESS_SLOT2:
                if (_basic.GetSlot2() != 0)
                {
                    _objectSlotEffect.SetActive(true);
                    _transSlotEffect.localPosition = _posFocusEff[1];
                }
                break;
        }
    }

    /// <summary>
    /// Moves one step back in the character sort order and slides the viewer in from
    /// -_eventMoveDistance; ChangeButtonEnable disables this button at the first character.
    /// </summary>
    public void OnClickPrev()
    {
        uint _charIndex = _viewerCardInfo.GetCharInvenIndex();

        if (_charIndex != 0)
        {
            // Stopping the previous slide first keeps two coroutines from writing the viewer
            // position at once.
            ShowInvenCharByArray(CharInvenManager.GetCharItemSortArrayByIndex(_charIndex) - 1);
            StopCoroutine("CharViewerMoveAction");
            StartCoroutine("CharViewerMoveAction", -_eventMoveDistance);
        }
    }

    public void OnClickNext()
    {
        uint _charIndex = _viewerCardInfo.GetCharInvenIndex();

        if (_charIndex != 0)
        {
            ShowInvenCharByArray(CharInvenManager.GetCharItemSortArrayByIndex(_charIndex) + 1);
            StopCoroutine("CharViewerMoveAction");
            StartCoroutine("CharViewerMoveAction", _eventMoveDistance);
        }
    }

    /// <summary>
    /// An array position with no character leaves the current info unchanged. A found character
    /// gets new battle data and a fresh ViewerCardInfo carrying its first slot and index.
    /// </summary>
    private void ShowInvenCharByArray(int _array)
    {
        CharInvenBasic _basic = CharInvenManager.GetCharSortInvenBasicByArray(_array);

        if (_basic != null)
        {
            BattleCharData _charInfo = new BattleCharData(GameUtil.ConvertSimpleByCharInven(_basic));
            ChangeCharEquipmentInfo(new ViewerCardInfo(2, _basic.GetSlot1(), 1, _basic.GetIndex(), 0, _charInfo, null, "OnCompleteClose"));
        }
    }

    /// <summary>
    /// Stores the new info, updates Prev/Next state and the counter, restarts the fade-in, then
    /// points the grid at the new character's equipment.
    /// </summary>
    private void ChangeCharEquipmentInfo(ViewerCardInfo _viewerInfoData)
    {
        _viewerCardInfo = _viewerInfoData;

        ChangeButtonEnable();

        StopCoroutine("CharViewerFadeInAction");
        StartCoroutine("CharViewerFadeInAction");

        _objectInvenGrid.SendMessage("SetEquipInventory", _viewerCardInfo);
    }

    /// <summary>
    /// Fades alpha from 0 to 1 over _eventSecFade real seconds. The first frame adds no time, so it
    /// shows 0. With 0.2 s and 0.05 s frames alpha goes 0.25, 0.5, 0.75, 1. Once time passes the
    /// limit alpha is forced to exactly 1.
    /// </summary>
    private IEnumerator CharViewerFadeInAction()
    {
        _objectCharViewer.SendMessage("SetColor", 0.0f);
        float _time = 0.0f, _prevTime = Time.realtimeSinceStartup;

        _objectCharViewer.SendMessage("SetBattleCharData", _viewerCardInfo.GetBattleCharData());

        while (true)
        {
            if (_time > _eventSecFade)
            {
                _objectCharViewer.SendMessage("SetColor", 1.0f);
                break;
            }

            _time += Time.realtimeSinceStartup - _prevTime;
            _prevTime = Time.realtimeSinceStartup;

            float _rate = _time / _eventSecFade;
            float _alpha = 1.0f * Mathf.Min(1.0f, _rate);
            _objectCharViewer.SendMessage("SetColor", _alpha);
            yield return null;
        }

        // WaitForSeconds counts scaled time, so multiplying by timeScale makes the pause about
        // half a real second at any non-zero scale.
        yield return new WaitForSeconds(0.5f * Time.timeScale);
        GameUtil.ReverseZPosByTranform(_transCharViewer);
    }

    /// <summary>
    /// Only acts in character mode. For example, with 5 sorted characters and the current one at
    /// position 0, Prev is disabled, Next enabled and the label reads "1/5".
    /// </summary>
    private void ChangeButtonEnable()
    {
        if (_viewerCardInfo == null)
            return;

        uint _index = _viewerCardInfo.GetCharInvenIndex();

        if (_index != 0) //캐릭터 장비창이라면
        {
            int _currCharArray = CharInvenManager.GetCharItemSortArrayByIndex(_index);
            int _maxCharCount = CharInvenManager.GetCharItemSortCount();

            bool bOn = false;

            _objectCharChangeButton.SetActive(true);

            if (_currCharArray > 0)
            {
                bOn = true;
            }

            _objectInvenSelectPrev.SendMessage("SetButtonEnable", bOn);

            bOn = false;

            if (_currCharArray < (_maxCharCount - 1))
            {
                bOn = true;
            }

            _objectInvenSelectNext.SendMessage("SetButtonEnable", bOn);

            _labelInvenCount.text = string.Format("{0}/{1}", _currCharArray + 1, _maxCharCount);
        }
    }

    /// <summary>
    /// Linear slide from (_startPosX,0,0) to zero over _eventSecMove real seconds: starting at -10
    /// with 0.2 s, the viewer is at x = -5 after 0.1 s. It snaps to zero once time passes the
    /// limit.
    /// </summary>
    private IEnumerator CharViewerMoveAction(float _startPosX)
    {
        Vector3 _startPos = new Vector3(_startPosX, 0, 0);
        Vector3 _targetPos = Vector3.zero;

        float _time = 0.0f, _prevTime = Time.realtimeSinceStartup;

        while (true)
        {
            if (_time > _eventSecMove)
            {
                _transCharViewer.localPosition = _targetPos;
                break;
            }

            _time += Time.realtimeSinceStartup - _prevTime;
            _prevTime = Time.realtimeSinceStartup;

            float _rate = _time / _eventSecMove;
            _transCharViewer.localPosition = _startPos - (_startPos - _targetPos) * _rate;
            yield return null;
        }
    }

    /// <summary>
    /// Shows owned equipment count over the user's inventory maximum; it is refreshed after
    /// opening, adding slots, selling and inventory updates.
    /// </summary>
    private void SetTitle()
    {
        _objectTitleInvenCount.SendMessage("SetText", string.Format("{0}/{1}", EquipInvenManager.GetCount(), UserDataManager.UserData.GetMaxEquipInventory()));
    }

    /// <summary>
    /// Clicking the active sort type flips the direction only for the default and inventory-index
    /// types; other types return without change. Choosing a new type always starts descending. The
    /// choice is stored in UserDataManager before the buttons and grid are refreshed.
    /// </summary>
    private void OnClickSortTypeButton(int _type)
    {
        if (UserDataManager.EquipInventorySortType == _type)
        {
            switch ((EquipSortType)_type)
            {
                case EquipSortType.EST_DEFAULT:
                case EquipSortType.EST_INVEN_INDEX:
                    UserDataManager.EquipInventorySortDescending = !UserDataManager.EquipInventorySortDescending;
                    break;
                default:
                    return;
            }
        }
        else
        {
            UserDataManager.EquipInventorySortDescending = true;
        }

        UserDataManager.EquipInventorySortType = _type;
        SetSortButtonList();
        _objectInvenGrid.SendMessage("UpdateGridItem");
    }

    /// <summary>
    /// Every sort button gets the current type and direction, so exactly the matching one can show
    /// as selected. The grid receives both as one EquipSortInfoData.
    /// </summary>
    private void SetSortButtonList()
    {
        for (int i = 0, iMax = _objectSortButtonList.Length; i < iMax; ++i)
        {
            _objectSortButtonList[i].SendMessage("SetSelectSortButton", UserDataManager.EquipInventorySortType);
            _objectSortButtonList[i].SendMessage("SetSortDecending", UserDataManager.EquipInventorySortDescending);
        }

        _objectInvenGrid.SendMessage("SetSortType", new EquipSortInfoData(UserDataManager.EquipInventorySortType, UserDataManager.EquipInventorySortDescending));
    }
}
