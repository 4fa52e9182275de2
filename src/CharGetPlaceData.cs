/*
 * Loads the get-place table once and caches it until ReGameInit.
 */
using System.Collections.Generic;

public static class CharGetPlaceData
{
	private static CharGetPlaceList _charGetPlaceBasicList;

	public static void ReGameInit()
	{
		_charGetPlaceBasicList = null;
	}

	private static void LoadXML()
	{
		if (_charGetPlaceBasicList == null)
		{
			_charGetPlaceBasicList = XmlManager.LoadXML("CharGetPlaceList", typeof(CharGetPlaceList)) as CharGetPlaceList;
		}
	}

	/// <summary>
	/// Builds a new list on each call, holding every matching entry in table order. No match gives
	/// an empty list, not null.
	/// </summary>
	public static List<CharGetPlaceBasic> GetCharGetPlaceBasicListByCharCode(int _code)
	{
		LoadXML();
		List<CharGetPlaceBasic> list = new List<CharGetPlaceBasic>();
		for (int i = 0; i < _charGetPlaceBasicList._itemList.Count; i++)
		{
			if (_charGetPlaceBasicList._itemList[i]._code == _code)
			{
				list.Add(_charGetPlaceBasicList._itemList[i]);
			}
		}
		return list;
	}
}
