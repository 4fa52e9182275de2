/*
 * Keeps one growth request record per chosen level-up target and shows the targeted records
 * through a UIWrapContent scroll list backed by four pooled grid objects. Initialize hands in the
 * target list. SetDataList reconciles the records against it, unselecting dropped targets in the
 * inventory and announcing new ones, then sorts the records and refreshes the gold button.
 * OnRequestLevelup checks the selection and the gold before opening a yes/no box, and OnMsgOk
 * sends the server request. The reply opens the effect window, and OnCompleteGrowEffect then drops
 * targets at max level and either rebuilds the list or closes the main window. Records whose
 * TargetIndex is 0 are free slots, and every counter and lookup here skips them.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CharLevelupTargetItemList : MonoBehaviour
{
    public GameObject _objectPanel;
    public GameObject _objectParent;
    public GameObject _objectLevelupContain;
    public GameObject _objectMainWindow;
    public GameObject _objectGrowInventory;
    public GameObject _objectGrowEffectWindow;

    private UIWrapContent _uiWrapContent;
    /// <summary>
    /// Number of pooled grid objects created in Awake; it is also the smallest row span given to
    /// the wrap content.
    /// </summary>
    private int _maxGridItem = 4;
    /// <summary>
    /// TargetIndex of the selected record, with 0 meaning none; AddStuff puts materials into the
    /// record that matches this value.
    /// </summary>
    private uint _curSelectInvenIndex;

    /// <summary>
    /// Records are reused rather than removed: a freed record keeps TargetIndex 0 until
    /// GetGrowthData(0) hands it out again.
    /// </summary>
    private List<CharGrowthUpRequestData> _growthUpDataList = new List<CharGrowthUpRequestData>();
    private List<GameObject> _itemList = new List<GameObject>();
    /// <summary>
    /// Holds the caller's list instance, so the removals in OnCompleteGrowEffect change that same
    /// list.
    /// </summary>
    private List<uint> _targetCharList;

    void Awake()
    {
        // The wrap content calls OnInitializeItem each time it moves a pooled grid object onto a
        // row.
        _uiWrapContent = GameUtil.GetSafeComponent<UIWrapContent>(gameObject);
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform trForm = transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            // The prefab is loaded and instantiated on each pass; children start inactive, and
            // OnInitializeItem activates only rows that have data.
            GameObject goChild = Instantiate(Resources.Load("Prefabs/CharUpgrade/CharLevelupTargetGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform trChild = goChild.transform;

            // Each child is parented under this object so the wrap content positions it; scale and
            // position are reset after parenting.
            trChild.parent = trForm;
            trChild.localScale = Vector3.one;
            trChild.localPosition = Vector3.zero;

            goChild.SetActive(false);
            _itemList.Add(goChild);
        }

        // If Initialize already filled the records (it skips SetItemList while _uiWrapContent is
        // still null), the list is built here; otherwise this returns at once.
        SetItemList();
    }

    void OnDisable()
    {
        // Resets every record with target 0 when hidden, which is the same call SetDataList uses
        // to free a slot.
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
            _growthUpDataList[i].ClearData(0);
    }

    private void OnRequestLevelup()
    {
        // 선택
        int levelupCount = GetLevelupTargetCount();
        // A target counts only if it has at least one material, so targets with nothing assigned
        // still lead to this message.
        if (levelupCount <= 0)
        {
            if (FindObjectManager.instance)
                FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(42), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));

            return;
        }

        // 골드
        int sumLevelupCurrency = GetLevelupCurrency();
        // The gold total covers every targeted record, including those without material.
        if (sumLevelupCurrency > UserDataManager.UserData.GetGold())
        {
            if (FindObjectManager.instance != null)
                FindObjectManager.instance.SetShopMoveMessageBox(new ShopMoveMessageBoxData(ShopTabType.STY_GOLD, false));
            return;
        }

        StringBuilder sb = new StringBuilder();
        // A notice line goes first when any targeted record holds a special material.
        if (IsSpecialStuff())
            sb.Append(LocalTextData.GetLocalText(2263)).Append("\n");

        // With several targets, the text names the first target that has material and "@" receives
        // the number of other targets; for example, three targets give "2".
        if (levelupCount > 1)
        {
            CharGrowthUpRequestData firstData = GetFirstTargetGrowthData();
            if (firstData == null)
            {
                GameUtil.Log("OnRequestUpgrade GetFirstMaxStuffGrowthData() is null");
                return;
            }
            sb.Append(LocalTextData.GetLocalText(2708).Replace("#", firstData.GetTargetCharName()).Replace("@", (levelupCount - 1).ToString()));
        }
        sb.Append(LocalTextData.GetLocalText(229).Replace("@", LocalTextData.GetLocalText(213)));

        // This object is passed to the yes/no box, and OnMsgOk and OnMsgX below handle its
        // answers.
        if (FindObjectManager.instance)
            FindObjectManager.instance.SetMessageBox(new MessageBoxData(sb.ToString(), gameObject, MsgBoxType.MSG_YESNO, 0f, 2179, 1693));
    }

    // GrowthResultWindow에서 받는 Message
    private void OnMsgOk()
    {
        // Sends the whole record list together with the summed gold; the reply runs
        // OnCompleteLevelupRequest.
        WebServerModule.instance.Request(new CharLevelUpRequest(_growthUpDataList, GetLevelupCurrency(), OnCompleteLevelupRequest));
    }
    // GrowthResultWindow에서 받는 Message
    private void OnMsgX() { }

    // 레벨업 Web Requst 완료 후 연출 실행
    private void OnCompleteLevelupRequest()
    {
        // Activates the effect window, registers this object as its event target and hands it the
        // records to animate.
        _objectGrowEffectWindow.SetActive(true);
        _objectGrowEffectWindow.SendMessage("SetEventTrigger", gameObject);
        _objectGrowEffectWindow.SendMessage("SetGrowLevelupEffectWindow", _growthUpDataList);
    }

    // 연출 완료 이후 후처리
    private void OnCompleteGrowEffect()
    {
        // Starts by assuming all targets are at max level and flips this on the first one that is
        // not. Free records and records without CharInfo don't change it, so the flag also stays
        // true when none qualify.
        bool isAllMaxLevel = true;
        for (int i = 0, data_max = _growthUpDataList.Count; i < data_max; ++i)
        {
            uint target_index = _growthUpDataList[i].TargetIndex;
            if (target_index == 0)
                continue;

            CharInvenBasic charInfo = _growthUpDataList[i].CharInfo;
            if (charInfo == null)
                continue;

            // A max-level target found in _targetCharList is removed and its record cleared to 0;
            // other records are cleared but keep their TargetIndex.
            if (charInfo.IsMaxLevel())
            {
                if (_targetCharList.Contains(target_index))
                {
                    _targetCharList.Remove(target_index);
                    target_index = 0;
                }
            }
            else
                isAllMaxLevel = false;

            _growthUpDataList[i].ClearData(target_index);
        }

        // When no remaining target can level further, the main window closes instead of the list
        // being rebuilt.
        if (isAllMaxLevel)
        {
            _objectMainWindow.SendMessage("OnClose");
            return;
        }

        // 선택 인덱스 재설정
        _curSelectInvenIndex = 0;
        // 리스트 초기화
        Initialize(_targetCharList);
    }

    // LevelupTargetWindow에서 호출한 후 초기화
    private void Initialize(List<uint> _targetList)
    {
        // 리스트 재설정
        _targetCharList = _targetList;
        // Set _growthUpDataList
        SetDataList(_targetList);

        // _uiWrapContent is set in Awake, so a call before Awake only prepares records and Awake
        // builds the list later.
        if (_uiWrapContent != null)
            // Set WrapContent
            SetItemList();
    }

    // 조건으로 리스트 재설정
    private void SetDataList(List<uint> _targetList)
    {
        // 필요없는 타겟&정보 제거
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            // First pass: free records are skipped, and a record whose target is still wanted
            // keeps its materials.
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            if (_targetList.Contains(_growthUpDataList[i].TargetIndex))
                continue;

            // For a dropped target, each material and then the target itself are unselected in the
            // inventory before the record is freed.
            for (int j = 0, stuff_max = _growthUpDataList[i]._stuffList.Count; j < stuff_max; ++j)
                _objectGrowInventory.SendMessage("OnUnSelect", _growthUpDataList[i]._stuffList[j]);

            _objectGrowInventory.SendMessage("OnUnSelect", _growthUpDataList[i].TargetIndex);
            _growthUpDataList[i].ClearData(0);
        }

        // 타겟 정리
        for (int i = 0, max = _targetList.Count; i < max; ++i)
        {
            // Second pass: each target without a record claims a free or new record and is
            // announced to the inventory.
            bool isExist = false;
            uint target_index = _targetList[i];

            // 이미 리스트에 있는 타겟 체크
            for (int j = 0, stuffMax = _growthUpDataList.Count; j < stuffMax; ++j)
            {
                if (_growthUpDataList[j].TargetIndex == target_index)
                {
                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                // GetGrowthData(0) returns the first free record or appends one, so the record
                // count never shrinks here.
                CharGrowthUpRequestData newGrow = GetGrowthData(0);
                newGrow.ClearData(0);
                newGrow.TargetIndex = target_index;
                _objectGrowInventory.SendMessage("OnAddGrowTarget", newGrow.TargetIndex);
            }
        }

        // Sorts descending by GetListSortValue; List.Sort is unstable, so records with equal
        // values may swap.
        _growthUpDataList.Sort(delegate (CharGrowthUpRequestData x, CharGrowthUpRequestData y)
        {
            return y.GetListSortValue().CompareTo(x.GetListSortValue());
        });

        // The gold cost shown on the button is recomputed after every reconcile.
        SetCurrencyButton();
    }

    // 리스트에서 타겟 및 정보 받아오기
    private CharGrowthUpRequestData GetGrowthData(uint _targetIndex = 0)
    {
        // Returns the first record with a matching TargetIndex; when none matches, a new empty
        // record is appended and returned, so an unknown index also creates a record.
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex == _targetIndex)
                return _growthUpDataList[i];
        }

        _growthUpDataList.Add(new CharGrowthUpRequestData());
        return _growthUpDataList[_growthUpDataList.Count - 1];
    }

    // 타겟이 있는 첫 정보
    private CharGrowthUpRequestData GetFirstTargetGrowthData()
    {
        // Uses the current sort order and returns null when no targeted record has material.
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            if (_growthUpDataList[i]._stuffList.Count > 0)
                return _growthUpDataList[i];
        }

        return null;
    }

    // 특별 재료 체크
    private bool IsSpecialStuff()
    {
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            if (_growthUpDataList[i].IsSpecialStuff())
                return true;
        }

        return false;
    }

    // LevelupTargetMax 선택 윈도우에 리스트 보내기
    private void RequestStuffList(GameObject _objectTargetSelectWindow)
    {
        // Passes the live record list, so the receiver sees later changes.
        _objectTargetSelectWindow.SendMessage("SetStuffList", _growthUpDataList);
    }

    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // Scroll 속도가 빠를때 soft 형식의 error 방지
        // UIWrapContent 구조 문제
        if (!gameObject.activeInHierarchy)
            return;

        // Real indices run from minIndex up to 0 and are negative, so Abs maps row -2 to record 2;
        // rows past the targeted count are hidden.
        int index = Mathf.Abs(_realIndex);
        if (index < GetGrowthDataCount())
        {
            _objectGrid.SetActive(true);
            // Each row receives this list, the inventory and its record before SelectItem, so the
            // selection is compared against the record just set.
            _objectGrid.SendMessage("SetItemList", _objectParent);
            _objectGrid.SendMessage("SetGrowInventory", _objectGrowInventory);
            _objectGrid.SendMessage("SetData", _growthUpDataList[index]);
            _objectGrid.SendMessage("SelectItem", _curSelectInvenIndex);
        }
        else
            _objectGrid.SetActive(false);
    }

    private void SetItemList()
    {
        // Also guards the _growthUpDataList[0] read in SetSelectInvenIndex.
        if (_growthUpDataList == null || _growthUpDataList.Count == 0)
            return;

        SetSelectInvenIndex();
        // 정렬
        gameObject.SendMessage("ResetChildPositions");
        _objectPanel.SendMessage("Init");

        // The range is -max(targets, 4) to 0; for example, 6 targets give -6..0, and 2 targets
        // give -4..0 with the extra rows hidden.
        _uiWrapContent.minIndex = -Mathf.Max(GetGrowthDataCount(), _maxGridItem);
        _uiWrapContent.maxIndex = 0;

        _objectGrowInventory.SendMessage("UpdateGridItem");
    }

    private void SetSelectInvenIndex()
    {
        // 이미 선택된 인덱스가 있는 경우
        if (_curSelectInvenIndex != 0)
        {
            // The current selection is kept while some record still has that target.
            for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
            {
                if (_growthUpDataList[i].TargetIndex == _curSelectInvenIndex)
                    return;
            }
        }
        // Otherwise the first record's TargetIndex is selected, which is 0 if that record is free.
        _curSelectInvenIndex = _growthUpDataList[0].TargetIndex;
    }

    private void OnSelectItem(uint _invenIndex)
    {
        // Reselecting does nothing; 0 is rejected and logged, and a new selection redraws all
        // rows.
        if (_curSelectInvenIndex == _invenIndex)
            return;

        if (_invenIndex != 0)
        {
            _curSelectInvenIndex = _invenIndex;
            _uiWrapContent.UpdateAllItem();
        }
        else
            GameUtil.Log("CharUpgradeTargetItemList - OnSelectItem InvenIndex is Zero");
    }

    private void AddStuff(uint _invenIndex)
    {
        // Material always goes to the selected target's record; if the record refuses it, the
        // inventory item is unselected so both sides agree.
        CharGrowthUpRequestData growthData = GetGrowthData(_curSelectInvenIndex);
        if (growthData.AddLevelupStuff(_invenIndex))
        {
            _uiWrapContent.UpdateAllItem();
            _objectGrowInventory.SendMessage("UpdateGridItem");

            SetCurrencyButton();
        }
        else
            _objectGrowInventory.SendMessage("OnUnSelect", _invenIndex);
    }

    private void OnSelectStuffCharInfoByInvenIndex(uint _uIndex)
    {
        _objectMainWindow.SendMessage("ShowCharViewer", _uIndex);
    }

    private void SetCurrencyButton()
    {
        _objectLevelupContain.SendMessage("SetLevelupButton", GetLevelupCurrency());
    }

    private int GetGrowthDataCount()
    {
        // Counts targeted records, whether or not they have material.
        int data_cnt = 0;
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex != 0)
                data_cnt++;
        }

        return data_cnt;
    }

    private int GetLevelupTargetCount()
    {
        // Unlike GetGrowthDataCount, this also needs at least one material per target.
        int result = 0;
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            if (_growthUpDataList[i]._stuffList.Count == 0)
                continue;
            result++;
        }

        return result;
    }

    private int GetLevelupCurrency()
    {
        int result = 0;
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            result += _growthUpDataList[i].LevelupGold;
        }

        return result;
    }

    private void AllAutoSelect()
    {
        // Scrolls back to the top before auto-selecting.
        gameObject.SendMessage("ResetChildPositions");
        _objectPanel.SendMessage("Init");

        GameUtil.ActiveLoadingCircle(true);

        // Stopping first makes a repeated call restart the coroutine rather than run a second
        // copy; stopping by name works only for coroutines started by name.
        StopCoroutine("StartAutoSelect");
        StartCoroutine("StartAutoSelect");
    }

    IEnumerator StartAutoSelect()
    {
        int _tagertItemCount = 0;
        // Handles one targeted record every 0.3 seconds, sending SetAllAutoSelect to each active
        // pooled row unless the target is at max level. After the loop the panel scrolls once more
        // if at least three targets were handled with four rows, and the loading circle is then
        // turned off.
        for (int i = 0, max = _growthUpDataList.Count; i < max; ++i)
        {
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            // Once the record index reaches the pool size the panel scrolls to i times itemSize;
            // for example, record 5 gives 5 * itemSize.
            for (int j = 0, cnt = _itemList.Count; j < cnt; ++j)
            {
                // 화면 밖 영역에 선택 성장 대상이 있는 경우 스크롤 이동
                if (i >= _itemList.Count)
                    _objectPanel.SendMessage("SetMovePanelLastPosition", (float)(i * _uiWrapContent.itemSize));

                if (!_itemList[j].activeInHierarchy || _growthUpDataList[i].IsTargetMaxLevel())
                    continue;

                _itemList[j].SendMessage("SetAllAutoSelect", _growthUpDataList[i].TargetIndex);
            }

            _tagertItemCount++;
            yield return new WaitForSeconds(0.3f);
        }

        // 가장 마지막 선택 성장 대상이 있는 경우 스크롤 이동
        if (_tagertItemCount >= _itemList.Count - 1)
            _objectPanel.SendMessage("SetMovePanelLastPosition", (float)(_tagertItemCount * _uiWrapContent.itemSize));

        GameUtil.ActiveLoadingCircle(false);
    }
}
