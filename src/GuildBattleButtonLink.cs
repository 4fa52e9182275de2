/*
 * Opens the guild war window from the PVP menu. A player without a guild gets a message box
 * instead. Otherwise a fade-in starts, and the guild war window replaces the PVP menu.
 */
using UnityEngine;

public class GuildBattleButtonLink : MonoBehaviour
{
	public GameObject _objectPVPMenu;
	public GameObject _objectGuildWarObjectWindow;
	public GameObject _objectButton;

	void OnEnable() {
		// The button is shown again every time this object is enabled.
		_objectButton.SetActive(true);
	}

	public void OnClick(){
		if(!GuildManager.IsGuild()) {
			if(FindObjectManager.instance) {
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(3081), null, 
					MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE, 
					string.Empty, string.Empty, 
					"GUI1*textbar_char1" ));
			}
			return;
		}

		BlackScene.instance.SetFadeIn(OnCompleteFadeInEnterLobby);
		// The swap is also run here directly, right after the fade is started with it as the
		// callback.
		OnCompleteFadeInEnterLobby();
	}

	private void OnCompleteFadeInEnterLobby() {
		_objectGuildWarObjectWindow.SetActive(true);
		_objectPVPMenu.SetActive(false);
	}
}
