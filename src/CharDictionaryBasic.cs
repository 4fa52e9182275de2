/*
 * Filters dictionary entries by region and links each one to its CharBasic row through
 * SetCharBasic; the entry getters fall back to 0 when no row was found.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

#region CharInfo
public class NewTitleDictionaryBasic
{
	public int _titleCode;
	public string _titleImagePath;
	public int _titleTextCode;
}
#endregion

public class CharDictionaryBasic
{
	public int _code;
	public int _filterType;
    public int _titleCode;

    public CharBasic _charBasic;

	public int 	_displayRegion;
	public int 	_rewardGroupCode		= 3;

	public int GetStar()
	{
		if(_charBasic == null)
			return 0;

		return _charBasic._star;
	}

		public int GetCharType()
		{
			if(_charBasic == null)
				return 0;

			return _charBasic._type;
		}
}

public class CharDictionaryBasicList
{
    [XmlElement(Type = typeof(CharDictionaryBasic))]
    public List<CharDictionaryBasic> _itemList;

	#region CharInfo
	[XmlElement(Type=typeof(NewTitleDictionaryBasic))]
	public List<NewTitleDictionaryBasic> _titleList;
	#endregion


	public void SetCharBasic()
	{
		// An entry is kept when its _displayRegion is 0 or equals the selected region.
		_itemList.RemoveAll(r => r._displayRegion != 0 && r._displayRegion != AppLocaleData.GetSelectRegion());

		int count = _itemList.Count;
		for(int i=0;i<count;++i)
		{
			// A code with no CharBasic leaves _charBasic null, and code 0 always does, because
			// GetCharBasicByCode returns early on 0.
			_itemList[i]._charBasic = CharInfoData.GetCharBasicByCode(_itemList[i]._code);
		}
	}
}
