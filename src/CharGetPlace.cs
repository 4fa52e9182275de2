/*
 * XML-deserialized entries that link a character code to a window type, a sub index and a
 * description text code.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CharGetPlaceBasic
{
	public int _code;

	public int _windowType;

	public int _windowSubIndex;

	public int _getDescTextCode;

	public int GetWindowType()
	{
		return _windowType;
	}
}
public class CharGetPlaceList
{
	[XmlElement(Type = typeof(CharGetPlaceBasic))]
	public List<CharGetPlaceBasic> _itemList;
}
