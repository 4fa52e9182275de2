/*
 * Root of the story XML. SetData resolves each entry's subject and description from the story text
 * table and its alarm character name from the talk text table, then builds its talk lists, so the
 * talk lines must already be loadable when it runs.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

public class StoryDataList
{
	[XmlElement( Type=typeof( StoryDataBasic ) ) ] 
		public List<StoryDataBasic> _itemList;

	public int Count
	{
		get
		{
			return _itemList.Count;
		}
	}
	
	public void SetData()
	{
		for( int i=0; i<_itemList.Count; ++i )
		{
			_itemList[i]._storySubject = StoryData.GetStroyDataListText( _itemList[i]._storySubjectCode );
			_itemList[i]._storyDescription = StoryData.GetStroyDataListText( _itemList[i]._storyDescriptionCode );
			_itemList[i]._ararmCharacterName = StoryData.GetStroyTalkDataListText( _itemList[i]._ararmCharacterNameCode );

			_itemList[i].SetTalkList();
		}
	}
}
