/*
 * Holds one board's post list state for the grid: its main and sub codes, the tab, the posts
 * loaded so far, the count reported for the board, and the scroll indices that already started a
 * fetch. IsRequest decides whether the grid should fetch and sets the in-flight flag, which
 * CompleteRequest clears. ChangeTab resets everything and, on the my-posts tab, fills the list
 * from ReviewPostsManager. Best posts are counted apart from normal posts when sizing the scroll.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReviewPostsListData {
	private int _mainCode;
	private int _subCode;
	
	private int _reviewPostsWindowTabType = 0; // myposts 탭에 대한 값  dicholyposts window 를 열 경우 탭이 이값으로 고정 되어 열림 
	
	private bool _isWebRequest;
	private int _maxBoardCount = -1; // 게진물 맥스치-1은 초기화 되지 않암 
	/// <summary>
	/// Scroll indices that have already started a request. Each index fetches at most once per tab.
	/// </summary>
	private List<int> _scrollList = new List<int>();
	private List<ReviewPostsBasic> _reviewPostsBasicList = new List<ReviewPostsBasic>();
	
	public ReviewPostsListData(int _mType, int _selectCode) {
		_mainCode = _mType;
		_subCode = _selectCode;
        _reviewPostsWindowTabType = 0;
		_isWebRequest = false;
	}
	
	public void ChangeTab(int _tab) {
		_reviewPostsWindowTabType = _tab;
		_maxBoardCount = -1;
        _isWebRequest = false;
		// New lists are allocated rather than cleared, so a list returned earlier by
		// GetReviewPostsBasicList keeps its contents.
		_scrollList = new List<int>();
		_reviewPostsBasicList = new List<ReviewPostsBasic>();
		
		// 마이포스트라면 미리 리스트를 다 받아 놔야한다 
		if (_reviewPostsWindowTabType == (int)ReviewPostsWindowTabType.RPWTT_MYPOSTS) {
			if (ReviewPostsManager.IsMyPostsKey(_mainCode, _subCode)) {
				_reviewPostsBasicList = ReviewPostsManager.GetMyReviewPostsListByTypeAndUniCode(_mainCode, _subCode);
				_maxBoardCount = _reviewPostsBasicList.Count;
			}
		}
	}
	
	public void UpdatePostsList() {
		// 마이포스트라면 미리 리스트를 다 받아 놔야한다 
		if (_reviewPostsWindowTabType == (int)ReviewPostsWindowTabType.RPWTT_MYPOSTS) {
			if (ReviewPostsManager.IsMyPostsKey(_mainCode, _subCode)) {
				_reviewPostsBasicList = ReviewPostsManager.GetMyReviewPostsListByTypeAndUniCode(_mainCode, _subCode);
				_maxBoardCount = _reviewPostsBasicList.Count;
			}
		}
	}
	
	/// <summary>
	/// Before any count is known, returns 0 on the all tab and uint.MaxValue on other tabs. After
	/// that, returns the last loaded post's index, or 0 when nothing is loaded.
	/// </summary>
	public uint GetLastIndex() {
		if (_maxBoardCount == -1) {
			if (_reviewPostsWindowTabType == (int)ReviewPostsWindowTabType.RPWTT_ALL) {
				return 0;
			}
			else{
				return uint.MaxValue;
			}
		}
		else{
			if(_reviewPostsBasicList.Count > 0)	{
	            return _reviewPostsBasicList[_reviewPostsBasicList.Count-1].GetPostsIndex();
			}else {
				return 0;
			}
		}
	}
	
	/// <summary>
	/// Returns false while a request is in flight or for an index already seen. Otherwise, for
	/// example, max 50, scroll 10 and a request count of 20 give requestMax 30; with 25 normal
	/// posts loaded, it asks. If SelectReviewSavePostsDic returns true, the index is still recorded
	/// but no web request is made.
	/// </summary>
	public bool IsRequest(int _scrollCount) {
		if (_isWebRequest == true)
			return false;
		// 리퀘스트 리스트 리듯한 경우에는 더 이상 리퀘스트 하지 않는다 
		if (_scrollList.Contains(_scrollCount))
			return false;
		
		// 처음 보여줄때는 무조건 리퀘 
		if (_maxBoardCount == -1) {
			_isWebRequest = true;
			_scrollList.Add(_scrollCount);
			return true;
		}
		// 리퀘 해줄 갯수 
		int requestMax = Mathf.Min(_maxBoardCount, _scrollCount + ChatInfoData.Data._boardTextRequestCount);
		// 레드퀘 해줄 갯수보다 적은 경우 리퀘스트 해준다 
		if (requestMax > GetReviewNormalPostsCount()) {
            // 이미 리퀘스트 한 것인지 먼저 검사해준다 
            _scrollList.Add(_scrollCount);
            if (ReviewPostsManager.SelectReviewSavePostsDic(this))
            {
                return false;
            }
            else
            {
                _isWebRequest = true;
                return true;
            }
		}
		
		return false;
	}
	
	public void CompleteRequest() {
		_isWebRequest = false;
	}
	
	/// <summary>
	/// On NBT_LORD boards the total is capped by the guild board limit and best posts are not
	/// added. Elsewhere, best posts in the list are added on top of the count, so a count of -1
	/// with 2 best posts gives 1.
	/// </summary>
	public int GetReviewPostsTotalMaxCount() {
		int bestPosts = 0;
		for (int i = 0, max = _reviewPostsBasicList.Count; i < max; ++i) {
			if (_reviewPostsBasicList[i].IsBest()) {
				++bestPosts;
			}
		}
		
		if (_mainCode == (int)NetBoardType.NBT_LORD) {
			return Mathf.Min(GuildInfoData.GetInfo()._guildBoardMaxCount, _maxBoardCount);
		}
		else {
			return _maxBoardCount + bestPosts;
		}
	}
	
	public void SetReviewPostsMaxCount(int _maxCount) {
		_maxBoardCount = _maxCount;
	}
	
	public int GetReviewPostsTabType() {
		return _reviewPostsWindowTabType;
	}
	
	public int GetMainCode() {
		return _mainCode;
	}
	
	public int GetSubCode() {
		return _subCode;
	}
	
	public List<ReviewPostsBasic> GetReviewPostsBasicList() {
		return _reviewPostsBasicList;
	}
	
	/// <summary>
	/// On the my-posts tab, the user's own posts are also added to ReviewPostsManager's my-posts
	/// store.
	/// </summary>
	public void AddReviewPostsBasicList(ReviewPostsBasic _basic) {
		_reviewPostsBasicList.Add(_basic);
		
		//마이포스트에서 보여지는 포스트는 이쪽으로 쌓아준다 
		if (_reviewPostsWindowTabType == (int)ReviewPostsWindowTabType.RPWTT_MYPOSTS && _basic.GetUserIndex() == UserDataManager.UserData.GetUserIndex()) {
			ReviewPostsManager.AddMyReviewPostsDic(_mainCode, _subCode, _basic);
		}
	}
	
	/// <summary>
	/// Index 0 is a row's "no post" value and is ignored. Only the first match is removed.
	/// </summary>
	public void RemoveReivewPostBasicByPostIndex(uint _postIndex) {
		if (_postIndex == 0)
			return;
		for (int i = 0, max = _reviewPostsBasicList.Count; i < max; ++i) {
			if (_reviewPostsBasicList[i].GetPostsIndex() == _postIndex) {
				_reviewPostsBasicList.Remove(_reviewPostsBasicList[i]);
				break;
			}
		}
	}

	

	// 베스트가 아닌 게시물 갯수를 구해 준다 
	public int GetReviewNormalPostsCount() {
		int reviewMaxCount = 0;
		for (int i = 0, max = _reviewPostsBasicList.Count; i < max; ++i) {
			if (_reviewPostsBasicList[i].IsBest() == true)
				continue;
			++reviewMaxCount;
		}
		return reviewMaxCount;
	}
	
	// 리스트에 게시물을 베스트 게시물 밑에 저장해 놓는다
	public void InsertAfterBestPosts(ReviewPostsBasic _newPosts) {
		int reviewMaxCount = _reviewPostsBasicList.Count;
		if (reviewMaxCount == 0) {
			++_maxBoardCount;
			_reviewPostsBasicList.Add(_newPosts);
			return;
		}
		
		for (int i = 0; i < reviewMaxCount; ++i) {
			if (_reviewPostsBasicList[i].IsBest() == true) {
				continue;
			}
			++_maxBoardCount;
			_reviewPostsBasicList.Insert(i, _newPosts);
			return;
		}
		++_maxBoardCount;
		_reviewPostsBasicList.Add(_newPosts);
	}
}
