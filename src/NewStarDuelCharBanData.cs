using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine;

/// <summary>
/// Banned character codes, parsed from a '*'-separated string.
/// </summary>
public class NewStarDuelCharBanData
{
	public NewStarDuelCharBanData( string _strBan )
	{
		ParseBanList( _strBan );
	}

    public List<int> BanCharList
    {
        get
        {
            return _banCharUniqueCodeList;
        }
    }
	
	private void ParseBanList( string _strBan )
	{
		// An empty string splits into one empty element, and Convert.ToInt32 then throws
		// FormatException. A non-numeric entry throws the same way.
		string[] banSplit = _strBan.Split( '*' );
		_banCharUniqueCodeList.Clear();
		for( int i = 0; i < banSplit.Length; i++ )
		{
			_banCharUniqueCodeList.Add( System.Convert.ToInt32( banSplit[i] ) );
		}
	}
	
	List<int> _banCharUniqueCodeList = new List<int>();
}
