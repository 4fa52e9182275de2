/*
 * Clears the chat manager's new in-game alarm flags each time this container is disabled.
 */
using UnityEngine;

public class ChannelInGameAlarmCotain : MonoBehaviour
{
	public UIInput		_uiChatInput;

	private void SelectWindow()
	{
	}

	private void UnSelectWindow()
	{
	}

	private void OnDisable()
	{
		if (ChannelManager.instance != null)
			ChannelManager.instance.ClearInGameAlarmNew();
	}
}
