/*
 * Runs five recycled row objects over a ReviewPostsListData and pages posts in from the server as
 * the user scrolls. Awake instantiates and wires the rows, then reports the row count with
 * SetGridMax. The scroll component on the same object answers SetMaxScroll and UpdateScroll and
 * calls back UpdateCurrentScroll with the top index. That method either starts a
 * BoardSelectRequest, whose completion re-sends the scroll messages, or fills the rows directly.
 * Rows report expansion through SelectItem; the grid then stacks rows by background height and
 * shifts them to keep the open row inside the panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReviewGrideInventory : MonoBehaviour {
    /// <summary>
    /// _itemList and _reviewGridItemList hold the same rows in the same order, so an index into one
    /// is valid for the other.
    /// </summary>
    private List<GameObject> _itemList = new List<GameObject>();
    private List<ReviewGridItem> _reviewGridItemList = new List<ReviewGridItem>();
    private int _maxGridItem = 5;
    private int _itemInMaxItem = 1;      // 한그리드당 게시물의 갯수

    /// <summary>
    /// Negative because rows stack downward: row i starts at y = i * -110.
    /// </summary>
    private float _gridItemHeight = -110;

    public GameObject _objectPanel;
    public UIScrollView _scriptScrollView;
    public GameObject _objectReviewPostsWindow;
    /// <summary>
    /// The visible panel height, read once in Awake from the UIPanel view size. It stays 0 if the
    /// panel object has no UIPanel.
    /// </summary>
    private float _panelSizeHeight = 0;
    private Transform _paenlTransform = null;
    private ReviewPostsListData _reviewPostsListData;



    // Use this for initialization
    void Awake() {
        _paenlTransform = _objectPanel.transform;
        UIPanel paenl = GameUtil.GetSafeComponent<UIPanel>(_objectPanel);
        if (paenl != null) {
            _panelSizeHeight = paenl.GetViewSize().y;
        }
        //=================================
        // 그리드 생성
        Transform parentTransform = this.transform;
        for (int i = 0; i < _maxGridItem; ++i) {
            GameObject tempObject = GameObject.Instantiate(Resources.Load("Prefabs/ReviewWindowGui/ReviewGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity) as GameObject;
            uint uniqueIndex = (uint)i;
            Transform tempTransform = tempObject.transform;
            tempTransform.parent = parentTransform;
            tempTransform.localScale = Vector3.one;
            // This is the initial slot layout. UpdateCurrentScroll and ReSizeGridPosition
            // overwrite these positions later.
            tempTransform.localPosition = new Vector3(0, i * _gridItemHeight, 0);

            tempObject.SendMessage("SetEventTrigger", this.gameObject);
            tempObject.SendMessage("SetReveiwWindow", _objectReviewPostsWindow);
            // uniqueIndex equals the row's list position, which SelectItem and LimitGridPosition
            // use directly as an index.
            tempObject.SendMessage("SetUniqueIndex", uniqueIndex);

            _reviewGridItemList.Add(tempObject.GetComponent<ReviewGridItem>());

            tempObject.SetActive(false);
            _itemList.Add(tempObject);
        }

        // No method here handles SetGridMax, SetMaxScroll or UpdateScroll. Those messages reach
        // other components on the same GameObject.
        this.gameObject.SendMessage("SetGridMax", _maxGridItem);

        // Dragging the scroll view collapses the open row.
        _scriptScrollView.onDragStarted = onDragStarted;
    }

    void OnEnable() {
        _scriptScrollView.smoothDragStart = true;
    }

    /// <summary>
    /// Drops the data and the selection, so the grid only works again after SetReviewPostsListData.
    /// </summary>
    void OnDisable() {
        _reviewPostsListData = null;
        _currentSelectIndex = 0;

    }
    //=========================================================
    // 초기화
    //=========================================================
    void SetReviewPostsListData(ReviewPostsListData _data) {
        _reviewPostsListData = _data;
        Init();
    }

    /// <summary>
    /// Hides every row and resets to the top before sending the scroll range. Rows reappear only
    /// when UpdateCurrentScroll fills them.
    /// </summary>
    void Init() {
        if (_objectPanel) {
            _objectPanel.SendMessage("Init");
        }

        for (int i = 0, max = _itemList.Count; i < max; ++i) {
            _itemList[i].SetActive(false);
        }
        _scrollCurrent = 0;
        this.gameObject.SendMessage("SetMaxScroll", _reviewPostsListData.GetReviewPostsTotalMaxCount());
        this.gameObject.SendMessage("UpdateScroll", _scrollCurrent);
    }

    //===========================================================
    //스크롤뷰 
    private int _scrollCurrent = 0;
    /// <summary>
    /// Takes the new top post index and places the rows in consecutive slots from it; for example,
    /// index 3 puts rows at y = -330, -440, and so on. Only scrolling forward or staying put can
    /// need a server page. Scrolling back reuses posts already held.
    /// </summary>
    void UpdateCurrentScroll(int _scrollNew) {
        int oldScroll = _scrollCurrent;
        _scrollCurrent = _scrollNew;
        foreach (GameObject item in _itemList) {
            item.transform.localPosition = new Vector3(0, _scrollNew++ * _gridItemHeight, 0);
        }

        if (_scrollCurrent >= oldScroll) {
            // IsRequest records the index and sets the in-flight flag itself, so the same index
            // does not fetch twice.
            if (_reviewPostsListData.IsRequest(_scrollCurrent)) {
                WebServerModule.instance.Request(new BoardSelectRequest(_reviewPostsListData, OnCompleteRequest));
            }
            else {
                UpdateGridItem();
            }
        }
        else {
            UpdateGridItem();
        }
    }


    //===========================================================
    //웹리퀘스트 
    void OnCompleteRequest() {
        // Ignores a reply that arrives while the grid is inactive in the hierarchy.
        if (gameObject.activeInHierarchy == false) {
            return;
        }
        // Clears the in-flight flag and re-sends the range. The scroll messages lead back to
        // UpdateCurrentScroll, which fills the rows with the new posts.
        _reviewPostsListData.CompleteRequest();
        this.gameObject.SendMessage("SetMaxScroll", _reviewPostsListData.GetReviewPostsTotalMaxCount());
        this.gameObject.SendMessage("UpdateScroll", _scrollCurrent);
    }

    //===========================================================
    // 그리드

    void UpdateGridItem() {
        // With _itemInMaxItem at 1, the post index equals the scroll index. For example, with 7
        // posts loaded and scroll at 4, three rows are filled and two are hidden.
        int postsPageIndex = _scrollCurrent * _itemInMaxItem;
        List<ReviewPostsBasic> reviewPostsBasicList = _reviewPostsListData.GetReviewPostsBasicList();
        for (int i = 0, max = _itemList.Count; i < max; ++i) {
            if (postsPageIndex < reviewPostsBasicList.Count) {
                _itemList[i].SetActive(true);
                // The tab type goes first because SetReviewItem builds the button from it.
                _itemList[i].SendMessage("SelectTabType", _reviewPostsListData.GetReviewPostsTabType());
                _itemList[i].SendMessage("SetReviewItem", reviewPostsBasicList[postsPageIndex++]);
            }
            else {
                _itemList[i].SetActive(false);
            }
        }
    }
    //=========================================================
    //UI
    private uint _currentSelectIndex = 0;
    /// <summary>
    /// Collapses only the selected row, resets the selection to row 0, and restacks the rows with
    /// no offset.
    /// </summary>
    void onDragStarted() {
        if (_itemList[(int)_currentSelectIndex].activeSelf) {
            _itemList[(int)_currentSelectIndex].SendMessage("SetItemDocument", true);
        }
        _currentSelectIndex = 0;
        ReSizeGridPosition(0);
    }

    /// <summary>
    /// Collapses the other active rows and restacks them by their current heights, then shifts the
    /// stack so the open row fits the panel.
    /// </summary>
    void SelectItem(uint _unidex) {
        _currentSelectIndex = _unidex;
        for (int i = _itemList.Count, j = 0; j < i; j++) {
            if (_itemList[j].activeSelf && j != _currentSelectIndex) {
                _itemList[j].SendMessage("SetItemDocument", true);
            }
        }
        ReSizeGridPosition(0);
        LimitGridPosition();
    }

    /// <summary>
    /// Starts at the scroll slot plus _gapHeigh and places each row below the previous one by that
    /// row's background height. For example, scroll 2 with heights 100 and 148 puts rows at -220,
    /// -320, -468.
    /// </summary>
    void ReSizeGridPosition(float _gapHeigh) {
        float startHeight = 0;
        float _gridHeight = _gridItemHeight * _scrollCurrent;
        float currentHegith = _gridHeight + _gapHeigh;
        for (int i = 0; i < _itemList.Count; ++i) {
            _itemList[i].transform.localPosition = new Vector3(0, currentHegith + startHeight, 0);
            startHeight -= _reviewGridItemList[i]._spriteBackground.height;
        }
    }

    /// <summary>
    /// _gap is the depth of the selected row's bottom edge, |y - height|. If it passes the panel's
    /// y plus view height, the excess becomes a positive shift. For example, y -400, height 150 and
    /// a 400 view give a shift of 150. Otherwise, if panel y plus row y is above 0, the shift is
    /// that value negated.
    /// </summary>
    void LimitGridPosition() {
        int _gap;
        //갭만큼 위치 이동 시킴 
        Vector3 tempPos = _itemList[(int)_currentSelectIndex].transform.localPosition;
        _gap = Mathf.Abs((int)(tempPos.y - _reviewGridItemList[(int)_currentSelectIndex]._spriteBackground.height));
        float scopeY;// 한계 스코프
        Vector3 tempPanelPos = _paenlTransform.localPosition;
        scopeY = tempPanelPos.y + _panelSizeHeight;
        //바닥보다낮아서 값을 조절
        bool _bResize = false;
        if (_gap > scopeY) {
            _gap -= (int)scopeY;
            _bResize = true;
        }
        else {
            Vector3 tempPanelPos2 = _paenlTransform.localPosition;
            scopeY = tempPanelPos2.y + _itemList[(int)_currentSelectIndex].transform.localPosition.y;
            //천정보다 똺아서 값을 조절
            if (scopeY > 0) {
                _gap = (int)(-scopeY);
                _bResize = true;
            }
        }

        if (_bResize) {
            ReSizeGridPosition(_gap);
        }
    }

    /// <summary>
    /// Called by a row after a delete and by the window after a write, with index 0. Tab type 1
    /// reloads from ReviewPostsManager, an NBT_LORD board removes the post locally, and other
    /// boards change nothing locally. The completion path then refreshes the range and the rows.
    /// </summary>
    void UpdatePostsList(uint _postIndex) {
        if (_reviewPostsListData.GetReviewPostsTabType() == 1) {
            _reviewPostsListData.UpdatePostsList();
        }
        else if (_reviewPostsListData.GetMainCode() == (int)NetBoardType.NBT_LORD) {
            _reviewPostsListData.RemoveReivewPostBasicByPostIndex(_postIndex);
        }

        this.OnCompleteRequest();
        ReSizeGridPosition(0);
    }
}
