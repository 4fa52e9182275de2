/*
 * Sells a list of soul items by inventory index, then on success credits the gold the server
 * reports and plays the sell sound.
 */
using System.Collections.Generic;

public class SellSoulItemRequest : WebRequestBasic
{
	private int _count;

	public SellSoulItemRequest(List<uint> _list, WebRequestBasic.RequestCompleteDelegate _onDelegate)
		: base("sellSoulItem", _onDelegate)
	{
		_count = 0;
		// Zero indices are skipped, and the kept entries get consecutive keys: [5, 0, 9] becomes
		// "0" → 5 and "1" → 9, with list_count 2.
		for (int i = 0; i < _list.Count; i++)
		{
			if (_list[i] != 0)
			{
				JSONObject jsonSoulItem = new JSONObject();
				jsonSoulItem.AddField("soul_item_inven_index", _list[i].ToString());
				_requestJson.AddField((_count++).ToString(), jsonSoulItem);
			}
		}
		_requestJson.AddField("list_count", _count.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		if (result == 0)
		{
			UserDataManager.UserData.AddGoldByClient(System.Convert.ToInt32(GetJsonToString(_json, "sell_gold")));
			GameUtil.PlayAudio(SoundType.ST_EFFECT, SoundExtendData.Data._runeSell);
		}
		return RequestComplete(result);
	}
}
