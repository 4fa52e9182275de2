/*
 * Runs a character growth screen for either evolution or awakening, chosen by _containType. The
 * user first picks a target character in an inventory window. The target's growth info then
 * decides whether the cost is a set number of material characters placed in slots or a list of
 * items shown on the currency panel. Child windows are driven only through SendMessage and receive
 * this object through SetEventTrigger. SelectWindow resets the shared selection state, and
 * OnSelectTarget switches between the target-select and material-select states while coroutines
 * animate the icons. OnGrowthUpClick validates the choice and opens a yes/no box; OnMsgOk sends
 * the server request, and OnCompleteEvolution updates local inventory and missions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;

using UnityEngine;

/// <summary>
/// Methods are reached by string name, both through SendMessage and through the "OnGrowthUpClick"
/// callback name handed to the currency panel. Renaming any of them breaks the link without a
/// compile error, and the same holds for the coroutines started by name.
/// </summary>
public class CharEvolutionContain : MonoBehaviour
{
    public GameObject _objectAbilltySimultorWindow;
    public GameObject _objectGrowEffectWindow;
    public GameObject _objectMainModalWindow;
    public GameObject _objectInventory;
    public UILabel _labelHighTitle;
    public UILabel _labelMidleTitle;
    public GameObject _targetIconObject;
    public GameObject _targetIconNextObject;
    public Transform _transformTargetIcon;
    public Transform _transformTargetNextIcon;
    public GameObject[] _objectStuffIconList;
    public GameObject _objectTitle1;
    public GameObject _objectTitle2;
    public GameObject _objectLine;
    public GameObject _objectEvolutionInven;
    public GameObject _objectEvolutionTable;
    public GameObject[] _objectInfoIcon;
    public GameObject _objectCurrency;
    public GameObject _objectMsgBox;
    public GameObject _objectTutorialButton;
    /// <summary>
    /// Sent as an int to the currency panel, the inventory and the server request. Only
    /// GWT_EVOLUTION and GWT_AWAKEN get titles and mission updates.
    /// </summary>
    [HideInInspector]
    public GrowthWindowType _containType = GrowthWindowType.NONE_MAX;

    /// <summary>
    /// Unique inventory index of the chosen target; 0 means no target, and OnGrowthUpClick refuses
    /// to proceed while it is 0.
    /// </summary>
    private uint _targetIndex = 0;
    /// <summary>
    /// Assigned on every nonzero target selection and may be null if the lookup fails.
    /// </summary>
    private CharInvenBasic _slectCharinvenBasic;
    /// <summary>
    /// Material character indices in slot order; slot i displays entry i, and OnSelectStuff keeps
    /// the count at or below _stuffMaxCount.
    /// </summary>
    private List<uint> _stuffIndexList = new List<uint>();
    /// <summary>
    /// Required items when growth is paid with items; null when it is paid with characters or after
    /// InitStuffList.
    /// </summary>
    private List<CharGrowthResource> _requireResourceList;
    /// <summary>
    /// Reused between requests and holds at most one entry, which OnMsgOk overwrites.
    /// </summary>
    private List<CharGrowthUpRequestData> _requestList = new List<CharGrowthUpRequestData>();
    /// <summary>
    /// Number of material slots needed; OnGrowthUpClick demands an exact match, so 2 picked out of
    /// 3 is refused with text 42.
    /// </summary>
    private int _stuffMaxCount;
    private int _stuffMinLevel;
    private int _requireGold;
    /// <summary>
    /// Used both as the slot tween length and as the wait in DisableStuffProcess.
    /// </summary>
    private float _stuffMovingSec = 0.2f;
    private GrowInvenState _growInvenState;
    private uint _reserveSelectTargetIndex;

    /// <summary>
    /// Target icons rest at y = 99; once a target is selected, the current icon slides to x = -150
    /// and the next-form icon to x = +150.
    /// </summary>
    private float _maxXpos = 150;
    private float _maxYpos = 99;
    public GameObject _charCardWindow;


    void Awake()
    {
        // Registers this object as the receiver for both target icons; the next-form icon is
        // activated before it is sent the trigger.
        _targetIconObject.SendMessage("SetEventTrigger", this.gameObject);

        _targetIconNextObject.SetActive(true);
        _targetIconNextObject.SendMessage("SetEventTrigger", this.gameObject);
    }

    /// <summary>
    /// Rebuilds the currency panel on every enable and points its confirm callback at
    /// OnGrowthUpClick, so the confirm button ends up here.
    /// </summary>
    private void OnEnable()
    {
        _objectCurrency.SetActive(true);
        _objectCurrency.SendMessage("Initialize", (int)_containType);
        _objectCurrency.SendMessage("SetEventTrigger", this.gameObject);
        _objectCurrency.SendMessage("SetEventFunction", "OnGrowthUpClick");

        if (_containType == GrowthWindowType.GWT_EVOLUTION)
        {
            _labelHighTitle.text = LocalTextData.GetLocalText(10165);
            _labelMidleTitle.text = LocalTextData.GetLocalText(10166);
        }
        else if (_containType == GrowthWindowType.GWT_AWAKEN)
        {
            _labelHighTitle.text = LocalTextData.GetLocalText(10163);
            _labelMidleTitle.text = LocalTextData.GetLocalText(10161);
        }
    }

    private void OnDisable()
    {
        // When IsNotChangeLevel reports true, cleanup is skipped and coroutines, slots and the
        // currency panel are left as they were.
        if (LoadingManager.IsNotChangeLevel())
            return;

        StopCoroutine("StuffFadeEffect");
        StopCoroutine("StuffMovingEvent");
        StopAllCoroutines();
        for (int i = 0; i < _objectStuffIconList.Length; ++i)
        {
            _objectStuffIconList[i].SetActive(false);
        }

        _objectCurrency.SetActive(false);
    }

    /// <summary>
    /// Refreshes the gold cost shown on the currency panel, but only while the panel is visible.
    /// </summary>
    private void OnMoveScreenIn()
    {
        if (_objectCurrency.activeInHierarchy)
        {
            _objectCurrency.SendMessage("SetCurrencyGold", _requireGold);
        }
    } 

    /// <summary>
    /// Resets the screen for a new selection: both icons return to (0, 99), the panels are shown
    /// and material state is cleared. The inventory is then initialised and sorted, and the state
    /// becomes target selection. _targetIndex is not reset here.
    /// </summary>
    void SelectWindow()
    {
        StopAllCoroutines();

        if (_objectTutorialButton)
        {
            _objectTutorialButton.SetActive(true);
        }

        _transformTargetIcon.localPosition = new Vector3(0, _maxYpos, 0);
        _transformTargetNextIcon.localPosition = new Vector3(0, _maxYpos, 0);
        _targetIconNextObject.SetActive(false);

        for (int i = 0; i < _objectInfoIcon.Length; i++)
            _objectInfoIcon[i].SetActive(false);

        _objectInventory.SetActive(true);
        _objectEvolutionInven.SetActive(true);
        _objectEvolutionTable.SetActive(true);
        _objectLine.SetActive(true);
        _objectTitle1.SetActive(true);
        _objectTitle2.SetActive(true);
        _targetIconObject.SetActive(true);
        _objectCurrency.SetActive(true);
        _requireResourceList = null;
        _stuffMaxCount = 0;
        _stuffMinLevel = 0;
        
        // Runs before SetState, so the slot refresh in SetState sees an empty material list.
        InitStuffList();

        _objectInventory.SendMessage("SetEventTrigger", this.gameObject);
        _objectInventory.SendMessage("InitializeInventory", (int)_containType);
        _objectInventory.SendMessage("SetSortType", new SortInfoData(12, true, false, 5));
        SetState(GrowInvenState.GIS_TARGET_SELECT);
    }

    void UnSelectWindow()
    {
       
        _objectInventory.SetActive(false);
        StopAllCoroutines();
    }

    /// <summary>
    /// A zero index is ignored; a nonzero index is forwarded to the inventory once and the field is
    /// cleared straight away.
    /// </summary>
    private void ReserveSelectTargetIndex(UInt32 _index)
    {
        _reserveSelectTargetIndex = _index;

        if (_reserveSelectTargetIndex != 0)
        {
            _objectInventory.SendMessage("SetGrowTargetCharIndex", _reserveSelectTargetIndex);
            _reserveSelectTargetIndex = 0;
        }
    }

    /// <summary>
    /// The inventory calls this with the chosen target's index, or with 0 when the target is
    /// cleared. A nonzero index loads cost data, spreads the icons and enters material selection.
    /// Zero returns to target selection, centres the icons and retracts the slots.
    /// </summary>
    void OnSelectTarget(UInt32 _uniqueIndex)
    {
        _targetIndex = _uniqueIndex;
        _targetIconObject.SendMessage("SetInvenIndex", _targetIndex);

        if (_targetIndex != 0)
        {            
            _slectCharinvenBasic = CharInvenManager.GetCharInvenByIndex(_targetIndex);

            if (_slectCharinvenBasic != null)
            {
                CharGrowthBasic charGrowInfo = _slectCharinvenBasic.GetGrowthInfo();

                _requireGold = charGrowInfo._growGoldValue;
                             
                // Character-paid growth sets the slot count and minimum material level and
                // animates the slots out. Item-paid growth sets _stuffMaxCount to 0, so
                // OnSelectStuff rejects every material and the count check in OnGrowthUpClick
                // passes with an empty list.
                if (charGrowInfo.IsResourceByChar() == true)
                {
                    _stuffMaxCount = charGrowInfo._growResourceCharCount;
                    _stuffMinLevel = charGrowInfo._growResourceCharLevel;
                    _objectCurrency.SendMessage("SetCurrencyResourceIconDisable");

                    MoveStuffProcess(_stuffMaxCount);
                }
                else
                {
                    _stuffMaxCount = 0;
                    _requireResourceList = charGrowInfo.GetGrowthResourceList();
                    _objectCurrency.SendMessage("SetCurrencyResource", _requireResourceList);
                }


                _objectCurrency.SendMessage("SetCurrencyGold", _requireGold);

                _targetIconNextObject.SetActive(true);
                _targetIconNextObject.SendMessage("SetNextEvolutionIndex", _targetIndex);
            }

            // StopCoroutine by string stops only coroutines started by string, which matches the
            // named StartCoroutine on the next line.
            StopCoroutine("MoveProcess");
            // The state is set after the move starts here but before it in the clearing branch;
            // both orders end with the inventory told the new state.
            StartCoroutine("MoveProcess", _maxXpos);

            SetState(GrowInvenState.GIS_STUFF_SELECT);
        }
        else
        {
            SetState(GrowInvenState.GIS_TARGET_SELECT);

            // Like the select branch, this stops an earlier MoveProcess first.
            StopCoroutine("MoveProcess");
            StartCoroutine("MoveProcess", 0f);

            // Runs alongside the centring move and hides the slots once they have slid back.
            StartCoroutine("DisableStuffProcess");
        }

        _objectInventory.SendMessage("UpdateGridItem");
    }

    void OnUnSelectTarget(UInt32 _uniqueIndex)
    {
        
    }

    private void InitStuffList()
    {
        _stuffMaxCount = 0;
        _stuffIndexList.Clear();
        _requireResourceList = null;
        
        UpdateStuffIconList();

    }
  

    /// <summary>
    /// Rejects the leader character and characters in a duel, new-star duel or guild defence deck.
    /// Each rejection shows its own timed message and makes the inventory unselect the entry.
    /// Otherwise the index is appended only while slots remain, so with a maximum of 2 and 2
    /// already chosen, a third pick is unselected.
    /// </summary>
    void OnSelectStuff(UInt32 _uniqueIndex)
    {
        if (_uniqueIndex == UserDataManager.UserData.GetLeaderChar())
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(1006), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                        MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            _objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
            _objectInventory.SendMessage("UpdateGridItem");
            return;
        }
        
        if (CharDeckManager.GetDuelDeckArrayByInvenIndex(_uniqueIndex) != -1)
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2349), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                        MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            _objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
            _objectInventory.SendMessage("UpdateGridItem");
            return;
        }
        
        else if (CharDeckManager.GetNewStarDuelDeckArrayByInvenIndex(_uniqueIndex) != -1)
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2860), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                        MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            _objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
            _objectInventory.SendMessage("UpdateGridItem");
            return;
        }
        else if (CharDeckManager.GetGuildDefenceDeckArrayByInvenIndex(_uniqueIndex) != -1)
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2993), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                        MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            _objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
            _objectInventory.SendMessage("UpdateGridItem");
            return;
        }
        if (_stuffIndexList.Count >= _stuffMaxCount)
        {
            _objectInventory.SendMessage("OnUnSelect", _uniqueIndex);
        }
        else
        {
            _stuffIndexList.Add(_uniqueIndex);
        }
        
        _objectInventory.SendMessage("UpdateGridItem");

        UpdateStuffIconList();
    }

    /// <summary>
    /// Ignores the target's own index, so unselecting the target in the inventory leaves the
    /// material list alone. The loop tells the inventory to unselect only the first match, and
    /// List.Remove likewise drops only the first occurrence.
    /// </summary>
    void OnUnSelectStuff(UInt32 _uniqueIndex)
    {
        if (_uniqueIndex == _targetIndex)
            return;

        for (int i = 0; i < _stuffIndexList.Count; ++i)
        {
            if (_stuffIndexList[i] == _uniqueIndex)
            {
                _objectInventory.SendMessage("OnUnSelect", _stuffIndexList[i]);
                _objectInventory.SendMessage("UpdateGridItem");
                break;
            }
        }

        if (_stuffIndexList.Contains(_uniqueIndex))
        {
            _stuffIndexList.Remove(_uniqueIndex);
        }

        UpdateStuffIconList();
    }

    /// <summary>
    /// Both states make sure the currency panel is active, but only target selection re-runs its
    /// Initialize. Slots are refreshed before the inventory is told the new state.
    /// </summary>
    void SetState(GrowInvenState _state)
    {
        _growInvenState = _state;

        if (_growInvenState == GrowInvenState.GIS_TARGET_SELECT)
        {
            if (_objectCurrency.activeInHierarchy == false)
            {
                _objectCurrency.SetActive(true);
            }

            _objectCurrency.SendMessage("Initialize", (int)_containType);
        }
        else if (_growInvenState == GrowInvenState.GIS_STUFF_SELECT)
        {
            if (_objectCurrency.activeInHierarchy == false)
            {
                _objectCurrency.SetActive(true);
            }
        }

        UpdateStuffIconList();
        _objectInventory.SendMessage("SetGrowInvenState", _growInvenState);
    }

    /// <summary>
    /// Hides every slot when there is no target or the growth is item-paid. Otherwise only active
    /// slots are updated, which after MoveStuffProcess are the first _stuffMaxCount. Filled slots
    /// get their index with the warning flag on, and the rest get index 0. With 3 slots and 2
    /// picks, slots 0 and 1 show characters and slot 2 gets 0.
    /// </summary>
    private void UpdateStuffIconList()
    {
        if (_slectCharinvenBasic == null || _slectCharinvenBasic.GetGrowthInfo().IsResourceByChar() == false)
        {
            for (int i = 0; i < _objectStuffIconList.Length; ++i)
            {
                _objectStuffIconList[i].SetActive(false);
            }
            return;
        }

        UInt32 nullIndex = 0;
        bool warnning = true;

        for (int i = 0; i < _objectStuffIconList.Length; ++i)
        {
            if (_objectStuffIconList[i].activeInHierarchy == false)
                continue;

            if (i < _stuffIndexList.Count)
            {
                _objectStuffIconList[i].SendMessage("SetEventTrigger", this.gameObject);
                _objectStuffIconList[i].SendMessage("SetInvenIndex", _stuffIndexList[i]);
                _objectStuffIconList[i].SendMessage("SetIncludeWarning", warnning);
            }
            else
            {
                _objectStuffIconList[i].SendMessage("SetEventTrigger", this.gameObject);
                _objectStuffIconList[i].SendMessage("SetInvenIndex", nullIndex);
            }           
        }
    }

    /// <summary>
    /// Checks run in a fixed order, and each failure shows a message and returns: target and slot
    /// count, then gold, then material level or item stock, then maximum level outside awakening.
    /// Only when all pass does it build the confirmation text and open a yes/no box whose answer
    /// comes back to this object.
    /// </summary>
    public void OnGrowthUpClick()
    {
        string msg = string.Empty;

        if (_targetIndex == 0 || _stuffMaxCount != _stuffIndexList.Count)
        {
            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(42), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                 MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }
        if (_requireGold > UserDataManager.UserData.GetGold())
        {
            // Lack of gold opens a shop prompt on the gold tab only when FindObjectManager has an
            // instance; either way nothing further happens.
            if (FindObjectManager.instance != null)
            {
                FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD,false));
            }            

            return;
        }

        if (_slectCharinvenBasic.GetGrowthInfo().IsResourceByChar() == true)
        {
            for (int i = 0; i < _stuffIndexList.Count; ++i)
            {
                CharInvenBasic invenbase = CharInvenManager.GetCharInvenByIndex(_stuffIndexList[i]);

                if (invenbase == null || invenbase.GetLevel() < _stuffMinLevel)
                {
                    msg = LocalTextData.GetLocalText(1387);
                    // Text 1387 gets every "@" replaced by the required level, so a minimum of 30
                    // puts 30 in each placeholder.
                    msg = msg.Replace("@", _stuffMinLevel.ToString());
                    _objectMsgBox.SetActive(true);
                    _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(msg, null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                 MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    return;
                }
            }
        }
        else
        {
            // Each required item must be held in at least its listed count; a missing inventory
            // entry counts as a shortage.
            for (int i = 0; i < _requireResourceList.Count; ++i)
            {
                CharGrowthResource itemData = _requireResourceList[i];
                ItemInvenBasic invenBasic = ItemInvenManager.GetItemInvenByCode(itemData._code);

                if (invenBasic == null || invenBasic.GetCount() < _requireResourceList[i]._count)
                {
                    _objectMsgBox.SetActive(true);
                    _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(218), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                 MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                    return;
                }
            }
        }

        // The target must be at maximum level before evolution, while awakening skips this check.
        if (_containType != GrowthWindowType.GWT_AWAKEN && _slectCharinvenBasic.IsMaxLevel() == false)
        {
            msg = LocalTextData.GetLocalText(62);

            if (_containType == GrowthWindowType.GWT_EVOLUTION)
                msg = msg.Replace("@", LocalTextData.GetLocalText(215));
            else if (_containType == GrowthWindowType.GWT_AWAKEN)
                msg = msg.Replace("@", LocalTextData.GetLocalText(216));

            _objectMsgBox.SetActive(true);
            _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(msg, null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                 MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            return;
        }
        
        if (_containType == GrowthWindowType.GWT_EVOLUTION)
        {
            for (int i = 0, cnt = _stuffIndexList.Count; i < cnt; ++i)
            {
                CharInvenBasic invenBasic = CharInvenManager.GetCharInvenByIndex(_stuffIndexList[i]);

                if (null != invenBasic && true == invenBasic.IsIncludeWarningList())
                {
                    // The warning line goes in front of the confirmation text, and the later
                    // Replace("@") runs over both lines.
                    msg += string.Format("{0}\n", LocalTextData.GetLocalText(2263));
                    break;
                }
            }
        }

        msg += LocalTextData.GetLocalText(229);

        // contextId stays 0 for any type other than evolution or awakening.
        int contextId = 0;
        if (_containType == GrowthWindowType.GWT_EVOLUTION)
        {
            contextId = 2189;
			msg = msg.Replace("@", LocalTextData.GetLocalText(215));
        }
        else if (_containType == GrowthWindowType.GWT_AWAKEN)
        {
            contextId = 2190;
			msg = msg.Replace("@", LocalTextData.GetLocalText(216));
		}

        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(msg, gameObject, MsgBoxType.MSG_YESNO, 0f, contextId, 1693));
    }

    /// <summary>
    /// Reached from the confirmation box. The single request entry is retargeted and its material
    /// list is cleared and refilled by AddRange, which copies the current indices. For item-paid
    /// growth that list is empty. The server reply calls OnCompleteEvolution.
    /// </summary>
    void OnMsgOk()
    {
        if (_requestList.Count == 0)
        {
            _requestList.Add(new CharGrowthUpRequestData(_slectCharinvenBasic.GetIndex()));
        }
        else
        {
            _requestList[0].TargetIndex = _slectCharinvenBasic.GetIndex();
            _requestList[0]._stuffList.Clear();

        }

        _requestList[0]._stuffList.AddRange(_stuffIndexList);

        WebServerModule.instance.Request(new CharGrowthUpRequest((int)_containType,_requestList, _requireGold, gameObject, OnCompleteEvolution));
    }

    void OnMsgX()
    {
        
    }

    /// <summary>
    /// Looks the target up again by index after the server reply and plays the growth effect with
    /// its code when it still exists, otherwise it only logs. Titles and the currency panel are
    /// hidden in both cases.
    /// </summary>
    void OnCompleteEvolution()
    {
        CharInvenBasic invenbase = CharInvenManager.GetCharInvenByIndex(_targetIndex);
        if (invenbase != null)
        {
            _objectGrowEffectWindow.SetActive(true);
            _objectGrowEffectWindow.SendMessage("SetEventTrigger", this.gameObject);
            _objectGrowEffectWindow.SendMessage("SetGrowEffectWindow", new GrowEffectWindowData((int)_containType, invenbase.GetCode(), 0f, 0f, 0f, 0f));
        }
        else
            GameUtil.Log("CharEvolutionContain ProcessEvolutionEvent CharInvenBasic is null");


        _objectTitle1.SetActive(false);
        _objectTitle2.SetActive(false);
        _objectCurrency.SetActive(false);

        if (_containType == GrowthWindowType.GWT_AWAKEN)
        {
            // Subtracts each item's listed count from the local inventory by passing a negative
            // amount. It needs _requireResourceList to be set, which happens only when the
            // target's growth is item-paid.
            for(int i = 0 ; i < _requireResourceList.Count; ++i)
            {
                CharGrowthResource itemdata = _requireResourceList[i];

                ItemInvenManager.AddInvenByClient(itemdata._code, 1, -_requireResourceList[i]._count);
            }

            MissionManager.CompleteMission((int)MissionType.MISSION_TYPE_CHAR_UPGRADE, 0, 1);
        }
        else if (_containType == GrowthWindowType.GWT_EVOLUTION)
        {
            MissionManager.CompleteMission((int)MissionType.MISSION_TYPE_CHAR_EVOLOTION, 0, 1);
		}
    }

    /// <summary>
    /// Closes the main modal once the growth effect window reports that it has finished.
    /// </summary>
    private void OnCompleteGrowEffect()
    {
        _objectMainModalWindow.SendMessage("OnClose");
    }

    /// <summary>
    /// Moves and scales one slot from its current place toward the target with the curve 1 - cos(p
    /// * π/2), which starts slowly and speeds up. Time advances at twice deltaTime, so the 0.2 s
    /// budget ends after about 0.1 s. At the halfway point p = 0.5, the eased value is about 0.293,
    /// so the slot has covered 29% of the distance.
    /// </summary>
    IEnumerator StuffMovingEvent(Transform _trans, Vector3 _tPos, Vector3 _tScale)
    {
        float _currentTime = 0f;
        float _eacSec = 1f - UnityEngine.Mathf.Cos(_currentTime * (Mathf.PI / 2));
        float _moveSec = _stuffMovingSec;
        Vector3 _startLeftPos = _trans.localPosition;

        while (true)
        {
            _currentTime += Time.deltaTime * 2f;
            if (_currentTime >= _moveSec)
            {
                // Snaps to the exact target on the last step so frame timing leaves no leftover
                // offset.
                _trans.localPosition = _tPos;
                _trans.localScale = _tScale;
                break;
            }

            _eacSec = 1f - UnityEngine.Mathf.Cos((_currentTime / _moveSec) * (Mathf.PI / 2));
            _trans.localScale = Vector3.one - (Vector3.one - _tScale) * _eacSec;
            _trans.localPosition = _startLeftPos - (_startLeftPos - _tPos) * _eacSec;

            yield return null;
        }

        // Waits one more frame before adjusting Z so that the final position is already applied.
        yield return null;

        GameUtil.ReverseZPosByTranform(_trans);
    }   

    /// <summary>
    /// Slides both target icons symmetrically to -_targetX and +_targetX at y = 99 over 0.2 s at
    /// normal speed, using the same curve as StuffMovingEvent. Info icons stay hidden during the
    /// move. Afterwards a nonzero target shows them, and 0 hides the next-form icon instead.
    /// </summary>
    IEnumerator MoveProcess(float _targetX)
    {
        float _sec = 0.2f;
        float _currentTime = 0;
		float _eacSec = 1f - UnityEngine.Mathf.Cos(_currentTime * (Mathf.PI / 2));
		Vector3 _nomalStartPos = _transformTargetIcon.localPosition;
        Vector3 _nextStartPos = _transformTargetNextIcon.localPosition;
        Vector3 _nomalTargetPos = new Vector3(-_targetX, _maxYpos, 0);
        Vector3 _nextTargetPos = new Vector3(_targetX, _maxYpos, 0);

        for (int i = 0; i < _objectInfoIcon.Length; i++)
			_objectInfoIcon[i].SetActive(false);

        while (true)
        {
            _currentTime += Time.deltaTime;

            if (_currentTime >= _sec)
            {
                _transformTargetIcon.localPosition = _nomalTargetPos;
                _transformTargetNextIcon.localPosition = _nextTargetPos;
                break;
            }

            _eacSec = 1f - UnityEngine.Mathf.Cos((_currentTime / _sec) * (Mathf.PI / 2));

            _transformTargetIcon.localPosition = _nomalStartPos - (_nomalStartPos - _nomalTargetPos) * _eacSec;
            _transformTargetNextIcon.localPosition = _nextStartPos - (_nextStartPos - _nextTargetPos) * _eacSec;
            
            yield return null;
        }

        if (_targetX != 0)
        {
            for (int i = 0; i < _objectInfoIcon.Length; i++)
                _objectInfoIcon[i].SetActive(true);
        }
        else
        {
            _targetIconNextObject.SetActive(false);
        }

        yield return null;

        GameUtil.ReverseZPosByTranform(_transformTargetIcon);
        GameUtil.ReverseZPosByTranform(_transformTargetNextIcon);
    }

    private void MoveStuffProcess(int _maxCount)
    {
        StopCoroutine("StuffMovingEvent");

        // Slots start at x = -55 * (n - 1) with a 102-unit step, so three slots land at x = -110,
        // -8 and 94. Each one starts from the origin at scale 1.
        Vector3 _startPos = new Vector3(-55 * (_maxCount - 1), 0, 0);

        for (int i = 0; i < _objectStuffIconList.Length; ++i)
        {
            if (i < _maxCount)
            {
                Transform _trans = _objectStuffIconList[i].transform;
                _trans.localPosition = Vector3.zero;
                _trans.localScale = Vector3.one;
                _objectStuffIconList[i].SetActive(true);

                StartCoroutine(StuffMovingEvent(_trans, new Vector3(_startPos.x + (102 * i), _startPos.y, _startPos.z), Vector3.one));
            }
            else
            {
                _objectStuffIconList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Slides every active slot back to the origin, then waits _stuffMovingSec, which is longer
    /// than the sped-up tween, before hiding them all.
    /// </summary>
    IEnumerator DisableStuffProcess()
    {
        StopCoroutine("StuffMovingEvent");

        for(int i = 0; i < _objectStuffIconList.Length; ++i)
        {
            if(_objectStuffIconList[i].activeSelf)
            {
                Transform _trans = _objectStuffIconList[i].transform;
                _objectStuffIconList[i].SetActive(true);

                StartCoroutine(StuffMovingEvent(_trans, Vector3.zero, Vector3.one));
            }
        }

        yield return new WaitForSeconds(_stuffMovingSec);

        for (int i = 0; i < _objectStuffIconList.Length; ++i)
        {
            if (_objectStuffIconList[i].activeSelf)
            {
                _objectStuffIconList[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Opens the character viewer for the current target's inventory index.
    /// </summary>
    public void OnSelectCurCharaterInfoView()
    {
        _objectMainModalWindow.SendMessage("ShowCharViewer", _targetIndex);
    }

    /// <summary>
    /// Previews the next form by copying the target's battle data and swapping in the next
    /// character code. Awakening keeps the current level, evolution forces level 1, and other types
    /// show only the code. A target must be selected, because charbase is dereferenced without a
    /// check.
    /// </summary>
    public void OnSelectNextCharaterInfoView()
    {
        CharInvenBasic charbase = CharInvenManager.GetCharInvenByIndex(_targetIndex);

        if (_containType == GrowthWindowType.GWT_AWAKEN)
        {
            SimpleBattleData tempdata = GameUtil.ConvertSimpleByCharInven(charbase);
            tempdata._code = charbase.GetCharBasic()._nextCharCode;
            _objectMainModalWindow.SendMessage("ShowCharViewerByBattleCharData", new BattleCharData(tempdata));
        }
        else if (_containType == GrowthWindowType.GWT_EVOLUTION)
        {
            SimpleBattleData tempdata = GameUtil.ConvertSimpleByCharInven(charbase);
            tempdata._code = charbase.GetCharBasic()._nextCharCode;
            tempdata._level = 1;
            _objectMainModalWindow.SendMessage("ShowCharViewerByBattleCharData", new BattleCharData(tempdata));
        }
        else
        {
            _objectMainModalWindow.SendMessage("ShowCharViewerByCode", charbase.GetCharBasic()._nextCharCode);
        }
    }

    /// <summary>
    /// Code 1 shows the item shortage text. Code 2 builds the mode name plus text 2060 with "@" set
    /// to the maximum level, then adds either the material-level text 2064 with the minimum level
    /// or text 2065. Any other code shows an empty message.
    /// </summary>
    public void ErrorMsgBox(int _result)
    {
		StringBuilder errorMsg = new StringBuilder();
        errorMsg.Length = 0;

        if (_result == 1)
        {
            errorMsg.Append(LocalTextData.GetLocalText(218));
        }
        else if (_result == 2)
        {
            if (_containType == GrowthWindowType.GWT_EVOLUTION)
                errorMsg.Append(LocalTextData.GetLocalText(215));
            else if (_containType == GrowthWindowType.GWT_AWAKEN)
                errorMsg.Append(LocalTextData.GetLocalText(216));

            errorMsg.Append(LocalTextData.GetLocalText(2060));
            // StringBuilder.Replace covers the whole builder, so this runs before text 2064 is
            // appended to keep the two placeholders apart.
            errorMsg.Replace("@", _slectCharinvenBasic.GetGrowthInfo()._maxLevel.ToString());

            if (_slectCharinvenBasic.GetGrowthInfo().IsResourceByChar() == true)
            {
                errorMsg.Append(LocalTextData.GetLocalText(2064));
                errorMsg.Replace("@", _stuffMinLevel.ToString());
            }
            else
            {
                errorMsg.Append(LocalTextData.GetLocalText(2065));
            }
        }

        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(errorMsg.ToString(), null, MsgBoxType.MSG_TIMECLOSE, 1.0f,
                                                 MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
    }

    /// <summary>
    /// Opens the stat simulator using the target's current character data and level; a target must
    /// already be selected.
    /// </summary>
    public void OnClickStatePreview()
    {
        _objectAbilltySimultorWindow.SetActive(true);
        _objectAbilltySimultorWindow.SendMessage("SetSimulator", new CharAbilltySimulatorData(_slectCharinvenBasic.GetCharBasic(), _slectCharinvenBasic.GetLevel()));
    }

    /// <summary>
    /// Unlike the other messages, this box uses the shadow OK type with no auto-close time.
    /// </summary>
    public void CostMaximumOutMsgBox()
    {
        _objectMsgBox.SetActive(true);
        _objectMsgBox.SendMessage("SetMessageBox", new MessageBoxData(LocalTextData.GetLocalText(2066), null, MsgBoxType.MSG_SHADOW_OK, 0f,
        MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
    }

    /// <summary>
    /// Opens the character viewer for a material slot's character by its inventory index.
    /// </summary>
    void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
    {
        _objectMainModalWindow.SendMessage("ShowCharViewer", _uIndex);
    }
}
