using UnityEngine;

/// <summary>
/// Claims one world boss point milestone: on success the claimed count moves to that milestone and
/// the reward items go to the inventory.
/// </summary>
public class WorldBossPointRefreshReciveRequest : WebRequestBasic
{
	private int _index;

	public WorldBossPointRefreshReciveRequest(int _rewardIndex, int _bossCode, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossPointRefreshRecive", _onDelegate)
	{
		_index = _rewardIndex;
		_requestJson.AddField("index", _rewardIndex.ToString());
		_requestJson.AddField("boss_code", _bossCode.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			GameUtil.Log("WorldBossPointRefreshReciveRequest _resultType : " + result);
			return result;
		}

		WorldBossManager.UserInfo.PointRewardCount = _index;
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject itemJson = _json[i];
			if (itemJson.GetField("count") != null)
			{
				UserDataManager.AddUserItemByClient(System.Convert.ToUInt32(GetJsonToString(itemJson, "index")), System.Convert.ToInt32(GetJsonToString(itemJson, "type")),
					System.Convert.ToInt32(GetJsonToString(itemJson, "code")), System.Convert.ToInt32(GetJsonToString(itemJson, "count")));
			}
		}
		return RequestComplete(result);
	}
}
