using System;

/// <summary>
/// Loads the guilds the player has applied to: each becomes a cached guild home with its request
/// time and an entry of the pending list.
/// </summary>
public class GuildRegisterByUser : WebRequestBasic
{
	public GuildRegisterByUser(RequestCompleteDelegate _onDelegate)
		: base("guildRegisterByUser", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			GuildManager.ClearPendingGuild();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject data = _json[i];
				if (data.GetField("guild_index") == null)
					continue;

				uint guildIndex = Convert.ToUInt32(GetJsonToString(data, "guild_index"));
				GuildHomeBasic homeBasic = new GuildHomeBasic(guildIndex, GetJsonToString(data, "guild_name"), GetJsonToString(data, "guild_info").Replace("<En>", "\n"), string.Empty,
					Convert.ToInt32(GetJsonToString(data, "guild_type")), Convert.ToInt32(GetJsonToString(data, "guild_mark")), Convert.ToInt32(GetJsonToString(data, "guild_level")), 0);
				homeBasic.SetRequestSec(Convert.ToInt32(GetJsonToString(data, "request_seconds")));
				GuildManager.InsertGuildHome(homeBasic, false);
				GuildManager.GetPendingGuildList().Add(guildIndex);
			}
		}
		return RequestComplete(result);
	}
}
