/*
 * One relationship story entry read from XML, with thumbnail and prefab names; once loaded,
 * SetNameText fills its display name from StoryBookTextData.
 */
using System.Xml.Serialization;
using System.ComponentModel;

public class StoryBookRelationshipsBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _code;							
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _itemNameCode;					
	[XmlElement( Type=typeof( string ) )] [DefaultValue("UI_Story_23")] public string _thumb;		
	[XmlElement( Type=typeof( string ) )] [DefaultValue("STORY_11")] public string _prefab;		
	[XmlElement( Type=typeof( string ) )] [DefaultValue("STORY_11")] public string _prefabMove;		
	/// <summary>
	/// StoryBookrRelationshipsData compares this with the title-list codes to choose the lobby
	/// title.
	/// </summary>
	[XmlElement( Type=typeof( int ) )] public int _titleCode;

	[XmlIgnore] public string		_itemNameText;				// 아이템 이름 텍스트

	public void SetNameText()
	{
		_itemNameText		= StoryBookTextData.GetStoryBookText( _itemNameCode );
	}
}
