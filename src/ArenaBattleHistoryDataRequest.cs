/// <summary>
/// Asks the server for one arena battle replay by battle index and replay mode. It sends
/// deck_select_flag 1 when the history entry reports a DB deck and 2 otherwise, and keeps that
/// flag. On result 0, balance version, random seed and both deck strings are stored into the entry
/// only for flag 1, and the entry is marked viewable either way. On result 1, the manager's entry
/// with the same index and type, if one is found, has its DB deck marked deleted.
/// </summary>
public class ArenaBattleHistoryDataRequest : WebRequestBasic
{
	private int _historyType;
	private ArenaBattleHistoryBasic _historyBasic;
	private int _deckSelectFlag;

	public ArenaBattleHistoryDataRequest(ArenaBattleHistoryBasic _historyBasic, int _historyType, RequestCompleteDelegate _onDelegate) : base("arenaBattleHistoryData", _onDelegate)
	{
		this._historyType = _historyType;
		this._historyBasic = _historyBasic;

		_requestJson.AddField("battle_index", _historyBasic.BattleIndex.ToString());
		_requestJson.AddField("replay_mode_type", _historyType.ToString());

		_deckSelectFlag = _historyBasic.IsDBDeckRequest() ? 1 : 2;		// 1 : DB 덱 요청, 2 : SD 덱 요청
		_requestJson.AddField("deck_select_flag", _deckSelectFlag.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int valueResult = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		
		switch(valueResult)
		{
			case 0:
				if(_deckSelectFlag == 1)
				{
					_historyBasic.SetBattleHistory(System.Convert.ToInt32(GetJsonToString(_json, "balance_version")), 
										System.Convert.ToInt32(GetJsonToString(_json, "rand_seed")),
										GetJsonToString(_json, "blue_deck"), GetJsonToString(_json, "red_deck"));
				}

				_historyBasic.IsView = true;
			break;

			case 1:	// 리플레이 DB 가 없다.
				 ArenaBattleHistoryBasic history = BattleHistoryManager.GetArenaHistoryBasicByIndex(_historyBasic.BattleIndex, _historyType);
                if(history != null)
                {
                    history.SetDBDeckDelete();
                }
			break;
		}
		
		return RequestComplete(valueResult);
	}
}
