/*
 * Refreshes the costume inventory from the server: on OK it clears CostumeInvenManager and re-adds
 * each listed costume as a user item of type UIT_COSTUME with count 1.
 */
using UnityEngine;

public class CostumeInvenRequest : WebRequestBasic
{
	public CostumeInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("requestCostumeInvenInfo", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int resultTemp = System.Convert.ToInt32(GetJsonToString(_json, RESULT_FIELD));

		switch (resultTemp)
		{
			case (int)RequestResult.RR_OK:
			{
				// Clearing first means a costume missing from the response disappears locally
				// instead of lingering.
				CostumeInvenManager.Clear();
				for (int i = 0; i < _json.Count; ++i)
				{
					JSONObject jsonArray = _json[i];

					if (jsonArray.GetField("costume_inven_index") == null)	
						continue;
					
					UserDataManager.AddUserItemByClient(
						System.Convert.ToUInt32(GetJsonToString(jsonArray, "costume_inven_index")), 
						(int)UserItemType.UIT_COSTUME, 
						System.Convert.ToInt32(GetJsonToString(jsonArray,  "costume_code")), 
						1, // count
						false);
				}
			}
			break;
		}

		return RequestComplete(resultTemp);
	}
}
