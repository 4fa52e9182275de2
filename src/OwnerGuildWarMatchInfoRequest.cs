/*
 * Requests the guild war match state for a guild and stores it in GuildWarManager. When the state
 * is a match but no enemy guild is known yet, it chains a GuildwarMatchingCheckRequest and returns
 * without RequestComplete. That leaves completion to the chained request. Results 1 and 2 reset
 * the match state and guild data and, if the object is active, send it the matching exception
 * type.
 */
using System;
using UnityEngine;

public class OwnerGuildWarMatchInfoRequest : WebRequestBasic
{
	private uint _guildIndex;

	private GameObject _object;

	public OwnerGuildWarMatchInfoRequest(uint _gIndex, GameObject _obj, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("requestGuildwarMatchInfo", _onDelegate)
	{
		this._guildIndex = _gIndex;
		this._object = _obj;
		this._requestJson.AddField("guild_index", this._guildIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(base.GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			GuildWarManager.SetGuildWarMatchStat(Convert.ToInt32(base.GetJsonToString(_json, "guildwar_match_state")));
			if (GuildWarManager.GetGuildWarMatchType() == GuildWarMatchType.GWMT_MATCH && GuildWarManager.GetEnemyGuildIndex() == 0u)
			{
				// GetCompleteDelegate hands the caller's original callback to the chained request,
				// so the caller is notified once the chain ends.
				WebServerModule.instance.Request(new GuildwarMatchingCheckRequest(this._guildIndex, base.GetCompleteDelegate()));
				return result;
			}
			break;
		case 1:
			GuildWarManager.SetGuildWarMatchStat(0);
			GuildManager.InitGuild();
			// The message is sent only to an object that still exists and is active in the
			// hierarchy.
			if (this._object != null && this._object.activeInHierarchy)
			{
				this._object.SendMessage("GuildwarObjectExceptionMsg", GuildwarObjectExceptionMsgType.GOEMT_NOT_FIND_GUILDINFO);
			}
			break;
		case 2:
			GuildWarManager.SetGuildWarMatchStat(0);
			GuildManager.InitGuild();
			if (this._object != null && this._object.activeInHierarchy)
			{
				this._object.SendMessage("GuildwarObjectExceptionMsg", GuildwarObjectExceptionMsgType.GOEMT_NONE_GUILDMEMBER);
			}
			break;
		}
		return base.RequestComplete(result);
	}
}
