/*
 * Sends the guild index, then on reply either rebuilds that guild's cached member list or drops
 * the guild from the cache. OnRequestParse looks the home up again by the stored index and turns
 * each member row into a GuildMemberBasic through the static NewMemberBasic, which
 * GuildRegisterByGuild also uses for waiting applicants. Every branch ends in RequestComplete with
 * the server's result.
 */
using System;

/// <summary>
/// Replaces a guild's member list with the rows the server sends. Result 1 means the guild no
/// longer exists, so its cached home is dropped.
/// </summary>
public class GuildMemberListRequest : WebRequestBasic
{
	/// <summary>
	/// Kept so that the reply, which is parsed later, updates the same guild that was asked for.
	/// </summary>
	private uint _guildIndex;

	public GuildMemberListRequest(uint _index, RequestCompleteDelegate _onDelegate)
		: base("guildMemberList", _onDelegate)
	{
		_guildIndex = _index;
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			// If the home is no longer cached, the rows are ignored, yet RequestComplete still
			// gets result 0.
			GuildHomeBasic homeBasic = GuildManager.GetGuildHomeByIndex(_guildIndex);
			if (homeBasic == null)
				break;

			// Clearing first makes the list hold exactly the reply's rows, so members who are gone
			// on the server drop out.
			homeBasic.ClearMemberBasicList();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject data = _json[i];
				// Only entries with a user_index field are read as member rows; any other entry of
				// the reply is skipped.
				if (data.GetField("user_index") != null)
					homeBasic.InsertMemberBasicList(NewMemberBasic(this, _guildIndex, data));
			}
			break;
		}
		case (int)GuildMemberListRequestResult.NONE_GUILD_INDEX:
			GuildManager.RemoveGuildHomeByIndex(_guildIndex);
			break;
		}
		return RequestComplete(result);
	}

	/// <summary>
	/// Builds a member, or a waiting applicant, from one row of a guild member reply.
	/// </summary>
	public static GuildMemberBasic NewMemberBasic(WebRequestBasic _request, uint _guildIndex, JSONObject _data)
	{
		// Text fields such as user_id, the three day fields and comment pass through as strings.
		// The others go through Convert, which throws FormatException on a non-numeric value and
		// OverflowException when the value does not fit the target type.
		return new GuildMemberBasic(_guildIndex, Convert.ToUInt32(_request.GetJsonToString(_data, "user_index")),
			_request.GetJsonToString(_data, "user_id"), Convert.ToInt32(_request.GetJsonToString(_data, "member_type")), Convert.ToInt16(_request.GetJsonToString(_data, "user_level")),
			Convert.ToUInt32(_request.GetJsonToString(_data, "leader_char")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_char_code")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_frame_code")),
			Convert.ToInt16(_request.GetJsonToString(_data, "leader_char_level")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_char_skill_level")),
			Convert.ToInt32(_request.GetJsonToString(_data, "leader_char_slot1")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_char_slot2")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_char_costume_code")),
			Convert.ToInt32(_request.GetJsonToString(_data, "leader_soul_item_slot1")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_soul_item_slot2")), Convert.ToInt32(_request.GetJsonToString(_data, "leader_soul_item_slot3")),
			Convert.ToInt64(_request.GetJsonToString(_data, "login_seconds")),
			_request.GetJsonToString(_data, "attendance_day"), _request.GetJsonToString(_data, "reward_day"), _request.GetJsonToString(_data, "join_day"),
			_request.GetJsonToString(_data, "comment"), Convert.ToUInt32(_request.GetJsonToString(_data, "request_seconds")),
			Convert.ToInt32(_request.GetJsonToString(_data, "is_deck")), Convert.ToInt32(_request.GetJsonToString(_data, "duel_rating")),
			Convert.ToInt32(_request.GetJsonToString(_data, "battle_point")), Convert.ToInt32(_request.GetJsonToString(_data, "house_state")));
	}
}
