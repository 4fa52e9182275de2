/*
 * Static lazy cache for campaign story scenes: story entries, their talk lines, two localized text
 * tables, and a voice table chosen by the voice setting. Later loads depend on earlier ones. Talk
 * lines read the talk text table, and story entries read both text tables and look up talk lines
 * by code. ReGameInit clears everything, so the next query reloads it all, including a voice table
 * that matches a changed voice setting.
 */
using System.Collections.Generic;

public static class StoryData
{
	static StoryDataList _storyDataList = null;
	static StoryTalkDataList _talkDataList = null;
	static LocalTextBasicList _storyDataListText = null;
	static LocalTextBasicList _storyTalkDataListText = null;

	static StoryTalkDataVoiceList _storyTalkDataVoiceList = null;

	public static void ReGameInit()
	{
		_storyDataList = null;
		_talkDataList = null;
		_storyDataListText = null;
		_storyTalkDataListText = null;
		_storyTalkDataVoiceList = null;
	}

	/// <summary>
	/// Each field is assigned before its post-processing runs. The post-processing calls back into
	/// this class, so those nested LoadXML calls see the field as already loaded and do not load it
	/// again.
	/// </summary>
	static void LoadXML()
	{
		if( _storyDataListText == null )
		{
			_storyDataListText = XmlManager.LoadXML( "StoryDataListText" + AppLocaleData.Data.LocalePath(), typeof( LocalTextBasicList ) ) as LocalTextBasicList;
		}
		
		if( _storyTalkDataListText == null )
		{
			// Talk text and talk lines come from binary files through BinManager; the rest come
			// from XML.
			_storyTalkDataListText = BinManager.LoadBIN( "StoryTalkDataListText" + AppLocaleData.Data.LocalePath(), typeof( LocalTextBasicList ), false ) as LocalTextBasicList;
		}
		
		if( _talkDataList == null )
		{
			_talkDataList = BinManager.LoadBIN( "StoryTalkDataList", typeof( StoryTalkDataList ), false ) as StoryTalkDataList;
			_talkDataList.SetLocalText();
		}
		
		if( _storyDataList == null )
		{
			_storyDataList = XmlManager.LoadXML( "StoryDataList", typeof( StoryDataList ) ) as StoryDataList;
			_storyDataList.SetData();
		}
		
		if( _storyTalkDataVoiceList == null )
		{
			_storyTalkDataVoiceList = XmlManager.LoadXML( "StoryTalkDataVoiceList" + GetXmlNameByVoiceType(), typeof( StoryTalkDataVoiceList ) ) as StoryTalkDataVoiceList;
		}
	}
	
	/// <summary>
	/// Linear search by code; an unknown code returns a placeholder that names the code.
	/// </summary>
	public static string GetStroyDataListText( int _code )
	{
		LoadXML();
		
		for( int i=0; i<_storyDataListText._itemList.Count; ++i )
		{
			if( _storyDataListText._itemList[i]._code == _code )
			{
				return _storyDataListText._itemList[i]._text;
			}
		}
		
		return "GetStroyDataListText None Code : " + _code.ToString();
	}
	
	public static string GetStroyTalkDataListText( int _code )
	{
		LoadXML();
		
		for( int i=0; i<_storyTalkDataListText._itemList.Count; ++i )
		{
			if( _storyTalkDataListText._itemList[i]._code == _code )
			{
				return _storyTalkDataListText._itemList[i]._text;
			}
		}
		
		return "GetStroyTalkDataListText None Code : " + _code.ToString();
	}
	
	/// <summary>
	/// Linear search over the talk lines by code. Returns null when the code is absent, and
	/// SetTalkList skips such gaps.
	/// </summary>
	public static StoryTalkDataBasic GetStoryTalkDataByCode( int _code )
	{
		LoadXML();
		
		for( int i=0; i<_talkDataList.Count; ++i )
		{
			if( _talkDataList._itemList[i]._code == _code )
			{
				return _talkDataList._itemList[i];
			}
		}
		
		return null;
	}

	public static StoryDataBasic GetStoryDataBasicByCode( int _code )
	{
		LoadXML();

		for( int i=0; i<_storyDataList.Count; ++i ) 
		{
			if( _storyDataList._itemList[i]._code == _code )
			{
				return _storyDataList._itemList[i];
			}
		}

		return null;
	}


	/// <summary>
	/// Does not call LoadXML itself; the lookup by code does. Returns the story only when the
	/// battle is the season's story stage, the story code exists and the story has at least one
	/// start talk line; otherwise it returns null.
	/// </summary>
	public static StoryDataBasic GetCampaignStoryByLargeStory( CampaignModeBattleBasic _battleBasic )
	{
		if( _battleBasic == null )
			return null;
		
		// 현재 시즌 마지막 스테이지 인지 확인	
		if( _battleBasic._index != UserCampaignManager.GetCampaignStoryStage( _battleBasic._seasonType ) )
			return null;
		
		StoryDataBasic basic = GetStoryDataBasicByCode( _battleBasic._storyDataListCode );
		if( basic == null )
			return null;

		List<StoryTalkDataBasic> tList = basic.GetStartTalkList();
		if( tList == null || tList.Count == 0 )
			return null;
		
		GameUtil.Log( "GetCampaignStoryByLargeStory : " + basic._code );
		return basic;
	}

	public static StoryTalkDataVoiceBasic GetStoryTalkDataVoiceBasicByCode( int _code )
	{
		LoadXML();
		
		for( int i=0; i<_storyTalkDataVoiceList._itemList.Count; ++i )
		{
			if( _storyTalkDataVoiceList._itemList[i]._code == _code )
			{
				return _storyTalkDataVoiceList._itemList[i];
			}
		}
		
		return null;
	}

	/// <summary>
	/// Maps the voice setting to a file suffix, "_KOR" or "_JAP". Any other setting is logged and
	/// falls back to a suffix based on the build locale.
	/// </summary>
	static string GetXmlNameByVoiceType()
	{
		switch( GameSettingManager.GameSettingData.GetVoiceType() )
		{
		case VoiceType.KOREAN_DEFAULT :
			return "_KOR";
		case VoiceType.JAPANESE :
			return "_JAP";
		}
		
		GameUtil.Log( " GetXmlNameByVoiceType Exception " + GameSettingManager.GameSettingData.GetVoiceType() );		
		if( AppLocaleData.IsKORBuild() ) 
			return "_KOR";
		return "_JAP";
	}
}
