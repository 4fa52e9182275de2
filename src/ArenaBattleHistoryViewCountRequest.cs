/// <summary>
/// Requests arena battle history view counts for one replay mode, starting from a given battle
/// index. On result 0 it walks every child of the reply and skips any without a battle_index field.
/// Each remaining child's view_count is stored in BattleHistoryManager under the tab and history
/// type kept from construction.
/// </summary>
public class ArenaBattleHistoryViewCountRequest : WebRequestBasic
{
	private int _tabType;
	private int _historyType;

	public ArenaBattleHistoryViewCountRequest(int _tabType, int _historyType, uint _startBattleIndex, RequestCompleteDelegate _onDelegate) : base("arenaBattleHistoryViewCount", _onDelegate)
	{
		this._tabType = _tabType;
		this._historyType = _historyType;

		_requestJson.AddField("replay_mode_type", _historyType.ToString());
		_requestJson.AddField("start_battle_index", _startBattleIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
			case 0:
			{
				for(int i = 0, length = _json.Count; i < length; ++i)
				{
					JSONObject data = _json[i];

					if(data.GetField("battle_index") == null) continue;

					BattleHistoryManager.SetArenaBattleHistoryViewCount(System.Convert.ToUInt32(GetJsonToString(data, "battle_index")),
							System.Convert.ToInt32(GetJsonToString(data, "view_count")), _tabType, _historyType);
				}
			}
			break;
		}
		
		return RequestComplete(valueResult);
	}
}
