// The lobby's main info prefabs: the main quest guide's reward icon and quest row, and its reward card's effect; the NPC
// change window's row.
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
			// The mission row's achievement score icon (an achievement with a score shows it; its tap shows the score's card).
			MissionGridItem _mission = ((GameObject)Resources.Load("Prefabs/MissionGUI/MissionGridItem")).GetComponent<MissionGridItem>();
			AchieveScoreIcon _score = Kit.Fill(_mission._objectAchiveScoreIcon.AddComponent<AchieveScoreIcon>());
			Kit.Sprites(_score._objectIcon);
			// The update notice's row: its title, contents and shortcut button.
			UpdateEventNoticeGridItem _notice = Kit.Fill(Resource("Prefabs/Festival/UpdateEventNoticeGridItem").AddComponent<UpdateEventNoticeGridItem>());
			Kit.Labels(_notice._objectTitle, _notice._objectContents);
			// The tutorial window's lesson row: its tap (OnClickListItem) plays its lesson.
			Kit.Fill(Resource("Prefabs/TutorialLinkButton/TutorialGridListItem").AddComponent<TutorialGridListItem>());
			// The lobby NPC change window's row of five cells, and the Mage's NPC (character 103's design).
			foreach (GameObject _cell in Row<IllustrationCharGridItem>("IllustrationSelectGridItemx5", "Prefabs/IllustrationSelectGrid/"))
			{
				_cell.GetComponent<IllustrationCharGridItem>()._iconScale = Vector3.one;
			}
			Bundle("npc103_1");
		}
	}
}
