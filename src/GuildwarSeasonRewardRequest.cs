using System;

/// <summary>
/// Receives the guild war season reward: the rank, point and season go into the reward data, and
/// each reward item goes to the inventory and to the data's goods list for display.
/// </summary>
public class GuildwarSeasonRewardRequest : WebRequestBasic
{
	private GuildWarObjectRewardData _guildWarObjectRewardData;

	public GuildwarSeasonRewardRequest(GuildWarObjectRewardData _data, RequestCompleteDelegate _onDelegate) : base("requestGuildwarSeasonReward", _onDelegate)
	{
		_guildWarObjectRewardData = _data;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		// As with the daily reward, the season reward state is reset on every result.
		GuildWarManager.SetGuildwarSeasonRewardState(0);
		if (result == 0)
		{
			_guildWarObjectRewardData._rewardType = int.Parse(GetJsonToString(_json, "reward_type"));
			_guildWarObjectRewardData._point = int.Parse(GetJsonToString(_json, "guild_point"));
			_guildWarObjectRewardData._ranking = int.Parse(GetJsonToString(_json, "guild_rank"));
			_guildWarObjectRewardData._seasonNum = int.Parse(GetJsonToString(_json, "season"));
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(itemJson, "count"));
					uint index = Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					UserDataManager.AddUserItemByClient(index, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					_guildWarObjectRewardData._goodsBasicList.Add(randomGoodsBasic);
				}
			}
		}
		return RequestComplete(result);
	}
}
