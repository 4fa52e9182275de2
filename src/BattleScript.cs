/*
 * Serves scripted battle dialogue steps from "BattleScriptBasicList", using a separate per-locale
 * text table for NPC names and lines. Both tables load together on first use and are cleared
 * together by ReGameInit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;


//<===================================================
// < 전투 스크립트 처리 시스템 >
public class BattleScriptBasic
{
	public int		_step;				// 배틀 스텝.
	public string	_leftCharImg;		// 왼쪽 이미지.
	public string	_leftCharColor;		// 왼쪽 테두리 색.
	public string	_rightCharImg;		// 오른쪽 이미지.
	public string	_rightCharColor;	// 오른쪽 테두리 색.
	public string	_npcName;			// 캐릭터 이름.
	public string	_scriptText;		// 캐릭터 명령어.
	public int		_npcNameCode;		// NPC 이름 글자 코드
	public int		_scriptTextCode;	// 스크립트 글자 코드
}


public class BattleScriptBasicList
{
	[ XmlElement( Type = typeof( BattleScriptBasic ) ) ]
	public List< BattleScriptBasic >		_stepList;

	public void SetLocalText()
	{
		for( int i = 0 ; i < _stepList.Count ; ++i )
		{
			_stepList[ i ]._npcName		= BattleScriptData.GetLocalText( _stepList[ i ]._npcNameCode ) ;
			_stepList[ i ]._scriptText	= BattleScriptData.GetLocalText( _stepList[ i ]._scriptTextCode ) ;
		}
	}
}

public static class BattleScriptData
{
	static BattleScriptBasicList	_battleScriptBasicList ;
	/// <summary>
	/// The text file name ends with AppLocaleData's locale path, so each locale reads its own file.
	/// </summary>
	static LocalTextBasicList		_battleScriptBasicListText ;

	
	//////////////////////////////////////////////////////
	// 초기화.
	public static void ReGameInit()
	{
		_battleScriptBasicList		= null ;
		_battleScriptBasicListText	= null ;
	}

	static void LoadXML()
	{
		if( _battleScriptBasicList == null )
		{
			// The step list is assigned before SetLocalText runs. SetLocalText calls GetLocalText,
			// which calls LoadXML again, and the non-null list keeps that nested call from loading
			// a second time.
			_battleScriptBasicList		= XmlManager.LoadXML( "BattleScriptBasicList", typeof( BattleScriptBasicList ) ) as BattleScriptBasicList ;
			_battleScriptBasicListText	= XmlManager.LoadXML( "BattleScriptBasicListText"+AppLocaleData.Data.LocalePath(), typeof( LocalTextBasicList ) ) as LocalTextBasicList ;
			_battleScriptBasicList.SetLocalText() ;
		}
	}

	public static string GetLocalText( int _code )
	{
		LoadXML() ;

		for( int i = 0 ; i < _battleScriptBasicListText._itemList.Count ; ++i )
		{
			if( _battleScriptBasicListText._itemList[ i ]._code == _code )
				return _battleScriptBasicListText._itemList[ i ]._text ;
		}

		// An unknown code yields a placeholder naming the code instead of null.
		return "LocalText None Code : " + _code ;
	}

	public static BattleScriptBasic GetBattleScriptBasicByStep( int _step )
	{
		LoadXML() ;

		// Returns the first step with the number, or null if none has it.
		for( int i = 0 ; i < _battleScriptBasicList._stepList.Count ; ++i )
		{
			BattleScriptBasic		basic = _battleScriptBasicList._stepList[ i ] ;
			if( basic._step != _step )
				continue ;
				
			return basic ;
		}

		return null ;
	}

	public static List< BattleScriptBasic > GetBattleScriptBasicListByStep( int _sStep, int _eStep )
	{
		LoadXML() ;

		List< BattleScriptBasic >	list = new List< BattleScriptBasic >() ;

		for( int i = 0 ; i < _battleScriptBasicList._stepList.Count ; ++i )
		{
			BattleScriptBasic		basic = _battleScriptBasicList._stepList[ i ] ;
			// The range includes both ends and keeps file order, e.g. 3 to 5 returns steps 3, 4
			// and 5; the list is empty when none match.
			if( basic._step >= _sStep && basic._step <= _eStep )
				list.Add(basic) ;
		}

		return list ;
	}
}
