/*
 * Claims a festival's free goods entry by its order number. On success it adds each reward the
 * reply lists, shows a popup for each one, and records one use against the goods' buy limit.
 */
using System;

public class FestivalFreeItemRequest : WebRequestBasic
{
	private GoodsDataBasic _goodsDataBasic;

	public FestivalFreeItemRequest(int _festivalIndex, int _freeGoodsOrder, GoodsDataBasic _goodsDataBasic, RequestCompleteDelegate _onDelegate)
		: base("festivalFreeItem", _onDelegate)
	{
		this._goodsDataBasic = _goodsDataBasic;
		_requestJson.AddField("festival_index", _festivalIndex.ToString());
		_requestJson.AddField("free_goods_no", _freeGoodsOrder.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonReward = _json[i];
				// Children of the reply with a count field are treated as rewards. Each reward
				// gets its own popup when the message manager exists.
				if (jsonReward.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint user_index = Convert.ToUInt32(GetJsonToString(jsonReward, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jsonReward, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jsonReward, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(jsonReward, "count"));
					UserDataManager.AddUserItemByClient(user_index, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
					if (FindObjectManager.instance != null)
					{
						FindObjectManager.instance.SetRewardPopup(randomGoodsBasic);
					}
				}
			}
			// The limit is recorded once per claim, however many rewards arrived, under the goods'
			// limit count field.
			ShopBuyLimitManager.SetLimitData(_goodsDataBasic._goodsLimitCountField, 1);
			break;
		}
		// Result 1 breaks instead of returning, so after message 2417 it still goes through
		// RequestComplete.
		case 1:
			if ((bool)FindObjectManager.instance)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2417), null, MsgBoxType.MSG_SHADOW_OK));
			}
			break;
		}
		return RequestComplete(result);
	}
}
