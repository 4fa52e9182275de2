/*
 * Root of the novel page XML, a flat list of pages across all groups.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class StoryBookNovelBasicList
{
	[XmlElement( Type=typeof( StoryBookNovelBasic ) ) ] 
		public List<StoryBookNovelBasic> _itemList;				
}
