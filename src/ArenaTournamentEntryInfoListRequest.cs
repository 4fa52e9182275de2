/*
 * Asks the server for the entries of one tournament group in one match round and merges them into
 * the group info kept by ArenaTournamentManager, creating the group on first use. Each entry is
 * keyed by its position. A new position builds a player record, while a known position only
 * refreshes its cheer count, win count, user id and lose count. Results 1 to 3 send
 * OnRequestFailed to the trigger and return without RequestComplete; other results complete
 * normally.
 */
using UnityEngine;

public class ArenaTournamentEntryInfoListRequest : WebRequestBasic
{
	private int _groupIndex;

	private GameObject _objectEventTrigger;

	private ArenaTournamentMatchRoundType _matchRoundType;

	public ArenaTournamentEntryInfoListRequest(ArenaTournamentMatchRoundType _matchRoundType, int _groupIndex, GameObject _objectEventTrigger, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentEntryInfoList", _onDelegate)
	{
		this._groupIndex = _groupIndex;
		this._matchRoundType = _matchRoundType;
		this._objectEventTrigger = _objectEventTrigger;
		// The round type is sent as its integer enum value.
		_requestJson.AddField("match_step_type", ((int)_matchRoundType).ToString());
		_requestJson.AddField("group_index", _groupIndex.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			if (_json.GetField("entry_list") != null)
			{
				JSONObject field = _json.GetField("entry_list");
				if (field == null)
				{
					return result;
				}
				// Group info is looked up by round type and group index, so the same group index
				// in two rounds holds separate groups.
				ArenaTournamentGroupInfo arenaTournamentGroupInfo = ArenaTournamentManager.GetGroupInfo(_matchRoundType, _groupIndex);
				if (arenaTournamentGroupInfo == null)
				{
					arenaTournamentGroupInfo = new ArenaTournamentGroupInfo(_groupIndex);
					ArenaTournamentManager.AddGroupInfo(_matchRoundType, arenaTournamentGroupInfo);
				}
				// Records the tournament step at which this group was last synced. It is read from
				// the current tournament info, which must already exist when a reply arrives.
				arenaTournamentGroupInfo.SyncTournamentStep = (int)ArenaTournamentManager.ArenaTournamentInfo.GetCurrentStep();
				int i = 0;
				for (int count = field.Count; i < count; i++)
				{
					JSONObject entryJson = field[i];
					if (entryJson != null && entryJson.GetField("position") != null)
					{
						// Entries without a position are ignored, because position is the key into
						// the group.
						int position = System.Convert.ToInt32(GetJsonToString(entryJson, "position"));
						ArenaTournamentPlayerInfo playerInfo = arenaTournamentGroupInfo.GetPlayerInfo(position);
						if (playerInfo == null)
						{
							playerInfo = new ArenaTournamentPlayerInfo(System.Convert.ToUInt32(GetJsonToString(entryJson, "owner_index")), GetJsonToString(entryJson, "user_id"), System.Convert.ToInt32(GetJsonToString(entryJson, "rank")), System.Convert.ToInt32(GetJsonToString(entryJson, "group_index")), System.Convert.ToInt32(GetJsonToString(entryJson, "receive_cheer_count")), System.Convert.ToInt32(GetJsonToString(entryJson, "win_count")), System.Convert.ToInt32(GetJsonToString(entryJson, "prev_win_count")), System.Convert.ToInt32(GetJsonToString(entryJson, "lose_count")));
							arenaTournamentGroupInfo.AddPlayerInfo(position, playerInfo);
						}
						else
						{
							// For a known position only these four fields are read from the reply;
							// owner_index, rank, group_index and prev_win_count are not read on
							// this path.
							playerInfo.UpdateInfo(System.Convert.ToInt32(GetJsonToString(entryJson, "receive_cheer_count")), System.Convert.ToInt32(GetJsonToString(entryJson, "win_count")), GetJsonToString(entryJson, "user_id"), System.Convert.ToInt32(GetJsonToString(entryJson, "lose_count")));
						}
					}
				}
			}
			break;
		case 1:
		case 2:
		case 3:
			// The message is sent only when the trigger exists and is active in the hierarchy.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		}
		return RequestComplete(result);
	}
}
