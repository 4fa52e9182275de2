/*
 * Asks the server to delete the invitation from the given guild and, on OK, removes it from
 * GuildManager; any result is then passed to RequestComplete.
 */
using UnityEngine;

public class DeleteGuildInvitationRequest : WebRequestBasic
{
	private uint _guildIndex;

	public DeleteGuildInvitationRequest(uint _gIndex, RequestCompleteDelegate _onDelegate)
		: base("deleteGuildInvitation", _onDelegate)
	{
		_guildIndex = _gIndex;
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		if (resultTemp != (int)RequestResult.RR_OK)
		{
		}
		else
		{
			GuildManager.RemoveInvitationGuild(_guildIndex);
		}

		return RequestComplete(resultTemp);
	}
}
