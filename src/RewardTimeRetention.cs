/*
 * Claims a time retention reward and syncs the daily retention counters. On success, every child
 * with a count field is added to the inventory and sent to the caller object as SetGoodsData. Then
 * OnCompleteRewardTimeRetention carries the top-level goods_index, and an in-game alarm is raised.
 * On codes 1 and 2 the counters are still updated from the reply;
 * ExceptionRewardTimeRetentionResult is then sent and the code returns without RequestComplete.
 */
using System;
using UnityEngine;

public class RewardTimeRetention : WebRequestBasic
{
	private const int REQUEST_RESULT_TIME_LIMIT = 1;
	private const int REQUEST_RESULT_NOT_TIME   = 2;

	private GameObject _object;

	public RewardTimeRetention(GameObject _obj, RequestCompleteDelegate _onDelegate) : base("rewardTimeRetention", _onDelegate)
	{
		_object = _obj;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		// int.Parse throws on null, unlike Convert.ToInt32, so the reply must always carry a
		// result.
		int requestResult = int.Parse(this.GetJsonToString(_json, "result"));
		switch (requestResult)
		{
		case REQUEST_RESULT_SUCCESS:
			int retentionIndex = int.Parse(this.GetJsonToString(_json, "goods_index"));

            UserDataManager.DailyData.SetTimeRetentionCount(int.Parse(this.GetJsonToString(_json, "time_retention_count")));
            UserDataManager.DailyData.SetTimeRetentionSeconds(int.Parse(this.GetJsonToString(_json, "time_retention_seconds")));

            for (int jsonIndex = 0; jsonIndex < _json.Count; jsonIndex++)
			{
				JSONObject subJson = _json[jsonIndex];

				if (subJson.GetField("count") == null)
				{
					continue;
				}

				RandomGoodsBasic returnObj  = new RandomGoodsBasic();
				uint             goodsIndex = Convert.ToUInt32(base.GetJsonToString(subJson, "index"));
				returnObj._type  = Convert.ToInt32(GetJsonToString(subJson, "type"));
				returnObj._code  = Convert.ToInt32(GetJsonToString(subJson, "code"));
				returnObj._count = Convert.ToInt32(GetJsonToString(subJson, "count"));

				UserDataManager.AddUserItemByClient(goodsIndex, returnObj._type, returnObj._code, returnObj._count, false);
                // Each item is sent as it is added, so the receiver gets every SetGoodsData before
                // the completion message below.
                _object.SendMessage("SetGoodsData", returnObj);
			}
            _object.SendMessage("OnCompleteRewardTimeRetention",retentionIndex);

            if (NotificationManager.instance != null)
            {
                NotificationManager.instance.SetInGameAlarm(NotificationData.GetNotificationBasic(18));
            }
            break;

		case REQUEST_RESULT_TIME_LIMIT:
		case REQUEST_RESULT_NOT_TIME:
            // Counters come from the reply even on failure, so the local retention state matches
            // the server.
            UserDataManager.DailyData.SetTimeRetentionCount(int.Parse(this.GetJsonToString(_json, "time_retention_count")));
            UserDataManager.DailyData.SetTimeRetentionSeconds(int.Parse(this.GetJsonToString(_json, "time_retention_seconds")));
            _object.SendMessage("ExceptionRewardTimeRetentionResult");
			return requestResult;
		}
		return RequestComplete(requestResult);
	}
}
