/*
 * Holds character data for issue updates: IssueProcCharData is a read-only triple of inventory
 * index, star and unique code, and UpdateAbleToGrowCountData groups a list of these with an update
 * type and state.
 */
using System.Collections.Generic;
using System.Linq;

public struct IssueProcCharData
{
    private uint _invenIdnex;
    private int _star;
    private int _uniqueCode;

	public IssueProcCharData(uint _invenIdnex, int _star, int _uniqueCode)
	{
		this._invenIdnex	= _invenIdnex;
		this._star			= _star;
		this._uniqueCode	= _uniqueCode;
	}

	public uint GetInvenIndex()
	{
		return _invenIdnex;
	}

	public int GetStar()
	{
		return _star;
	}

	public int GetUniqueCode()
	{
		return _uniqueCode;
	}
}


public struct UpdateAbleToGrowCountData
{
	public List<IssueProcCharData>	_charDataList;
	public IssueUpdateType			_type;
	public IssueUpdateStateType		_state;

	public UpdateAbleToGrowCountData(IssueUpdateType _t, IssueUpdateStateType _s, IssueProcCharData _data)
	{
		_type	= _t;
		_state	= _s;

		_charDataList = new List<IssueProcCharData>();
		_charDataList.Add(_data);
	}

	public UpdateAbleToGrowCountData(IssueUpdateType _t, IssueUpdateStateType _s, List<IssueProcCharData> _dataList)
	{
		_type	= _t;
		_state	= _s;

		// Keeps the caller's list itself rather than a copy, so changes made through either side
		// are shared; it must be non-null before AddUpdateCharList appends to it.
		_charDataList = _dataList;
	}

	public void AddUpdateCharList(List<IssueProcCharData> _list)
	{
		if(null != _list)
		{
			_charDataList.AddRange(_list);

			// Distinct uses the struct's default equality, so entries that match in index, star
			// and unique code collapse to the first one. The result is a new list, so calling this
			// on a copy of the struct leaves the original's field pointing at the old list.
			_charDataList = _charDataList.Distinct().ToList();
		}
	}

	public List<IssueProcCharData> GetCharList()
	{
		return _charDataList;
	}
}
