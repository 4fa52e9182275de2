/*
 * Cancels one accept-list entry by inven_index through "friendAcceptCancel". Result 0 removes the
 * entry. Result 1 shows a message and moves the entry into the friend list, passing true as
 * InsertFriendList's second argument.
 */
using System;

public class FriendAcceptingCancel : WebRequestBasic
{
	public FriendAcceptingCancel(uint _invenIndex, RequestCompleteDelegate _onDelegate)
		: base("friendAcceptCancel", _onDelegate)
	{
		_requestJson.AddField("inven_index", _invenIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// The index comes from the reply, not from the constructor argument.
			FriendManager.DeleteAcceptFriendList(Convert.ToUInt32(GetJsonToString(_json, "inven_index")));
			break;
		case 1:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1036), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			uint invenIndex = Convert.ToUInt32(GetJsonToString(_json, "inven_index"));
			FriendDataBasic acceptFriendList = FriendManager.GetAcceptFriendList(invenIndex);
			if (acceptFriendList == null)
			{
				GameUtil.Log("FriendAcceptingCancel None InvenIndex : " + invenIndex);
				break;
			}
			FriendManager.InsertFriendList(acceptFriendList, true);
			// It is deleted only after insertion, because both calls use the same entry.
			FriendManager.DeleteAcceptFriendList(invenIndex);
			break;
		}
		return RequestComplete(result);
	}
}
