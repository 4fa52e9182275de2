/*
 * Fetches the player's tournament status and stores it in
 * ArenaTournamentManager.ArenaTournamentInfo, creating that info from season_index only when none
 * exists yet. Later replies update rank, rating, group indexes, state type, remaining seconds and
 * win count, but keep the season from the first creation. Results 1 and 2 both notify an active
 * trigger with OnRequestFailed and skip RequestComplete.
 */
using UnityEngine;

public class ArenaTournamentInfoRequest : WebRequestBasic
{
	private GameObject _objectEventTrigger;

	public ArenaTournamentInfoRequest(GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentInfo", _onDelegate)
	{
		this._objectEventTrigger = _objectEventTrigger;
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			if (ArenaTournamentManager.ArenaTournamentInfo == null)
			{
				// season_index is read only here, when the info is first created.
				ArenaTournamentManager.ArenaTournamentInfo = new ArenaTournamentInfo(System.Convert.ToInt32(GetJsonToString(_json, "season_index")));
			}
			ArenaTournamentManager.ArenaTournamentInfo.SetTournamentInfo(System.Convert.ToInt32(GetJsonToString(_json, "rank")), System.Convert.ToInt32(GetJsonToString(_json, "rating")), System.Convert.ToInt32(GetJsonToString(_json, "first_group_index")), System.Convert.ToInt32(GetJsonToString(_json, "current_state_type")), System.Convert.ToInt32(GetJsonToString(_json, "end_remain_seconds")), System.Convert.ToInt32(GetJsonToString(_json, "win_count")), System.Convert.ToInt32(GetJsonToString(_json, "group_index")));
			break;
		case 1:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		case 2:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		}
		return RequestComplete(result);
	}
}
