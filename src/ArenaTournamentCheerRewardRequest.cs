/*
 * Claims one of two tournament cheer rewards, chosen by cheer_reward_type, and applies it on the
 * client. Type 1 clears the complete-reward flag and adds every indexed item in the response,
 * showing a reward popup for each. Type 2 clears the hit-reward flag, adds the gold and jewelry
 * amounts as item types 7 and 8, passes them to the trigger object and stores the season champion.
 * Results 1 to 3 show a message box and result 4 notifies the trigger object, all without
 * RequestComplete.
 */
using System;
using UnityEngine;

public class ArenaTournamentCheerRewardRequest : WebRequestBasic
{
	/// <summary>
	/// This value is sent to the server and also picks the branch on success. Values other than 1
	/// and 2 complete the request without applying anything.
	/// </summary>
	private int _cheerRewardType;

	private GameObject _objectEventTrigger;

	public ArenaTournamentCheerRewardRequest(int _cheerRewardType, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentCheerReward", _onDelegate)
	{
		this._cheerRewardType = _cheerRewardType;
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("cheer_reward_type", _cheerRewardType.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			if (_cheerRewardType == 1)
			{
				ArenaTournamentManager.IsExistCheerCompleteReward = false;
				int i = 0;
				for (int count = _json.Count; i < count; i++)
				{
					JSONObject jsonItem = _json[i];
					if (jsonItem.GetField("index") != null)
					{
						RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
						uint userItemIndex = Convert.ToUInt32(GetJsonToString(jsonItem, "index"));
						randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jsonItem, "type"));
						randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jsonItem, "code"));
						randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jsonItem, "count"));
						UserDataManager.AddUserItemByClient(userItemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
						if (FindObjectManager.instance != null)
						{
							FindObjectManager.instance.SetRewardPopup(randomGoodsBasic);
						}
					}
				}
			}
			else if (_cheerRewardType == 2)
			{
				ArenaTournamentManager.IsExistTournamentCheerHitReward = false;
				int rewardGold = Convert.ToInt32(GetJsonToString(_json, "cheer_reward_gold"));
				int rewardJewelry = Convert.ToInt32(GetJsonToString(_json, "cheer_reward_jewelry"));
				// Both amounts are added with index 0 and code 0, and there is no check that the
				// amount is positive. The inventory is updated whether or not the trigger object
				// below is available.
				UserDataManager.AddUserItemByClient(0u, 7, 0, rewardGold);
				UserDataManager.AddUserItemByClient(0u, 8, 0, rewardJewelry);
				// The trigger object is told about the rewards only when it exists and is active
				// in the hierarchy. It receives jewelry before gold.
				if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
				{
					RandomGoodsBasic rewardGoods = new RandomGoodsBasic
					{
						_type = 8,
						_code = 0,
						_count = rewardJewelry
					};
					_objectEventTrigger.SendMessage("SetRewardGoods", rewardGoods);
					rewardGoods = new RandomGoodsBasic
					{
						_type = 7,
						_code = 0,
						_count = rewardGold
					};
					_objectEventTrigger.SendMessage("SetRewardGoods", rewardGoods);
				}
				ArenaTournamentManager.CurrentSeasonChampionOwnerIndex = Convert.ToUInt32(GetJsonToString(_json, "champion_owner_index"));
			}
			break;
		case 1:
			// Failure codes 1 to 3 each show their own localized text in the same shadow OK box,
			// and only if a FindObjectManager exists.
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1956), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 2:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1957), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 3:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1960), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		case 4:
			// Code 4 shows no box; instead the trigger object handles the failure itself if it
			// still exists and is active.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		}
		return RequestComplete(result);
	}
}
