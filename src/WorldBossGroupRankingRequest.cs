/*
 * Loads the ranking for one world boss group, inserting each ranker into either the top ranking or
 * the normal ranking list as chosen at construction. Unknown results return without firing the
 * delegate.
 */
using UnityEngine;

public class WorldBossGroupRankingRequest : WebRequestBasic
{
	/// <summary>
	/// Picks the target list for every ranker parsed from this reply.
	/// </summary>
	bool _isTopRank = false;

	public WorldBossGroupRankingRequest(int _group, WebRequestBasic.RequestCompleteDelegate _onDelegate, bool _isTopRank = false) : base("worldbossGroupList", _onDelegate)
	{
		this._isTopRank = _isTopRank;
		_requestJson.AddField("group_id", _group.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			for(int i = 0, cnt = _json.Count; i < cnt; ++i)
			{
				JSONObject _jsonRanker = _json[i];
				// Only children with owner_index are rankers; each one also supplies total_point
				// and play_total_count.
				if(_jsonRanker.GetField("owner_index") == null)
					continue;

				if(_isTopRank)
				{
					WorldBossManager.InsertTopRankingData(System.Convert.ToUInt32(GetJsonToString(_jsonRanker, "owner_index")), System.Convert.ToInt32(GetJsonToString(_jsonRanker, "total_point")), System.Convert.ToInt32(GetJsonToString(_jsonRanker, "play_total_count")));
				}
				else
				{
					WorldBossManager.InsertRankingData(System.Convert.ToUInt32(GetJsonToString(_jsonRanker, "owner_index")), System.Convert.ToInt32(GetJsonToString(_jsonRanker, "total_point")), System.Convert.ToInt32(GetJsonToString(_jsonRanker, "play_total_count")));
				}
			}
			break;
			
		default:
			GameUtil.Log("WorldBossGroupRankingRequest _resultType : " + result);
			return result;
		}
		
		return RequestComplete(result);
	}
}
