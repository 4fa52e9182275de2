using System;
using System.Collections.Generic;

/// <summary>
/// Cancels join applications given as parallel guild and user lists. With GRCF_GUILD a guild turns
/// its applicants away and they leave its waiting list; otherwise the player withdraws and the
/// guilds leave the pending list.
/// </summary>
public class GuildRegisterRequestCancel : WebRequestBasic
{
	private int _flag;
	private List<uint> _guildList;
	private List<uint> _userList;

	public GuildRegisterRequestCancel(int _cancelFlag, List<uint> _guilds, List<uint> _users, RequestCompleteDelegate _onDelegate)
		: base("guildRegisterCancel", _onDelegate)
	{
		_flag = _cancelFlag;
		_guildList = _guilds;
		_userList = _users;
		_requestJson.AddField("cancel_flag", _flag.ToString());
		_requestJson.AddField("guild_list", string.Join(",", _guildList));
		_requestJson.AddField("user_list", string.Join(",", _userList));
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			if (_flag == (int)GuildRegisterRequestCancelFlag.GRCF_GUILD)
			{
				GuildHomeBasic homeBasic = GuildManager.GetGuildHomeByIndex(_guildList[0]);
				for (int i = 0; homeBasic != null && i < _userList.Count; i++)
					homeBasic.RemoveWaitingMemberBasicList(homeBasic.GetWaitingMemberByIndex(_userList[i]));
			}
			else
			{
				for (int i = 0; i < _guildList.Count; i++)
					GuildManager.RemovePendingGuild(_guildList[i]);
			}
		}
		return RequestComplete(result);
	}
}
