/*
 * Claims the daily mission mileage reward. On OK, each response entry with a "count" field is
 * added to the user's items, then the mileage cost for the current reward order is deducted, the
 * order is replaced by the server's mission_reward_count, and a message box names the reward. A
 * non-OK code only passes through RequestComplete.
 */
using UnityEngine;

public class DailyMileageRewardRequest : WebRequestBasic
{
	/// <summary>
	/// Passed as the second argument of the success message box.
	/// </summary>
	private UnityEngine.GameObject _objectMissionWindow;

	public DailyMileageRewardRequest(UnityEngine.GameObject _ownerWindow, RequestCompleteDelegate _onDelegate = null)
		: base("missionMileageReward", _onDelegate)
	{
		_objectMissionWindow = _ownerWindow;
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		if ((int)resultTemp != (int)RequestResult.RR_OK)
		{
		}
		else
		{
			for (int i = 0; i < _json.Count; ++i)
			{
				JSONObject jsonArray = _json[i];
				
				if (jsonArray.GetField("count") == null)	
					continue;
					
				UserDataManager.AddUserItemByClient(uint.Parse(GetJsonToString(jsonArray, "index")), 
					int.Parse(GetJsonToString(jsonArray, "type")), 
					int.Parse(GetJsonToString(jsonArray, "code")),
					int.Parse(GetJsonToString(jsonArray, "count")), false);
			}
			
			// The lookup uses the reward order as it was before the update below, so the deducted
			// cost and the shown reward name match the claim just made.
			MissionMileageDataBasic mileageDataBasic = MissionMileageData.GetMissionMileageDataBasic(UserDataManager.UserData.DailyMissionRewardOrder);
			if (mileageDataBasic != null)
            {
                UserDataManager.RemoveUserCurrencyByClient((int)UserItemType.UIT_CURRENCY, mileageDataBasic._mileageCode, mileageDataBasic._mileageCount);
				UserDataManager.UserData.DailyMissionRewardOrder = System.Convert.ToInt32(GetJsonToString(_json, "mission_reward_count"));
				if (FindObjectManager.instance)
                {
                    FindObjectManager.instance.SetMessageBox(
                        new MessageBoxData(LocalTextData.GetLocalText(2523).Replace("@", mileageDataBasic._rewardName), _objectMissionWindow,
                        MsgBoxType.MSG_SHADOW_OK, 0.0f, MsgCommandType.MCT_NONE,
                        string.Empty, string.Empty, "GUI1*textbar_char1"));
                }
			}
			else
			{
				// Without table data the items stay added but nothing is deducted, and the code
				// returns without RequestComplete.
				GameUtil.Log("MissionMileageDataBasic is null Index : " + UserDataManager.UserData.DailyMissionRewardOrder);
				return resultTemp;
			}
		}

		return RequestComplete(resultTemp);
	}
}
