/*
 * Fetches the player's world boss standing, namely group, total points, daily play count, previous
 * rank, group and points, and the reward flag, and passes them to WorldBossManager.SetUserInfo in
 * that order.
 */
using UnityEngine;

/// <summary>
/// worldboss 유저 정보를 받는 리퀘이트
/// </summary>
public class WorldBossUserInfoRequest : WebRequestBasic
{
	/// <summary>
	/// The delegate may be omitted, because RequestComplete checks it for null before calling it.
	/// </summary>
	public WorldBossUserInfoRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate = null) : base("worldbossUserInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:

			WorldBossManager.SetUserInfo(System.Convert.ToInt32(GetJsonToString(_json, "group_id")), 
			                             System.Convert.ToInt32(GetJsonToString(_json, "total_point")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "play_daily_count")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "prev_rank")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "prev_group_id")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "prev_total_point")),
			                             System.Convert.ToInt32(GetJsonToString(_json, "reward_acquire")));

			break;
		// Unknown results log and return without RequestComplete, so the delegate does not fire.
		default:
			GameUtil.Log("WorldBossUserInfoRequest _resultType : " + result);
			return result;
		}
		
		return RequestComplete(result);
	}
}
