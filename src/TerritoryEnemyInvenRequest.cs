/*
 * Loads the territory of an enemy chosen by the server. On success it stores the enemy's id and
 * index as the current owner. It then passes each child entry that has an object index to
 * SetLootingInven, along with its looted count, completion seconds, state and boost flag. Result 1
 * shows a message and returns without RequestComplete, while other codes complete.
 */
using System;

public class TerritoryEnemyInvenRequest : WebRequestBasic
{
	public TerritoryEnemyInvenRequest(RequestCompleteDelegate _onDelegate)
		: base("selectEnemyTerritoryInven", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			TerritorialManager.CurrentOwnerID = GetJsonToString(_json, "enemy_id");
			TerritorialManager.CurrentOwnerIndex = Convert.ToUInt32(GetJsonToString(_json, "enemy_index"));
			int i = 0;
			for (int count = _json.Count; i < count; i++)
			{
				JSONObject jsonInven = _json[i];
				if (jsonInven.GetField("object_index") != null)
				{
					TerritorialManager.SetLootingInven(Convert.ToInt32(GetJsonToString(jsonInven, "object_index")), Convert.ToInt32(GetJsonToString(jsonInven, "looted_count")), Convert.ToInt32(GetJsonToString(jsonInven, "complete_seconds")), Convert.ToByte(GetJsonToString(jsonInven, "state")), Convert.ToInt32(GetJsonToString(jsonInven, "boost_flag")));
				}
			}
			break;
		}
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1658), null, MsgBoxType.MSG_SHADOW_OK, 0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			}
			return result;
		}
		return RequestComplete(result);
	}
}
