/*
 * Drives a recycled scrolling list of guild board posts on a UIWrapContent. A fixed pool of row
 * objects is created once, and the wrap content calls back to fill each row from a sorted,
 * reversed and null-padded copy of the post list. SetReviewPostsListData, UpdatePostsList and
 * OnCompleteRequest all rebuild that copy with SortList, then either redraw in place or move the
 * panel with StartPosition. _targetArray is shared state between these steps: it carries a post
 * index or a row distance into StartPosition, which resets it to 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildBoardGridInventory : MonoBehaviour {

    public GameObject _objectBoardWindoiw = null;
    public GameObject _objectPanel = null;

    public int _maxGridItem = 20;       // 생성 글 갯 수
	public int _lineValue = 3;			// 한줄 표현 개수
	public int _maxScreenCount = 17;    // 한화면 표현 최대 개수
	/// <summary>
	/// How close, in rows, the scrolled index must come to either end of the sort list before
	/// OnInitializeItem asks the server for another page.
	/// </summary>
	public int _gridRequestLimitCount = 5;   // 그리드 위치
	public int _maxGridCharacterCount = 0;
	public int _maxGridCharacterWidth = 0;
    /// <summary>
    /// Extra rows added to a positive target, both in StartPosition and in OnCompleteRequest.
    /// </summary>
    public float _distanceArray = 4.0f;  // 펼침 위치
    /// <summary>
    /// Rows subtracted from _targetArray in SortList when enough entries follow the last-read
    /// marker to fill a screen.
    /// </summary>
    public float _lastReadPostDistanceArray = 12f;      // 마지막 읽은 글 위치
    public UILabel _labelTextSizeCheckerChatText = null;
    private UIPanel _uiPanel = null;

    private UIWrapContent _uiWrapContent = null;

    private GuildPostsListData _reviewPostsListData = null;
    private uint _lastReadPostIndex = 0;

    /// <summary>
    /// Holds either a post index, set just before a page request, or a row count, set by SortList
    /// and OnCompleteRequest; StartPosition consumes it.
    /// </summary>
    private float _targetArray = 0;     // 이동 위치
    /// <summary>
    /// Absolute real index of the row filled most recently; comparing it with the next one tells
    /// OnInitializeItem which way the list is moving.
    /// </summary>
    private int _scrollIndex = 0;       // 현재 보이는 미리보기 
    /// <summary>
    /// Sort list length seen at the last row fill; OnCompleteRequest compares it with the rebuilt
    /// list to choose between repositioning and a plain redraw.
    /// </summary>
    private int _maxSortItem = 0;
    // 정렬 리스트
    private List<GuildPostsBasic> _itemSortList = new List<GuildPostsBasic>();
    // 생성된 글 리스트
    private List<GameObject> _itemList = new List<GameObject>();

    /// <summary>
    /// Needs a UIPanel on _objectPanel and a UIWrapContent on this object. It creates the
    /// _maxGridItem pooled rows once, stacked one itemSize apart and blank, with this object as the
    /// target of their messages.
    /// </summary>
    private void Awake()
    {
        _uiPanel = _objectPanel.GetComponent<UIPanel>();

        _uiWrapContent = gameObject.GetComponent<UIWrapContent>();
        _uiWrapContent.onInitializeItem = OnInitializeItem;

        Transform _thisTransform = gameObject.transform;

        for (int i = 0; i < _maxGridItem; ++i)
        {
            // 슬롯
            GameObject Item = Instantiate(Resources.Load("Prefabs/ReviewWindowGui/GuildBoardGridItem", typeof(GameObject)) as GameObject, Vector3.zero, Quaternion.identity);
            Transform ItemTransform = Item.transform;
            ItemTransform.parent = _thisTransform;
            ItemTransform.localScale = Vector3.one;
            ItemTransform.localPosition = new Vector3(0, i * _uiWrapContent.itemSize, 0);
            Item.SendMessage("DisableItem");
            Item.SendMessage("SetEventTrigger", gameObject);
            _itemList.Add(Item);
        }
    }

    /// <summary>
    /// Sent by the board window once posts are loaded. The panel is made transparent here and only
    /// made opaque by RepositionChildItem a frame later.
    /// </summary>
    private void SetReviewPostsListData(GuildPostsListData _data)
    {
        _targetArray = 0;
        _uiPanel.alpha = 0;
        _reviewPostsListData = _data;
        // Read before SortList so the last-read marker can be inserted; OnInitializeItem clears it
        // after a row fill.
        _lastReadPostIndex = GuildPostsManager.GetGuildLastReadPostIndex();

        GuildPostsManager.SaveGuildFistPostIndex(GuildPostsManager.GetOwnerGuildBoardLastIndex());

        _objectPanel.SendMessage("ScrollMoveStop");
        SortList();
        StartPosition();
    }

    /// <summary>
    /// Turns _targetArray into a panel scroll distance. With no positive target, the distance
    /// covers the whole list, because |minIndex|+1 equals the sort list length. Otherwise it backs
    /// off target plus _distanceArray rows, but never below _maxScreenCount. Example: 40 rows,
    /// target 10 and _distanceArray 4 give max(17, 40-14) = 26 rows of itemSize.
    /// </summary>
    private void StartPosition()
    {
        float _minAray = 0;
        if (_targetArray <= 0)
        {
            _minAray = Mathf.Abs(_uiWrapContent.minIndex) + 1;
        }
        else
        {
            _minAray = Mathf.Max(_maxScreenCount, Mathf.Abs(_uiWrapContent.minIndex) + 1 - (_targetArray + _distanceArray));
        }

        float _distance = _uiWrapContent.itemSize * _minAray;
        _objectPanel.SendMessage("SetMovePanelLastPosition", _distance);  // 패널 이동 최대치
        StartCoroutine("RepositionChildItem", -_distance);      // 타겟 위치 부터 역순으로 읽기
        _targetArray = 0;
    }

    private IEnumerator RepositionChildItem(float _pos)
    {
        // Defers the layout by one frame after the panel messages sent in StartPosition.
        yield return null;
        for (int i = 0, count = _itemList.Count; i < count; ++i)
        {
            // 슬롯
            Transform t = _itemList[i].transform;
            t.localPosition = new Vector3(0, _pos + i * _uiWrapContent.itemSize, 0);
        }

        _uiWrapContent.UpdateAllItem();
        _uiPanel.alpha = 1.0f;
    }

    /// <summary>
    /// Called by UIWrapContent for each row it recycles. Because maxIndex is 0 and minIndex is
    /// negative, _realIndex is 0 or negative, and its absolute value indexes _itemSortList. Rows
    /// are switched on, but nothing is drawn while a page request is in flight.
    /// </summary>
    private void OnInitializeItem(GameObject _objectGrid, int _wrapIndex, int _realIndex)
    {
        if (gameObject.activeInHierarchy == false)
            return;

        _objectGrid.SetActive(true);

        if (_reviewPostsListData.IsWebRequest() == true)
            return;

        int _preScrollIndex = _scrollIndex;
        _maxSortItem = _itemSortList.Count;
        int _nowScrollIndex = Mathf.Abs(_realIndex);
        _scrollIndex = _nowScrollIndex;
        if (_nowScrollIndex < _maxSortItem)
        {
            GuildPostsBasic _item = _itemSortList[_nowScrollIndex];

            // Null entries are the padding added by SortList; split items are also shown blank.
            if (_item == null || _item.IsSplitItem() == true)
            {
                _objectGrid.SendMessage("DisableItem");
            }
            else
            {
                // 이전 페이지 불러오기
                if (_preScrollIndex > _nowScrollIndex)
                {
                    // Moving toward index 0 and within _gridRequestLimitCount of it asks for the
                    // BEFORE page. Moving the other way within the limit of the end asks for the
                    // AFTER page.
                    if (_nowScrollIndex <= _gridRequestLimitCount)
                    {
						_reviewPostsListData.SetReviewPostsTabType(GuildPostsWindowTabType.GPWT_BEFORE);
                        if (_reviewPostsListData.IsRequest(_item.GetPostsIndex()) == true)
						{
							// 이동 위치 셋팅
							_targetArray = _item.GetPostsIndex();
							// The row is left unfilled. OnCompleteRequest rebuilds the list and
							// searches for this post index to position on it.
							WebServerModule.instance.Request(new GuildBoardSelectRequest(_reviewPostsListData, OnCompleteRequest));
							return;
						}
                    }
                }
                // 다음페이지 불러오기
                else if (_maxSortItem - _nowScrollIndex <= _gridRequestLimitCount)
                {
					_reviewPostsListData.SetReviewPostsTabType(GuildPostsWindowTabType.GPWT_AFTER);
                    if (_reviewPostsListData.IsRequest(_item.GetPostsIndex()) == true)
					{
						// 이동 위치 셋팅
						_targetArray = _item.GetPostsIndex();
						WebServerModule.instance.Request(new GuildBoardSelectRequest(_reviewPostsListData, OnCompleteRequest));
						return;
					}
                }
                _objectGrid.SendMessage("SetBoardItem", _item);
            }
        }
        else
        {
            _objectGrid.SendMessage("DisableItem");
        }
        // Cleared after any fill that reaches here, so later SortList calls no longer insert the
        // last-read marker; the request paths return before this line.
        _lastReadPostIndex = 0;
    }

    private void UpdateChannelChat()
    {
        SortList();
        StartPosition();
    }

    /// <summary>
    /// Rebuilds _itemSortList from ResizeChatList. The last-read block expects that list to run
    /// from the highest post index to the lowest. Afterwards the list is reversed, front-padded
    /// with nulls up to _maxGridItem, and given the wrap range -(count-1)..0. Example: 12 entries
    /// with _maxGridItem 20 get 8 leading nulls and minIndex -19; an empty result becomes 20 nulls.
    /// </summary>
    private void SortList()
    {		
		_itemSortList = _reviewPostsListData.ResizeChatList(_lineValue, _labelTextSizeCheckerChatText, _maxGridCharacterCount, _maxGridCharacterWidth);
        if (_itemSortList.Count == 0)
        {
            GameUtil.Log("------ List Empty ------");
        }
        // 마지막으로 읽었던 채팅 인덱스
        else if (_lastReadPostIndex != 0)
        {
            GuildPostsBasic _first = _itemSortList[0];
            GuildPostsBasic _last = _itemSortList[_itemSortList.Count - 1];

            // Applies only when the last-read post lies inside the loaded range.
            if (_first.GetPostsIndex() > _lastReadPostIndex && _last.GetPostsIndex() <= _lastReadPostIndex)
            {
                _targetArray = -1;
                for (int i = 0, count = _itemSortList.Count; i < count; i++)
                {
                    if (_itemSortList[i].GetPostsIndex() > _lastReadPostIndex)
                        continue;

                    _targetArray = i;

                    // Computed before the inserts: the rows still missing to fill a screen after
                    // position i. Example: 10 entries, i 4 and _maxScreenCount 17 give 17-5 = 12.
                    int _emptySlot = _maxScreenCount - (_itemSortList.Count - 1 - (int)_targetArray);
                    // Each Insert at i pushes the earlier one forward, so the result is
                    // _lineValue*2 blank entries, then this marker entry, then the post that was
                    // at i.
                    _itemSortList.Insert(i, new GuildPostsBasic(0, 19, 0, 0, string.Empty, 0, 1, "8"));
                    for (int j = 0, jCount = _lineValue * 2 ; j < jCount; j++)
                    {
                        _itemSortList.Insert(i, new GuildPostsBasic(0));
                    }

                    // 서버에서 받은 글 인덱스가 12이하 일경우 리스트에 채우기
                    if (0 < _emptySlot)
                    {
                        // Pads the tail with nulls and lowers _targetArray by one per null. In the
                        // example above, the target ends at 4-12 = -8, which StartPosition treats
                        // as having no target.
                        for (int j = 0, jCount = _emptySlot; j < jCount; j++)
                        {
                            _targetArray -= 1;
                            _itemSortList.Add(null);
                        }
                    }
                    else
                    {
                        _targetArray -= _lastReadPostDistanceArray;
                    }
                    break;
                }
            }
        }

        _itemSortList.Reverse();
        if (_itemSortList.Count < _maxGridItem)
        {
            for (int i = 0, count = _maxGridItem - _itemSortList.Count; i < count; i++)
                _itemSortList.Insert(0, null);
        }
        _uiWrapContent.minIndex = -(_itemSortList.Count - 1);
        _uiWrapContent.maxIndex = 0;
    }

    /// <summary>
    /// A nonzero index means a post was deleted from a row: it is dropped locally and the rows are
    /// redrawn without moving. Zero, sent after a new post is written, rebuilds the list and moves
    /// the panel through StartPosition.
    /// </summary>
    private void UpdatePostsList(uint _postIndex)
    {
        if (_postIndex != 0)
        {
            _reviewPostsListData.RemoveReivewPostBasicByPostIndex(_postIndex);
            SortList();
            _uiWrapContent.UpdateAllItem();
        }
        else
        {
            SortList();
            StartPosition();
        }
    }

    /// <summary>
    /// Runs when a page requested from OnInitializeItem arrives.
    /// </summary>
    private void OnCompleteRequest()
    {
        // 창에서 뒤로가기 한 상태
        if (gameObject.activeInHierarchy == false)
            return;

        _objectPanel.SendMessage("ScrollMoveStop");
        _reviewPostsListData.CompleteRequest();
        SortList();
        // 포지션 설정하기
        float _targetPosition = 0;
        int CurrentItemCount = _itemSortList.Count;
        // A changed length means a page was added, so the view is re-anchored; otherwise the rows
        // are only redrawn.
        if (_maxSortItem != CurrentItemCount)
        {
			if(_reviewPostsListData.GetReviewPostsTabType() == GuildPostsWindowTabType.GPWT_LATEST)
			{
				_targetPosition = _targetArray + (_maxSortItem - _maxScreenCount) - _maxScreenCount - _distanceArray;
			}
			else
			{
				for (int i = 0, count = _itemSortList.Count; i < count; i++)
				{
					// _targetArray still holds the post index recorded before the request, and the
					// distance is measured from the end to that post. Example: 60 rows with a
					// match at 45 and _distanceArray 4 give 19, and StartPosition then scrolls
					// max(17, 60-23) = 37 rows. If no row matches, the target stays 0 and the
					// whole length is used.
					if (_itemSortList[i] == null || _itemSortList[i].GetPostsIndex() != _targetArray)
						continue;

					_targetPosition = (CurrentItemCount - i) + _distanceArray;
					break;
				}
			}

            _targetArray = _targetPosition;
            StartPosition();
        }
        else
        {
            // 패널 다시 그리기
            _uiWrapContent.UpdateAllItem();
        }

    }

    /// <summary>
    /// Receives a user index relayed from a row and passes it on to the board window.
    /// </summary>
    private void OnSelectTrigger(uint _index)
    {
        _objectBoardWindoiw.SendMessage("ShowPlayerInfoCard", _index);
    }
}
