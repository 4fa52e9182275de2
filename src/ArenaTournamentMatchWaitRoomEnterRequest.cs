/*
 * Sends a tournament wait-room request for a step and group, passing the caller's flag through
 * unchanged. On result 0, unless the flag is 2, an active trigger learns the opponent's owner
 * index and whether the opponent has entered. Results 1 to 6 send OnRequestFailed. Result 7 raises
 * the win count, reports mission 88 and sends OnWaitRoomEnterWalkOver; it needs only a non-null
 * trigger, not an active one.
 */
using UnityEngine;

public class ArenaTournamentMatchWaitRoomEnterRequest : WebRequestBasic
{
	private int _enterFlag;

	private GameObject _objectEventTrigger;

	public ArenaTournamentMatchWaitRoomEnterRequest(GameObject _objectEventTrigger, int _winCount, int _groupIndex, int _enterFlag, RequestCompleteDelegate _onDelegate)
		: base("arenaTournamentMatchWaitRoomEnter", _onDelegate)
	{
		this._enterFlag = _enterFlag;
		this._objectEventTrigger = _objectEventTrigger;
		_requestJson.AddField("user_step_type", _winCount.ToString());
		_requestJson.AddField("group_index", _groupIndex.ToString());
		_requestJson.AddField("flag", _enterFlag.ToString());
	}

	public override int OnRequestParse(JSONObject _json)
	{
		int result = System.Convert.ToInt32(GetJsonToString(_json, "result"));
		switch (result)
		{
		case 0:
			// With flag 2 the enemy fields in the reply are not read, though the request still
			// completes.
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy && _enterFlag != 2)
			{
				_objectEventTrigger.SendMessage("SetEnemyOwnerIndex", System.Convert.ToUInt32(GetJsonToString(_json, "enemy_owner_index")));
				_objectEventTrigger.SendMessage("SetEnemyEnterFlag", System.Convert.ToInt32(GetJsonToString(_json, "is_enemy_enter")));
			}
			break;
		case 1:
		case 2:
		case 3:
		case 4:
		case 5:
		case 6:
			if (_objectEventTrigger != null && _objectEventTrigger.activeInHierarchy)
			{
				_objectEventTrigger.SendMessage("OnRequestFailed");
			}
			return result;
		case 7:
			if (_objectEventTrigger != null)
			{
				ArenaTournamentManager.ArenaTournamentInfo.WinCount++;
				if (ArenaTournamentManager.ArenaTournamentInfo != null)
				{
					MissionManager.CompleteMission(88, ArenaTournamentManager.ArenaTournamentInfo.WinCount, 1);
				}
				_objectEventTrigger.SendMessage("OnWaitRoomEnterWalkOver");
			}
			return result;
		default:
			return result;
		}
		return RequestComplete(result);
	}
}
