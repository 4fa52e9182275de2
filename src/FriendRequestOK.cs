/*
 * Accepts a received friend request by sending its inven_index and the requester's friend_index to
 * "friendRequestOK". On 0 it moves the matching request-list entry into the friend list and relays
 * CRT_FRIEND_AGREE to that player. Codes 1 to 3 show different messages, and 3 also drops the
 * request entry.
 */
using System;

public class FriendRequestOK : WebRequestBasic
{
	public FriendRequestOK(uint _invenIndex, uint _friendIndex, RequestCompleteDelegate _onDelegate)
		: base("friendRequestOK", _onDelegate)
	{
		_requestJson.AddField("inven_index", _invenIndex.ToString());
		_requestJson.AddField("friend_index", _friendIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			uint invenIndex = Convert.ToUInt32(GetJsonToString(_json, "inven_index"));
			FriendDataBasic requestFriendList = FriendManager.GetRequestFriendList(invenIndex);
			// If no entry matches, nothing moves or is relayed, but RequestComplete still runs.
			if (requestFriendList == null)
			{
				GameUtil.Log("FriendRequestOK None InvenIndex : " + invenIndex);
				break;
			}
			// The second argument is false here and true in FriendAcceptingCancel.
			FriendManager.InsertFriendList(requestFriendList, false);
			FriendManager.DeleteRequestFriendList(invenIndex);
			if (requestFriendList.GetPlayerInfoData() != null)
			{
				// The relay target is the stored player's user index, not the constructor's
				// _friendIndex.
				ChannelManager.instance.SendRelay(ChannelRelayType.CRT_FRIEND_AGREE, requestFriendList.GetPlayerInfoData().GetUserIndex(), string.Empty);
			}
			break;
		}
		case 1:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1033), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		case 2:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1037), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		case 3:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1038), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			FriendManager.DeleteRequestFriendList(Convert.ToUInt32(GetJsonToString(_json, "inven_index")));
			break;
		}
		return RequestComplete(result);
	}
}
