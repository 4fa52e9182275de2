/*
 * Claims the score rewards of one castle stage. On DCSRR_OK, each of the reward lists
 * castle_point_reward1 to 3 present in the response is granted and shown as a reward popup, then
 * the stage's stored reward count is replaced by castle_point_reward_count. Other results,
 * including an already-claimed reward, return without calling RequestComplete.
 */
using UnityEngine;

public class DevilCastleScoreRewardRequest : WebRequestBasic
{
	private int			_stageIndex;

	public DevilCastleScoreRewardRequest(int _stageIndex, RequestCompleteDelegate _onDelegate)
		: base("castleReward", _onDelegate)
	{
		this._stageIndex = _stageIndex;

		_requestJson.AddField("stage_index", _stageIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		switch ((DevilCastleScoreRewardResult)resultTemp)
		{
			case DevilCastleScoreRewardResult.DCSRR_OK:
			{
				if (_json.HasField("castle_point_reward1") == true)
					SetReward(_json.GetField("castle_point_reward1"));
				if (_json.HasField("castle_point_reward2") == true)
					SetReward(_json.GetField("castle_point_reward2"));
				if (_json.HasField("castle_point_reward3") == true)
					SetReward(_json.GetField("castle_point_reward3"));

				// If the stage has no local record, the rewards above are already granted but the
				// count is not updated and RequestComplete is skipped.
				DevilCastleInvenBasic invenBasic = DevilCastleManager.GetCastleInvenBasic(_stageIndex);
				if (invenBasic == null)
				{
					GameUtil.Log("DevilCastleScoreRewardRequest DevilCastleInvenBasic is null _stageIndex " + _stageIndex);
					return resultTemp;
				}
				
				invenBasic.UpdateScoreRewardCount(System.Convert.ToInt32(GetJsonToString(_json, "castle_point_reward_count")));
			}
			break;
			
			case DevilCastleScoreRewardResult.DCSRR_ALREADY_GET_REWARD: 
			default:
				return resultTemp;
		}

		return RequestComplete(resultTemp);
	}

	/// <summary>
	/// Grants each entry of one reward list in order and shows a popup for each; it stops at the
	/// first entry without a "count" field, so later entries in that list are ignored.
	/// </summary>
	void SetReward(JSONObject _jsonArray)
	{
		for (int i = 0, count = _jsonArray.Count; i < count; ++i)
		{
			JSONObject jsonArray = _jsonArray[i];
			if (jsonArray.GetField("count") == null)
			{
				return;
			}
			
			RandomGoodsBasic randomGoods = new RandomGoodsBasic();
			uint userItemIndex = System.Convert.ToUInt32(GetJsonToString(jsonArray, "index"));
			randomGoods._type = System.Convert.ToInt32(GetJsonToString(jsonArray, "type"));
			randomGoods._code = System.Convert.ToInt32(GetJsonToString(jsonArray, "code"));
			randomGoods._count = System.Convert.ToInt32(GetJsonToString(jsonArray, "count"));
			
			UserDataManager.AddUserItemByClient(userItemIndex,
				randomGoods._type,
				randomGoods._code, 
				randomGoods._count, false);

			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetRewardPopup(randomGoods, null);
			}
		}
	}
}
