/*
 * Asks the server for the "selectFriendAcceptList" action and rebuilds FriendManager's accept list
 * from the reply. The base class sends the request and hands the parsed reply to OnRequestParse.
 * On a zero result, that method clears the accept list and inserts one entry per reply child that
 * has an inven_index. It finishes through RequestComplete with the server's result code in every
 * case.
 */
using System;
using UnityEngine;

public class FriendAcceptInvenRequest : WebRequestBasic
{
	public FriendAcceptInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("selectFriendAcceptList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// Convert.ToInt32 turns a null string into 0, so a reply with no result field counts as
		// success.
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			// A non-zero code returns before the clear, so the accept list already held stays
			// untouched.
			return RequestComplete(result);
		}
		// The list is emptied first and then filled again, so entries the server no longer returns
		// disappear locally.
		FriendManager.ClearAcceptFriendList();
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jsonFriend = _json[i];
			// Children without inven_index, such as the result field, are not friend rows and are
			// skipped.
			if (jsonFriend.GetField("inven_index") != null)
			{
				// The three seconds values are clamped by Mathf.Max before the uint cast, so -5
				// becomes 0 instead of wrapping to 4294967291.
				FriendManager.InsertAcceptFriendList(uint.Parse(GetJsonToString(jsonFriend, "inven_index")), uint.Parse(GetJsonToString(jsonFriend, "friend_index")), GetJsonToString(jsonFriend, "friend_id"), short.Parse(GetJsonToString(jsonFriend, "friend_level")), uint.Parse(GetJsonToString(jsonFriend, "friend_leader_char")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_code")), int.Parse(GetJsonToString(jsonFriend, "leader_frame_code")), short.Parse(GetJsonToString(jsonFriend, "friend_leader_char_level")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_skill_level")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_slot1")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_slot2")), int.Parse(GetJsonToString(jsonFriend, "friend_duel_rank")), int.Parse(GetJsonToString(jsonFriend, "duel_rating")), int.Parse(GetJsonToString(jsonFriend, "friend_new_star_duel_rank")), int.Parse(GetJsonToString(jsonFriend, "friend_new_star_duel_rating")), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jsonFriend, "friend_login_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jsonFriend, "friend_gift_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jsonFriend, "friend_use_seconds"))), Convert.ToInt32(GetJsonToString(jsonFriend, "castle_clear_stage")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_char_costume_code")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_soul_item_slot1")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_soul_item_slot2")), int.Parse(GetJsonToString(jsonFriend, "friend_leader_soul_item_slot3")));
			}
		}
		return RequestComplete(result);
	}
}
