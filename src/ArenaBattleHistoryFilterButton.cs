/*
 * Labels an arena filter button, at Awake, with the replay title for its button index.
 */
using UnityEngine;

public class ArenaBattleHistoryFilterButton : BattleHistoryFilterButton 
{
#region [ Unity Override ]

	void Awake()
	{
		_objectTitle.SendMessage( "SetText", BattleHistoryData.ArenaBattleReplayData.GetArenaBattleReplayTitleByIndex( _buttonIndex ) );

	}

#endregion	
}
