/*
 * Static lazy cache of the story book table, loaded on the first query and cleared by ReGameInit.
 * While loading, it also picks the lobby title. That title is the first title-list entry, in file
 * order, whose title code is used by at least one story book entry, and it stays null when no
 * title matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryBookData : MonoBehaviour 
{
    static StoryBookBasicList		_storyBookBasicList		= null;
    static NewTitleDictionaryBasic _lobbyNewTitleStoryBookBasic = null;		    // 코드로 가져온 가장 최신의 로비 타이틀

	public static void ReGameInit()
	{
		_storyBookBasicList	= null;
        _lobbyNewTitleStoryBookBasic = null;
	}
	
	static void LoadXML()
	{
		if( _storyBookBasicList == null )
		{
			_storyBookBasicList		= XmlManager.LoadXML( "StoryBookBasic", typeof( StoryBookBasicList ) ) as StoryBookBasicList;
			_storyBookBasicList.SetStoryBookData();
            for(int i = 0, imax = _storyBookBasicList._titleList.Count; i < imax; ++i)
            {
                if (_storyBookBasicList._itemList.Find(x => x._titleCode == _storyBookBasicList._titleList[i]._titleCode) != null)
                {
                    _lobbyNewTitleStoryBookBasic = _storyBookBasicList._titleList[i];
                    break;
                }
            }
		}
	}

    public static NewTitleDictionaryBasic GetLobbyStoryBookNewTitle()
    {
        LoadXML();
        return _lobbyNewTitleStoryBookBasic;
    }

	public static List<StoryBookBasic> GetStoryBookBasicList()
	{
		LoadXML();

		return _storyBookBasicList._itemList;
	}

    public static NewTitleDictionaryBasic GetNewTitleByTitleCode(int titleCode)
    {
        LoadXML();
        // Returns the first title with the given code, or null.
        return _storyBookBasicList._titleList.Find(r => r._titleCode == titleCode);
    }
}
