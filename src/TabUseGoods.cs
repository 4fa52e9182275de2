/*
 * Parses one '*'-split tab entry with three required integer fields and an optional fourth;
 * "2*1*500" leaves _resourceShopType at 0.
 */
using System.Xml.Serialization;

public class TabUseGoods
{
	public int _tabIndex;

	public int _elementType;

	public int _resourceCode;

	public int _resourceShopType;

	public TabUseGoods(string[] _t)
	{
		// Fewer than three parts throws IndexOutOfRangeException.
		int fieldIndex = 0;
		this._tabIndex = int.Parse(_t[fieldIndex++]);
		this._elementType = int.Parse(_t[fieldIndex++]);
		this._resourceCode = int.Parse(_t[fieldIndex++]);
		if (fieldIndex < _t.Length)
		{
			this._resourceShopType = int.Parse(_t[fieldIndex++]);
		}
	}
}
