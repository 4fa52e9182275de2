using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Paging state of one guild board: loaded posts, the paging direction and the post index that the
/// next page is asked from.
/// </summary>
public class GuildPostsListData
{
	private int _mainCode;
	private uint _subCode;
	private GuildPostsWindowOpenType _openType;

	private GuildPostsWindowTabType _tabType = GuildPostsWindowTabType.GPWT_LATEST;
	private bool _isWebRequest = false;
	private uint _lastIndex = 0;
	private List<uint> _requestIndexList = new List<uint>();
	private List<GuildPostsBasic> _postsBasicList = new List<GuildPostsBasic>();

	public GuildPostsListData(int _mType, uint _selectCode, GuildPostsWindowOpenType _type)
	{
		_mainCode = _mType;
		_subCode = _selectCode;
		_openType = _type;
	}

	public int GetOpenType() { return (int)_openType; }
	public int GetMainCode() { return _mainCode; }
	public uint GetSubCode() { return _subCode; }
	public GuildPostsWindowTabType GetReviewPostsTabType() { return _tabType; }
	public void SetReviewPostsTabType(GuildPostsWindowTabType _type) { _tabType = _type; }
	public uint GetLastIndex() { return _lastIndex; }
	public bool IsWebRequest() { return _isWebRequest; }
	public void CompleteRequest() { _isWebRequest = false; }
	public List<GuildPostsBasic> GetReviewPostsBasicList() { return _postsBasicList; }

	/// <summary>
	/// True when a page from this post index is to be asked for: no request is pending and none was
	/// sent from the same index in the same direction.
	/// </summary>
	public bool IsRequest(uint _postIndex)
	{
		if (_isWebRequest)
			return false;

		uint _key = _postIndex * 4 + (uint)_tabType;
		if (_requestIndexList.Contains(_key))
			return false;

		_requestIndexList.Add(_key);
		_lastIndex = _postIndex;
		_isWebRequest = true;
		return true;
	}

	/// <summary>
	/// A post already held is not added twice.
	/// </summary>
	public void AddReviewPostsBasicList(GuildPostsBasic _basic)
	{
		if (_postsBasicList.Exists(x => x.GetPostsIndex() == _basic.GetPostsIndex()))
			return;

		_postsBasicList.Add(_basic);
	}

	/// <summary>
	/// Newest post (highest index) first.
	/// </summary>
	public void ListSort()
	{
		_postsBasicList.Sort((x, y) => y.GetPostsIndex().CompareTo(x.GetPostsIndex()));
	}

	public void RemoveReivewPostBasicByPostIndex(uint _postIndex)
	{
		if (_postIndex == 0)
			return;

		_postsBasicList.RemoveAll(x => x.GetPostsIndex() == _postIndex);
	}

	/// <summary>
	/// The rows of the board, newest post first. A post takes _lineValue rows for each text line
	/// it needs at _maxCharCount characters a line; the rows after its first are split items.
	/// </summary>
	public List<GuildPostsBasic> ResizeChatList(int _lineValue, UILabel _label, int _maxCharCount, int _maxCharWidth)
	{
		List<GuildPostsBasic> _list = new List<GuildPostsBasic>();
		for (int i = 0, count = _postsBasicList.Count; i < count; ++i)
		{
			GuildPostsBasic _basic = _postsBasicList[i];
			int _lineCount = 1;
			if (_maxCharCount > 0 && string.IsNullOrEmpty(_basic.GetDocument()) == false)
				_lineCount = Mathf.Max(1, (_basic.GetDocument().Length + _maxCharCount - 1) / _maxCharCount);

			_list.Add(_basic);
			for (int j = 1, jCount = _lineCount * _lineValue; j < jCount; ++j)
				_list.Add(new GuildPostsBasic(_basic.GetPostsIndex()));
		}
		return _list;
	}
}
