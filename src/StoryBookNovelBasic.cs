/*
 * One page of a story book novel read from XML: its group, its page number and the prefab names
 * used for it. StoryBookNovelData groups these pages and orders them by page number.
 */
using System.Xml.Serialization;
using System.ComponentModel;

public class StoryBookNovelBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _groupCode;										
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _page;												
	[XmlElement( Type=typeof( string ) )] [DefaultValue("STORY_01")] public string _prefab;							
	[XmlElement( Type=typeof( string ) )] [DefaultValue("STORY_01")] public string _prefabMove;						
}
