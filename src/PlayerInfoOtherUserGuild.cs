/*
 * Drives the guild button on another player's info card. If the player is in a guild, the button
 * shows that guild's mark and name and opens its info. If the player is not in a guild and the
 * viewer is the guild master or sub-master, the button offers an invite. The invite goes through a
 * yes/no confirm, and OnMsgOk checks the rules again before sending GuildInvitationByUser, with
 * this object passed to the request. NeedUpdateGamePlayerInfoCardBasic fetches the player's data
 * again and then redraws this button and the container's guild section.
 */
using System;
using UnityEngine;

public class PlayerInfoOtherUserGuild : MonoBehaviour
{
	public GameObject _objectCardWindow;

	public GameObject _objectContain;

	/// <summary>
	/// Guild mark icon shown beside the button text.
	/// </summary>
	public GameObject _obejctButtonIcon;

	public GameObject _objectButton;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	/// <summary>
	/// True only while this component's own invite confirm is open; it guards OnMsgOk against
	/// answers from other boxes.
	/// </summary>
	private bool _isButtonClick;

	private void SetOtherUserInfo(GamePlayerInfoCardBasic _basic)
	{
		GameUtil.Log("PlayerInfoOtherUserGuild : SetOtherUserInfo");
		_gamePlayerInfoBasic = _basic;
		SetGuildButton();
	}

	private void SetGuildButton()
	{
		_isButtonClick = false;
		// A guild index of 0 means the player has no guild.
		if (_gamePlayerInfoBasic.GetPlayerGuildIndex() != 0)
		{
			GuildMarkBasic guildMarkBasicByIndex = GuildInfoData.GetGuildMarkBasicByIndex(_gamePlayerInfoBasic.GetPlayerGuildMarkIndex());
			if (guildMarkBasicByIndex != null)
			{
				_obejctButtonIcon.SetActive(true);
				_obejctButtonIcon.SendMessage("ChangeSpriteByPath", guildMarkBasicByIndex._markName);
			}
			else
			{
				_obejctButtonIcon.SetActive(false);
			}
			_objectButton.SendMessage("SetText", _gamePlayerInfoBasic.GetPlayerGuildName());
			_objectButton.SendMessage("SetButtonEnable", true);
		}
		else
		{
			_obejctButtonIcon.SetActive(false);
			// Only a master or sub-master of the viewer's own guild gets an enabled invite button;
			// everyone else sees it disabled.
			if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER || GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
			{
				_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(2126));
				_objectButton.SendMessage("SetButtonEnable", true);
			}
			else
			{
				_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(1651));
				_objectButton.SendMessage("SetButtonEnable", false);
			}
		}
		// Re-sorts the button layout after the icon visibility and the text have changed.
		_objectButton.SendMessage("Sort");
	}

	public void OnClickGuildButton()
	{
		if (_gamePlayerInfoBasic.GetPlayerGuildIndex() != 0)
		{
			if (null != _objectCardWindow)
			{
				GuildHomeBasic guildHomeBasic = GuildManager.GetGuildHomeByIndex(_gamePlayerInfoBasic.GetPlayerGuildIndex());
				// If the guild is not cached, a placeholder with only the index (other fields
				// empty or default) is inserted, so the card window always gets a GuildHomeBasic.
				if (guildHomeBasic == null)
				{
					guildHomeBasic = new GuildHomeBasic(_gamePlayerInfoBasic.GetPlayerGuildIndex(), string.Empty, string.Empty, string.Empty, 0, 0, 1, 0);
					GuildManager.InsertGuildHome(guildHomeBasic, false);
				}
				_objectCardWindow.SendMessage("ShowGuildInfoByData", new ShowGuildInfoData(guildHomeBasic, null, true));
			}
		}
		else if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER || GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
		{
			if ((bool)FindObjectManager.instance)
			{
				_isButtonClick = true;
				// The confirm text has '@' replaced by the target player's name.
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2913).Replace("@", _gamePlayerInfoBasic.GetPlayerName()), base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2179, 1693));
			}
		}
	}

	private void OnMsgOk()
	{
		// The flag is consumed before the checks, so each confirm can trigger at most one invite.
		if (!_isButtonClick)
		{
			return;
		}
		_isButtonClick = false;
		GuildHomeBasic myGuildHomeInfo = GuildManager.GetMyGuildHomeInfo();
		// Without the viewer's own guild data there is nothing to check against, so the invite is
		// dropped silently.
		if (myGuildHomeInfo == null)
		{
			return;
		}
		// Capacity comes from the guild level. Example: 20 members against a level maximum of 20
		// gives the "guild full" notice.
		if (myGuildHomeInfo.GetMemberBasicList().Count >= GuildInfoData.GetGuildMaxMemberCountByLevel(myGuildHomeInfo.GetLevel()))
		{
			if ((UnityEngine.Object)FindObjectManager.instance != (UnityEngine.Object)null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2917).Replace("@", myGuildHomeInfo.GetName()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (GuildManager.IsAlreadyInvitation(_gamePlayerInfoBasic.GetUserIndex()))
		{
			if ((UnityEngine.Object)FindObjectManager.instance != (UnityEngine.Object)null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2915), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (_gamePlayerInfoBasic.GetPlayerGuildIndex() != 0)
		{
			if ((UnityEngine.Object)FindObjectManager.instance != (UnityEngine.Object)null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2916), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_MASTER || GuildManager.GetGuildMyInfoPlayerPrefs().GetMemberType() == GuildMemberPosition.GMP_SUB_MASTER)
		{
			WebServerModule.instance.Request(new GuildInvitationByUser(_gamePlayerInfoBasic, GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex(), base.gameObject, null));
		}
	}

	private void OnMsgX()
	{
		_isButtonClick = false;
	}

	/// <summary>
	/// Success notice for the invite, with '@' replaced by the invited player's name; it is reached
	/// by name, not called in this class.
	/// </summary>
	private void OnCompleteInvite()
	{
		if ((bool)FindObjectManager.instance)
		{
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2914).Replace("@", _gamePlayerInfoBasic.GetPlayerName()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
		}
	}

	private void NeedUpdateGamePlayerInfoCardBasic()
	{
		if (_gamePlayerInfoBasic != null)
		{
			// Nothing is fetched before any card has been set.
			WebServerModule.instance.Request(new OtherUserDataRequest(_gamePlayerInfoBasic.GetUserIndex(), OnCompleteOtherUserDataRequest));
		}
	}

	private void OnCompleteOtherUserDataRequest()
	{
		SetGuildButton();
		if ((bool)_objectContain)
		{
			_objectContain.SendMessage("SetGuildInfo");
		}
	}
}
