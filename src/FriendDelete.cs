/*
 * Deletes a friend by inven_index through "friendDelete". On 0 it records the deletion in the
 * daily data and removes the friend using the index echoed in the reply. On 1 it sets the daily
 * delete count to 0 and shows a message.
 */
using System;

public class FriendDelete : WebRequestBasic
{
	public FriendDelete(uint _invenIndex, RequestCompleteDelegate _onDelegate)
		: base("friendDelete", _onDelegate)
	{
		_requestJson.AddField("inven_index", _invenIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			UserDataManager.DailyData.CompleteDeleteFriend();
			FriendManager.DeleteFriendList(Convert.ToUInt32(GetJsonToString(_json, "inven_index")));
			break;
		case 1:
			// Other codes change no local state before RequestComplete.
			UserDataManager.DailyData.SetDeleteFriendCount(0);
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2381), null, MsgBoxType.MSG_BASE, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			break;
		}
		return RequestComplete(result);
	}
}
