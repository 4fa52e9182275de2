using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the reward totals reported after a battle. Every total starts at zero, and the box list
/// starts empty rather than null.
/// </summary>
public class GameResultRewardData 
{	
	public uint		_resultExp	    = 0;			// -의도치않게. 마지막 보상까지  EXP 정보를 받아오 통계치에 사용하지않기로함.
	public int		_resultGold     = 0;
	public int      _resultHonorPoint = 0;
	public int		_resultJewelry  = 0;
	public int		_resultGuildExp	= 0;			// 길드/길드전에서 이긴쪽의 Exp 량이 지정되면, 전달된다.
	public int      _resultBattlePoint = 0;
    public int      _resultLootingCount = 0;

	public List<RandomGoodsBasic>	_resultBoxList = new List<RandomGoodsBasic>();
}
