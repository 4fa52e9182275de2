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
		// Empty entries, including those of an empty string, are skipped.
		// A non-numeric entry makes Convert.ToInt32 throw FormatException.
		string[] banSplit = _strBan.Split( new char[] { '*' }, System.StringSplitOptions.RemoveEmptyEntries );
		_banCharUniqueCodeList.Clear();
		for( int i = 0; i < banSplit.Length; i++ )
		{
			_banCharUniqueCodeList.Add( System.Convert.ToInt32( banSplit[i] ) );
		}
	}
	
	List<int> _banCharUniqueCodeList = new List<int>();
}
