/*
 * Loads the player's per-stage castle records: on OK it clears DevilCastleManager, inserts one
 * DevilCastleInvenBasic per response entry with a castle_stage field, then calls LoadPlayerPrefs.
 * Any other result returns without RequestComplete.
 */
using UnityEngine;

public class DevilCastleListRequest : WebRequestBasic
{
	public DevilCastleListRequest(RequestCompleteDelegate _onDelegate)
		: base("selectCastleList", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		switch ((RequestResult)resultTemp)
		{
			case RequestResult.RR_OK:
			{
				// The clear comes before the loop so stages absent from the response do not
				// survive from an earlier load.
				DevilCastleManager.Clear();

				for (int i = 0; i < _json.Count; ++i)
				{
					JSONObject jsonArray = _json[i];
					
					if (jsonArray.GetField("castle_stage") == null)	
						continue;

					int stageIndex = System.Convert.ToInt32(GetJsonToString(jsonArray,	"castle_stage"));
					DevilCastleManager.InsertCastleInvenBasic(
						stageIndex,
						new DevilCastleInvenBasic(System.Convert.ToInt32(GetJsonToString(jsonArray, "castle_clear_point")),
												  System.Convert.ToInt32(GetJsonToString(jsonArray, "castle_point_reward_count")),
												  System.Convert.ToInt32(GetJsonToString(jsonArray, "special_condition1")),
												  System.Convert.ToInt32(GetJsonToString(jsonArray, "special_condition2")),
												  System.Convert.ToInt32(GetJsonToString(jsonArray, "special_condition3"))));
				}

				// LoadPlayerPrefs runs only after every stage has been inserted.
				DevilCastleManager.LoadPlayerPrefs();
			}
			break;
			
			default:
				return resultTemp;
		}

		return RequestComplete(resultTemp);
	}
}
