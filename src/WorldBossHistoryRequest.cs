/*
 * Loads the player's world boss history. Per-play points are added to the daily total, then the
 * player's and the world's best points and the holder of the world best are stored. Unknown
 * results return without firing the delegate.
 */
using UnityEngine;

// Worldboss 유저 History 요청
public class WorldBossHistoryRequest : WebRequestBasic
{
	public WorldBossHistoryRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossHistory", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			for(int i = 0, cnt = _json.Count; i < cnt; ++i)
			{
				JSONObject _jsonHistory = _json[i];
				if(_jsonHistory.GetField("play_point") == null)
					continue;

				// Each child with play_point is passed to AddDailyPlayPoint in reply order.
				WorldBossManager.UserInfo.AddDailyPlayPoint(System.Convert.ToInt32(GetJsonToString(_jsonHistory, "play_point")));
			}

			WorldBossManager.UserInfo.TopPoint = System.Convert.ToInt32(GetJsonToString(_json, "owner_top_point"));
			WorldBossManager.UserInfo.PointRewardCount = System.Convert.ToInt32(GetJsonToString(_json, "point_reward_count"));

			// world_top_point is optional and keeps its previous value when absent; the owner
			// index and user ID are read regardless.
			if(_json.GetField("world_top_point") != null)
			{
				WorldBossManager.BossInfo.TopPoint = System.Convert.ToInt32(GetJsonToString(_json, "world_top_point"));
			}

			WorldBossManager.BossInfo.TopPointOwnerIndex = System.Convert.ToUInt32(GetJsonToString(_json, "world_top_owner_index"));
			WorldBossManager.BossInfo.TopPointUserID = GetJsonToString(_json, "world_top_user_id");
			break;

		default:
			GameUtil.Log("WorldBossHistoryRequest _resultType : " + result);
			return result;
		}

		return RequestComplete(result);
	}
}
