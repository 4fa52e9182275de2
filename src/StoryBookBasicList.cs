/*
 * Root of the story book XML, holding the book entries and a list of title entries;
 * SetStoryBookData fills each entry's name text after loading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class StoryBookBasicList
{
	[XmlElement( Type=typeof( StoryBookBasic ) ) ] 
		public List<StoryBookBasic> _itemList;
    [XmlElement(Type = typeof(NewTitleDictionaryBasic))]
    public List<NewTitleDictionaryBasic> _titleList;
    public void SetStoryBookData()
    {
        for (int i = 0, imax = _itemList.Count; i < imax; ++i) {
            _itemList[i].SetNameText();
        }
    }
}
