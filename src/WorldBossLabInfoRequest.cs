/// <summary>
/// Rebuilds the world boss lab list from the reply: each child with boss_code becomes a
/// WorldBossLabInfo holding its boss code, the owner's best points and the world's best points.
/// </summary>
public class WorldBossLabInfoRequest : WebRequestBasic
{
	public WorldBossLabInfoRequest(WebRequestBasic.RequestCompleteDelegate _onDelegate) : base("worldbossLabInfo", _onDelegate)
	{


	}

	public override int OnRequestParse(JSONObject _json)
	{
		// The list is cleared before the result is read, so any failure leaves it empty.
		WorldBossManager.BossLabInfoList.Clear();

		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));

		switch((RequestResult)result)
		{
		case RequestResult.RR_OK:

			for(int i = 0, cnt = _json.Count; i < cnt; ++i)
			{
				JSONObject _jsonBossInfo = _json[i];
				if(_jsonBossInfo.GetField("boss_code") == null)
					continue;

				WorldBossLabInfo _bossInfo = new WorldBossLabInfo();

				_bossInfo.BossCode = System.Convert.ToInt32(GetJsonToString(_jsonBossInfo, "boss_code"));
				_bossInfo.OwnerTopPoint = System.Convert.ToInt32(GetJsonToString(_jsonBossInfo, "owner_top_point"));
				_bossInfo.WorldTopPoint = System.Convert.ToInt32(GetJsonToString(_jsonBossInfo, "world_top_point"));

				WorldBossManager.InsertBossLabInfo(_bossInfo);
			}

			break;
		// Unknown results only log and still reach RequestComplete, so the delegate fires for any
		// non-negative code.
		default:
			GameUtil.Log("WorldBossLabInfoRequest _resultType : " + result);
			break;
		}

		return RequestComplete(result);
	}
}
