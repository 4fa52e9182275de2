/*
 * Shows a grid cell for one level-up request: the target character's icon, up to
 * _objectStuffIconArray.Length material slots, and the experience text and gauge. SetData stores a
 * CharGrowthUpRequestData, resolves the target inventory entry, and then fills the icon, the slots
 * and the exp info in that order. The request's _stuffList is shared state that slot refresh,
 * focus and auto-select all read. _objectInventory and _objectItemList come from SetGrowInventory
 * and SetItemList and must be set before any click or callback that messages them. Unity's
 * SendMessage can call private methods, so private members such as SetData, SelectItem and
 * OnUnSelectStuff can act as message receivers.
 */
using System;
using System.Text;
using UnityEngine;

public class CharLevelupTargetGridItem : MonoBehaviour
{
    public GameObject _objectSelectIcon;
    public Transform _transformTargetCharIcon;
    public GameObject[] _objectStuffIconArray;
    public GameObject _objectGainExp;
    public GameObject _objectRemainExp;
    public GameObject _objectLevelUpGauge;

    private GameObject _objectItemList;
    private GameObject _objectInventory;

    public Vector3 _stuffIconStartPos = Vector3.zero;
    public float _stuffIconDistanceX = 50f;
    public float _stuffIconDistanceY = 50f;

    public float _colorFadeSec = 1f;
    public float _colorFadeAlpha = 0.3f;

    /// <summary>
    /// Slots are laid out five per row, so ten slots make two rows.
    /// </summary>
    private int _maxStuffCount = 10;
    private int _lineStuffCount = 5;

    private GameObject _objectTargetCharIcon;

    private CharBasic _targetCharBasic;
    private CharInvenBasic _targetCharInvenBasic;
    private CharGrowthUpRequestData _growthUpData;
    private ColorFadeData _colorFadeData;

    private StringBuilder _sb = new StringBuilder();

    #region LIFE_CYCLE

    void Awake()
    {
        // The select icon fades from white at _colorFadeAlpha to opaque white, spending
        // _colorFadeSec on each leg.
        _colorFadeData = new ColorFadeData(new Color(1f, 1f, 1f, _colorFadeAlpha), _colorFadeSec, Color.white, _colorFadeSec);

        _objectTargetCharIcon = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Icon/CharIcon", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);

        Transform ioTransform = _objectTargetCharIcon.transform;
        // Assigning parent keeps the world transform, so local scale and position are reset
        // afterwards to sit exactly on the anchor.
        ioTransform.parent = _transformTargetCharIcon;
        ioTransform.localScale = Vector3.one;
        ioTransform.localPosition = Vector3.zero;

        // The icon is display-only and stays hidden until SetTargetChar finds a valid character.
        _objectTargetCharIcon.SendMessage("OnColliderEnabled", false);
        _objectTargetCharIcon.SetActive(false);

        InitStuffCharPos();
    }

    void OnDisable()
    {
        // Only active slots are cleared, and the loop stops at whichever is smaller,
        // _maxStuffCount or the array length.
        for (int i = 0; i < _maxStuffCount; ++i)
        {
            if (i < _objectStuffIconArray.Length)
            {
                if (_objectStuffIconArray[i].activeInHierarchy)
                {
                    _objectStuffIconArray[i].SendMessage("SetInvenIndex", GameUtil.ParseUInt(0u));
                }
            }
        }
    }

    #endregion

    public void OnClickAutoSelect()
    {
        // Makes sure the item list treats this target as selected before materials are picked.
        if (!_objectSelectIcon.activeInHierarchy)
        {
            OnSelectItem();
        }

        // At max level a timed message box is shown and nothing is auto-selected.
        if (true == _growthUpData.IsTargetMaxLevel())
        {
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2067), null, MsgBoxType.MSG_TIMECLOSE, 1f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        int lRequireCount = _growthUpData.GetRequireLevelUpAutoSelectCount();

        if (lRequireCount > 0)
        {
            // SendMessage runs the receiver synchronously, so AutoSelectMode is true only while
            // the inventory handles OnLevelupStuffAutoSelect, and it is reset right after. When
            // the count is zero or less, the flag is simply left false.
            _growthUpData.AutoSelectMode = true;
            _objectInventory.SendMessage("OnLevelupStuffAutoSelect", lRequireCount);
        }

        _growthUpData.AutoSelectMode = false;
    }

    public void OnClickTargetCharInfo()
    {
        if(_targetCharInvenBasic == null)
        {
            return;
        }

        _objectItemList.SendMessage("OnSelectStuffCharInfoByInvenIndex", _targetCharInvenBasic.GetIndex());
    }

    #region PRIVATE_FUNCTION

    public void OnSelectItem()
    {
        if (_targetCharInvenBasic == null)
        {
            return;
        }

        // Forwards the selection only while the item list exists and is active in the hierarchy.
        if (null != _objectItemList && _objectItemList.activeInHierarchy)
        {
            _objectItemList.SendMessage("OnSelectItem", _targetCharInvenBasic.GetIndex());
        }
    }

    private void SelectItem(uint _invenIndex)
    {
        if (_targetCharInvenBasic == null)
        {
            return;
        }

        // A matching index shows the fading select icon, any other index hides it. Focus follows
        // the same comparison.
        if (_invenIndex.Equals(_targetCharInvenBasic.GetIndex()))
        {
            SetSelectIcon(true);
        }
        else
        {
            UnSelectItem();
        }

        SetFocus(_invenIndex.Equals(_targetCharInvenBasic.GetIndex()));
    }

    private void SetSelectIcon(bool _isSet)
    {
        _objectSelectIcon.SetActive(_isSet);

        if (_isSet)
        {
            _objectSelectIcon.SendMessage("StartFadeAlpha", _colorFadeData);
        }
    }

    private void SetFocus(bool _isSelect)
    {
        // First clears focus on every active slot.
        int count = _objectStuffIconArray.Length;
        for(int i = 0; i < count; ++i)
        {
            if(i < _objectStuffIconArray.Length)
            {
                if(_objectStuffIconArray[i].activeInHierarchy == false)
                {
                    continue;
                }

                _objectStuffIconArray[i].SendMessage("SetFocus", false);
            }
        }

        // Focuses the next empty slot, whose index equals the stuff count. For example, three
        // materials focus the fourth slot, and a full list of ten focuses none.
        if(true == _isSelect && _maxStuffCount > _growthUpData._stuffList.Count)
        {
            _objectStuffIconArray[_growthUpData._stuffList.Count].SendMessage("SetFocus", true);
        }
    }

    private void SetData(CharGrowthUpRequestData _data)
    {
        _growthUpData = _data;

        // If the lookup fails, the method logs and returns, so the icon, slots and exp info keep
        // their earlier content.
        _targetCharInvenBasic = CharInvenManager.GetCharInvenByIndex(_data.TargetIndex);

        if (_targetCharInvenBasic == null)
        {
            GameUtil.Log("CharUpgradeTargetGridItem CharInvenBasic is null InvenIndex : " + _data.TargetIndex);
            return;
        }

        SetTargetChar();
        SetStuffChar();
        SetExpInfo();

        SetSelectIcon(false);
    }

    private void SetTargetChar()
    {
        _targetCharBasic = _targetCharInvenBasic.GetCharBasic();

        if(_targetCharBasic == null)
        {
            // Both references are cleared so the null guards in the click handlers and SetExpInfo
            // skip this item.
            _targetCharBasic = null;
            _targetCharInvenBasic = null;
            GameUtil.Log("CharLevelupTargetGridItem CharBasic is null");
            return;
        }

        _objectTargetCharIcon.SetActive(true);

        _objectTargetCharIcon.SendMessage("SetUniqueIndex", _targetCharInvenBasic.GetIndex());
        _objectTargetCharIcon.SendMessage("SetStar", _targetCharBasic);
        _objectTargetCharIcon.SendMessage("SetCharPath", _targetCharInvenBasic.GetCharDesignBasic()._uiIconImageName);
        _objectTargetCharIcon.SendMessage("SetCharType", _targetCharBasic._type);
        _objectTargetCharIcon.SendMessage("SetLevelByData", new IconLevelData(_targetCharInvenBasic.GetLevel(), _targetCharBasic._growthInfo._maxLevel));
        _objectTargetCharIcon.SendMessage("SetSkillLevel", _targetCharInvenBasic.GetTotalSkillLevel());
        _objectTargetCharIcon.SendMessage("SetRune", _targetCharInvenBasic);
    }

    private void InitStuffCharPos()
    {
        float ix = 0;
        float iy = 0;

        for (int i = 0; i < _objectStuffIconArray.Length; ++i)
        {
            // Column is i % 5 and row is i / 5. For example, i = 7 gives column 2 and row 1, so x
            // = start.x + 100 and y = start.y + 50 with the default spacing.
            ix = _stuffIconStartPos.x + ((i % _lineStuffCount) * _stuffIconDistanceX);
            iy = _stuffIconStartPos.y + ((i / _lineStuffCount) * _stuffIconDistanceY);
            _objectStuffIconArray[i].transform.localPosition = new Vector3(ix, iy, 0);
        }
    }

    private void SetStuffChar()
    {
        for (int i = 0; i < _objectStuffIconArray.Length; ++i)
        {
            // Index 0 marks an empty slot. With two materials, slots 0 and 1 get inventory indexes
            // and the rest get 0.
            uint lInvenIndex = (i < _growthUpData._stuffList.Count) ? _growthUpData._stuffList[i] : 0;
            
            _objectStuffIconArray[i].SendMessage("SetInvenIndex", lInvenIndex);
            // Each slot reports its events back to this object, for example through
            // OnUnSelectStuff.
            _objectStuffIconArray[i].SendMessage("SetEventTrigger", this.gameObject);

            // The warning flag is only sent to slots that hold a material.
            if (lInvenIndex != 0)
            {
                _objectStuffIconArray[i].SendMessage("SetIncludeWarning", true);
            }
        }

        // Highlights the next empty slot after every refresh.
        SetFocus(true);
    }

    private void SetExpInfo()
    {
        // Clears the shared builder so text from an earlier call is not carried over.
        _sb.Length = 0;

        if (_targetCharInvenBasic == null)
        {
            UnityEngine.Debug.LogWarning("CharLevelupTargetGridItem/SetExpInfo _targetCharInvenBasic null");

            if (_growthUpData != null)
            {
                UnityEngine.Debug.LogWarning("#Error/" + UserDataManager.UserData.GetUserIndex() + "/" + _growthUpData.TargetIndex);
            }
            return;
        }

        // This is the experience still missing for max level after the pending gain. For example,
        // 500 remaining minus a gain of 200 shows 300. Zero or less shows the max-level-reached
        // text 2074 instead.
        int lRemainMaxLevelExp = _targetCharInvenBasic.GetRemainMaxLevelExperience() - _growthUpData.GainExp;

        if (lRemainMaxLevelExp > 0)
        {
            _sb.Append(LocalTextData.GetLocalText(2704).Replace("@", _targetCharInvenBasic.GetGrowthInfo()._maxLevel.ToString())).Append("\n");
            _sb.Append(LocalTextData.GetLocalText(2705).Replace("@", lRemainMaxLevelExp.ToString()));
        }
        else
        {
            _sb.Append(LocalTextData.GetLocalText(2074));
        }

        _objectRemainExp.SendMessage("SetText", _sb.ToString());
        _objectGainExp.SendMessage("SetText", LocalTextData.GetLocalText(2710).Replace("@", _growthUpData.GainExp.ToString()));

        // The gauge gets both the character and the pending gain, so it can show the current and
        // the projected state.
        _objectLevelUpGauge.SendMessage("SetCharInvenData", _targetCharInvenBasic);
        _objectLevelUpGauge.SendMessage("SetStuffExpert", _growthUpData.GainExp);
    }

    private void UnSelectItem()
    {
        SetSelectIcon(false);
    }

    #endregion

    #region LINK_CALLBACK_FUNCTION

    private void OnUnSelectStuff(uint _uniqueIndex)
    {
        if (!_objectSelectIcon.activeInHierarchy)
        {
            OnSelectItem();
        }

        int lCount = 0;
        for (lCount = 0; lCount < _growthUpData._stuffList.Count; lCount++)
        {
            // On a match, the inventory is told to unselect that material and to refresh the
            // target's grid entry. Only the first match is handled.
            if (_growthUpData._stuffList[lCount] == _uniqueIndex)
            {
                _objectInventory.SendMessage("OnUnSelect", _growthUpData._stuffList[lCount]);
                _objectInventory.SendMessage("UpdateGridItem", _targetCharInvenBasic.GetIndex());
                break;
            }
        }

        // The material is removed from the request whether or not it was found. After that, exp
        // text and slots are rebuilt from the updated _stuffList.
        _growthUpData.RemoveLevelupStuff(_uniqueIndex);
        SetExpInfo();
        SetStuffChar();

        // The item list is refreshed after the material is removed, through its SetCurrencyButton
        // receiver.
        _objectItemList.SendMessage("SetCurrencyButton");
    }

    private void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
    {
        _objectItemList.SendMessage("OnSelectStuffCharInfoByInvenIndex", _uIndex);
    }

    #endregion LINK_CALLBACK_FUNCTION

    #region GETTER_AND_SETTER

    private void SetGrowInventory(GameObject _objectInventory)
    {
        this._objectInventory = _objectInventory;
    }

    private void SetItemList(GameObject _objectItemList)
    {
        this._objectItemList = _objectItemList;
    }

    #endregion

    #region STATE_FUNCTION

    private void SetAllAutoSelect(uint _curSelectInvenIndex)
    {
        if(_targetCharInvenBasic == null)
        {
            return;
        }

        // Acts only when the given index is this cell's target. It then selects the target and
        // runs the same path as the auto-select button.
        if (_curSelectInvenIndex != _targetCharInvenBasic.GetIndex())
        {
            return;
        }

        OnSelectItem();
        OnClickAutoSelect();
    }

    #endregion
}
