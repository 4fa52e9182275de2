// The mission window's reward info items: the daily mileage rewards' (the list's and its popup's) and the week boost days'
// (likewise), their texts and images taking what the lists send them.
using UnityEngine;

namespace Host
{
	public static partial class Prefabs
	{
		/// <summary>Called by Register.</summary>
		static void RegisterMissions()
		{
			DailyMissionRewardInfoItem _daily = Kit.Fill(Resource("Prefabs/MissionGUI/DailyMissionRewardInfoItem").AddComponent<DailyMissionRewardInfoItem>());
			Kit.Labels(_daily._objectOrderText);
			Kit.Sprites(_daily._objectRewardIcon);
			DailyMissionRewardInfoPopupItem _dailyInfo = Kit.Fill(Resource("Prefabs/MissionGUI/DailyMissionRewardInfoPopupItem").AddComponent<DailyMissionRewardInfoPopupItem>());
			Kit.Labels(_dailyInfo._objectOrder, _dailyInfo._objectRewardName, _dailyInfo._objectMileageCount);
			Kit.Sprites(_dailyInfo._objectRewardIcon);
			Kit.Sprites(Kit.Fill(Resource("Prefabs/MissionGUI/WeekMissionInfoItem").AddComponent<WeekMissionInfoItem>())._objectRewardIcon);
			WeekMissionInfoPopupItem _weekInfo = Kit.Fill(Resource("Prefabs/MissionGUI/WeekMissionInfoPopupItem").AddComponent<WeekMissionInfoPopupItem>());
			Kit.Labels(_weekInfo._objectTitle);
			Kit.Sprites(_weekInfo._objectRewardIcon, _weekInfo._objectBackground);
		}
	}
}
