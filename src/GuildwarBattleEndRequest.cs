using System;
using UnityEngine;

/// <summary>
/// Reports the end of a guild war battle on one castle: the result and stars are sent, the server's
/// result goes back to the result screen and the reward items to the inventory and result data.
/// </summary>
public class GuildwarBattleEndRequest : WebRequestBasic
{
	private GameObject _obj;

	public GuildwarBattleEndRequest(int _battleResult, int _star, GameObject _object, GuildWarCastleBasic _basic, RequestCompleteDelegate _onDelegate)
		: base("requestGuildwarBattleEnd", _onDelegate)
	{
		_obj = _object;
		_requestJson.AddField("battle_result", _battleResult.ToString());
		_requestJson.AddField("star", _star.ToString());
		_requestJson.AddField("enemy_index", _basic._ownerIndex.ToString());
		_requestJson.AddField("object_index", _basic._objectIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			_obj.SendMessage("SetResultType", (ResultType)Convert.ToInt32(GetJsonToString(_json, "battle_result")));
			for (int i = 0; i < _json.Count; i++)
			{
				JSONObject itemJson = _json[i];
				if (itemJson.GetField("count") != null)
				{
					RandomGoodsBasic randomGoodsBasic = new RandomGoodsBasic();
					uint itemIndex = Convert.ToUInt32(GetJsonToString(itemJson, "index"));
					randomGoodsBasic._type = Convert.ToInt32(GetJsonToString(itemJson, "type"));
					randomGoodsBasic._code = Convert.ToInt32(GetJsonToString(itemJson, "code"));
					randomGoodsBasic._count = Convert.ToInt32(GetJsonToString(itemJson, "count"));
					UserDataManager.AddUserItemByClient(itemIndex, randomGoodsBasic._type, randomGoodsBasic._code, randomGoodsBasic._count, false);
					BattlePlayManager.ResultData.AddGoodsBasic(randomGoodsBasic);
				}
			}
			break;
		case (int)GuildwarBattleEndRequestResult.GBER_XIGNCODE_ERROR:
			WebServerModule.instance.ExceptionXigncodeNotMatch();
			BrowndustPluginManager.Instance.OnNotMatch();
			break;
		}
		return RequestComplete(result);
	}
}
