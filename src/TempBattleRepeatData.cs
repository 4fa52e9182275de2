/*
 * Holds the repeat-battle settings being edited, apart from the values the manager holds. These
 * are the chosen repeat count, the range it may move in, and the stop and app-quit flags. Because
 * this is a struct, each assignment copies it, so changes made through a copy do not reach the
 * original. Only SetRepeatOptionCountMaxByCurrentBattleModeType changes manager state; every other
 * method reads or writes the fields alone.
 */
using UnityEngine;

/// <summary>
/// 임시 반복전투 데이터
/// 상세보기 및 임시보관
/// </summary>
public struct TempBattleRepeatData
{
	private int			_repeatOptionCount;		// 현재 선택된 반복횟수

	private int			_minAbleRepeatCount;	// 최소 선택 가능 숫자
	private int			_maxAbleRepeatCount;	// 최대 선택 가능 숫자

	private int			_defeatRepeatStop;		// 0 : Off , 1 : On
	private int			_endAppQuit;			// 0 : Off , 1 : On
	private int			_charMaxLevelRepeatStop;		// 0 : Off , 1 : On
	private int			_charMaxLevelRepeatStopType;	// Type 1 : 의뢰 Type 2: 자동 진행 레벨이 최대 된경우 중단
	public TempBattleRepeatData( int _tCount , int _tminCount , int _tmaxCount , int _tDefeat , int _tAppQuit , int _tMaxRepeatStop , int _tMaxRepeatStopType )
	{
		_repeatOptionCount			= _tCount;
		_minAbleRepeatCount			= _tminCount;
		_maxAbleRepeatCount			= _tmaxCount;
		_defeatRepeatStop			= _tDefeat;
		_endAppQuit					= _tAppQuit;
		_charMaxLevelRepeatStop		= _tMaxRepeatStop;
		_charMaxLevelRepeatStopType	= _tMaxRepeatStopType;
	}

	/// <summary>
	/// Has the manager set its option count for the current mode, then uses that value as both the
	/// chosen count and the upper limit.
	/// </summary>
	public void	SetRepeatOptionCountMaxByCurrentBattleModeType()
	{
		BattleRepeatManager.SetRepeatOptionCountMaxByCurrentBattleModeType();
		_repeatOptionCount			= BattleRepeatManager.GetRepeatOptionCount();
		_maxAbleRepeatCount			= BattleRepeatManager.GetRepeatOptionCount();
	}
	public int	GetDefeatRepeatStop()
	{
		return _defeatRepeatStop;
	}
	public void	SetDefeatRepeatStop( int _type )
	{
		_defeatRepeatStop			= _type;	// 0 : Off , 1 : On
	}
	public int	GetEndAppQuit()
	{
		return _endAppQuit;
	}
	public void	SetEndAppQuit( int _type )
	{
		_endAppQuit					= _type;	// 0 : Off , 1 : On
	}
	public int	GetCharMaxLevelRepeatStop()
	{
		return _charMaxLevelRepeatStop;
	}
	public void	SetCharMaxLevelRepeatStop( int _type )
	{
		_charMaxLevelRepeatStop		= _type;	// 0 : Off , 1 : On
	}
	public int	GetCharMaxLevelRepeatStopType()
	{
		return _charMaxLevelRepeatStopType;
	}
	public void	SetCharMaxLevelRepeatStopType( int _type )
	{
		_charMaxLevelRepeatStopType	= _type;	// Type 1 : 의뢰 Type 2: 자동 진행 레벨이 최대 된경우 중단
	}
	public int	GetRepeatOptionCount()
	{
		return _repeatOptionCount;
	}
	public void SetRepeatOtionCount( int _count )
	{
		_repeatOptionCount = _count;
	}
	/// <summary>
	/// Stepping down needs the count to be above min + 1, so the lowest count that can be reached
	/// is min + 1, not min.
	/// </summary>
	public bool	IsAbleMinusRepeatCount()
	{
		if( ( _minAbleRepeatCount + 1 ) < _repeatOptionCount )
		{
			return true;
		}
		return false;
	}
	public void	MinusRepeatOptionCount( int _count )
	{
		if( IsAbleMinusRepeatCount() == true )
		{
			// Clamped at min + 1; with min 0, a count of 5 and a step of 10 gives max(1, -5) = 1.
			_repeatOptionCount = Mathf.Max( _minAbleRepeatCount + 1 , _repeatOptionCount - _count );
		}
	}
	public bool	IsAblePlusRepeatCount()
	{
		if( _repeatOptionCount < _maxAbleRepeatCount )
		{
			return true;
		}
		return false;
	}
	public void	PlusRepeatOptionCount( int _count )
	{
		if( IsAblePlusRepeatCount() == true )
		{
			// Clamped at the maximum; a count of 8 with max 10 and a step of 5 gives 10.
			_repeatOptionCount = Mathf.Min( _maxAbleRepeatCount , _repeatOptionCount + _count );
		}
	}
}
