/*
 * Holds one character's sub-story settings read from XML, where the story lists arrive as
 * '*'-separated integer strings. InitStoryList turns those strings into integer lists, and it must
 * run after deserialization, because the lists start empty and are filled only there.
 * GetActiveMySubStoryCount then checks each listed sub-story against the player's character
 * collection.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using UnityEngine;

public class CharSubStoryBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _charUniqueCode;
	/// <summary>
	/// InitStoryList splits this on '*', so "1*2" yields [1, 2]; an empty value or the exact string
	/// "none" leaves the parsed list empty.
	/// </summary>
	[XmlElement( Type=typeof( string ) )] [DefaultValue("1*2")] public string _subStoryList;
	[XmlElement( Type=typeof( string ) )] [DefaultValue("10*20")] public string _relationSubStoryList;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(4)] public int _titleCode = 4;

	/// <summary>
	/// Filled only by InitStoryList, which appends, so a second call would add the same codes
	/// again.
	/// </summary>
	[XmlIgnore] List<int> _mySubStoryList = new List<int>();
	[XmlIgnore] List<int> _includeSubStoryList = new List<int>();

	public List<int> GetMySubStoryList() { return _mySubStoryList; }
	public List<int> GetInclueSubStoryList() { return _includeSubStoryList; }
	public int GetMySubStoryCount() { return _mySubStoryList.Count; }
	/// <summary>
	/// A sub-story counts as active when every character code in its list, divided by ten with
	/// integer division, is collected. Unknown sub-story codes are skipped, and a sub-story with an
	/// empty character list counts as active. Example: codes 1012 and 2031 check collection entries
	/// 101 and 203.
	/// </summary>
	public int GetActiveMySubStoryCount()
	{
		int ret = 0;
		for( int i=0, imax=_mySubStoryList.Count; i<imax; ++i )
		{
			SubStoryDataBasic tBasic = SubStoryData.GetSubStoryDataBasic( _mySubStoryList[i] );
			if( tBasic == null )
				continue;

			bool isActive = true;

			List<int> tList = tBasic.GetStoryCharList();
			for( int j=0, jmax=tList.Count; j<jmax; ++j )
			{
				if( false == CharInvenManager.IsCollection( tList[j] / 10 ) )
				{
					isActive = false;
					break;
				}
			}

			if( isActive )
				ret++;
		}

		return ret;
	}

	public void InitStoryList()
	{
		if( false == string.IsNullOrEmpty( _subStoryList ) && _subStoryList.CompareTo( "none" ) != 0 )
		{
			string[] sList = _subStoryList.Split('*');
			for( int i=0, imax=sList.Length; i<imax; ++i )
			{
				int tempValue = 0;
				// A token that fails to parse is logged and skipped, and parsing continues with
				// the next one. This includes the empty token between the two stars in "1**2".
				if( Int32.TryParse( sList[i], out tempValue ) )
				{
					_mySubStoryList.Add( tempValue );
				}
				else
				{
					GameUtil.LogWarning( "InitStoryList _subStoryList Parse Failed Invalid Value : " + sList[i] );
				}
			}
		}

		if( false == string.IsNullOrEmpty( _relationSubStoryList ) && _relationSubStoryList.CompareTo( "none" ) != 0 )
		{
			string[] sList = _relationSubStoryList.Split('*');
			for( int i=0, imax=sList.Length; i<imax; ++i )
			{
				int tempValue = 0;
				if( Int32.TryParse( sList[i], out tempValue ) )
				{
					_includeSubStoryList.Add( tempValue );
				}
				else
				{
					GameUtil.LogWarning( "InitStoryList _relationSubStoryList Parse Failed Invalid Value : " + sList[i] );
				}
			}
		}
	}
}
