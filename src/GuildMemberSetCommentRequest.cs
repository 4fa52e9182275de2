using System;

/// <summary>
/// Saves the player's own guild member comment; the caller stores the text locally on completion.
/// </summary>
public class GuildMemberSetCommentRequest : WebRequestBasic
{
	public GuildMemberSetCommentRequest(string _comment, RequestCompleteDelegate _onDelegate)
		: base("guildMemberSetComment", _onDelegate)
	{
		_requestJson.AddField("guild_index", GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex().ToString());
		_requestJson.AddField("comment", _comment);
	}

	public override int OnRequestParse(JSONObject _json)
	{
		return RequestComplete(Convert.ToInt32(GetJsonToString(_json, "result")));
	}
}
