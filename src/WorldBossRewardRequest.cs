/*
 * Claims the world boss rewards. On success it clears the reward flag, stores the previous rank,
 * points, group and boss code, and hands each reward item in the point, rank and success groups to
 * the window and to user data. An already-claimed result only logs but still fires the delegate;
 * other results return without it.
 */
using UnityEngine;

public class WorldBossRewardRequest : WebRequestBasic
{
	private GameObject _objectWindow;

	public WorldBossRewardRequest(GameObject _object, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossReward", _onDelegate)
	{
		_objectWindow = _object;
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:
			// The flag is cleared and the previous reward info dropped before the new values are
			// set.
			WorldBossManager.UserInfo.IsRewardAcquire = false;
			WorldBossManager.RewardInfo.Clear();

			WorldBossManager.RewardInfo.SetRewardInfo(System.Convert.ToInt32(GetJsonToString(_json, "prev_rank")), 
			                                          System.Convert.ToInt32(GetJsonToString(_json, "prev_total_point")),
			                                          System.Convert.ToInt32(GetJsonToString(_json, "prev_group_id")),
			                                          System.Convert.ToInt32(GetJsonToString(_json, "boss_code")));

			// Each group is optional; the looked-up field is tested through JSONObject's bool
			// conversion, so an absent group is skipped.
			if(_json.GetField("point_reward"))
			{
				SetReward(_json.GetField("point_reward"), WorldBossRewardType.WBRT_TOTAL_POINT);
			}
			if(_json.GetField("rank_reward"))
			{
				SetReward(_json.GetField("rank_reward"), WorldBossRewardType.WBRT_GROUP);
			}
			if(_json.GetField("success_reward"))
			{
				SetReward(_json.GetField("success_reward"), WorldBossRewardType.WBRT_MISSION);
			}


			break;
		case RequestResult.RR_WBRT_ALREADY_GETREWARD:
			GameUtil.LogWarning("WorldBossRewardRequest WBRRR_ALREADY_GETREWARD");
			break;

		default:
			GameUtil.Log("WorldBossRewardRequest _resultType : " + result);
			return result;
		}
		
		return RequestComplete(result);
	}

	/// <summary>
	/// 보상 관련 item 객체를 설정해준다.
	/// </summary>
	/// <param name="_json">_json.</param>
	void SetReward(JSONObject _json, WorldBossRewardType _type)
	{
		// Children without an index are skipped; each reward is shown on the window before it is
		// added to user data.
		for(int i = 0, cnt = _json.Count; i < cnt; ++i)
		{
			JSONObject _jsonItem = _json[i];
			if(_jsonItem.GetField("index") == null)
				continue;
			
			RandomGoodsBasic _rewardItem = new RandomGoodsBasic();
			uint _index = System.Convert.ToUInt32(GetJsonToString(_jsonItem, "index"));
			_rewardItem._type = System.Convert.ToInt32(GetJsonToString(_jsonItem, "type"));
			_rewardItem._code = System.Convert.ToInt32(GetJsonToString(_jsonItem, "code"));
			_rewardItem._count = System.Convert.ToInt32(GetJsonToString(_jsonItem, "count"));

			// The reward type picks the window method that receives the item: point, group or
			// mission reward.
			switch(_type)
			{
			case WorldBossRewardType.WBRT_TOTAL_POINT:
				_objectWindow.SendMessage("SetTotalPointReward", _rewardItem);
				break;
			case WorldBossRewardType.WBRT_GROUP:
				_objectWindow.SendMessage("SetGroupReward", _rewardItem);
				break;
			case WorldBossRewardType.WBRT_MISSION:
				_objectWindow.SendMessage("SetMissionReward", _rewardItem);
				break;
			}

			GameUtil.LogWarning("WorldBossRewardRequest SetReward Type " + _rewardItem._type + " Code " + _rewardItem._code + " Count " + _rewardItem._count);

			UserDataManager.AddUserItemByClient(_index, _rewardItem._type, _rewardItem._code, _rewardItem._count, false);
		}
	}
}
