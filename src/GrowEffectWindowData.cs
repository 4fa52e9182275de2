/*
 * Holds the input for one grow effect: a window type, plus either a character code with four
 * numeric values or a list of character inventory indexes. Each constructor fills only its own
 * fields, so the others keep their defaults of zero or null.
 */
using System.Collections.Generic;

public class GrowEffectWindowData 
{	
	/// <summary>
	/// Effect window types, as GrowthWindowType: a unit upgrade is an evolution.
	/// </summary>
	public static class GrowUpType
	{
		public const int GUT_UNIT = (int)GrowthWindowType.GWT_EVOLUTION;
	}

	private int		_growWindowType;		//0: 레벨업, 1: 스킬업, 2: 카드강화신규획득, 3: 각성

	private int 	_charCode;
	private float	_value1;
	private float	_value2;
	private float	_value3;
	private float	_value4;

	private List<uint> _charIndexList;

	public GrowEffectWindowData( int _type, int _code, float _v1, float _v2, float _v3, float _v4 )
	{
		_growWindowType	= _type;
		_charCode	= _code;
		_value1		= _v1;
		_value2		= _v2;
		_value3		= _v3;
		_value4		= _v4;
	}

	/// <summary>
	/// Keeps the given list reference, so later changes to that list show through GetCharIndexList.
	/// </summary>
	public GrowEffectWindowData( int _type, List<uint> _charIndexList )
	{
		_growWindowType	= _type;
		this._charIndexList	= _charIndexList;
	}

	public int GetGrowWindowType()	{ return _growWindowType; }
	public int GetCharCode()		{ return _charCode; }
	public float GetValue1()		{ return _value1; }
	public float GetValue2()		{ return _value2; }
	public float GetValue3()		{ return _value3; }
	public float GetValue4()		{ return _value4; }
	public List<uint> GetCharIndexList()		{ return _charIndexList; }

}
