/*
 * Describes one random box as an element. Its display fields are filled after loading, and an
 * optional restriction list is parsed from a '*'-separated string.
 */
using System.Collections.Generic;
using System;
using System.Xml.Serialization;

[Serializable]
public class RandomBoxBasic : ElementParent {
	public int		_index;
	public int		_packageAllDrop;
	public int		_randomBoxUseType;
	public int		_dropResourceCode			= 0;
	public string	_name;
	public string	_nameNoneBB;
	public string	_customNameNoneBB;
	public string	_help;
	public int		_nameCode;
	public int		_helpCode;
	public int		_useExtendHelp;
	public int		_count;
	public int		_goodsIndex;
	public string	_backgroundColor;
	public string	_imageTitle;
	public string	_imageObject;
	public string	_imageObjectExtend;
	public string	_acquireSound		= "none";
	public string	_scoutShopEventTitle;
	public int		_cash;

	public string	_restrictInvenType	= string.Empty;


	[NonSerialized]
	private List<int>		_restrictInvenTypeList;

	public RandomBoxBasic() : base() {
		_elementType = ElementType.ET_RANDOM_BOX;
	}
		
	public void CreateRestrictInvenType() {
		// Empty entries are dropped, so an empty string yields an empty list.
		string[]  itemTypeList = _restrictInvenType.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
		// Each call rebuilds the list from _restrictInvenType, so "3*5" gives [3, 5]. int.Parse
		// throws if a part is not a number.
		if (_restrictInvenTypeList != null)
			_restrictInvenTypeList.Clear();
		else
			_restrictInvenTypeList = new List<int>();

		for (int i = 0 , count = itemTypeList.Length ; i < count ; i++)
			_restrictInvenTypeList.Add(int.Parse(itemTypeList[i]));
	}

	/// <summary>
	/// Requires CreateRestrictInvenType to have run first. The element type is cast to byte before
	/// it is compared with each stored value.
	/// </summary>
	public bool IsRestrictInvenTypeListCheck(ElementType _elementType) {
		for (int i = 0 , count = _restrictInvenTypeList.Count ; i < count ; i++) {
			if (_restrictInvenTypeList[i] == (byte)_elementType)
				return true;
		}

		return false;
	}
}
