// The tournament's reward rows: a round's (its title, the champion's mark, its rewards' icons, made by the row) and a cheer
// reward's (its title and info, its gold and jewel icons).
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Called by Register.</summary>
		static void RegisterPvpRewards()
		{
			Kit.Labels(Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaTournamentBattleRewardGridItem").AddComponent<ArenaTournamentBattleRewardGridItem>())._objectTitle);
			ArenaTournamentCheerRewardGridItem _cheer = Kit.Fill(Resource("Prefabs/ArenaGUI/ArenaTournamentCheerRewardGridItem").AddComponent<ArenaTournamentCheerRewardGridItem>());
			_cheer._goldIconScale = _cheer._jewelryIconScale = Vector3.one;
			Kit.Labels(_cheer._objectTitle, _cheer._objectRewardInfo);
		}
	}
}
