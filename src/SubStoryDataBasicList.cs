/*
 * Root of the sub-story XML; Init parses every entry's character list and title once, after
 * loading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class SubStoryDataBasicList
{
	[XmlElement( Type=typeof( SubStoryDataBasic ) ) ] 
		public List<SubStoryDataBasic> _itemList;

	public void Init()
	{
		for( int i=0, imax=_itemList.Count; i<imax; ++i )
		{
			_itemList[i].InitCharList();
		}
	}
}
