/*
 * Holds a viewer type code and the battle character data that a modal character card viewer shows.
 */
using UnityEngine;

public class CharCardModalViewerInfo 
{
	public int				_charViewerType;
	public BattleCharData	_battleCharData;

	public CharCardModalViewerInfo(int _vt, BattleCharData _charData)
	{
		_charViewerType = _vt;
		_battleCharData = _charData;
	}
}
