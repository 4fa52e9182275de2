/*
 * One campaign story entry read from XML: text codes for its subject, description and alarm
 * character name, plus two inclusive ranges of talk line codes for the talk played at its start
 * and at its end. StoryDataList fills the text fields and calls SetTalkList after loading, and
 * until then the talk list getters return null.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;

public class StoryDataBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _code;
	[XmlIgnore] public string _storySubject;
	[XmlIgnore] public string _storyDescription;
	public string _ararmIconFile;
	public string _ararmCharacterFile;
	[XmlIgnore] public string _ararmCharacterName;
	
	[XmlElement( Type=typeof( int ) )] [DefaultValue(1010)] public int _storySubjectCode;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(1012)] public int _storyDescriptionCode;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(1001)] public int _ararmCharacterNameCode;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _liftedFogNumber;
	
	[XmlElement( Type=typeof( int ) )] [DefaultValue(20)] public int _startTalkStartCode = 20;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(20)] public int _startTalkEndCode = 20;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(21)] public int _endTalkStartCode = 21;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(21)] public int _endTalkEndCode = 21;

	[XmlIgnore] List<StoryTalkDataBasic> _startTalkList = null;
	[XmlIgnore] List<StoryTalkDataBasic> _endTalkList = null;

	/// <summary>
	/// Each range is walked code by code, with both ends included, and codes that have no talk line
	/// are skipped. A start code of 0 leaves that list empty. Example: start 20 and end 22 gives up
	/// to three lines, 20, 21 and 22; an end below the start gives none.
	/// </summary>
	public void SetTalkList()
	{
		// 시작
		_startTalkList = new List<StoryTalkDataBasic>();
		if( _startTalkStartCode != 0 )
		{
			for( int i=_startTalkStartCode; i<=_startTalkEndCode; ++i )
			{
				StoryTalkDataBasic temp = StoryData.GetStoryTalkDataByCode( i );
				if( temp != null )
				{
					_startTalkList.Add( temp );
				}
			}
		}
		
		// 끝
		_endTalkList = new List<StoryTalkDataBasic>();
		if( _endTalkStartCode != 0 )
		{
			for( int i=_endTalkStartCode; i<=_endTalkEndCode; ++i )
			{
				StoryTalkDataBasic temp = StoryData.GetStoryTalkDataByCode( i );
				if( temp != null )
				{
					_endTalkList.Add( temp );
				}
			}
		}
	}
	
	public List<StoryTalkDataBasic> GetStartTalkList()
	{
		return _startTalkList;
	}
	
	public List<StoryTalkDataBasic> GetEndTalkList()
	{
		return _endTalkList;
	}
}
