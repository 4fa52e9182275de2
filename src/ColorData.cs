/*
 * Bundles a color name, three timings and two flags into one object, so they can travel as the
 * single argument of a SendMessage "SetColor" call, as BattleCharAnim.SetDodge does.
 */
using UnityEngine;

public class ColorData
{
	public string	_charEffectColor;
	public float	_charEffectColorSec;
	public float	_charEffectColorInSec;
	public float	_charEffectColorOutSec;
	public bool		_loop;
	public bool		_includeGridcolor;
	
	public ColorData( string _cec, float _cecs, float _cecis, float _cecos, bool _l, bool _gridcolor )
	{
		_charEffectColor = _cec;
		_charEffectColorSec = _cecs;
		_charEffectColorInSec = _cecis;
		_charEffectColorOutSec = _cecos;
		_loop = _l;
		_includeGridcolor = _gridcolor;
	}
}
