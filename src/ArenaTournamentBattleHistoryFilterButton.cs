/*
 * Labels a tournament filter button at Awake, using fixed local text 72 for button index -1 and
 * the tournament replay title for any other index.
 */
using UnityEngine;

public class ArenaTournamentBattleHistoryFilterButton : BattleHistoryFilterButton 
{
#region [ Unity Override ]

	void Awake()
	{
		if( -1 == _buttonIndex )
		{
			_objectTitle.SendMessage( "SetText", LocalTextData.GetLocalText( 72 ) );
		}
		else
		{
			_objectTitle.SendMessage( "SetText", BattleHistoryData.ArenaTournamentBattleReplayData.GetArenaTournamentBattleReplayTitleByIndex( _buttonIndex ) );
		}

	}

#endregion		
}
