/*
 * Loads the idle mode settings XML once, with its list of colour themes and its list of auto-idle
 * time choices, and prepares their display values. SetInitializer runs right after loading and
 * fills each theme's localized name and parsed colours and each time choice's label, so entries
 * handed out by IdleModeBasic are already prepared; ReGameInit drops the data so the next call
 * reloads and prepares it again.
 */
using UnityEngine;
using System.Collections.Generic;

public class IdleModeDataBasic
{ 
	public int _index;
	public int _themeNameCode;
	public string _colorFont;
	public string _colorBackGround;
	[System.NonSerialized]
	public string _themeName;
	[System.NonSerialized]
	public Color _fontColor;
	[System.NonSerialized]
	public Color _backColor;
	
	public IdleModeDataBasic()
	{

	}

	/// <summary>
	/// "none" gives opaque black; anything else must hold at least four '*'-separated floats in r,
	/// g, b, a order, e.g. "1*0.5*0*1" gives Color(1, 0.5, 0, 1). Fewer parts throw
	/// IndexOutOfRangeException and non-numeric parts throw FormatException.
	/// </summary>
	public Color GetColor( string color  )
	{
		if( color == "none" )
		{
			return new Color(0,0,0,1);
		}

		string[] spStr = color.Split( new char[] { '*' } );

		float r = float.Parse( spStr[0] );
		float g = float.Parse( spStr[1] );
		float b = float.Parse( spStr[2] );
		float a = float.Parse( spStr[3] );

		var color_ = new Color(r,g,b,a);
		
		return color_;
	}
};

public class IdleTimeDataBasic
{ 
	public int _idleModeAuto;
	public int _idleModeAutoTextCode;
	public string _idleModeAutoText;
	
	public IdleTimeDataBasic()
	{

	}
};

public class IdleModeData
{
	public int _idleModeDelay;
	public int _idleModePingMin;
	public int _idleModePingMax;

	public string _idleModeNoneMark = "none";
	public string _idleModeRandomMark = "none";
	public string _idleModeBgthemeTime = "none";
	
	[System.Xml.Serialization.XmlElement( Type = typeof( IdleTimeDataBasic ) )]
		public List<IdleTimeDataBasic> _TypeList;

	[System.Xml.Serialization.XmlElement( Type = typeof( IdleModeDataBasic ) )]
		public List<IdleModeDataBasic> _ItemList;

	public IdleModeData()
	{

	}

	public void SetInitializer()
	{
		for( int i = 0 , max = _ItemList.Count ; i < max ; i++ )
		{
			_ItemList[ i ]._themeName	= LocalTextData.GetLocalText( _ItemList[ i ]._themeNameCode );
			_ItemList[ i ]._fontColor	= _ItemList[ i ].GetColor( _ItemList[ i ]._colorFont );
			_ItemList[ i ]._backColor	= _ItemList[ i ].GetColor( _ItemList[ i ]._colorBackGround );
		}

		int _array = 0;

		for(int i = 0 ,max = _TypeList.Count; i < max; i++)
		{
			// Uses GameUtil.GetRemainMin's result as the shown number, falling back to the raw
			// _idleModeAuto value when that result is 0; the label is the number, a space, then
			// the localized text.
			_array = GameUtil.GetRemainMin(_TypeList[i]._idleModeAuto);
			if( _array == 0 )
			{
				_array = _TypeList[i]._idleModeAuto;
			}

			_TypeList[i]._idleModeAutoText = string.Format("{0} {1}" , _array.ToString() , LocalTextData.GetLocalText( _TypeList[i]._idleModeAutoTextCode ) );
		}

	}
};
public class IdleModeBasic
{
	private static IdleModeData _idleModeDataBasicList;

	public static void ReGameInit()
	{
		_idleModeDataBasicList = null;
	}

	private static void LoadXML()
	{
		if( _idleModeDataBasicList == null )
		{
			_idleModeDataBasicList = XmlManager.LoadXML( "IdleModeData", typeof( IdleModeData ) ) as IdleModeData;
			_idleModeDataBasicList.SetInitializer();
		}
	}

	public static List<IdleModeDataBasic> GetIdleModeDataColorList()
	{
		LoadXML();

		if( _idleModeDataBasicList == null )
		{
			return null;
		}

		return _idleModeDataBasicList._ItemList;
	}
	
	public static IdleModeDataBasic GetIdleModeDataColorByIndex( int index )
	{
		LoadXML();
		
			if(_idleModeDataBasicList == null)
			{
			return null;
			}
			// Index 0 is treated as theme 1. The theme is matched by its _index field, and
			// List.Find returns null when none matches.
			if(index == 0)
			{
				index = 1;
			}

			IdleModeDataBasic _temp = _idleModeDataBasicList._ItemList.Find((IdleModeDataBasic r)=>{return r._index == index;});
			
			return _temp;
	}

	public static List<IdleTimeDataBasic> GetIdleTimeDataBasicList()
	{
		LoadXML();

		if( _idleModeDataBasicList == null )
		{
			return null;
		}

		return _idleModeDataBasicList._TypeList;
	}

	public static IdleModeData GetIdleModeDataBasicList()
	{
		LoadXML();

		if( _idleModeDataBasicList == null )
		{
			return null;
		}
		

		return _idleModeDataBasicList;
	}


}
