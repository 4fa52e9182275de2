/*
 * One story book entry read from XML; after loading, SetNameText resolves its name code into
 * display text through StoryBookTextData.
 */
using System.Xml.Serialization;
using System.ComponentModel;

public class StoryBookBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _code;						
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _itemNameCode;				
	[XmlElement( Type=typeof( string ) )] [DefaultValue("UI_story_11")] public string _thumb;	
	[XmlElement( Type=typeof( int ) )] public int _type;
	[XmlElement( Type=typeof( int ) )] public int _sceneCode;
	[XmlElement( Type=typeof( int ) )] public int _checkSeason;
	[XmlElement( Type=typeof( int ) )] public int _openCampaignStage;
	/// <summary>
	/// StoryBookData matches this against the title list's codes to choose the lobby title.
	/// </summary>
	[XmlElement( Type=typeof( int ) )] public int _titleCode;
	
	[XmlIgnore] public string _itemNameText;							// 아이템 이름 텍스트

	public void SetNameText()
	{
		_itemNameText		= StoryBookTextData.GetStoryBookText( _itemNameCode );
	}
}
