/*
 * Root of the relationship story XML, pairing the entries with a title list;
 * SetStoryBookRelationshipsData resolves each entry's name text and is called once, right after
 * loading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

public class StoryBookRelationshipsBasicList
{
	[XmlElement( Type=typeof( StoryBookRelationshipsBasic ) ) ] 
		public List<StoryBookRelationshipsBasic> _itemList;
    [XmlElement(Type = typeof(NewTitleDictionaryBasic))]
    public List<NewTitleDictionaryBasic> _titleList;

    public void SetStoryBookRelationshipsData()
    {
        for (int i = 0, imax = _itemList.Count; i < imax; ++i) {
            _itemList[i].SetNameText();
        }
    }
}
