/*
 * One weighted reward entry; _sortValue is private and is set only through SetSortValue.
 */
using System.Xml.Serialization;

public class RandomGoodsBasic  {	
	public int		_type = 0;
	public int		_code = 0;
	public int		_random = 0;
	private int		_sortValue = 0;

	public int		_count = 1;

	public RandomGoodsBasic() {
	}

	public void SetSortValue(int _value) {
		_sortValue = _value;
	}

	public int GetSortValue() {
		return _sortValue;
	}
}
