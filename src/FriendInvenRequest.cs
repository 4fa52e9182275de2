using System;
using UnityEngine;

/// <summary>
/// Reloads the friend list itself; parsing matches the accept and request list loaders.
/// </summary>
public class FriendInvenRequest : WebRequestBasic
{
	public FriendInvenRequest(RequestCompleteDelegate _onDelegate = null)
		: base("selectFriendList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (num != 0)
		{
			return RequestComplete(num);
		}
		// Cleared only after a success code, so an error reply keeps the current friends.
		FriendManager.ClearFriendList();
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jSONObject = _json[i];
			// Rows are the child objects with an inven_index; other reply fields are skipped.
			if (jSONObject.GetField("inven_index") != null)
			{
				// The seconds fields are clamped at zero before the uint cast, so a negative value
				// gives 0, not a wrap-around.
				FriendManager.InsertFriendList(uint.Parse(GetJsonToString(jSONObject, "inven_index")), uint.Parse(GetJsonToString(jSONObject, "friend_index")), GetJsonToString(jSONObject, "friend_id"), short.Parse(GetJsonToString(jSONObject, "friend_level")), uint.Parse(GetJsonToString(jSONObject, "friend_leader_char")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_code")), int.Parse(GetJsonToString(jSONObject, "leader_frame_code")), short.Parse(GetJsonToString(jSONObject, "friend_leader_char_level")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_skill_level")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_slot1")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_slot2")), int.Parse(GetJsonToString(jSONObject, "friend_duel_rank")), int.Parse(GetJsonToString(jSONObject, "duel_rating")), int.Parse(GetJsonToString(jSONObject, "friend_new_star_duel_rank")), int.Parse(GetJsonToString(jSONObject, "friend_new_star_duel_rating")), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_login_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_gift_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_use_seconds"))), Convert.ToInt32(GetJsonToString(jSONObject, "castle_clear_stage")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_costume_code")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot1")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot2")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot3")));
			}
		}
		return RequestComplete(num);
	}
}
