/*
 * Requests the war ranking of one guild by its index. On success, if that guild's home data is
 * cached, the response's rank and points are combined with the cached name, level and mark into a
 * ranking entry. The participating guild count is stored in every case, and for the player's own
 * guild the current rank index is rebuilt. Result 1 is only logged, and every code ends in
 * RequestComplete.
 */
using System;

public class TargetGuildwarRankingRequest : WebRequestBasic
{
	private uint _guildIndex;

	public TargetGuildwarRankingRequest(uint _gIndex, RequestCompleteDelegate _onDelegate)
		: base("requestMyGuildwarRanking", _onDelegate)
	{
		_guildIndex = _gIndex;
		_requestJson.AddField("guild_index", _guildIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			GuildHomeBasic guildHomeByIndex = GuildManager.GetGuildHomeByIndex(_guildIndex);
			if (guildHomeByIndex != null)
			{
				GuildWarManager.AddGuildBattleTopRanking(new GuildwarRankingBasic(guildHomeByIndex.GetGuildIndex(), Convert.ToInt32(GetJsonToString(_json, "rank")), guildHomeByIndex.GetName(), guildHomeByIndex.GetLevel(), guildHomeByIndex.GetMark(), Convert.ToInt32(GetJsonToString(_json, "guild_point"))));
			}
			GuildWarManager.SetMaxBattleJoinGuildCount(Convert.ToInt32(GetJsonToString(_json, "guild_count")));
			if (_guildIndex == GuildManager.GetGuildMyInfoPlayerPrefs().GetGuildIndex())
			{
				GuildWarManager.CreateCurrentGuildBattleRankIndex();
			}
			break;
		}
		case 1:
			GameUtil.Log("TargetGuildwarRankingRequestResult.TGRRR_NOT_FIND_GUILDINFO");
			break;
		}
		return RequestComplete(result);
	}
}
