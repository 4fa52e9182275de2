/*
 * Shows the idle-mode illustration choices as a recycled NGUI wrap list with five entries per row,
 * and tracks which entry is selected. Awake creates the row objects and hooks the wrap callback.
 * The selection window activates the grid and then sends SetCharList. SetCharList stores the list,
 * finds the entry that matches the saved icon and sizes the index range. OnInitializeItem then
 * fills each recycled row. Row items send SetSelectCharIllust or OnclickCharInfo back here, which
 * forward the choice to the parent or open the character info window.
 */
using UnityEngine;
using System.Collections.Generic;

public class SavingIllustSelectGrid : MonoBehaviour {

	public GameObject                          _objectParent;                      // 부모 오브젝트
    public GameObject                          _objectPanel;
    public GameObject                          _objectCharInfo;                    // 캐릭터 정보창

    private List<SavingIllustSelectBasic>      _itemIllustSelectBasicList;         // 아이템 그리드 리스트
    private UIWrapContent                      _uiWrapContent;                     // UIWrapContent 컴퍼넌트
    private SavingIllustSelectBasic            _savingIllustSelectBasic;           // 선택된 캐릭터 정보
    /// <summary>
    /// Number of row objects created in Awake; the wrap content recycles these few rows however
    /// long the list is.
    /// </summary>
    private int                                _maxGridItem  = 5;
    /// <summary>
    /// Also used as the index stride per row in OnInitializeItem, so it has to match the cell count
    /// that each row's GridItemListOut reports.
    /// </summary>
    private int                                _itemInMaxItem  = 5;                // 아이템 한개당 갖고 있는 최대 아이템 수

    private void Awake()
    {
        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();

        // The callback is hooked here, but OnInitializeItem returns early until SetCharList
        // supplies the list.
        _uiWrapContent.onInitializeItem = OnInitializeItem;                         // 오브젝트 초기화 및 갱신 핸들러

        Transform tf = gameObject.transform;
        for (int i = 0 ; i < _maxGridItem; i++)
        {
            GameObject newObj = Instantiate(Resources.Load("Prefabs/SavingMode/SavingillustrationSelectGridItemx5", typeof(GameObject)) as GameObject,
                                                                                                                    Vector3.zero, Quaternion.identity);
            Transform newTf = newObj.transform;
            // Parenting under this object makes the new rows the children that UIWrapContent
            // arranges.
            newTf.parent = tf;
            newTf.localScale = Vector3.one;
            newTf.localPosition = Vector3.zero;
        }
    }

    void SetIllustrationWindow(GameObject objectIllustrationWindow)
    {
        _objectCharInfo = objectIllustrationWindow;
    }

    void SetCharList(List<SavingIllustSelectBasic> _list)
    {
        _itemIllustSelectBasicList = _list;

        // 선택된 아이콘 찾기
        string _IllustIcon = UserDataManager.UserData.GetIdleModeIllustIcon();

        // The saved icon may equal any of the entry's icon getters or its sprite name, so the none
        // and random mark entries can match too. Find returns null when nothing matches, and
        // SetSelect is then skipped for every row.
        _savingIllustSelectBasic = _itemIllustSelectBasicList.Find(r => r.GetDesignBasicIllustIcon() == _IllustIcon ||
                                                                        r.GetCharDesignIllustIcon() == _IllustIcon ||
                                                                        r.GetCharGroupIllustIcon() == _IllustIcon ||
                                                                        r.GetStoryCharIllustIcon() == _IllustIcon |
                                                                        r._strSpriteName == _IllustIcon);

        // 그리드 최대 갯수
        int _maxCount = (_itemIllustSelectBasicList.Count + 1 + (_itemInMaxItem - 1)) / _itemInMaxItem;
        // Rows needed, rounded up: 12 entries give (12 + 1 + 4) / 5 = 3 rows covering list indices
        // 0 to 14. Real indices therefore run from minIndex -2 to maxIndex 0.
        _uiWrapContent.minIndex = -(_maxCount - 1);
        _uiWrapContent.maxIndex = 0;

        StartPosition(0);
    }

    /// <summary>
    /// Resets the rows, then reinitializes the panel and scrolls it by _position times itemSize, so
    /// position 0 scrolls to the start of the list.
    /// </summary>
    void StartPosition(int _position) // 바꿀 포지션 값 최대 _maxIndex
    {
        gameObject.SendMessage("ResetChildPositions");

        // Without a panel, only the row reset happens.
        if (_objectPanel)
        {
            _objectPanel.SendMessage("Init");
            _objectPanel.SendMessage("SetMovePanel", (float)(_position * _uiWrapContent.itemSize));
        }
    }

    private void OnInitializeItem (GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        // The wrap content can call this while the grid is inactive or before SetCharList; both
        // cases leave the row untouched.
        if (!gameObject.activeInHierarchy) return;
        if (_itemIllustSelectBasicList == null) return;

        _objectGrid.SetActive(true);

        // _realIndex는 -로 들어올껀데 우리는 그 값을 값 1짜리 Index가 아닌 고유ID로 변형시켜서 사용해야하니 변형해준다.
        int itemSize = _itemIllustSelectBasicList.Count;
        // Turns the negative real index into the row's first list index: real index -2 gives 2 * 5
        // = 10, so the cells show entries 10 to 14.
        int myIndex = Mathf.Abs(_realIndex) * _itemInMaxItem;

        // 그릿 아이템 영역 얻기
        GridItemListOut gridListOut = GameUtil.GetSafeComponent<GridItemListOut>(_objectGrid);

        for (int i = 0 ; i < gridListOut.GetCount() ; i++) // 아이템 갯수까지 검색
        {
            GameObject objectGrid = gridListOut.GetItem(i);
            if (objectGrid == null) continue;

            objectGrid.SetActive(true);
            // Cells past the end of the list are hidden, e.g. the cells for indices 12 to 14 when
            // the list holds 12 entries.
            if (myIndex < itemSize) // 현제 내가 그리려는 넘버를 출력하도록 판단
            {
                // The row item needs this object to send its clicks back. SetInfoButton comes
                // after SetIllustCharItem because it can only hide the button that call may have
                // shown.
                objectGrid.SendMessage("SetIllustSelectWindowObject", gameObject);
                objectGrid.SendMessage("SetIllustCharItem", _itemIllustSelectBasicList[myIndex]);
                objectGrid.SendMessage("SetInfoButton", _objectCharInfo != null);
                // Each cell compares itself with the current selection, so refilling all rows
                // moves the highlight.
                if (_savingIllustSelectBasic != null) objectGrid.SendMessage("SetSelect", _savingIllustSelectBasic);
            }
            else
            {
                objectGrid.SetActive(false);
            }
            myIndex ++;
        }
    }

    void SetSelectCharIllust(SavingIllustSelectBasic savingIllustSelectBasic) // 캐릭터 선택
    {
        _savingIllustSelectBasic = savingIllustSelectBasic;

        // The parent receives the choice through SetSelectIllust, and UpdateAllItem then refills
        // every row so the highlight follows it.
        _objectParent.SendMessage("SetSelectIllust", _savingIllustSelectBasic);

        // 선택된 아이콘 표시해줘라
        _uiWrapContent.UpdateAllItem();       
    }

    /// <summary>
    /// Reached from a row's info button, which row items show only for ordinary characters. An
    /// entry without design data is therefore read through _charBasic's first design. A _npcPrefebR
    /// other than "none" replaces the NPC prefab and marks the view as a character prefab.
    /// </summary>
    void OnclickCharInfo(SavingIllustSelectBasic savingIllustSelectBasic)
    {
        if (_objectCharInfo != null)
        {
            bool       _isCharPrefeb  = false;
            string     _strNPCPrefebs = string.Empty;
            string     _strNPCHelp    = string.Empty;

            if (savingIllustSelectBasic._designBasic != null) // 디자인 정보가 있는지
            {
                _strNPCPrefebs = savingIllustSelectBasic.GetDesignBasicNpcPrefab();
                _strNPCHelp    = savingIllustSelectBasic._designBasic.GetNpcHelpText();
                if (savingIllustSelectBasic._designBasic._npcPrefebR != "none")
                {
                    _isCharPrefeb  = true;
                    _strNPCPrefebs = savingIllustSelectBasic._designBasic._npcPrefebR;
                }
            }
            else
            {
                _strNPCPrefebs = savingIllustSelectBasic.GetCharDesignBasicNpcPrefab();
                _strNPCHelp    = savingIllustSelectBasic._charBasic.GetCharDesignBasic(0).GetNpcHelpText();

                if (savingIllustSelectBasic._charBasic.GetCharDesignBasic(0)._npcPrefebR != "none")
                {
                    _isCharPrefeb  = true;
                    _strNPCPrefebs = savingIllustSelectBasic._charBasic.GetCharDesignBasic(0)._npcPrefebR;
                }
            }

            // 캐릭터 정보
            _objectCharInfo.SetActive(true);
            // The info window is activated before it receives the data and tab index.
            _objectCharInfo.SendMessage("SetCharInfo", new IllustrationViewInfo(savingIllustSelectBasic._charBasic,                                                                             
                                                                                savingIllustSelectBasic.GetName(),
                                                                               _strNPCHelp,
                                                                               _strNPCPrefebs,
                                                                               _isCharPrefeb));

            // 장션명
            _objectCharInfo.SendMessage("SelectTabIndex", GameUtil.ParseInt(0));
        }
    }
}
