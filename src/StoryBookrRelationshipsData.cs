/*
 * Static lazy cache of the relationship story table, built like the story book cache. ReGameInit
 * clears both fields, and the first query loads the XML, fills in the entry names and picks the
 * lobby title. That title is the first title-list entry whose code appears on some relationship
 * entry, and it stays null when none matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryBookrRelationshipsData : MonoBehaviour 
{
    static StoryBookRelationshipsBasicList _storyBookRelationshipsBasicList = null;
    static NewTitleDictionaryBasic _lobbyNewTitleStoryBookBasic = null;			            // 코드로 가져온 가장 최신의 로비 타이틀


	public static void ReGameInit()
	{
		_storyBookRelationshipsBasicList	= null;
        _lobbyNewTitleStoryBookBasic = null;
	}
	
	static void LoadXML()
	{
		if( _storyBookRelationshipsBasicList == null )
		{
			_storyBookRelationshipsBasicList		= XmlManager.LoadXML( "StoryBookRelationshipsBasic", typeof( StoryBookRelationshipsBasicList ) ) as StoryBookRelationshipsBasicList;
			_storyBookRelationshipsBasicList.SetStoryBookRelationshipsData();
            for (int i = 0, imax = _storyBookRelationshipsBasicList._titleList.Count; i < imax; ++i)
            {
                if (_storyBookRelationshipsBasicList._itemList.Find(x => x._titleCode == _storyBookRelationshipsBasicList._titleList[i]._titleCode) != null)
                {
                    _lobbyNewTitleStoryBookBasic = _storyBookRelationshipsBasicList._titleList[i];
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

	/// <summary>
	/// Returns the cached list itself, so any change a caller makes is seen by every later query.
	/// </summary>
	public static List<StoryBookRelationshipsBasic> GetStoryBookRelationshipList()
	{
		LoadXML();

		return _storyBookRelationshipsBasicList._itemList;
	}
}
