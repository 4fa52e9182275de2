/*
 * Lazily loads the locale-specific story book text table, with the file name built from the
 * current locale path, and looks texts up by code.
 */
using UnityEngine;

public class StoryBookTextData : MonoBehaviour 
{
	public static void ReGameInit()
	{
		_localTextBasicList	= null;
	}
	
	static LocalTextBasicList		_localTextBasicList		= null;			// 텍스트 리스트 파일
	
	static void LoadXML()
	{
		if( _localTextBasicList == null )
		{
			_localTextBasicList		= XmlManager.LoadXML( "StoryBookDataListText" + AppLocaleData.Data.LocalePath(), typeof( LocalTextBasicList ) ) as LocalTextBasicList;
		}
	}
	
	/// <summary>
	/// A code with no entry yields a placeholder string that contains the code, instead of a
	/// failure.
	/// </summary>
	public static string GetStoryBookText( int _code )
	{
		LoadXML();
		
		LocalTextBasic temp = _localTextBasicList._itemList.Find(r => r._code == _code);
		if( temp != null )
		{
			return temp._text;
		}
		
		return "LocalText None Code : " + _code.ToString();
	}
}
