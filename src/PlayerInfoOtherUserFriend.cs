/*
 * Drives the friend button on another player's info card. The click first checks whether the
 * player is a friend; if so, it opens a yes/no confirm to delete, otherwise it sends a friend
 * request. A pending request or a full sent-request list stops the request with a notice. The
 * delete only goes ahead when OnMsgOk finds both a stored target and the click flag set. After
 * either server reply, the button label is redrawn from FriendManager.
 */
using UnityEngine;

public class PlayerInfoOtherUserFriend : MonoBehaviour
{
	public GameObject _objectCardWindow;

	public GameObject _objectButton;

	private GamePlayerInfoCardBasic _gamePlayerInfoBasic;

	/// <summary>
	/// Friend record waiting for the delete confirm; it is cleared when a new card is set or the
	/// confirm is declined.
	/// </summary>
	private FriendDataBasic _deleteTarget;

	/// <summary>
	/// Set only when this component opens its own confirm box, so an OK from any other box does
	/// nothing here.
	/// </summary>
	private bool _isButtonClick;

	private void SetOtherUserInfo(GamePlayerInfoCardBasic _basic)
	{
		GameUtil.Log("PlayerInfoOtherUserFriend : SetOtherUserInfo");
		_gamePlayerInfoBasic = _basic;
		_deleteTarget = null;
		SetFriendInfo();
	}

	private void SetFriendInfo()
	{
		_isButtonClick = false;
		if (FriendManager.IsFriend(_gamePlayerInfoBasic.GetUserIndex()))
		{
			_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(1536));
		}
		else
		{
			_objectButton.SendMessage("SetText", LocalTextData.GetLocalText(1291));
		}
	}

	public void OnClickFriend()
	{
		if (FriendManager.IsFriend(_gamePlayerInfoBasic.GetUserIndex()))
		{
			GameUtil.Log("DeleteMyFriend");
			FriendDataBasic myFriendByUserIndex = FriendManager.GetMyFriendByUserIndex(_gamePlayerInfoBasic.GetUserIndex());
			if (myFriendByUserIndex != null)
			{
				DeleteMyFriend(myFriendByUserIndex);
			}
		}
		else if (FriendManager.IsAcceptFriend(_gamePlayerInfoBasic.GetUserIndex()))
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1035), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else if (FriendManager.GetAcceptFriendsList().Count >= FriendInfoData.Data._friendMaxRequestSent)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1034), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
		}
		else
		{
			WebServerModule.instance.Request(new FriendAcceptingRequests(_gamePlayerInfoBasic.GetUserIndex(), OnCompleteAddAcceptFriend));
		}
	}

	private void DeleteMyFriend(FriendDataBasic _data)
	{
		// A daily delete allowance of zero ends the flow before any target is stored.
		if (UserDataManager.DailyData.GetDeleteFriendCount() == 0)
		{
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2381), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return;
		}
		_deleteTarget = _data;
		if ((bool)FindObjectManager.instance)
		{
			// The flag is set only when the box can actually be shown, so OnMsgOk cannot fire the
			// delete without a confirm.
			_isButtonClick = true;
			FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1538), base.gameObject, MsgBoxType.MSG_YESNO, 0f, 2184, 1693));
		}
	}

	private void OnMsgOk()
	{
		if (_deleteTarget != null && _isButtonClick)
		{
			// The flag is cleared before the request is sent, so a second OK cannot send a second
			// delete.
			_isButtonClick = false;
			WebServerModule.instance.Request(new FriendDelete(_deleteTarget.GetIndex(), CompleteDeleteFriend));
		}
	}

	private void OnMsgX()
	{
		_deleteTarget = null;
		_isButtonClick = false;
	}

	private void OnCompleteAddAcceptFriend()
	{
		SetFriendInfo();
	}

	private void CompleteDeleteFriend()
	{
		SetFriendInfo();
		if ((bool)_objectCardWindow)
		{
			// Tells the card window that the friend was removed, after this button has already
			// been relabelled.
			_objectCardWindow.SendMessage("CompleteDeleteFriend");
		}
	}
}
