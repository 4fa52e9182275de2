/// <summary>
/// On result 0, replaces the local soul item inventory with the server's. The manager is cleared
/// and every child with "soul_item_inven_index" is inserted. Saved preferences are loaded and the
/// list is sorted only after all entries are in.
/// </summary>
public class SoulItemInvenRequest : WebRequestBasic
{
	public SoulItemInvenRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("selectSoulItemInven", _onDelegate)
	{
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result != 0)
		{
			return RequestComplete(result);
		}
		SoulItemInvenManager.Clear();
		for (int i = 0; i < _json.Count; i++)
		{
			JSONObject jsonSoulItem = _json[i];
			if (jsonSoulItem.GetField("soul_item_inven_index") != null)
			{
				byte invenLock = 0;
				// A missing or zero lock field gives 0, and any nonzero value, such as "1", is
				// stored as 2.
				if (jsonSoulItem.HasField("soul_item_inven_lock") && byte.Parse(GetJsonToString(jsonSoulItem, "soul_item_inven_lock")) != 0)
				{
					invenLock = 2;
				}
				SoulItemInvenManager.InsertInven(new SoulItemInvenBasic(uint.Parse(GetJsonToString(jsonSoulItem, "soul_item_inven_index")), int.Parse(GetJsonToString(jsonSoulItem, "soul_item_code")), int.Parse(GetJsonToString(jsonSoulItem, "soul_item_expert")), uint.Parse(GetJsonToString(jsonSoulItem, "soul_item_mount_char")), invenLock));
			}
		}
		SoulItemInvenManager.LoadPlayerPrefs();
		SoulItemInvenManager.SortSoulItemInvenBasicList();
		return RequestComplete(result);
	}
}
