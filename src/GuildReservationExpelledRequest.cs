/*
 * Sends the target's user index and the player's guild index. Only result 0 changes anything, and
 * the change is made on the GuildMemberBasic passed in rather than on a member looked up again.
 */
using System;

/// <summary>
/// Once the server confirms, the member's expulsion is scheduled: NONE becomes RESERVATION_EXPELLED
/// and RESERVATION_EXPELLED_AND_LEAVE becomes RESERVATION_LEAVE; any other house state is only
/// logged.
/// </summary>
public class GuildReservationExpelledRequest : WebRequestBasic
{
	private GuildMemberBasic _targetMemberBasic;

	public GuildReservationExpelledRequest(GuildMemberBasic _memberBasic, RequestCompleteDelegate _onDelegate) : base("guildExpelledReservation", _onDelegate)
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
			// A member already in RESERVATION_EXPELLED or RESERVATION_LEAVE falls to the default
			// branch. The state stays as it was, and only the log line is written.
			switch ((GuildMemberHouseState)_targetMemberBasic.GetUserHouseState())
			{
			case GuildMemberHouseState.NONE:
				_targetMemberBasic.SetUserHouseState((int)GuildMemberHouseState.RESERVATION_EXPELLED);
				break;
			case GuildMemberHouseState.RESERVATION_EXPELLED_AND_LEAVE:
				_targetMemberBasic.SetUserHouseState((int)GuildMemberHouseState.RESERVATION_LEAVE);
				break;
			default:
				GameUtil.Log("GuildReservationExpelledRequest Error HouseType" + _targetMemberBasic.GetUserHouseState().ToString());
				break;
			}
		}
		// Every result, zero or not, is handed to RequestComplete.
		return RequestComplete(result);
	}
}
