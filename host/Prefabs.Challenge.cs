// The challenge modes' prefabs (world boss, devil castle, party raid, escort): the grid items and icons
// their lists load, each a blank placeholder with the script the code sends its messages to.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterChallenge()
		{
			Script<WorlBossTrainingGridItem>("Prefabs/WorldBoss/WorldBossTrainingGridItem");
			Script<WorldBossPointRefreshGridItem>("Prefabs/WorldBoss/WorldBossPointRefreshGridItem");
			Script<WorldBossTopRankingGridItem>("Prefabs/WorldBoss/WorldBossTopRankingGridItem");
			Script<WorldBossMyGroupRankingGridItem>("Prefabs/WorldBoss/WorldBossMyGroupRankingGridItem");
			Script<WorldBossMyPointItem>("Prefabs/WorldBoss/WorldBossMyPointItem");
			Script<WorldBossInfoGridItem>("Prefabs/WorldBoss/WorldBossInfoGridItem");

			Script<DevilCastleGridItem>("Prefabs/DevilCastle/DevilCastleGridItem");
			Script<DevilCastleFriendGridItem>("Prefabs/DevilCastle/DevilCastleFriendGridItem");
			Script<DevilCastleScoreIcon>("Prefabs/DevilCastle/DevilCastleScoreIcon");
			Script<DevilCastleRewardInfoItem>("Prefabs/DevilCastle/DevilCastleRewardInfoItem");
			Script<DevilCastleScoreRewardInfoItem>("Prefabs/DevilCastle/DevilCastleScoreRewardInfoItem");

			Script<PartyRaidMemberInfoItem>("Prefabs/PartyRaid/PartyRaidMemberInfoItem");
			Script<PartyRaidPartyGridItem>("Prefabs/PartyRaid/PartyRaidPartyGridItem");
			Script<PartyRaidHuntInfoGridItem>("Prefabs/PartyRaid/PartyRaidHuntInfoGridItem");
			Script<PartyRaidWaveInfoCharIcon>("Prefabs/PartyRaid/PartyRaidWaveInfoCharIcon");
			Script<PartyRaidRewardItemIcon>("Prefabs/PartyRaid/PartyRaidRewardItemIcon");
			Script<PartyRaidRewardMemberSlot>("Prefabs/PartyRaid/PartyRaidRewardMemberSlot");

			Script<EscortMapObjectItem>("Prefabs/EscortBattleGUI/EscortMapObjectItem");
			Script<ItemIcon>("Prefabs/Icon/ItemIcon");
		}

		/// <summary>A Resources placeholder carrying T (filled) on its root.</summary>
		static T Script<T>(string _path) where T : Component
		{
			return Kit.Fill(Resource(_path).AddComponent<T>());
		}
	}
}
