/*
 * Cancels a sent friend request by inven_index through "friendRequestCancel". Only a zero result
 * removes the entry from FriendManager's request list, using the index echoed in the reply.
 */
using System;

public class FriendRequestCancel : WebRequestBasic
{
	public FriendRequestCancel(uint _invenIndex, RequestCompleteDelegate _onDelegate)
		: base("friendRequestCancel", _onDelegate)
	{
		_requestJson.AddField("inven_index", _invenIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		FriendManager.DeleteRequestFriendList(Convert.ToUInt32(GetJsonToString(_json, "inven_index")));
		return RequestComplete(result);
	}
}
