/*
 * Draws one upgrade target cell: the target soul item icon, its character icon, a page of up to
 * ten material slots laid out five per row, the exp texts and a level-up gauge, all fed from one
 * SoulItemGrowthUpRequestData passed to SetData. Clicks and selection changes are relayed by
 * SendMessage to two GameObjects handed in through SetItemList and SetGrowInventory: the list that
 * owns this cell and the material inventory. SetStuffSoulItem fills _splitList, which SetFocus
 * reads to highlight the next empty slot, and SetExpInfo rebuilds the texts after each change to
 * the material list.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// 소울 아이탬 레벨업 타겟 그리드 아이템
/// </summary>
public class SoulItemLevelupTargetGridItem : MonoBehaviour
{
    public UILabel _labelStuffCount; // 강화 재료 카운트
    public GameObject _objectSelectIcon; // 설정 확인용.

    public Transform _transformTargetSoulItemIcon;  // 타겟 아이콘을 붙일 배경
    public GameObject[] _objectStuffIconArray;
    public GameObject _objectCharIcon;
    public GameObject _objectGainExp;  // 획득경험치
    public GameObject _objectRemainExp; // 최대 레벨까지 남은 경험치

    public GameObject _objectLevelUpGauge; // 레벨업

    public Vector3 _iconBackgroundScale = Vector3.one;
    public Vector3 _stuffIconStartPos = Vector3.zero;
    public float _stuffIconDistanceX = 50;
    public float _stuffIconDistanceY = 50;

    public float _colorFadeSec = 1.0f; // 알파값을 이동하는 시간
    public float _colorFadeAlpha = 0.3f; // 최저 알파

    /// <summary>
    /// Page size passed to GetSplitList and the bound on the OnDisable loop; with _lineStuffCount
    /// at 5, this gives two rows of slots.
    /// </summary>
    private int _screenStuffCount = 10; // 강화 재료 최대 표시 
    private int _lineStuffCount = 5;// 한 줄에 들어가는 갯수

    private GameObject _objectItemList; // 이 타겟을 관리하는 리스트
    private GameObject _objectInventory; // 강화 재료 리스트

    private GameObject _objectTargetSoulItemIcon; // 강화 소울아이탬 아이콘

    private SoulItemBasic _targetSoulItemBasic;
    private SoulItemInvenBasic _targetSoulItemInvenBasic;
    private SoulItemGrowthUpRequestData _growthUpData;
    private ColorFadeData _colorFadeData;
    /// <summary>
    /// Material indices for the shown page; its Count is the slot index SetFocus highlights next.
    /// </summary>
    private List<uint> _splitList; // 페이징용 리스트
    private StringBuilder _sb = new StringBuilder();

    void Awake()
    {
        // Fade goes from white at _colorFadeAlpha to opaque white, taking _colorFadeSec for each
        // leg; SetSelectIcon hands it to the select icon.
        _colorFadeData = new ColorFadeData(new Color(1, 1, 1, _colorFadeAlpha), _colorFadeSec, Color.white, _colorFadeSec);

        // The target icon is created once per cell under its background, kept hidden until
        // SetTargetSoulItem has a valid item to show.
        _objectTargetSoulItemIcon = Instantiate(Resources.Load(string.Format("{0}{1}", "Prefabs/", "Icon/SoulItemIcon"), typeof(GameObject))
                                                                            , Vector3.zero, Quaternion.identity) as GameObject;
        Transform t = _objectTargetSoulItemIcon.transform;
        t.parent = _transformTargetSoulItemIcon;
        t.localScale = Vector3.one;
        t.localPosition = Vector3.zero;
        _objectTargetSoulItemIcon.SendMessage("OnColliderEnabled", false);
        _objectTargetSoulItemIcon.SendMessage("SetBackGoundSacle", _iconBackgroundScale);
        _objectTargetSoulItemIcon.SetActive(false);

        InitStuffSoulItemPos();
    }


    void OnDisable()
    {
        // Resets each active material slot to inven index 0; the loop stops at whichever is
        // smaller, _screenStuffCount or the array length.
        for (int i = 0; i < _screenStuffCount; i++)
        {
            if (i >= _objectStuffIconArray.Length)
                continue;

            if (!_objectStuffIconArray[i].activeInHierarchy)
                continue;

            _objectStuffIconArray[i].SendMessage("SetInvenIndex", GameUtil.ParseUInt(0u));
        }
    }

    /// <summary>
    /// 자동 선택 버튼
    /// </summary>
    public void OnClickAutoSelect()
    {
        // 선택되어져 있지 않을때 클릭하면 넘어감
        if (!_objectSelectIcon.activeInHierarchy)
            OnSelectItem();

        // Checked after the selection relay above, so a cell at max level still becomes the
        // selected one before the message box is shown.
        if (_growthUpData.IsTargetMaxLevel())
        {
            // 최고 레벨이라 불가능하다는 경고
            if (FindObjectManager.instance)
            {
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2067), null,
                    MsgBoxType.MSG_TIMECLOSE, 1, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
            }
            return;
        }

        // 자동으로 선택 할수있는 최대 수 까지만 자동으로 선택함
        int selectMaxCount = _growthUpData.GetRequireLevelUpAutoSelectCount();

        // 이 만큼 스투프로 선택됨
        if (selectMaxCount > 0)
        {
            // Unity's SendMessage runs the receiver right away, so it sees AutoSelectMode true
            // only during this call; the flag is cleared below even when selectMaxCount is zero.
            _growthUpData.AutoSelectMode = true;
            _objectInventory.SendMessage("OnLevelupStuffAutoSelect", selectMaxCount);
        }
        _growthUpData.AutoSelectMode = false;
    }

    /// <summary>
    /// 인벤에서 선택한 소울아이템 레벨업 강화일 경우 정보보기로 넘어감
    /// </summary>
    public void OnClickTargetSoulItemInfo()
    {
        if (_targetSoulItemInvenBasic == null) return;

        _objectItemList.SendMessage("OnSelectStuffSoulItemInfoByInvenIndex", _targetSoulItemInvenBasic.GetIndex());
    }
    
    public void OnSelectItem()
    {
        // A cell whose target can't be found hides itself instead of relaying the selection.
        if (_targetSoulItemInvenBasic == null)
        {
            if (_growthUpData != null)
                GameUtil.Log("SoulItemUpgradeTargetGridItem SoulItemInvenBasic is null InvenIndex : " + _growthUpData.TargetIndex);
            else
                GameUtil.Log("SoulItemUpgradeTargetGridItem _growthUpData is null ");

            gameObject.SetActive(false);
            return;
        }


        // The owning list is told only while it is active in the hierarchy.
        if (_objectItemList != null && _objectItemList.activeInHierarchy)
        {
            _objectItemList.SendMessage("OnSelectItem", _targetSoulItemInvenBasic.GetIndex());
        }
    }

    /// <summary>
    /// 강화 대상 선택
    /// </summary>
    /// <param name="_invenIndex"></param>
    void SelectItem(uint _invenIndex)
    {      
        if (_targetSoulItemInvenBasic == null)
            return;

        // Only the cell whose target index equals the broadcast index lights its select icon;
        // every other cell clears it, so at most one cell looks selected per index.
        bool isSelected = (_invenIndex == _targetSoulItemInvenBasic.GetIndex());
        if (isSelected)
            SetSelectIcon(true);
        else
            UnSelectItem();

        SetFocus(isSelected);
    }

    /// <summary>
    /// 선택 아이콘 설정
    /// </summary>
    /// <param name="_isSet"></param>
    void SetSelectIcon(bool _isSet)
    {
        _objectSelectIcon.SetActive(_isSet);
        if (_isSet) _objectSelectIcon.SendMessage("StartFadeAlpha", _colorFadeData);
    }

    /// <summary>
    /// 스터프 아이템에 촛점을 준다
    /// </summary>
    void SetFocus(bool _isSelect)
    {
        for (int i = 0, count = _objectStuffIconArray.Length; i < count; i++)
        {
            if (i >= _objectStuffIconArray.Length)
                continue;

            if (!_objectStuffIconArray[i].activeInHierarchy)
                continue;

            _objectStuffIconArray[i].SendMessage("SetFocus", false);
        }

        // Highlights the slot right after the last filled one, e.g. 3 materials shown → slot 3
        // gets focus; with all ten slots filled no slot is focused.
        if (_isSelect && _screenStuffCount > _splitList.Count)
            _objectStuffIconArray[_splitList.Count].SendMessage("SetFocus", true);
    }

    /// <summary>
    /// 데이터 셋팅
    /// </summary>
    /// <param name="_data"></param>
    void SetData(SoulItemGrowthUpRequestData _data)
    {
        // Cleared first so the cell holds no stale page of materials from earlier data.
        _splitList = null;
        _growthUpData = _data;

        _targetSoulItemInvenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_data.TargetIndex);
        if (_targetSoulItemInvenBasic == null)
        {
            GameUtil.Log("SoulItemUpgradeTargetGridItem SoulItemInvenBasic is null InvenIndex : " + _data.TargetIndex);
            // Returning here leaves the icons and texts as they were from the last data set.
            return;
        }

        SetTargetSoulItem(); 
        SetStuffSoulItem(); //UI
        // Re-checked because SetTargetSoulItem nulls the target when its basic data is missing.
        if (_targetSoulItemInvenBasic != null)
            SetExpInfo(); //UI
        SetSelectIcon(false);
    }

    /// <summary>
    /// 타겟 무기 셋팅
    /// </summary>
    void SetTargetSoulItem()
    {
        _targetSoulItemBasic = _targetSoulItemInvenBasic.GetBasic();

        // Clearing both fields makes the guards in SelectItem, OnClickTargetSoulItemInfo and
        // SetAllAutoSelect return early for this cell.
        if (_targetSoulItemBasic == null)
        {
            _targetSoulItemBasic = null;
            _targetSoulItemInvenBasic = null;
            GameUtil.Log("SoulItemLevelupTargetGridItem SoulItemBasic is null");
            return;
        }
        _objectTargetSoulItemIcon.SetActive(true);
        _objectTargetSoulItemIcon.SendMessage("SetUniqueIndex", _targetSoulItemInvenBasic.GetIndex());
        _objectTargetSoulItemIcon.SendMessage("SetSoulItemExtendsData", new SoulItemExtendsData(_targetSoulItemInvenBasic.GetFullCode()));

        CharBasic charBasic = CharInfoData.GetCharBasicByUniqueCode(_targetSoulItemBasic._charUniqueCode);
        if (charBasic != null)
        {
            _objectCharIcon.SendMessage("ChangeSpriteByPath", charBasic.GetCharDesignBasic()._uiIconImageName);
        }
    }

    /// <summary>
    /// 강화재료 장착 슬롯 배치
    /// </summary>
    void InitStuffSoulItemPos()
    {
        float posX = 0;
        float posY = 0;

        for (int i = 0, count = _objectStuffIconArray.Length; i < count; i++)
        {
            // Slot index splits into column i % 5 and row i / 5; e.g. i = 7 → column 2, row 1, so
            // x = start.x + 2·_stuffIconDistanceX and y = start.y + 1·_stuffIconDistanceY.
            posX = (_stuffIconStartPos.x + (i % _lineStuffCount) * _stuffIconDistanceX);
            posY = (_stuffIconStartPos.y + (i / _lineStuffCount) * _stuffIconDistanceY);
            _objectStuffIconArray[i].transform.localPosition = new Vector3(posX, posY, 0);
        }
    }

    /// <summary>
    /// 강화재료 셋팅
    /// </summary>
    void SetStuffSoulItem()
    {
        _splitList = _growthUpData.GetSplitList(_screenStuffCount);
        for (int i = 0, count = _objectStuffIconArray.Length; i < count; i++)
        {
            // Slots past the page's length get index 0, which the slots and the warning check
            // below treat as empty.
            uint invenIndex = (uint)((i < _splitList.Count) ? _splitList[i] : 0);

            int characterKind = 0;
            // The same character code goes to every slot; it stays 0 when the request has no item
            // info or basic data.
            if (_growthUpData.SoulItemInfo != null && _growthUpData.SoulItemInfo.GetBasic() != null)
                characterKind = _growthUpData.SoulItemInfo.GetBasic()._charUniqueCode;

            _objectStuffIconArray[i].SendMessage("SetMainTargetBasicCharUniqueCode", characterKind);
            _objectStuffIconArray[i].SendMessage("SetInvenIndex", invenIndex);
            _objectStuffIconArray[i].SendMessage("SetEventTrigger", this.gameObject);

            if (invenIndex != 0)
                _objectStuffIconArray[i].SendMessage("SetIncludeWarning");
        }
        // 강화 재료 숫자
        _labelStuffCount.text = string.Format("{0}/{1}", _growthUpData._stuffList.Count, SoulItemInfoData.GetSoulItemGrowthBasicList()._selectStuffMaxCount);
        SetFocus(true);
    }

    /// <summary>
    /// 경험치 정보 셋팅
    /// </summary>
    void SetExpInfo()
    {
        _sb.Length = 0;

        // Exp still needed for max level after the chosen materials; e.g. 500 remaining and 200
        // gained → 300 shown with the max level, while 0 or less shows text 2074 instead.
        int maxLevelExp = _targetSoulItemInvenBasic.GetRemainMaxLevelExperience() - _growthUpData.GainExp;

        if (maxLevelExp > 0)
        {
            _sb.Append(LocalTextData.GetLocalText(2704).Replace("@", _targetSoulItemInvenBasic.GetBasic().GetMaxLevel().ToString())).Append("\n");
            _sb.Append(LocalTextData.GetLocalText(2705).Replace("@", maxLevelExp.ToString()));
        }
        else
        {
            _sb.Append(LocalTextData.GetLocalText(2074));
        }

        _objectRemainExp.SendMessage("SetText", _sb.ToString());
        _objectGainExp.SendMessage("SetText", string.Format("{0}\n{1}", LocalTextData.GetLocalText(6603), _growthUpData.GainExp.ToString()));
        _objectLevelUpGauge.SendMessage("SetSoulItemInvenData", _targetSoulItemInvenBasic);
        _objectLevelUpGauge.SendMessage("SetStuffExpert", _growthUpData.GainExp);
    }

    /// <summary>
    /// 선택 해제
    /// </summary>
    void UnSelectItem()
    {
        SetSelectIcon(false);
    }

    /// <summary>
    /// 개별 선택해제
    /// </summary>
    /// <param name="_uniqueIndex"></param>
    void OnUnSelectStuff(uint _uniqueIndex)
    {
        // 선택되어져 있지 않을때 클릭하면 넘어감
        if (!_objectSelectIcon.activeInHierarchy)
            OnSelectItem();

        // The inventory is notified only when the index is in the material list; the first match
        // ends the search.
        for (int i = 0; i < _growthUpData._stuffList.Count; i++)
        {

            if (_growthUpData._stuffList[i] == _uniqueIndex)
            {
                _objectInventory.SendMessage("OnUnSelect", _growthUpData._stuffList[i]);
                _objectInventory.SendMessage("UpdateGridItem", _targetSoulItemInvenBasic.GetIndex());
                break;
            }
        }

        // Removed from the request whatever the search found, then exp, slots and the owning
        // list's currency button are refreshed in that order so each reads the shortened list.
        _growthUpData.RemoveLevelupStuff(_uniqueIndex);
        SetExpInfo();
        SetStuffSoulItem();
        _objectItemList.SendMessage("SetCurrencyButton");
    }

    void OnSelectStuffSoulItemInfoByInvenIndex(uint _uIndex)
    {
        _objectItemList.SendMessage("OnSelectStuffSoulItemInfoByInvenIndex", _uIndex);
    }

    /// <summary>
    /// 레벨업용 재료로 시용된 리스트
    /// </summary>
    /// <param name="_objectInventory"></param>
    void SetGrowInventory(GameObject _objectInventory)
    {
        this._objectInventory = _objectInventory;
    }

    /// <summary>
    /// 이 타겟을 관리하는 리스트
    /// </summary>
    /// <param name="_objectItemList"></param>
    void SetItemList(GameObject _objectItemList)
    {
        this._objectItemList = _objectItemList;
    }

    /// <summary>
    /// 모든 강화 아이템을 루프로 돌면서 자동 선택한다
    /// </summary>
    /// <param name="_curSelectInvenIndex"></param>
    void SetAllAutoSelect(uint _curSelectInvenIndex)
    {
        // Acts only in the cell whose target matches, so the same call sent to every cell
        // auto-fills just the current target.
        if (_targetSoulItemInvenBasic == null)
            return;

        if (_curSelectInvenIndex != _targetSoulItemInvenBasic.GetIndex())
            return;

        OnSelectItem();
        OnClickAutoSelect();
    }
}
