/*
 * Root of a deserialized list of character sub-story entries; Init parses each entry's
 * '*'-separated story strings and must run before those entries are queried.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class CharSubStoryBasicList
{
	[XmlElement( Type=typeof( CharSubStoryBasic ) ) ] 
		public List<CharSubStoryBasic> _itemList;

	public void Init()
	{
		for( int i=0, imax=_itemList.Count; i<imax; ++i )
		{
			_itemList[i].InitStoryList();
		}
	}
}
