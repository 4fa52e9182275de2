using System;

/// <summary>
/// Loads the players waiting to join a guild into its waiting list, then raises the applicant
/// alert when the guild is the player's own.
/// </summary>
public class GuildRegisterByGuild : WebRequestBasic
{
	private uint _guildIndex;

	public GuildRegisterByGuild(uint _index, RequestCompleteDelegate _onDelegate)
		: base("guildRegisterByGuild", _onDelegate)
	{
		_guildIndex = _index;
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		GuildHomeBasic homeBasic = GuildManager.GetGuildHomeByIndex(_guildIndex);
		if (result == 0 && homeBasic != null)
		{
			homeBasic.WaitMemberBasicListClear();
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject data = _json[i];
				if (data.GetField("user_index") != null)
					homeBasic.InsertWaitingMemberBasicList(GuildMemberListRequest.NewMemberBasic(this, _guildIndex, data));
			}
			homeBasic.CheckWaitMemberIssue();
		}
		return RequestComplete(result);
	}
}
