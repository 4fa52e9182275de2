using UnityEngine;
using System.Collections.Generic;
using System.Text;

/// <summary>
/// 버그 체크 위한 매니저
/// </summary>
public static class BugCheckManager
{
	// 최종 덱 체크용 데이터
	private static List<CharDeckBasic> 	_lastSendCharDeck = new List<CharDeckBasic>();
	private static BattleModeType		_battleModeType;
	
	public static void ReGameInit()
	{
	}
	
	/// <summary>
	/// 배틀 바로 직전에 Data를 초기화 할 때 들어옴
	/// </summary>
	public static void InitLastSendCharDeck(BattleModeType _modeType)
	{
		_lastSendCharDeck.Clear();
		_battleModeType = _modeType;
	}
	
	/// <summary>
	/// 전투에 나갈 Char 덱 Data 정보를 보관해둠.
	/// </summary>
	public static void AddLastSendCharData(BattleCharData _battleCharData)
	{
		CharDeckBasic temp = new CharDeckBasic();
		temp.SetSequence(_battleCharData.GetSequence());
		temp.SetInvenIndex(_battleCharData.GetBattleInvenIndex());
		
		_lastSendCharDeck.Add(temp);
	}
	
	/// <summary>
	///  BattlePlayManager에서 Data 보고 이상한 정보가 있으면 로그 보냄
	/// </summary>
	public static void CheckLastSendDeck(BattleModeType _modeType, List<BattleCharData> _battleCharDataList)
	{
		if ( _battleModeType != _modeType )
		{
			return;
		}
		
		int		i		=	0;
		bool	isMiss	=	false;
		int		listCount	=	_battleCharDataList.Count;
		int		lastListCount	=	_lastSendCharDeck.Count;
		
		for ( i = 0; i < listCount; ++i )
		{
			// 전체 덱이 많은데 마지막 리스트가 적으면 에러
			if ( i >= lastListCount )
			{
				isMiss = true;
				break;
			}
			
			// 내 인벤 인덱스 자체가 다르면 무조건 에러
			if ( _battleCharDataList[i].GetBattleInvenIndex() != _lastSendCharDeck[i].GetInvenIndex() )
			{
				isMiss = true;
				break;
			}
			// 순서가 맞지 않으면 에러
			else if ( _battleCharDataList[i].GetSequence() != _lastSendCharDeck[i].GetSequence() )
			{
				isMiss = true;
				break;
			}
		}
		
		if ( isMiss == true )
		{
			StringBuilder strBuild = new StringBuilder();
			strBuild.Append("MissMatchDeck : ");
			for ( i = 0; i < lastListCount; ++i )
			{
				strBuild.Append("*").Append(i).Append(" - ").Append(_lastSendCharDeck[i].GetInvenIndex()).Append(" - ").Append(_lastSendCharDeck[i].GetSequence()).Append("*");
			}
			
			WebServerModule.instance.Request(new ErrorLogRequest(strBuild.ToString(), null));
		}
	}

	public static void WritingMainQuestMissionLog( MissionInvenBasic _mssionInvenBasic )
	{
		if( _mssionInvenBasic == null )
		{
			return;
		}

		StringBuilder strBuild = new StringBuilder();
		strBuild.Append("Not Clear MainQuestMissionInsert : ");
		strBuild.Append( "index : " ).Append( _mssionInvenBasic.GetMissionInvenIndex() ).Append( " Code : " ).Append( _mssionInvenBasic.GetMissionInvenCode() ).Append( " State : " ).Append( _mssionInvenBasic.GetMissionInvenState() );

		WebServerModule.instance.Request(new ErrorLogRequest(strBuild.ToString(), null));
	}
	
	/// <summary>
	/// 테스트 PP 에서 들어온 자동배치 로그
	/// </summary>
	public static void SendPPErrorLog(string _name, string _msg)
	{
		Debug.Log("Test Arrange " + _msg);
		StringBuilder strBuild = new StringBuilder();
		strBuild.Append(" PP FailResultLog : ").Append(_msg);
		GameUtil.Log(strBuild.ToString());
	}
}
