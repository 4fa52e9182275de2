// The lobby's main info prefabs: the main quest guide's reward icon and quest row, and its reward card's effect.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		static partial void RegisterMainInfo()
		{
			Kit.Fill(Resource("Prefabs/MainQuestGuideWindow/QuestRewardItem").AddComponent<QuestRewardItem>());
			Kit.Fill(Resource("Prefabs/MainQuestGuideWindow/QuestGridItem").AddComponent<QuestGridItem>());
			Resource("Prefabs/Effect/QuestReward_eff");
		}
	}
}
