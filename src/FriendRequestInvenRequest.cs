using System;
using UnityEngine;

/// <summary>
/// Reloads the received request list, replacing local contents only after a success code.
/// </summary>
public class FriendRequestInvenRequest : WebRequestBasic
{
	public FriendRequestInvenRequest(RequestCompleteDelegate _onDelegate = null)
		: base("selectFriendRequestList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		FriendManager.ClearRequestFriendList();
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jSONObject = _json[i];
			// Only children holding an inven_index are treated as entries.
			if (jSONObject.GetField("inven_index") != null)
			{
				// Negative seconds values clamp to 0 before the uint cast; any other bad field
				// throws from Parse.
				FriendManager.InsertRequestFriendList(uint.Parse(GetJsonToString(jSONObject, "inven_index")), uint.Parse(GetJsonToString(jSONObject, "friend_index")), GetJsonToString(jSONObject, "friend_id"), short.Parse(GetJsonToString(jSONObject, "friend_level")), uint.Parse(GetJsonToString(jSONObject, "friend_leader_char")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_code")), int.Parse(GetJsonToString(jSONObject, "leader_frame_code")), short.Parse(GetJsonToString(jSONObject, "friend_leader_char_level")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_skill_level")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_slot1")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_slot2")), int.Parse(GetJsonToString(jSONObject, "friend_duel_rank")), int.Parse(GetJsonToString(jSONObject, "duel_rating")), int.Parse(GetJsonToString(jSONObject, "friend_new_star_duel_rank")), int.Parse(GetJsonToString(jSONObject, "friend_new_star_duel_rating")), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_login_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_gift_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_use_seconds"))), Convert.ToInt32(GetJsonToString(jSONObject, "castle_clear_stage")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_costume_code")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot1")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot2")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot3")));
			}
		}
		return RequestComplete(num);
	}
}
