/*
 * Static lazy cache of the novel page table, cleared by ReGameInit and loaded on the first query.
 */
using UnityEngine;
using System.Collections.Generic;

public class StoryBookNovelData : MonoBehaviour 
{
	static StoryBookNovelBasicList		_storyBookNovelBasicList		= null;

	public static void ReGameInit()
	{
		_storyBookNovelBasicList	= null;
	}
	
	static void LoadXML()
	{
		if( _storyBookNovelBasicList == null )
		{
			_storyBookNovelBasicList		= XmlManager.LoadXML( "StoryBookNovelBasic", typeof( StoryBookNovelBasicList ) ) as StoryBookNovelBasicList;
		}
	}

	/// <summary>
	/// FindAll builds a new list of the group's pages, and that new list is sorted by page number
	/// in place, so the cached table keeps its order. Example: pages 3, 1, 2 come back as 1, 2, 3.
	/// A group with no pages gives an empty list.
	/// </summary>
	public static List<StoryBookNovelBasic> GetStoryBookNovelBasicLIst( int groupCode )
	{
		LoadXML();

		List<StoryBookNovelBasic> bList = _storyBookNovelBasicList._itemList.FindAll(r => r._groupCode == groupCode);
		if( bList == null )
			return null;

        List<StoryBookNovelBasic> sortedList = bList;
		sortedList.Sort( (x, y) => { return x._page.CompareTo( y._page ); } );

		return bList;
	}
}
