/*
 * Fetches "selectFriendRequestList" and, when the result is zero, rebuilds FriendManager's request
 * list from the reply. OnRequestParse clears the list, then inserts one entry for each reply child
 * that has an inven_index, parsing its fields into numbers. RequestComplete then receives the
 * server's code, including on failure, where the list is left as it was.
 */
using System;
using UnityEngine;

public class FriendRequestInvenRequest : WebRequestBasic
{
	/// <summary>
	/// The null default lets this be sent without a completion callback.
	/// </summary>
	public FriendRequestInvenRequest(RequestCompleteDelegate _onDelegate = null)
		: base("selectFriendRequestList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			// Returning before the clear keeps the previous request list on failure.
			return RequestComplete(result);
		}
		// The request list is rebuilt from scratch, so entries absent from the reply are dropped.
		FriendManager.ClearRequestFriendList();
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jsonFriend = _json[i];
			// Only children that have inven_index are rows; the result field is not.
			if (jsonFriend.GetField("inven_index") != null)
			{
				// The seconds fields go through Mathf.Max(0, ...) so a negative count becomes 0
				// rather than a huge uint. Any unparsable field throws while the list is half
				// rebuilt.
				FriendManager.InsertRequestFriendList(uint.Parse(GetJsonToString(jsonFriend, "inven_index")), uint.Parse(GetJsonToString(jsonFriend, "friend_index")), GetJsonToString(jsonFriend, "friend_id"), short.Parse(GetJsonToString(jsonFriend, "friend_level")), uint.Parse(GetJsonToString(jsonFriend, "friend_leader_char")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_code")), int.Parse(GetJsonToString(jsonFriend, "leader_frame_code")), short.Parse(GetJsonToString(jsonFriend, "friend_leader_char_level")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_skill_level")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_slot1")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_slot2")), int.Parse(GetJsonToString(jsonFriend, "friend_duel_rank")), int.Parse(GetJsonToString(jsonFriend, "duel_rating")), int.Parse(GetJsonToString(jsonFriend, "friend_new_star_duel_rank")), int.Parse(GetJsonToString(jsonFriend, "friend_new_star_duel_rating")), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jsonFriend, "friend_login_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jsonFriend, "friend_gift_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jsonFriend, "friend_use_seconds"))), Convert.ToInt32(GetJsonToString(jsonFriend, "castle_clear_stage")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_costume_code")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_soul_item_slot1")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_soul_item_slot2")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_soul_item_slot3")));
			}
		}
		return RequestComplete(result);
	}
}
