/*
 * Refreshes top records for a run of castle stages starting at _stageNum. The constructor sends,
 * for up to GetTopUserDataRequestCount stages, the locally known top owner and score, or 0 when
 * none is cached; on OK each returned entry with stage_index replaces the local top data,
 * deck_info included.
 */
using UnityEngine;

public class DevilCastleTopDataRequest : WebRequestBasic
{
	public DevilCastleTopDataRequest(int _stageNum, RequestCompleteDelegate _onDelegate)
		: base("selectCastleTopData", _onDelegate)
	{
		int lastStage = DevilCastleData.GetLastStageNum();
		int countTemp = DevilCastleData.GetTopUserDataRequestCount();
		
		for (int i = 0, count = countTemp; i < count; ++i)
		{
			int stageNumber = _stageNum + i;
			// Stops past the last stage; e.g. start 9, count 3, last stage 10 sends only stages 9
			// and 10 under keys "0" and "1".
			if (stageNumber > lastStage)
				break;
			
			uint ownerIndex = 0;
			int clearScore  = 0;
			
			DevilCastleTopUserBasic topUserBasic = DevilCastleManager.GetCastleTopUserBasic(stageNumber);
			if (topUserBasic != null)
			{
				ownerIndex = topUserBasic._ownerIndex;
				clearScore = topUserBasic._clearScore;
			}
			
			JSONObject stageArray = new JSONObject();			
			stageArray.AddField("stage_index", stageNumber.ToString());
			stageArray.AddField("top_owner_index", ownerIndex.ToString());
			stageArray.AddField("top_castle_clear_point", clearScore.ToString());
			
			_requestJson.AddField(i.ToString(), stageArray);
		}
	}
	
	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));
		switch ((RequestResult)resultTemp)
		{
			case RequestResult.RR_OK:
			{
				for (int i = 0; i < _json.Count; ++i)
				{
					JSONObject jsonArray = _json[i];
					
					if (jsonArray.GetField("stage_index") == null)	
						continue;
					
					DevilCastleManager.SetCastleTopData(
						System.Convert.ToInt32(GetJsonToString(jsonArray, "stage_index")),
						System.Convert.ToUInt32(GetJsonToString(jsonArray, "top_owner_index")),
						System.Convert.ToInt32(GetJsonToString(jsonArray, "top_castle_clear_point")),
						GetJsonToString(jsonArray, "deck_info"));
				}
			}
			break;
			
			// Non-OK results return without RequestComplete.
			default:
				return resultTemp;
		}

		
		return RequestComplete(resultTemp);
	}
}
