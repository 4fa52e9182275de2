/*
 * One sub-story entry; InitCharList resolves its title text and parses its '*'-separated character
 * code string into integers. CharSubStoryBasic reads those integers to decide whether the
 * sub-story is active.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel;
using UnityEngine;

public class SubStoryDataBasic
{
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _index;
	[XmlElement( Type=typeof( string ) )] [DefaultValue("")] public string _charList;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(131)] public int _titleTextCode;
	[XmlElement( Type=typeof( int ) )] [DefaultValue(0)] public int _storyCode;
	[XmlElement( Type=typeof( bool ) )] [DefaultValue(false)] public bool _isNew;
	[XmlIgnore] public string _titleText = string.Empty;
	[XmlIgnore] public bool _isShow = true;

	[XmlIgnore] List<int> _storyCharList = new List<int>();

	public List<int> GetStoryCharList() { return _storyCharList; }

	public void InitCharList()
	{
		_titleText = LocalTextData.GetLocalText( _titleTextCode );
		
		// A null list is treated as empty, and splitting "" yields one empty token, which fails to
		// parse and is logged. Example: "1011*2031" gives 1011 and 2031.
		string[] sList = ( _charList ?? string.Empty ).Split('*');
		for( int i=0, imax=sList.Length; i<imax; ++i )
		{
			int tempValue = 0;
			if( Int32.TryParse( sList[i], out tempValue ) )
			{
				_storyCharList.Add( tempValue );
			}
			else
			{
				GameUtil.LogWarning( "InitCharList _charList Parse Failed Invalid Value : " + sList[i] );
			}
		}
	}
}
