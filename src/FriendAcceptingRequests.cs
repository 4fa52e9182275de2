/*
 * Sends "friendAcceptRequest" for a user's friend_index and reacts to the server's result code. On
 * 0 it advances mission progress and moves the user's entry from the find list into the accept
 * list, or creates a bare entry if the user is not found. It then shows a message and relays
 * CRT_FRIEND_REQUEST to that user. Codes 1 to 5 each show a different localized message. Codes 3
 * and 4 also drop the user from the find list. Every path ends in RequestComplete.
 */
using System;
using UnityEngine;

public class FriendAcceptingRequests : WebRequestBasic
{
	public FriendAcceptingRequests(uint _friendIndex, RequestCompleteDelegate _onDelegate)
		: base("friendAcceptRequest", _onDelegate)
	{
		_requestJson.AddField("friend_index", _friendIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			MissionManager.CompleteMission(31, 0, 1);
			// Both the find-list lookup and the relay use the friend_index echoed by the server.
			uint friendIndex = Convert.ToUInt32(GetJsonToString(_json, "friend_index"));
			FriendDataBasic findFriendList = FriendManager.GetFindFriendList(friendIndex);
			if (findFriendList == null)
			{
				GameUtil.Log("New Create InsertAccepte Friend  : FriendAcceptingRequests : " + friendIndex);
				// This entry carries only the two indices; its other fields are whatever the
				// two-argument FriendDataBasic constructor sets.
				FriendManager.InsertAcceptFriendList(new FriendDataBasic(Convert.ToUInt32(GetJsonToString(_json, "inven_index")), friendIndex));
			}
			else
			{
				// The find list is keyed by friend_index, but accept-list entries are later found
				// by inven_index, as in FriendAcceptingCancel. So the index is replaced before the
				// entry is inserted.
				findFriendList.SetIndex(Convert.ToUInt32(GetJsonToString(_json, "inven_index")));
				FriendManager.InsertAcceptFriendList(findFriendList);
				// Removing it after insertion leaves the same object in the accept list only.
				FriendManager.DeleteFindFriendList(friendIndex);
			}
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1292), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			ChannelManager.instance.SendRelay(ChannelRelayType.CRT_FRIEND_REQUEST, friendIndex, string.Empty);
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
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1034), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		case 3:
			// For code 3, when the user is missing from the local accept list, the whole list is
			// fetched again.
			if (!FriendManager.IsAcceptFriend(Convert.ToUInt32(GetJsonToString(_json, "friend_index"))))
			{
				// No callback is passed, so this reload only refreshes FriendManager's accept
				// list.
				WebServerModule.instance.Request(new FriendAcceptInvenRequest(null));
			}
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1035), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			FriendManager.DeleteFindFriendList(Convert.ToUInt32(GetJsonToString(_json, "friend_index")));
			break;
		case 4:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1036), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			FriendManager.DeleteFindFriendList(Convert.ToUInt32(GetJsonToString(_json, "friend_index")));
			break;
		case 5:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2424), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}
