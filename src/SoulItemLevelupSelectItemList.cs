using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 소울아이탬 강화 선택 할아이탬 리스트
/// </summary>
public class SoulItemLevelupSelectItemList : MonoBehaviour
{

    public GameObject _objectPanel;  // 스크롤 패널을 위해
    public GameObject _objectLevelUpContain; // 레벨업 컨테인

    public GameObject _objectSelectCount; // 선택 카운트 UI

    private UIWrapContent _uiWrapContent; // 그리드에 붙은 wrap content

    private int _maxGridItem = 4; // 생성할 그리드 갯수
    private int _itemInMaxItem = 4; // 한 그리드에 들어가는 최대 아이템 갯수
    private int _screenAddGridLine = 2; // 화면 사이즈 보다 조금더 늘린 사이즈
    private int _maxSortItem; // 출력될 아이템 갯수
    private int _extendsGridLine; // 추가로 만들어낸 라인

    private SoulItemSortInfoData _sortInfoData; // 정렬을 위한 데이터
    private const int MAX_SELECT_COUNT = 3; // 최대 선택 갯수

    private List<uint> _selectedItemList;
    private List<uint> _uiSelectedItemList = new List<uint>();
    private List<SoulItemInvenBasic> _soulItemInvenList = new List<SoulItemInvenBasic>(); // 캐릭터가 가지고 있는 모든 아이템
    private List<SoulItemInvenBasic> _itemSortList = new List<SoulItemInvenBasic>(); // 정렬된 아이템
    private List<SoulItemGrowthUpRequestData> _growthUpDataList; // 스투프로 사용되지 않게

    void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform t = gameObject.transform;
        for (int i = 0; i < _maxGridItem; i++)
        {
            // Each of the _maxGridItem rows is built from the same prefab and starts inactive.
            // UIWrapContent reuses these few rows for the whole list and turns them on in
            // OnInitializeItem.
            GameObject go = Resources.Load("Prefabs/SoulItemWindow/SoulItemLevelupGridItem_x4", typeof(GameObject)) as GameObject;
            GameObject o = Instantiate(go, Vector3.zero, Quaternion.identity) as GameObject;
            Transform tt = o.transform;
            tt.parent = t;
            tt.localScale = Vector3.one;
            tt.localPosition = Vector3.zero;
            o.SetActive(false);


        }
    }

    /// <summary>
    /// 정렬 셋팅
    /// </summary>
    /// <param name="_data"></param>
    void SetSortType(SoulItemSortInfoData _data)
    {
        _sortInfoData = _data;
    }

    /// <summary>
    /// 데이터 셋팅 하고 밑에 실제 그리드 만든다
    /// </summary>
    /// <param name="_targetList"></param>
    void Initialize(List<uint> _targetList)
    {
        _maxSortItem = 0;
        _selectedItemList = _targetList;
        _uiSelectedItemList.Clear();

        for (int i = 0, count = _selectedItemList.Count; i < count; i++)
        {
            _uiSelectedItemList.Add(_selectedItemList[i]);
        }

        _itemSortList.Clear();

        // 초기화
        if (_uiWrapContent != null)
            SetList();
    }

    /// <summary>
    /// 강화 목표용 리스트 
    /// </summary>
    /// <param name="_growthUpDataList"></param>
    void SetStuffList(List<SoulItemGrowthUpRequestData> _growthUpDataList)
    {
        this._growthUpDataList = _growthUpDataList;
    }

    /// <summary>
    /// 리스트 갱신
    /// </summary>
    void SetList()
    {
        gameObject.SendMessage("ResetChildPositions");

        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
        }

        UpdateGridItem();
        SetSelectCountText();
    }

    /// <summary>
    /// wrap이 한칸씩 체크 하면서 그칸을 어떻게 뿌려줌 그리드칸을 줌
    /// </summary>
    /// <param name="_objectGrid"></param>
    /// <param name="_wrapIndex"></param>
    /// <param name="_realIndex"></param>
    void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (!gameObject.activeInHierarchy)
            return;

        // NGUI passes _realIndex as zero or negative here because minIndex is negative and
        // maxIndex is 0, so the absolute value is the row number. Rows past _extendsGridLine are
        // hidden.
        if (Mathf.Abs(_realIndex) >= _extendsGridLine)
        {
            _objectGrid.SetActive(false);
            return;
        }

        _objectGrid.SetActive(true);

        int invenCount = _itemSortList.Count;
        // This is the first list position in the row. With 4 items per row, row 2 starts at item
        // 8.
        int curCount = Mathf.Abs(_realIndex) * _itemInMaxItem;


        GridItemListOut gridItemListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);
        for (int i = 0; i < gridItemListOut.GetCount(); i++)
        {
            GameObject itemGo = gridItemListOut.GetItem(i);
            if (itemGo == null)
                continue;

            uint invenIndex = 0;
            itemGo.SetActive(true);

            // 인벤에 있을 경우
            if (curCount < invenCount)
            {
                invenIndex = _itemSortList[curCount].GetIndex();
                itemGo.SendMessage("SetSelect", IsSelectIndex(_itemSortList[curCount].GetIndex()));
                itemGo.SendMessage("SetEventTrigger", this.gameObject);
                itemGo.SendMessage("SetInvenIndex", invenIndex);
            }
            else // 인벤에 없을 경우
            {
                itemGo.SendMessage("SetEmpty");
            }
            curCount++;
        }
    }

    /// <summary>
    /// 리스트 갱신용 데이터 부터
    /// </summary>
    void SetSortList()
    {
        _itemSortList.Clear();

        // 장착중인 캐릭터
        SoulItemInvenBasic charInvenBasic = null;
        if (_uiSelectedItemList.Count > 0)
        {
            // The first selected item sets which character the list is filtered by. With nothing
            // selected, no character filter is applied.
            charInvenBasic = SoulItemInvenManager.GetTotalSoulItemInvenByIndex(_uiSelectedItemList[0]);
        }

        _soulItemInvenList = SoulItemInvenManager.SoulItemListSortByType(false, _sortInfoData, charInvenBasic);
        for (int i = 0, count = _soulItemInvenList.Count; i < count; i++)
        {
            SoulItemInvenBasic invenBasic = _soulItemInvenList[i];
            // GetBasic is called before the null check on invenBasic, so a null entry would throw
            // before the check is reached.
            SoulItemBasic basic = invenBasic.GetBasic();
            if (invenBasic == null) continue;
            if (basic == null) continue;

            // Items already at their top level can gain no experience, so they are never offered.
            if (invenBasic.GetBasic().IsMaxLevel(invenBasic.GetLevel()))
                continue;

            // 악세 가능한 캐릭터 아이템만 경험치 줌
            if (charInvenBasic != null && charInvenBasic.GetBasic()._charUniqueCode != basic._charUniqueCode)
                continue;

            // 성장 불가능 아이템
            if (basic._growthCode == -1)
                continue;

            // 왼쪽에 강화 스투프로 선택된 무기면 패스 // 무기 강화 리스트 체크함.
            if (IsStuffIndex(invenBasic.GetIndex()))
                continue;

            // An item whose owning character index no longer resolves is left out. An index of 0
            // means not equipped and is kept.
            if (IsCheckUseCharIndex(invenBasic.GetUsingCharIndex()))
                continue;

            _itemSortList.Add(_soulItemInvenList[i]);
        }

        // This is computed only once per Initialize, because Initialize resets it to 0. Min(Max(a,
        // n), n) always equals n, so this is the filtered count from the first sort.
        if (_maxSortItem == 0)
            _maxSortItem = Mathf.Min(Mathf.Max(UserDataManager.UserData.GetMaxSoulItemInventory(), _itemSortList.Count), _itemSortList.Count);
    }

    /// <summary>
    /// 선택되지 않은 아이템인지
    /// </summary>
    /// <param name="_invenBasic"></param>
    /// <returns></returns>
    bool IsContainItem(SoulItemInvenBasic _invenBasic)
    {
        if (IsSelectIndex(_invenBasic.GetIndex()))
            return false;

        return true;
    }

    /// <summary>
    /// 캐릭터가 가지고 있는 리스트 인지 확인
    /// </summary>
    /// <param name="_charInvenIndex"></param>
    /// <returns></returns>
    bool IsCheckUseCharIndex(uint _charInvenIndex)
    {
        // Index 0 means not in use by any character. The item is excluded only when a nonzero
        // index has no matching character.
        if (_charInvenIndex != 0)
        {
            CharInvenBasic charInvenBasic = CharInvenManager.GetCharInvenByIndex(_charInvenIndex);
            if (charInvenBasic == null)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 레벨 계산 변수가 선택됬는지
    /// </summary>
    /// <param name="_uniqueIndex"></param>
    /// <returns></returns>
    bool IsSelectIndex(uint _uniqueIndex)
    {
        for (int i = 0; i < _uiSelectedItemList.Count; i++)
        {
            if (_uiSelectedItemList[i] == _uniqueIndex)
                return true;
        }

        return false;
    }

    /// <summary>
    /// 강화 용 스투프 아이템인지
    /// </summary>
    /// <param name="_uniqueIndex"></param>
    /// <returns></returns>
    bool IsStuffIndex(uint _uniqueIndex)
    {
        for (int i = 0, count = _growthUpDataList.Count; i < count; i++)
        {
            // Entries with TargetIndex 0 have no target, and their stuff lists are ignored.
            if (_growthUpDataList[i].TargetIndex == 0)
                continue;

            if (_growthUpDataList[i]._stuffList.Contains(_uniqueIndex) == true)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 그리드아이템 업데이트
    /// </summary>
    void UpdateGridItem()
    {
        SetSortList();
        // Ceiling division into rows. For example, 9 items with 4 per row gives (9+3)/4 = 3 lines,
        // plus 2 padding lines, so _extendsGridLine is 5.
        int paintLine = (_maxSortItem + (_itemInMaxItem - 1)) / _itemInMaxItem;
        _extendsGridLine = paintLine + _screenAddGridLine;

        // Rows grow downward in negative indices, so the valid range is from -_extendsGridLine to
        // 0.
        _uiWrapContent.minIndex = -_extendsGridLine;
        _uiWrapContent.maxIndex = 0;

        _uiWrapContent.UpdateAllItem();
    }

    /// <summary>
    /// 아이템 선택함
    /// </summary>
    /// <param name="_uniqueIndex"></param>
    void OnSelectTrigger(uint _uniqueIndex)
    {
        // 선택한 아이템 처리 // 추가 or 삭제
        if (_uiSelectedItemList.Contains(_uniqueIndex))
        {
            // At least one item must always stay selected. Removing the last one shows a message
            // and leaves the list unchanged.
            if (_uiSelectedItemList.Count > 1)
            {
                _uiSelectedItemList.Remove(_uniqueIndex);
            }
            else
            {
                // 최소 1개는 선택되어져 있어야 함.
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6722), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return;
            }
        }
        else
        {
            // The selection is capped at MAX_SELECT_COUNT (3). Any further pick only shows a
            // warning.
            if (_uiSelectedItemList.Count >= MAX_SELECT_COUNT)
            {
                // 선택된 최대치를 넘어갔음
                if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(6723), null, MsgBoxType.MSG_SHADOW_OK, 0, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
                return;
            }

            _uiSelectedItemList.Add(_uniqueIndex);
        }

        // Only the visible rows are refreshed. The sort list is not rebuilt, so selection state
        // changes without the order changing.
        _uiWrapContent.UpdateAllItem();

        SetSelectCountText();
    }

    /// <summary>
    /// 레벨업 아이템 최소 최대치 카운트 표시
    /// </summary>
    void SetSelectCountText()
    {
        _objectSelectCount.SendMessage("SetText", string.Format("{0} ({1}/{2})", LocalTextData.GetLocalText(6609), _uiSelectedItemList.Count, MAX_SELECT_COUNT));
    }

    /// <summary>
    /// 리스트에 넣어주기
    /// </summary>
    void UpdateTargetList()
    {
        // The caller's list is refilled in place rather than replaced, so any other holder of that
        // reference sees the committed selection. Edits stay in _uiSelectedItemList until this
        // runs.
        if (_selectedItemList != null)
        {
            _selectedItemList.Clear();
            for (int i = 0, count = _uiSelectedItemList.Count; i < count; i++)
            {
                _selectedItemList.Add(_uiSelectedItemList[i]);
            }
        }
    }

    /// <summary>
    /// 무기 강화 컨테인 갱신
    /// </summary>
    void UpdateConation()
    {
        _objectLevelUpContain.SendMessage("UpdateTargetList");
    }
}
