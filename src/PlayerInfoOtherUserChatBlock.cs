/*
 * Lets the viewer block or unblock chat from another player's info card and keeps the button label
 * in step with ChannelManager's block list. SetOtherUserInfo is private and is reached by name
 * through Unity's SendMessage, as PlayerUserInfoContain does with the same method name. It stores
 * the card data and refreshes the label. The click handler then works on that stored card.
 */
using System;
using UnityEngine;

public class PlayerInfoOtherUserChatBlock : MonoBehaviour
{
	public GameObject _objectButton;

	private GameObject _objectChannelWindow;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	private void SetOtherUserInfo(GamePlayerInfoCardBasic _basic)
	{
		GameUtil.Log("PlayerInfoOtherUserChatBlock : SetOtherUserInfo");
		_gamePlayerInfoBasic = _basic;
		SetChatBlockInfo();
	}

	private void SetChatBlockInfo()
	{
		// The label text is chosen by the current block state, and is re-read from ChannelManager
		// on every refresh.
		bool isBlocked = ChannelManager.instance.IsChatBlockUser(_gamePlayerInfoBasic.GetUserIndex());
		_objectButton.SendMessage("SetText", LocalTextData.GetLocalText((!isBlocked) ? 1990 : 1991));
		// The open ChannelWindow's block list is refreshed only for a blocked user whose name
		// check against the card's current name succeeds.
		if (isBlocked && ChannelManager.instance.CheckChangeUserName(_gamePlayerInfoBasic.GetUserIndex(), _gamePlayerInfoBasic.GetPlayerName()) && (bool)FindObjectManager.instance)
		{
			ChangeBlockUserList();
		}
	}

	private void ChangeBlockUserList()
	{
		// The window lookup is cached after its first success; a failed lookup is retried on the
		// next call.
		if (null == _objectChannelWindow)
		{
			_objectChannelWindow = FindObjectManager.instance.GetObject("ChannelWindow - Modal");
		}
		// The message is sent only while the window is active in the hierarchy, so a hidden window
		// is left untouched.
		if (null != _objectChannelWindow && _objectChannelWindow.activeInHierarchy)
		{
			_objectChannelWindow.SendMessage("ChangeBlockUserList");
		}
	}

	public void OnClickChatBlock()
	{
		bool isBlocked = ChannelManager.instance.IsChatBlockUser(_gamePlayerInfoBasic.GetUserIndex());
		// The block limit applies only when adding a block; unblocking always reaches
		// SetChatBlock.
		if (!isBlocked && ChannelManager.instance.IsChatBlockUserMax())
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1993), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			ChannelManager.instance.SetChatBlock(_gamePlayerInfoBasic.GetUserIndex(), _gamePlayerInfoBasic.GetPlayerName());
			if ((bool)FindObjectManager.instance)
			{
				// The confirmation text depends on the state before the call, with '@' replaced by
				// the player's name; the label is then refreshed from ChannelManager's new state.
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText((!isBlocked) ? 1992 : 1989).Replace("@", _gamePlayerInfoBasic.GetPlayerName()), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			SetChatBlockInfo();
		}
	}
}
