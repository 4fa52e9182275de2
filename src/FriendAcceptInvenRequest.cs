using System;
using UnityEngine;

/// <summary>
/// Reloads the accept list: the pending requests this player has sent.
/// </summary>
public class FriendAcceptInvenRequest : WebRequestBasic
{
	public FriendAcceptInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("selectFriendAcceptList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int num = Convert.ToInt32(GetJsonToString(_json, "result"));
		// On failure the cached list is left untouched.
		if (num != 0)
		{
			return RequestComplete(num);
		}
		// The list is cleared only after a successful reply, so a failed reload keeps the old
		// contents.
		FriendManager.ClearAcceptFriendList();
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jSONObject = _json[i];
			// Only child objects carrying an inven_index are rows; scalar fields such as result
			// are skipped.
			if (jSONObject.GetField("inven_index") != null)
			{
				// Parse throws on a missing or malformed field. The three seconds fields are
				// clamped at zero before the uint cast, so -5 becomes 0 rather than wrapping to a
				// huge value.
				FriendManager.InsertAcceptFriendList(uint.Parse(GetJsonToString(jSONObject, "inven_index")), uint.Parse(GetJsonToString(jSONObject, "friend_index")), GetJsonToString(jSONObject, "friend_id"), short.Parse(GetJsonToString(jSONObject, "friend_level")), uint.Parse(GetJsonToString(jSONObject, "friend_leader_char")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_code")), int.Parse(GetJsonToString(jSONObject, "leader_frame_code")), short.Parse(GetJsonToString(jSONObject, "friend_leader_char_level")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_skill_level")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_slot1")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_slot2")), int.Parse(GetJsonToString(jSONObject, "friend_duel_rank")), int.Parse(GetJsonToString(jSONObject, "duel_rating")), int.Parse(GetJsonToString(jSONObject, "friend_new_star_duel_rank")), int.Parse(GetJsonToString(jSONObject, "friend_new_star_duel_rating")), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_login_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_gift_seconds"))), (uint)Mathf.Max(0, int.Parse(GetJsonToString(jSONObject, "friend_use_seconds"))), Convert.ToInt32(GetJsonToString(jSONObject, "castle_clear_stage")), int.Parse(GetJsonToString(jSONObject, "friend_leader_char_costume_code")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot1")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot2")), int.Parse(GetJsonToString(jSONObject, "friend_leader_soul_item_slot3")));
			}
		}
		return RequestComplete(num);
	}
}
