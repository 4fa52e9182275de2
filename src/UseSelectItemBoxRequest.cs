/*
 * Asks the server to open a selectable item box from the inventory, then applies each returned
 * reward to local user data and plays a presentation for it. The constructor packs the inventory
 * slot index and the box code. OnRequestParse handles the reply and ends in RequestComplete, which
 * fires the caller's delegate only for non-negative results.
 */
using UnityEngine;

public class UseSelectItemBoxRequest : WebRequestBasic
{
	private ItemInvenBasic _itemInvenBasic;
	private SelectItemBoxDataBasic _itemBoxDataBasic;

	public UseSelectItemBoxRequest(ItemInvenBasic _basic, SelectItemBoxDataBasic _boxDataBasic, WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("useSelectItemBox", _onDelegate)
	{
		_itemInvenBasic = _basic;
		_itemBoxDataBasic = _boxDataBasic;

		_requestJson.AddField("inven_index", _itemInvenBasic.GetIndex().ToString());
		_requestJson.AddField("code", _itemBoxDataBasic._code.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch(result)
		{
		case 0:
			int rewardCnt = 0;

			// Rewards are the top-level reply children that carry a "count" field; anything else
			// is skipped.
			for(int i = 0; i < _json.Count; i++)
			{
				JSONObject obj = _json[i];

				if(obj.GetField("count") != null)
				{
					rewardCnt += 1;

					RandomGoodsBasic rewardItem = new RandomGoodsBasic();
					uint _index = System.Convert.ToUInt32(GetJsonToString(obj, "index"));

					rewardItem._type = System.Convert.ToInt32(GetJsonToString(obj, "type"));
					rewardItem._code = System.Convert.ToInt32(GetJsonToString(obj, "code"));
					rewardItem._count = System.Convert.ToInt32(GetJsonToString(obj, "count"));

					UserDataManager.AddUserItemByClient(_index, rewardItem._type, rewardItem._code, rewardItem._count, false);

					if(FindObjectManager.instance != null)
					{
						// Box type 1 plays the character scout effect and sends a channel alarm
						// for every reward; any other type opens the random box window and hands
						// it the item.
						if(_itemBoxDataBasic._type == 1)
						{
							FindObjectManager.instance.SetDefaultCharScoutEffect(new DefaultCharScoutEffectData(rewardItem, "DefaultCharscout_Anim"), null);

							ChannelManager.instance.SendAlarm(ElementType.ET_CHAR, 3, _index);
						}
						else
						{
							GameObject _objectWindow = FindObjectManager.instance.GetObject("RandomBoxUseWindow");
							_objectWindow.SetActive(true);

							_objectWindow.SendMessage("ReciveTargetItemAction", rewardItem);
						}
					}
				}
			}

			// One box is removed from the local inventory after the loop, even when no reward
			// child was found.
			ItemInvenManager.AddInvenByClient(_itemInvenBasic.GetCode(), _itemInvenBasic.GetCategory(), -1);
			break;

		case 1:
			if(FindObjectManager.instance != null)
				FindObjectManager.instance.SetMessageBox(new MessageBoxData(LocalTextData.GetLocalText(1591), (GameObject)null, MsgBoxType.MSG_BASE, 0.0f, MsgCommandType.MCT_NONE, string.Empty, string.Empty, "GUI1*textbar_char1"));
			break;
		}

		return RequestComplete(result);
	}
}
