using UnityEngine;
using System;

using System.Collections.Generic;
using System.Xml.Serialization;



//<------------------------------------------------------------
[Serializable]
public class BuffBasic
{
	public int		_code			= 0 ;				// 스킬 코드.
	public int		_type			= 0 ;				// 버프 타입.
	public int		_subType		= 0 ;				// Sub 버프 타입.
	public int		_turn			= 0 ;				// 유지 시간.
	public int		_turnType		= 0 ;				// 스킬 시간 형태.
	public int		_applyType		= 0 ;				// 스킬 적층 형태.
	public int		_checkTargetType = 0 ;				// 체크되는 타겟 형태.
	public int		_diedActionType	 = 0 ;				// 죽어도 반응하는 행동.
	public int		_copyActionType  = 0 ;				// 버프 복사 시의 복사되는 행동.
	public int		_valueBaseType = 0 ;				// 적용되는 수치 기준.
	public int		_valueStatType = 0 ;				// 적용되는 수치 타입.
	public float	_magicValue1	= 0 ;				// 매직 수치 1.
	public float	_magicValue2	= 0 ;				// 매직 수치 2.
	public string	_classType		= null ;			// 미사용.
	public int		_ignoreType		= 0 ;				// 버프 칼 구분.
	public int		_overLap		= 0 ;				// OverLap Type
	public int		_groupCode		= 0 ;				// 버프 그룹.
	public int		_explosionCode	= 0 ;				// 폭발하는 버프 코드. 폭발 시 폭발 코드의 버프를 추가한다.
	public int		_useType		= 0 ;				// 사용처. 0 : Both, 1 : Arena
	public int		_addBuffCode1	= 0 ;				// Add 버프 코드.
	public int		_addBuffCode2	= 0 ;				// Add 버프 코드.
	public int		_endBuffCode1	= 0 ;				// End 버프 코드..
	public int		_cancelBuffCode1 = 0 ;				// 강제 취소 코드.
	public int		_boneAnimType	= 0 ;				// 애니메이션 형태.
	public int		_buffTextCode	= 0 ;				// 스킬 이름 텍스트 코드.
	public string	_buffText		= null ;			// 스킬 이름 텍스트.
	public string	_name			= string.Empty ;	// Name shown for an enchant buff.
	public string	_help1			= string.Empty ;	// Enchant buff help text.
	public string	_help2			= string.Empty ;	// Enchant buff detail text.
	public int		_costumeCode	= 0 ;				// 코스튬 교체.
	public int		_toolTipCode1	= 0 ;
	public int		_toolTipCode2	= 0 ;
	public int		_toolTipCode3	= 0 ;
	public int		_toolTipCode4	= 0 ;

	public int		_targetType		= 1 ;				// 대상 섬네일.
	public string	_buffEffect		= "none" ;			// 이펙트.
	public string	_buffSmallIcon	= "none" ;			// 작은 아이콘 이미지.
	public string	_buffBigIcon	= "none" ;			// 큰 아이콘 이미지.
	public string	_buffSound		= "none" ;			// 스킬 사운드 이름.

	//=============================================
	// < 버프 상태 체크 >
	//=============================================
	public bool IsInfinityTurn()
	{
		// Any turn count of 1000 or more is treated as unlimited.
		if( _turn >= 1000 )
			return true ;

		return false ;
	}

	/// <summary>
	/// _ignoreType is a set of listed codes: silence 1, 3, 5, 7 and 10; reflect 2, 3, 6 and 7; turn
	/// reset 4, 5, 6, 7, 9 and 10; copy 8, 9 and 10. A code can belong to several sets.
	/// </summary>
	public bool IsSilenceIgnore()
	{
		if( _ignoreType == 1 ||
			_ignoreType == 3 ||
			_ignoreType == 5 ||
			_ignoreType == 7 || 
			_ignoreType == 10 )
			return true ;

		return false ;
	}

	public bool IsReflectIgnore()
	{
		if( _ignoreType == 2 ||
			_ignoreType == 3 ||
			_ignoreType == 6 ||
			_ignoreType == 7 )
			return true ;

		return false ;
	}

	public bool IsInitTurnIgnore()
	{
		if( _ignoreType == 4 ||
			_ignoreType == 5 ||
			_ignoreType == 6 ||
			_ignoreType == 7 || 
			_ignoreType == 9 ||
			_ignoreType == 10 ) 
			return true ;

		return false ;
	}

	public bool IsCopyIgnore( int _actionType = 0 )
	{
		if( _ignoreType == 8 ||
			_ignoreType == 9 ||
			_ignoreType == 10 )
			return true ;

		// Besides the ignore codes, copying is blocked only when action type 1 is asked for and it
		// equals _copyActionType.
		if( _actionType != 0 ) 
		{
			if( _actionType == 1 &&
				_actionType == _copyActionType )
				return true ;
		}

		return false ;
	}
}

[Serializable]
public class BuffBasicList
{
	[ XmlElement( Type = typeof( BuffBasic ) ) ]
	public List<BuffBasic>		_itemList;
}
//------------------------------------------------------------>

public class BanBuffBasic
{
	/// <summary>
	/// Per mode, UI ban codes and buff ban codes are kept as two separate lists.
	/// </summary>
	public int					_modeType ;			// 0: 아레나 & 업적 전방위, 1: 멀티아레나
	[ XmlElement( Type = typeof( int ) ) ]
	public List< int >			_uiBanBuffCode ;
	[ XmlElement( Type = typeof( int ) ) ]
	public List< int >			_banBuffCode ;		// buff id
}

public class BanBuffBasicList
{
	[ XmlElement( Type = typeof( BanBuffBasic ) ) ]
	public List<BanBuffBasic>	_itemList ;
}
