// Story mode's lobby button: StoryModeButton, whose new title shows the story books' newest, and whose tap loads
// the story mode window under "Modals" on its first tab.
using UnityEngine;
using static Host.Kit;

namespace Host
{
	public static partial class Scenes
	{
		static void BuildLobbyStory()
		{
			StoryModeButton _button = AddChild<StoryModeButton>(s_modals.transform.parent.gameObject, "StoryModeButton", true);
			Prefabs.NewTitle(_button._objectNewIcon);
		}
	}
}
