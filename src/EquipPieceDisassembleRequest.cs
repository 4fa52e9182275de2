/*
 * Sends a disassemble request for one stacked inventory item. On a zero result it applies the
 * server's outcome locally: it removes the consumed pieces, adds each reward the reply lists, and
 * shows a summary box. A not-enough-pieces result shows a message and returns its code without
 * calling RequestComplete. Every other code goes through RequestComplete.
 */
using System;

public class EquipPieceDisassembleRequest : WebRequestBasic
{
	private enum EquipmentDisassembleResult
	{
		NOT_ENOUGH_PIECE = 1
	}

	private ItemInvenBasic _itemInvenBasic;

	public EquipPieceDisassembleRequest(ItemInvenBasic _invenBasic, RequestCompleteDelegate _onDelegate)
		: base("equipPieceDisassemble", _onDelegate)
	{
		_itemInvenBasic = _invenBasic;
		_requestJson.AddField("inven_index", _invenBasic.GetIndex().ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = int.Parse(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
		{
			ResourcesBasic resourcesBasicByCode = ResourcesData.GetResourcesBasicByCode(_itemInvenBasic.GetCode());
			if (resourcesBasicByCode == null)
			{
				// A missing resource entry ends the parse with -3 before any currency is changed.
				return RequestComplete(-3);
			}
			// The held count is rounded down to a whole multiple of _magicValue1, so only full
			// sets are removed: with 23 pieces and a value of 10, 23 / 10 = 2, and 2 * 10 = 20 are
			// removed, leaving 3.
			int consumedCount = _itemInvenBasic.GetCount() / (int)resourcesBasicByCode._magicValue1 * (int)resourcesBasicByCode._magicValue1;
			UserDataManager.RemoveUserCurrencyByClient((int)ElementType.ET_RESOURCES, _itemInvenBasic.GetCode(), consumedCount);
			int rewardCount = 0;
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject jsonReward = _json[i];
				// Children of the reply without an index field are not rewards and are skipped.
				if (jsonReward.GetField("index") == null)
				{
					continue;
				}
				RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
				uint user_index = Convert.ToUInt32(GetJsonToString(jsonReward, "index"));
				// rewardCount is overwritten by each reward, so the message below shows the last
				// reward's count, or 0 when the reply listed none.
				rewardCount = Convert.ToInt32(GetJsonToString(jsonReward, "count"));
				randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(jsonReward, "type"));
				randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(jsonReward, "code"));
				randomGoodsBasic._count = rewardCount;
				UserDataManager.AddUserItemByClient(user_index, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count);
			}
			if ((bool)FindObjectManager.instance)
			{
				string message = LocalTextData.GetLocalText(1752);
				// Each # in the localized text becomes the count with group separators, so 12345
				// shows as 12,345 under a culture that uses commas.
				message = message.Replace("#", string.Format("{0:n0}", rewardCount));
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(message, null, MsgBoxType.MSG_SHADOW_OK));
			}
			break;
		}
		case (int)EquipmentDisassembleResult.NOT_ENOUGH_PIECE:
			if (FindObjectManager.instance != null)
			{
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(2411), null, MsgBoxType.MSG_SHADOW_OK));
			}
			// Returning here skips RequestComplete for this code.
			return result;
		}
		return RequestComplete(result);
	}
}
