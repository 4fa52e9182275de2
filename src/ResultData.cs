using System;
using System.Collections.Generic;

/// <summary>
/// One reward entry; _code is read together with _eType.
/// </summary>
public class GameRewardItem
{
	public int 		_eType; 	// 아이템 타입 GameInfoConst.PACKAGE_***
	public int 		_count;		// 획득 보상 개수
	public int 		_code;		// GameInfoConst.PACKAGE_***의 타입에 해당하는 Index 값
	public string	_title;		// Title 텍스트가 있는 경우 표시

	public GameRewardItem(int _etp, int _ct, int _cd, string _tt)
	{
		_eType 	= _etp;
		_count 	= _ct;
		_code 	= _cd;
		_title 	= _tt;
	}
}

/// <summary>
/// Holds the battle outcome and its rewards; the stars only mean something on a win.
/// </summary>
public class ResultData
{
	private bool					_resultWin;			// 승리패 여부 true = 승리, false = 패배
	private int						_turnCount;			// 사용 턴 수
	private int						_diedCharacter;		// 사망한 캐릭터 수
	private int						_resultStar;		// 승리시 획득한 스타 개수

	private List<GameRewardItem> 	_rewardList = new List<GameRewardItem>(); 	// 획득 보상 리스트

	public ResultData( bool _win, int _turn, int _died, int _star )
	{
		_resultWin 		= _win;
		_turnCount 		= _turn;
		_diedCharacter 	= _died;
		_resultStar 	= _star;
	}

	public bool IsResultWin()
	{
		return _resultWin;
	}

	public int GetTurnCount()
	{
		return _turnCount;
	}

	public int GetDiedChar()
	{
		return _diedCharacter;
	}

	public int GetResultStar()
	{
		return _resultStar;
	}

	public void AddReward( GameRewardItem _data )
	{
		_rewardList.Add( _data );
	}

	public List<GameRewardItem> GetRewardList()
	{
		// This returns the live list, so callers' changes alter the stored rewards.
		return _rewardList;
	}

	public int GetRewardListCount()
	{
		return _rewardList.Count;
	}
}
