/*
 * Shows the guild-member grid and switches it to guild-member mode when the user is in a guild;
 * otherwise it hides the grid and shows the empty message.
 */
using UnityEngine;

public class ArenaFriendlyMatchGuildMemberContain : MonoBehaviour 
{
	public GameObject _objectGrid = null;
	public GameObject _objectEmptyMessage = null;

	private void SelectWindow()
	{
		if ( GuildManager.IsGuild() == true )
		{
			_objectGrid.SetActive(true);
			_objectGrid.SendMessage("SetArenaFriendlyMatchType", ArenaFriendlyMatchType.AFMT_GUILD_MEMBER);

			_objectEmptyMessage.SetActive(false);
		}
		else
		{
			_objectGrid.SetActive(false);
			_objectEmptyMessage.SetActive(true);
		}
	}

	private void UnSelectWindow()
	{
		
	}
}
