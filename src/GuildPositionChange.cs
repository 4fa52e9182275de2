/*
 * Sends the target's user index and the new position as its integer value. The cached member
 * objects change only on result 0; any other code is logged by its GuildPositionChangeResult name.
 */
using System;

/// <summary>
/// Changes a member's position. When the master hands over the guild, the player, the old master,
/// becomes a plain member.
/// </summary>
public class GuildPositionChange : WebRequestBasic
{
	private ChangePositionData _data;

	public GuildPositionChange(ChangePositionData _changeData, RequestCompleteDelegate _onDelegate)
		: base("guildPositionChange", _onDelegate)
	{
		_data = _changeData;
		_requestJson.AddField("user_index", _data._basic.GetIndex().ToString());
		_requestJson.AddField("member_type", ((int)_data._changePosition).ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			// The player's own row is demoted before the target is set, so the cache ends with the
			// target as master and the player as member. If the home or the row is missing, only
			// the target changes.
			if (_data._changePosition == GuildMemberPosition.GMP_MASTER)
			{
				GuildHomeBasic homeBasic = GuildManager.GetMyGuildHomeInfo();
				GuildMemberBasic myBasic = homeBasic != null ? homeBasic.GetMemberByIndex(UserDataManager.UserData.GetUserIndex()) : null;
				if (myBasic != null)
					myBasic.SetMemberType(GuildMemberPosition.GMP_MEMBER);
			}
			_data._basic.SetMemberType(_data._changePosition);
		}
		else
		{
			GameUtil.Log("GuildPositionChange Result : " + (GuildPositionChangeResult)result);
		}
		return RequestComplete(result);
	}
}
