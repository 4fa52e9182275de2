/*
 * Sends the target's user index with the player's own guild index. On result 0 it rewrites the
 * house state of the very GuildMemberBasic given to the constructor, so every holder of that
 * object sees the change without a new lookup.
 */
using System;

/// <summary>
/// Once the server confirms, the member's scheduled expulsion is cancelled: RESERVATION_EXPELLED
/// becomes NONE and RESERVATION_EXPELLED_AND_LEAVE becomes RESERVATION_LEAVE; any other house state
/// is only logged.
/// </summary>
public class GuildReservationExpelledCancelRequest : WebRequestBasic
{
	private GuildMemberBasic _targetMemberBasic;

	public GuildReservationExpelledCancelRequest(GuildMemberBasic _memberBasic, RequestCompleteDelegate _onDelegate) : base("guildExpelledReservationCancel", _onDelegate)
	{
		_targetMemberBasic = _memberBasic;
		_requestJson.AddField("user_index", _targetMemberBasic.GetIndex().ToString());
		_requestJson.AddField("guild_index", GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			// The state is read when the reply is parsed, so the member's state at that moment
			// picks the branch, not its state when the request was built.
			switch ((GuildMemberHouseState)_targetMemberBasic.GetUserHouseState())
			{
			case GuildMemberHouseState.RESERVATION_EXPELLED:
				_targetMemberBasic.SetUserHouseState((int)GuildMemberHouseState.NONE);
				break;
			case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
				_targetMemberBasic.SetUserHouseState((int)GuildMemberHouseState.RESERVATION_LEAVE);
				break;
			default:
				GameUtil.Log("GuildReservationExpelledCancelRequest Error HouseType" + _targetMemberBasic.GetUserHouseState().ToString());
				break;
			}
		}
		// A non-zero result leaves the house state untouched but still reaches RequestComplete.
		return RequestComplete(result);
	}
}
